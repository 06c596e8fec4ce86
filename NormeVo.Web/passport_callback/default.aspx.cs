/*
 * Completes a login that returns with a Sina account id in the query string. Every request first
 * checks the sign parameter. On the first GET, an already bound sina_id is logged straight in.
 * Otherwise the page offers two buttons: bind the id to an existing account after a name and
 * password check, or register a new account with a random password. All three paths set the same
 * NormeVoUserToken cookie for one month. It holds the user name plus a UserToken subkey with the
 * Crypto3DES encryption, under des3_key, of "id|uid|password hash|client IP|0".
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.passport_callback
{
    /// <summary>
    /// This class is not partial. The control fields below are declared here, and ASP.NET fills
    /// them from the markup controls with the same IDs.
    /// </summary>
    public class _default : System.Web.UI.Page
    {

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox tb_uid;
        protected System.Web.UI.WebControls.Label uid;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox tb_pwd;
        protected System.Web.UI.WebControls.Label pwd;
        protected System.Web.UI.WebControls.Button btn_bind;
        protected System.Web.UI.WebControls.Label lb1;
        protected System.Web.UI.WebControls.Button btn_reg;
        protected System.Web.UI.WebControls.Button Button2;


        /// <summary>
        /// Loaded when the page object is created, before Page_Load, and used only for the sign
        /// check. The handlers load their own copy.
        /// </summary>
        ConfigModel config = NormeVo.OleDbDAL.ConfigDAL.Load();

        protected void Page_Load(object sender, EventArgs e)
        {
            //通行证回调须带有效签名：md5(passport_id + passport_key + sina_id)
            if (Request.QueryString["sign"] != V6.md5(config.passport_id + config.passport_key + Request.QueryString["sina_id"]))
                V6.RE("签名错误");
            // The sign check above runs on postbacks as well as on the first request. Auto-login
            // happens only on the first GET, and button clicks are handled below.
            if (!IsPostBack)
            {
                string sina_id = Request.QueryString["sina_id"];
                ConfigModel ConfigModel = ConfigDAL.Load();
                Crypto3DES des3 = new Crypto3DES();
                des3.Key = ConfigModel.des3_key;




                UserModel UserModel = new UserModel();
                // A missing sina_id makes Trim throw here.
                UserModel.bind_sina = sina_id.Trim();

                if (UserDAL.Check_bind_sina(UserModel) > 0)
                {
                    UserModel UserModel2 = UserDAL.GetUserInfo_sina(UserModel);
                    string tokenValue = des3.Encrypt3DES(UserModel2.id.ToString() + "|" + UserModel2.uid + "|" + UserModel2.pwd + "|" + Request.UserHostAddress + "|0");
                    // Setting Value and then adding a subkey makes the cookie hold
                    // "value&UserToken=token", both URL-encoded.
                    Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(UserModel.uid);
                    Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(tokenValue));
                    Response.Cookies["NormeVoUserToken"].Expires = System.DateTime.Now.AddMonths(1);
                    Response.Redirect("../user");

                }

            }
        }

        protected void btn_bind_Click(object sender, EventArgs e)
        {
            string sina_id = Request.QueryString["sina_id"];

            ConfigModel ConfigModel = ConfigDAL.Load();
            Crypto3DES des3 = new Crypto3DES();
            des3.Key = ConfigModel.des3_key;

            UserModel UserModel = new UserModel();
            UserModel.uid = tb_uid.Text.Trim();
            UserModel.bind_sina = sina_id.Trim();

            string m_uid = tb_uid.Text.Trim();
            string m_pwd = NormeVo.Globals.V6.md5(tb_pwd.Text);

            // The typed password is turned into its V6.md5 value before the check, and that same
            // value goes into the token.
            if (UserDAL.Check_sina(m_uid, m_pwd) > 0)
            {
                // Update_sina stores the sina_id as bind_sina on the account named in the text
                // box. If it changes no row, no message is set and the form stays.
                int rows = UserDAL.Update_sina(UserModel);

                if (rows > 0)
                {
                    Response.Write("绑定成功");
                    int userId = UserDAL.GetUserId(UserModel.uid);
                    string tokenValue = des3.Encrypt3DES(userId + "|" + UserModel.uid + "|" + m_pwd + "|" + Request.UserHostAddress + "|0");
                    Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(UserModel.uid);
                    Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(tokenValue));
                    Response.Cookies["NormeVoUserToken"].Expires = System.DateTime.Now.AddMonths(1);

                    Response.Redirect("../user");

                }
            }
            else
            {
                lb1.Text = "用户信息错误，请重试！";
            }

        }
        protected void btn_reg_Click(object sender, EventArgs e)
        {
            string sina_id = Request.QueryString["sina_id"];
            string sina_name = Request.QueryString["sina_name"];
            sina_name = Server.UrlDecode(sina_name);

            ConfigModel ConfigModel = ConfigDAL.Load();
            Crypto3DES des3 = new Crypto3DES();
            des3.Key = ConfigModel.des3_key;

            UserModel UserModel = new UserModel();

            Random ran = new Random();
            byte[] randomBytes = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                rng.GetBytes(randomBytes);
            // ToUInt32 of four random bytes gives 0 to 4294967295, and modulo 98999999 maps that
            // to 0 to 98999998. The password therefore runs from 1000000 to 99999998, seven or
            // eight digits; a draw of 5 gives "1000005".
            string password = (1000000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 98999999u)).ToString();

            UserModel.bind_sina = sina_id.Trim();

            UserModel.pwd = NormeVo.Globals.V6.md5(password);
            // Random.Next excludes its upper bound, so the suffix runs from 1000 to 9998, e.g.
            // "name_4821".
            string uid = sina_name.Trim() + "_" + ran.Next(1000, 9999).ToString();

            UserModel.uid = uid;

            int rows = UserDAL.Insert_sina(UserModel);
            if (rows > 0)
            {
                // The new id is read back by user name because Insert_sina returns only a row
                // count.
                int userId = UserDAL.GetUserId(UserModel.uid);

                string tokenValue = des3.Encrypt3DES(userId + "|" + UserModel.uid + "|" + UserModel.pwd + "|" + Request.UserHostAddress + "|0");
                Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(UserModel.uid);
                Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(tokenValue));
                Response.Cookies["NormeVoUserToken"].Expires = System.DateTime.Now.AddMonths(1);

                // The name comes from the query string, so it is HTML-encoded before display. The
                // password is digits only and appears only here, since the account stores its
                // V6.md5 value.
                this.uid.Text = HttpUtility.HtmlEncode(uid);
                pwd.Text = password;
            }
        }

        /// <summary>
        /// Lets a newly registered user go on to change the generated password.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("../user/edit_pwd.aspx");

        }

    }
}
