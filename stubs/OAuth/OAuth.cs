// Stand-in for the QQ OAuth 1.0 client library (not the vendor's code), written from login.aspx's
// calls: a signed request-token call to the URL in web.config and the authorize URL built from it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace OAuth
{
    public class OAuthParameter
    {
        public OAuthParameter(string name, string value)
        {
            ParameterName = name;
            ParameterValue = value;
        }

        public string ParameterName { get; private set; }
        public string ParameterValue { get; private set; }
    }

    /// <summary>The tokens of one OAuth conversation.</summary>
    public class OAuthMode
    {
        private OAuthParameter token = new OAuthParameter("oauth_token", "");
        private OAuthParameter tokenSecret = new OAuthParameter("oauth_token_secret", "");

        public OAuthParameter GetOAuthToken() { return token; }
        public OAuthParameter GetOAuthTokenSecret() { return tokenSecret; }

        public void SetTokens(string tokenValue, string secretValue)
        {
            token = new OAuthParameter("oauth_token", tokenValue);
            tokenSecret = new OAuthParameter("oauth_token_secret", secretValue);
        }
    }

    public abstract class OAuthRequestURL
    {
        public abstract string RequestTokenURL { get; }
        public abstract string AuthorizeURL { get; }
    }

    public abstract class OAuthConfig
    {
        public abstract string ConsumerKey { get; }
        public abstract string ConsumerSecret { get; }
        public abstract string CallbackURL { get; }
    }

    public class OAuthBase
    {
        private readonly OAuthRequestURL urls;
        private readonly OAuthConfig config;
        private readonly OAuthMode mode;

        public OAuthBase(OAuthRequestURL urls, OAuthConfig config, OAuthMode mode)
        {
            this.urls = urls;
            this.config = config;
            this.mode = mode;
        }

        /// <summary>Asks the request-token URL (HMAC-SHA1 signed) and keeps the token and secret it answers.</summary>
        public OAuthMode RequestToken()
        {
            SortedDictionary<string, string> p = new SortedDictionary<string, string>(StringComparer.Ordinal);
            p["oauth_consumer_key"] = config.ConsumerKey;
            p["oauth_nonce"] = Guid.NewGuid().ToString("N");
            p["oauth_signature_method"] = "HMAC-SHA1";
            p["oauth_timestamp"] = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            p["oauth_version"] = "1.0";
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in p)
                query.Append(query.Length > 0 ? "&" : "").Append(kv.Key).Append('=').Append(Uri.EscapeDataString(kv.Value));
            string baseString = "GET&" + Uri.EscapeDataString(urls.RequestTokenURL) + "&" + Uri.EscapeDataString(query.ToString());
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Uri.EscapeDataString(config.ConsumerSecret) + "&")))
                query.Append("&oauth_signature=").Append(Uri.EscapeDataString(Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)))));

            string answer;
            using (WebResponse response = WebRequest.Create(urls.RequestTokenURL + "?" + query).GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                answer = reader.ReadToEnd();
            var values = HttpUtility.ParseQueryString(answer);
            if (string.IsNullOrEmpty(values["oauth_token"]))
                throw new WebException("no request token: " + answer);
            mode.SetTokens(values["oauth_token"], values["oauth_token_secret"]);
            return mode;
        }

        /// <summary>Where the user authorizes the request token; it returns to the callback.</summary>
        public Uri GetAccessTokenURL()
        {
            return new Uri(urls.AuthorizeURL + "?oauth_token=" + Uri.EscapeDataString(mode.GetOAuthToken().ParameterValue)
                + "&oauth_consumer_key=" + Uri.EscapeDataString(config.ConsumerKey)
                + "&oauth_callback=" + Uri.EscapeDataString(config.CallbackURL));
        }
    }
}

namespace OAuth.QQ
{
    public class QQOAuthMode : OAuthMode
    {
    }

    /// <summary>appSettings qq_request_token_url and qq_authorize_url.</summary>
    public class QQOAuthRequestURL : OAuthRequestURL
    {
        public override string RequestTokenURL { get { return ConfigurationManager.AppSettings["qq_request_token_url"]; } }
        public override string AuthorizeURL { get { return ConfigurationManager.AppSettings["qq_authorize_url"]; } }
    }

    /// <summary>appSettings qq_app_key, qq_app_secret and qq_callback_url.</summary>
    public class QQOAuthConfig : OAuthConfig
    {
        public override string ConsumerKey { get { return ConfigurationManager.AppSettings["qq_app_key"]; } }
        public override string ConsumerSecret { get { return ConfigurationManager.AppSettings["qq_app_secret"]; } }
        public override string CallbackURL { get { return ConfigurationManager.AppSettings["qq_callback_url"]; } }
    }
}
