/*
 * Stateless helpers shared by pages and data code: hashing and text utilities, template extraction
 * for pages that render by placeholder replacement, and response helpers. The response helpers
 * write a script and end the request, so any code after them in the caller never runs.
 * SendDataByGet is the only helper that makes a network request.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace NormeVo.Globals
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public static class V6
    {
        /// <summary>
        /// 32位小写MD5
        /// </summary>
        public static string md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                // BitConverter gives "AB-CD-..."; removing the dashes and lowering gives 32
                // lowercase hex characters. Null input hashes the same as "".
                return BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// 取出模板中 &lt;!--loop--&gt; 与 &lt;!--/loop--&gt; 之间的内容
        /// </summary>
        public static string GetTemplateLoop(string html)
        {
            // The returned text excludes both markers, and both markers must be present. For
            // example, "a<!--loop-->X<!--/loop-->b" gives "X".
            int start = html.IndexOf("<!--loop-->") + "<!--loop-->".Length;
            int end = html.IndexOf("<!--/loop-->", start);
            return html.Substring(start, end - start);
        }

        /// <summary>
        /// 文本中含有任一禁止关键字（以 | , 或换行分隔）时返回 true
        /// </summary>
        public static bool CheckKey(string text, string words, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(words))
                return false;
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // The separators include the full-width comma. Each word is trimmed and the first hit
            // returns true, so words "foo|bar" with text "xBAR" and ignoreCase give true.
            foreach (string word in words.Split(new char[] { '|', ',', '，', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (word.Trim().Length > 0 && text.IndexOf(word.Trim(), comparison) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 弹出提示并返回上一页
        /// </summary>
        public static void Alert(string msg)
        {
            // JavaScriptStringEncode escapes quotes and line breaks, so msg stays within the
            // single-quoted alert literal.
            RE("<script type=\"text/javascript\">alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');history.back();</script>");
        }

        /// <summary>
        /// 弹出提示并转到指定地址
        /// </summary>
        public static void GO(string msg, string url)
        {
            RE("<script type=\"text/javascript\">alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>");
        }

        /// <summary>
        /// 输出内容并结束页面
        /// </summary>
        public static void RE(string html)
        {
            HttpResponse response = HttpContext.Current.Response;
            // Clear drops anything already buffered so only html is sent, and End then stops the
            // request.
            response.Clear();
            response.Write(html);
            response.End();
        }

        /// <summary>
        /// 清除HTML标记
        /// </summary>
        public static string RemoveHtml(string value)
        {
            // Removes every <...> run that contains no inner angle bracket. For example,
            // "<b>hi</b>" gives "hi", and null gives "".
            return Regex.Replace(value ?? "", "<\\/*[^<>]*>", "");
        }

        /// <summary>
        /// 截取字符串，超出部分以 tail 结尾
        /// </summary>
        public static string CutStr(string s, int n, string tail)
        {
            if (s == null || s.Length <= n)
                return s;
            // The result is n characters plus tail; for example, ("abcdef", 3, "...") gives
            // "abc...". Strings of length n or less, and null, come back unchanged.
            return s.Substring(0, n) + tail;
        }

        /// <summary>
        /// 随机字母数字串
        /// </summary>
        public static string GetRndStr(int n)
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789";
            byte[] bytes = new byte[n];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            StringBuilder sb = new StringBuilder(n);
            foreach (byte b in bytes)
                sb.Append(chars[b % chars.Length]);
            return sb.ToString();
        }

        public static string Base64Decode(string text)
        {
            // Invalid Base64 throws FormatException.
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }

        public static string URLDecode(string text)
        {
            return text == null ? "" : HttpUtility.UrlDecode(text);
        }

        /// <summary>
        /// GET 请求，以指定编码读取返回内容
        /// </summary>
        public static string SendDataByGet(string url, string encoding)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding)))
            {
                // GetResponse throws WebException for error statuses. The body is decoded with the
                // named encoding, such as "gb2312".
                return reader.ReadToEnd();
            }
        }
    }
}
