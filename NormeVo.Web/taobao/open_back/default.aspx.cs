/*
 * Completes a Taobao login callback identified by taobao_user_nick, after checking its sign
 * parameter. A nick already bound is logged in at once on every request. Otherwise the user binds
 * the nick to an existing account with a name and password, or registers a new account with a
 * random password. Each path sets a one-month NormeVoUserToken cookie whose UserToken subkey holds
 * the Crypto3DES encryption, under des3_key, of id, name, password hash, client IP and an admin
 * flag.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.taobao.open_back
{
    /// <summary>
    /// The control fields are declared in this class itself, and ASP.NET fills them from the markup
    /// controls with matching IDs.
    /// </summary>
    public class _default : System.Web.UI.Page
    {
        /// <summary>
        /// There is no IsPostBack test, so a bound nick is logged in and redirected even when a
        /// button posts the form.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both variables read the same parameter, and the nick also goes into bind_sina below.
            string wwid = Request.QueryString["taobao_user_nick"];
            string taobao_nick = Request.QueryString["taobao_user_nick"];
            ConfigModel ConfigModel = ConfigDAL.Load();
            Crypto3DES des3 = new Crypto3DES();
            des3.Key = ConfigModel.des3_key;
            //登录容器的回调须带有效签名，签法与 login_taobao.aspx 相同
            if (Request.QueryString["sign"] != FormsAuthentication.HashPasswordForStoringInConfigFile(ConfigModel.taobaoke_app_secret + "taobao_user_nick" + taobao_nick + ConfigModel.taobaoke_app_secret, "md5"))
                V6.RE("签名错误");

            // HashPasswordForStoringInConfigFile returns uppercase hex and the comparison above is
            // case-sensitive, so a sign in lowercase hex never matches.
            UserModel UserModel = new UserModel();
            UserModel.bind_sina = wwid;
            // A missing taobao_user_nick makes Trim throw here.
            UserModel.bind_taobao = taobao_nick.Trim();

            if (UserDAL.Check_bind(UserModel) > 0)
            {
                // A null or empty bind_sina is set to "" before GetUserInfo reads the model.
                if (string.IsNullOrEmpty(UserModel.bind_sina))
                {
                    UserModel.bind_sina = "";
                }
                UserModel UserModel2 = UserDAL.GetUserInfo(UserModel);

                // This token ends with the account's is_admin value, whereas the button paths
                // always end it with 0.
                string tokenValue = des3.Encrypt3DES(UserModel2.id.ToString() + "|" + UserModel2.uid + "|" + UserModel2.pwd + "|" + Request.UserHostAddress + "|" + UserModel2.is_admin);
                Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(UserModel.uid);
                Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(tokenValue));
                Response.Cookies["NormeVoUserToken"].Expires = System.DateTime.Now.AddMonths(1);
                Response.Redirect("../../user");
            }
        }

        protected System.Web.UI.HtmlControls.HtmlForm aspnetForm;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox tb_uid;
        protected System.Web.UI.WebControls.Label uid;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox tb_pwd;
        protected System.Web.UI.WebControls.Label pwd;
        protected System.Web.UI.WebControls.Button btn_bind;
        protected System.Web.UI.WebControls.Label lb1;
        protected System.Web.UI.WebControls.Button btn_reg;
        /// <summary>
        /// Checks the name and the V6.md5 value of the typed password, then Update_taobao stores
        /// the nick as bind_taobao on that account. A failed check shows an error, while an update
        /// that changes no row shows nothing.
        /// </summary>
        protected void btn_bind_Click(object sender, EventArgs e)
        {
            string wwid = Request.QueryString["taobao_user_nick"];

            ConfigModel ConfigModel = ConfigDAL.Load();
            Crypto3DES des3 = new Crypto3DES();
            des3.Key = ConfigModel.des3_key;

            UserModel UserModel = new UserModel();
            UserModel.uid = tb_uid.Text.Trim();
            UserModel.bind_taobao = wwid.Trim();

            string m_uid = tb_uid.Text.Trim();
            string m_pwd = NormeVo.Globals.V6.md5(tb_pwd.Text);

            if (UserDAL.Check_taobao(m_uid, m_pwd) > 0)
            {
                int rows = UserDAL.Update_taobao(UserModel);

                if (rows > 0)
                {
                    Response.Write("绑定成功");
                    int userId = UserDAL.GetUserId(UserModel.uid);
                    string tokenValue = des3.Encrypt3DES(userId + "|" + UserModel.uid + "|" + m_pwd + "|" + Request.UserHostAddress + "|0");
                    Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(UserModel.uid);
                    Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(tokenValue));
                    Response.Cookies["NormeVoUserToken"].Expires = System.DateTime.Now.AddMonths(1);

                    Response.Redirect("../../user");

                }
            }
            else
            {
                lb1.Text = "用户信息错误，请重试！";
            }

        }
        protected void btn_reg_Click(object sender, EventArgs e)
        {
            string wwid = Request.QueryString["taobao_user_nick"];
            ConfigModel ConfigModel = ConfigDAL.Load();
            Crypto3DES des3 = new Crypto3DES();
            des3.Key = ConfigModel.des3_key;

            UserModel UserModel = new UserModel();

            Random ran = new Random();
            byte[] randomBytes = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                rng.GetBytes(randomBytes);
            // Same range as on the passport page: 1000000 to 99999998, seven or eight digits.
            string password = (1000000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 98999999u)).ToString();

            UserModel.bind_taobao = wwid.Trim();

            UserModel.pwd = NormeVo.Globals.V6.md5(password);
            // The user name is the nick plus "_" and a number from 1000 to 9998. Insert_taobao's
            // row count is the only success signal, so a zero result leaves the labels unchanged.
            string uid = wwid.Trim() + "_" + ran.Next(1000, 9999).ToString();

            UserModel.uid = uid;

            int rows = UserDAL.Insert_taobao(UserModel);
            if (rows > 0)
            {
                // The new id is looked up by user name so it can go into the token.
                int userId = UserDAL.GetUserId(UserModel.uid);

                string tokenValue = des3.Encrypt3DES(userId + "|" + UserModel.uid + "|" + UserModel.pwd + "|" + Request.UserHostAddress + "|0");
                Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(UserModel.uid);
                Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(tokenValue));
                Response.Cookies["NormeVoUserToken"].Expires = System.DateTime.Now.AddMonths(1);

                // The account stores only the V6.md5 value, so this label is the only place the
                // plain password appears.
                this.uid.Text = HttpUtility.HtmlEncode(uid);
                pwd.Text = password;
            }
        }

    }
}
