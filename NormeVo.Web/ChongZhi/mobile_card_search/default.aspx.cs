/*
 * Looks up a listing price for a card face value. The dq, yys and mz query values are joined into
 * a search keyword, mz also selects a price window, and a shop search page is fetched and scraped.
 * The first listed item's id and price end up in item_id_num and price for the markup to print,
 * together with alimama_pid from the app settings. Both stay empty when nothing matches.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NormeVo.Globals;
using System.Text.RegularExpressions;
using System.Text;


namespace NormeVo.Web.ChongZhi.mobile_card_search
{
    public partial class _default : System.Web.UI.Page
    {
        protected string item_id_num = "";
        protected string price = "";
        protected string alimama_pid = ConfigurationManager.AppSettings["alimama_pid"];
        protected void Page_Load(object sender, EventArgs e)
        {
            string dq = Request.QueryString["dq"];
            string yys = Request.QueryString["yys"];
            string mz = Request.QueryString["mz"];

            //自动抓取淘宝价格
            string keyword = dq + yys + mz;
            // The keyword is URL-encoded as GB2312 bytes, matching the gb2312 encoding used to
            // read the response.
            keyword = HttpUtility.UrlEncode(keyword, Encoding.GetEncoding("gb2312"));
            
            string lowPrice = "";
            string highPrice = "";
            // Each known face value maps to a window of value plus or minus 4; for example, "50元"
            // gives 46 to 54. "1元" has no lower bound and an upper bound of 4. Any other mz sends
            // both bounds empty.
            switch (mz)
            {
                case "1元":
                    lowPrice = "";
                    highPrice = "4";
                    break;
                case "10元":
                    lowPrice = "6";
                    highPrice = "14";
                    break;
                case "20元":
                    lowPrice = "16";
                    highPrice = "24";
                    break;
                case "30元":
                    lowPrice = "26";
                    highPrice = "34";
                    break;
                case "50元":
                    lowPrice = "46";
                    highPrice = "54";
                    break;
                case "100元":
                    lowPrice = "96";
                    highPrice = "104";
                    break;
                case "200元":
                    lowPrice = "196";
                    highPrice = "204";
                    break;
                case "300元":
                    lowPrice = "296";
                    highPrice = "304";
                    break;
                case "500元":
                    lowPrice = "496";
                    highPrice = "504";
                    break;
                case "1000元":
                    lowPrice = "996";
                    highPrice = "1004";
                    break;
            }

            string url = "http://njjd.taobao.com/search.htm?search=y&keyword={0}&lowPrice={1}&highPrice={2}";
            url = string.Format(url, keyword, lowPrice, highPrice);
            string content = Globals.V6.SendDataByGet(url, "gb2312");

            Regex objReg = new Regex("<a class=\"item-name\" href=\"http://item.taobao.com/item.htm\\?id=(.*?)\" target=\"_blank\">(.*?)");
            // Matching runs only inside the item3line1 block, so links elsewhere on the page are
            // ignored. If that block is missing, content becomes empty and both fields stay empty.
            content = GetContent(content, "<div class=\"item3line1\">", "</div>");
            // The patterns use '.', which does not match line breaks, so the block is flattened
            // onto one line before matching.
            content = content.Replace("\r\n", "");
            content = content.Replace("\n", "");
            MatchCollection objMatches = objReg.Matches(content);
            if (objMatches.Count > 0)
            {
                // Only the first match is used, and group 1 is the numeric part of the item link.
                item_id_num = objMatches[0].Groups[1].Value;
            }

            // This pattern expects a space before the closing span and takes the first c-price
            // inside the same block.
            objReg = new Regex("class=\"c-price\">(.*?) </span>");
            objMatches = objReg.Matches(content);
            if (objMatches.Count > 0)
            {
                price = objMatches[0].Groups[1].Value;
            }
            
        }

        /// <summary>
        /// Returns the text from the start marker (inclusive) up to the end marker (exclusive),
        /// trimmed. For example, "x&lt;div&gt;ab&lt;/div&gt;" with "&lt;div&gt;" and "&lt;/div&gt;"
        /// gives "&lt;div&gt;ab". Null or empty input comes back unchanged.
        /// </summary>
        private string GetContent(string str, string start, string end)
        {
            if (!String.IsNullOrEmpty(str))
            {
                int startPosition = str.IndexOf(start, 0, str.Length);
                // The end marker is searched only from the start marker onward, so an earlier end
                // marker is ignored.
                int endPosition = startPosition < 0 ? -1 : str.IndexOf(end, startPosition);

                //找不到开始或结束标记（如没有结果的页面）时取空串
                str = endPosition < 0 ? "" : str.Substring(startPosition, endPosition - startPosition);

                //去除字符串左右两边的空格
                str = str.Trim();


            }
            return str;
        }
    }
}
