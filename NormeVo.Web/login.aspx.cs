/*
 * Handles sign-in in two ways. Login1_Authenticate checks the typed name and hashed password
 * through LoginDAL. On a match it issues an encrypted token cookie and redirects. imgBtnQQ_Click
 * starts the QQ OAuth exchange, keeps its state in session, and has the browser open the
 * access-token URL through a startup script.
 */
using System;
using System.Web;
using NormeVo.Globals;
using NormeVo.Models;
using OAuth;
using OAuth.QQ;
using System.Web.UI;

namespace NormeVo.Web
{
    public partial class login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {


        }

        protected void Login1_Authenticate(object sender, System.Web.UI.WebControls.AuthenticateEventArgs e)
        {
            if (IsValid)
            {
                string username = LoginUser.UserName;
                // The password is hashed with V6.md5 before the lookup, so LoginDAL.Check receives
                // the hash and the token carries the hash, not the typed text.
                string password = V6.md5(LoginUser.Password);
                UserModel userdata = OleDbDAL.LoginDAL.Check(username, password);
                userdata.login_ip = Request.UserHostAddress;
                // An id above 0 marks a found user. Otherwise Authenticated stays false and the
                // Login control shows its failure text.
                if (userdata.id > 0)
                {
                    e.Authenticated = true;

                    ConfigModel config = OleDbDAL.ConfigDAL.Load();
                    Crypto3DES des3 = new Crypto3DES();
                    des3.Key = config.des3_key;
                    // The token joins id, name, password hash, client IP and is_admin with | and
                    // encrypts the result with the 3DES key stored in config.
                    string Token = des3.Encrypt3DES(userdata.id + "|" + username + "|" + password + "|" + userdata.login_ip + "|" + userdata.is_admin);
                    // The cookie's main value is the URL-encoded name, and the encrypted token
                    // sits under the UserToken subkey.
                    Response.Cookies["NormeVoUserToken"].Value = HttpUtility.UrlEncode(username);
                    Response.Cookies["NormeVoUserToken"].Values.Add("UserToken", HttpUtility.UrlEncode(Token));

                    // Without Remember Me no expiry is set, so the cookie lasts only for the
                    // browser session.
                    if (LoginUser.RememberMeSet)
                    {
                        Response.Cookies["NormeVoUserToken"].Expires = DateTime.Now.AddMonths(1);
                    }
                    //页面跳转
                    Response.Redirect("user");
                }
            }
        }

        protected void imgBtnQQ_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //实例化一个OAuthbase类,也可以每次调oauth时实例化一个新的.
            QQOAuthMode objOauthMode = new QQOAuthMode();
            OAuthBase objOauth = new OAuthBase(new QQOAuthRequestURL(), new QQOAuthConfig(), objOauthMode);
            // RequestToken returns the mode holding the request token and its secret, which are
            // shown in labMsg as name:value pairs.
            objOauthMode =(QQOAuthMode) objOauth.RequestToken();

            string oauthToken = "{0}:{1}&{2}:{3}";
            oauthToken = string.Format(oauthToken
                , objOauthMode.GetOAuthToken().ParameterName
                , objOauthMode.GetOAuthToken().ParameterValue
                , objOauthMode.GetOAuthTokenSecret().ParameterName
                , objOauthMode.GetOAuthTokenSecret().ParameterValue);

            labMsg.Text = oauthToken;
            string strAccessTokenUrl = objOauth.GetAccessTokenURL().ToString();


            // The mode is kept in session under OAuthMode, and the startup script passes the
            // access-token URL to the page's imgBtnClick function.
            Session["OAuthMode"] = objOauthMode;
            ClientScript.RegisterStartupScript(this.GetType(), "W_CallBack"
                , "<script type=\"text/javascript\">imgBtnClick('" + strAccessTokenUrl + "')</script>");
        }
    }
}
