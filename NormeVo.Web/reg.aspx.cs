/*
 * Registers a new account and signs the user in straight away. Button1_Click acts only when the
 * validators pass and rejects a user name that already exists. It then inserts the user and builds
 * a token from the new id, the name, the stored password value and the client address. The token
 * is encrypted with the configured key and stored in the NormeVoUserToken cookie before
 * redirecting to user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web
{
    public class reg : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm aspnetForm;

        protected System.Web.UI.WebControls.TextBox txt_uid;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txt_pwd;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox txt_confirm_pwd;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.TextBox txt_email;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label msg;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (IsValid == true)
            {
                NormeVo.Models.UserModel model = new NormeVo.Models.UserModel();
                model.uid = txt_uid.Text.Trim();
                // The stored password is the result of V6.md5 on the untrimmed text while uid and
                // email are trimmed, so leading or trailing spaces count as part of the password.
                model.pwd = NormeVo.Globals.V6.md5(txt_pwd.Text);
                model.email = txt_email.Text.Trim();

                // A result above 0 means the name is taken; the check uses the trimmed name, the
                // same value that is inserted.
                if (NormeVo.OleDbDAL.UserDAL.GetUserId(model.uid) > 0)
                {
                    msg.Text = "用户名已存在，请重试";
                    return;
                }

                int rows = NormeVo.OleDbDAL.UserDAL.Insert(model);
                if (rows > 0)
                {
                    NormeVo.Models.ConfigModel ConfigModel = NormeVo.OleDbDAL.ConfigDAL.Load();

                    NormeVo.Globals.Crypto3DES des3 = new NormeVo.Globals.Crypto3DES();
                    des3.Key = ConfigModel.des3_key;

                    // The id is looked up again by name after the insert, because Insert returns
                    // only a row count.
                    int userId = NormeVo.OleDbDAL.UserDAL.GetUserId(model.uid);
                    // Fields are joined with '|' in a fixed order, for example '7|newuser|<stored
                    // password value>|<client address>|0', before encryption.
                    string tokenValue = des3.Encrypt3DES(userId+"|" + model.uid + "|" + model.pwd + "|" + Request.UserHostAddress + "|0");

                    // The cookie's main value holds the URL-encoded user name and its UserToken
                    // sub-key holds the URL-encoded encrypted token; no expiry is set, so it lasts
                    // only for the browser session.
                    Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(model.uid);
                    Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(tokenValue));

                    // Response.Redirect ends the request here, so nothing after it on this page
                    // runs.
                    Response.Redirect("user");
                }
                else
                {
                    msg.Text = "注册失败，请重试";
                }

            }
        }

    }
}
