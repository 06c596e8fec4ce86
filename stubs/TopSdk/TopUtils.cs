// Stand-in for the Taobao open platform SDK (not the vendor's code): signs a REST call, posts it
// to the gateway URL the site is configured with, and maps the XML answer onto the domain classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Taobao.Top.Api.Response;

namespace Taobao.Top.Api
{
    /// <summary>An &lt;error_response&gt; of the gateway.</summary>
    public class TopException : Exception
    {
        public TopException(ErrorRsp error) : base(error.Code + ":" + error.Msg) { }
    }
}

namespace Taobao.Top.Api.Response
{
    public class ErrorRsp
    {
        public string Code { get; set; }
        public string Msg { get; set; }
    }
}

namespace Taobao.Top.Api.Util
{
    public static class TopUtils
    {
        /// <summary>Upper-case MD5 of secret + sorted name/value pairs + secret.</summary>
        public static string Sign(IDictionary<string, string> parameters, string secret)
        {
            StringBuilder text = new StringBuilder(secret);
            foreach (KeyValuePair<string, string> p in new SortedDictionary<string, string>(parameters, StringComparer.Ordinal))
                text.Append(p.Key).Append(p.Value);
            text.Append(secret);
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()))).Replace("-", "");
        }

        /// <summary>Checks a container callback: top_sign is the Base64 MD5 of app key + top_parameters + top_session + secret.</summary>
        public static bool VerifyTopResponse(string topParams, string topSession, string topSign, string appKey, string appSecret)
        {
            using (MD5 md5 = MD5.Create())
                return topSign == Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(appKey + topParams + topSession + appSecret)));
        }

        /// <summary>Request properties as API parameters: PageSize → page_size; empty ones left out.</summary>
        public static Dictionary<string, string> ToParameters(object request)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (PropertyInfo p in request.GetType().GetProperties())
            {
                object value = p.GetValue(request, null);
                if (value != null && value.ToString().Length > 0)
                    result[ToSnake(p.Name)] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            return result;
        }

        static string ToSnake(string name)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in name)
            {
                if (char.IsUpper(c) && sb.Length > 0) sb.Append('_');
                sb.Append(char.ToLowerInvariant(c));
            }
            return sb.ToString();
        }

        /// <summary>Calls the API method and returns the root element of its answer.</summary>
        public static XmlElement Invoke(string url, string appKey, string appSecret, string method, object request)
        {
            Dictionary<string, string> parameters = ToParameters(request);
            parameters["method"] = method;
            parameters["app_key"] = appKey;
            parameters["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters["format"] = "xml";
            parameters["v"] = "2.0";
            parameters["sign_method"] = "md5";
            parameters["sign"] = Sign(parameters, appSecret);

            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> p in parameters)
                body.Append(body.Length > 0 ? "&" : "").Append(p.Key).Append('=').Append(Uri.EscapeDataString(p.Value));
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());

            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "POST";
            http.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            using (Stream s = http.GetRequestStream())
                s.Write(data, 0, data.Length);
            XmlDocument doc = new XmlDocument();
            using (WebResponse response = http.GetResponse())
                doc.Load(response.GetResponseStream());
            if (doc.DocumentElement.Name == "error_response")
                throw new TopException(Parser.TopXmlParser.Parse<ErrorRsp>(doc.DocumentElement));
            return doc.DocumentElement;
        }
    }
}

namespace Taobao.Top.Api.Parser
{
    /// <summary>Maps child elements (num_iid) onto properties (NumIid), lists and nested objects.</summary>
    public static class TopXmlParser
    {
        public static T Parse<T>(XmlElement element) where T : new()
        {
            return (T)Parse(typeof(T), element);
        }

        public static object Parse(Type type, XmlElement element)
        {
            object result = Activator.CreateInstance(type);
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null) continue;
                // An element is matched to a property by dropping underscores and ignoring case,
                // so num_iid fills NumIid. The SDK's domain classes name their elements with
                // XmlElement attributes instead, which this stub neither declares nor reads.
                PropertyInfo p = type.GetProperty(child.Name.Replace("_", ""), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p != null)
                    p.SetValue(result, Value(p.PropertyType, child), null);
            }
            return result;
        }

        static object Value(Type type, XmlElement element)
        {
            if (type == typeof(string))
                return element.InnerText;
            if (type.IsPrimitive || type == typeof(decimal))
                return element.InnerText.Length == 0 ? Activator.CreateInstance(type)
                    : Convert.ChangeType(element.InnerText, type, System.Globalization.CultureInfo.InvariantCulture);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (XmlNode item in element.ChildNodes)
                    if (item is XmlElement)
                        list.Add(Parse(type.GetGenericArguments()[0], (XmlElement)item));
                return list;
            }
            return Parse(type, element);
        }
    }
}
