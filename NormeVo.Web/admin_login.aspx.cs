/*
 * Administrator login page that builds on a user login. On a first visit, existing admins are
 * redirected to the admin area. Otherwise the user name is prefilled from the user cookie, and
 * visitors without one are sent to login.aspx. On authentication the password's md5 is checked
 * through AdminDAL, and a successful login gets a 3DES-encrypted token cookie lasting 45 minutes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;

namespace NormeVo.Web
{
    public partial class admin_login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                UserModel amodel = AdminCookiesInfo.Load();
                if (amodel.id > 0)
                {
                    Response.Redirect("admin");
                }
                else
                {
                    UserModel umodel = UserCookiesInfo.Load();
                    if (umodel.id > 0)
                    {
                        Login1.UserName = umodel.uid;
                    }
                    else
                    {
                        Response.Redirect("login.aspx");
                    }
                    
                }
            }
        }

        protected void Login1_Authenticate(object sender, AuthenticateEventArgs e)
        {
           
        
            if (IsValid)
            {
                string uid = Login1.UserName;
                string pwd =V6.md5(Login1.Password);
                UserModel lmodel = AdminDAL.CheckLogin(uid, pwd);
                if (lmodel.id > 0)
                {
                    e.Authenticated = true;


                    ConfigModel config = ConfigDAL.Load();
                    Crypto3DES objDes = new Crypto3DES();
                    objDes.Key = config.des3_key;

                    // The token packs id, user name, password hash, last login IP and a trailing
                    // 1, separated by bars, then encrypts them with the configured des3_key.
                    string pwd_cookies = objDes.Encrypt3DES(lmodel.id + "|" + uid + "|" + pwd + "|" + lmodel.login_ip + "|1");

                    // 鉴权cookies
                    Response.Cookies["NormeVoAdminToken"].Value = HttpUtility.UrlEncode(uid);
                    // The user name is the cookie's main value and the encrypted token its
                    // AdminToken subkey, both URL-encoded.
                    Response.Cookies["NormeVoAdminToken"].Values.Add("AdminToken", HttpUtility.UrlEncode(pwd_cookies));
                    Response.Cookies["NormeVoAdminToken"].Expires = DateTime.Now.AddMinutes(45);

                    Response.Redirect("admin");
                    

                }
            }
        }
    }
}
