/*
 * Lets the signed-in user view and edit their contact and payout details. The user id always comes
 * from UserCookiesInfo.Load, never from the request. Render reloads the stored record and fills
 * the {user:...} placeholders in the rendered HTML. Button1_Click saves the email, QQ, phone and
 * Alipay fields for that id. Because Render runs after the click handler on a postback, the values
 * shown after saving are the ones read back from storage.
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

namespace NormeVo.Web.user
{
    public class modify : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm aspnetForm;
        protected System.Web.UI.WebControls.TextBox bind_taobao;
        protected System.Web.UI.WebControls.TextBox bind_sina;
        protected System.Web.UI.WebControls.TextBox txt_email;
        protected System.Web.UI.WebControls.TextBox txt_qq;
        protected System.Web.UI.WebControls.TextBox txt_tel;
        protected System.Web.UI.WebControls.TextBox txt_alipay;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txt_alipay_name;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.Button Button1;

        protected System.Web.UI.WebControls.Label msg;

        /// <summary>
        /// Output is buffered into a string so placeholders can be swapped before anything is sent;
        /// every value is HtmlEncoded, so a '&lt;' in a saved field shows as text.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            //模板摸出来
            System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
            base.Render(oHtmlTextWriter);
            oHtmlTextWriter.Close();
            oStringWriter.Close();

            string pageContent = oStringWriter.ToString();

            NormeVo.Models.UserModel UserCookiesInfoModel = UserCookiesInfo.Load();

            // The cookie supplies only the id; every displayed field comes from a fresh GetDetails
            // call, so changes saved elsewhere appear on the next render.
            NormeVo.Models.UserModel UserModel = NormeVo.OleDbDAL.UserDAL.GetDetails(UserCookiesInfoModel.id);

            pageContent = pageContent.Replace("{user:email}", HttpUtility.HtmlEncode(UserModel.email));
            pageContent = pageContent.Replace("{user:qq}", HttpUtility.HtmlEncode(UserModel.qq));
            pageContent = pageContent.Replace("{user:tel}", HttpUtility.HtmlEncode(UserModel.tel));
            pageContent = pageContent.Replace("{user:alipay}", HttpUtility.HtmlEncode(UserModel.alipay));
            pageContent = pageContent.Replace("{user:alipay_name}", HttpUtility.HtmlEncode(UserModel.alipay_name));
            pageContent = pageContent.Replace("{user:bind_taobao}", HttpUtility.HtmlEncode(UserModel.bind_taobao));
            pageContent = pageContent.Replace("{user:bind_sina}", HttpUtility.HtmlEncode(UserModel.bind_sina));

            writer.Write(pageContent);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (IsValid == true)
            {
                // The record updated is always the one whose id UserCookiesInfo.Load returns; the
                // form itself supplies no id.
                NormeVo.Models.UserModel UserCookiesInfoModel = UserCookiesInfo.Load();

                NormeVo.Models.UserModel model = new NormeVo.Models.UserModel();
                model.id = UserCookiesInfoModel.id;
                // Every field is trimmed, and an empty optional box such as QQ is passed to update
                // as an empty string.
                model.email = txt_email.Text.Trim();
                model.qq = txt_qq.Text.Trim();
                model.tel = txt_tel.Text.Trim();
                model.alipay = txt_alipay.Text.Trim();
                model.alipay_name = txt_alipay_name.Text.Trim();

                // A row count of zero shows the failure message, and the boxes keep what the user
                // typed.
                int rows = NormeVo.OleDbDAL.UserDAL.update(model);
                if (rows > 0)
                {
                    msg.Text = "恭喜，修改成功";
                }
                else
                {
                    msg.Text = "修改失败，请重试";
                }
            }
        }

    }
}
