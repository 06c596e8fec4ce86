/*
 * Turns a login cookie back into a UserModel for the user area and the admin area.
 * TokenCookie.Load decrypts a named cookie subkey with the configured 3DES key and splits it into
 * its five fields, and each wrapper supplies its own cookie name and subkey. The user wrapper also
 * fetches bind_sina from the database when the id is positive.
 */
using System;
using System.Web;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Globals
{
    /// <summary>
    /// 读取登录页写入的加密令牌 "id|uid|pwd|login_ip|is_admin"；无效时返回 id 为 0 的对象
    /// </summary>
    internal static class TokenCookie
    {
        public static UserModel Load(string cookieName, string key)
        {
            UserModel user = new UserModel();
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie[key]))
                return user;
            try
            {
                Crypto3DES des3 = new Crypto3DES();
                des3.Key = ConfigDAL.Load().des3_key;
                // Base64 不含空格，UrlDecode 把 '+' 变成的空格还原
                string[] parts = des3.Decrypt3DES(HttpUtility.UrlDecode(cookie[key]).Replace(' ', '+')).Split('|');
                // Fields are read by position. Fewer than five parts, or a non-numeric id or
                // is_admin, throws and ends in the catch.
                user.id = int.Parse(parts[0]);
                user.uid = parts[1];
                user.pwd = parts[2];
                user.login_ip = parts[3];
                user.is_admin = int.Parse(parts[4]);
            }
            catch (Exception)
            {
                // A fresh model is returned instead of user, so fields parsed before the failure
                // are not handed back.
                return new UserModel();
            }
            return user;
        }
    }

    public static class UserCookiesInfo
    {
        public static UserModel Load()
        {
            UserModel user = TokenCookie.Load("NormeVoUserToken", "UserToken");
            // bind_sina is set to "" first, so callers never see null here even for anonymous
            // users.
            user.bind_sina = "";
            if (user.id > 0)
                user.bind_sina = UserDAL.GetDetails(user.id).bind_sina ?? "";
            return user;
        }
    }

    public static class AdminCookiesInfo
    {
        public static UserModel Load()
        {
            return TokenCookie.Load("NormeVoAdminToken", "AdminToken");
        }
    }
}
