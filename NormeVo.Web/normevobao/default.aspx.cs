/*
 * Renders a product page that shows one item's details and a keyword search of items with
 * commission data from the Taobao Open Platform. Page_Load reads the query string and looks up the
 * item and its commission data. It then fetches one page of search results and builds pager links
 * into Label_page_view. Every API call builds its own TopXmlRestClient from the config loaded when
 * the page is constructed. The signed-in user's id is passed as the outer code. Any API failure is
 * swallowed, so the protected fields keep their defaults for the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;
using NormeVo.OleDbDAL.user;
using Taobao.Top.Api;
using Taobao.Top.Api.Parser;
using Taobao.Top.Api.Request;
using Taobao.Top.Api.Domain;
using System.Collections.Generic;

namespace NormeVo.Web.normevobao
{
    public class _default : System.Web.UI.Page
    {
        protected Label Label_page_view;
        /// <summary>
        /// Set to "1" only when a detail lookup returned an item; the markup can use it to tell
        /// whether item fields were filled.
        /// </summary>
        protected string MyTotal = "0";
        protected string ItemPrice = "1";
        protected string CommissionRate = "0";
        protected string Commission = "0";
        protected string ItemTitle = "";
        protected string ClickUrl = "";
        protected string ItemPicUrl = "";
        protected string TotalResults = "0";
        protected List<TaobaokeItem> list = new List<TaobaokeItem>();
        /// <summary>
        /// Loaded once per page instance; it supplies the API url, key, secret and nick used by all
        /// three API methods.
        /// </summary>
        protected ConfigModel config = ConfigDAL.Load();
        protected void Page_Load(object sender, EventArgs e)
        {
            string u = Request.QueryString["u"];
            string id = Request.QueryString["id"];
            string q = Request.QueryString["q"];
            string pageIndex = Request.QueryString["page"];
            int page = 1;
            if (pageIndex != null)
            {
                page = int.Parse(pageIndex);
            }
            int pageSize = 20;
            if (page < 1)
            {
                page = 1;
            }
            // Stays empty for anonymous visitors, so requests then go out with an empty outer
            // code.
            string user_id = "";
            string name = User.Identity.Name;
            if (!string.IsNullOrEmpty(name))
            {
                user_id = ModifyDAL.GetUserId(name).ToString();
            }
            q = V6.URLDecode(q);
            // Strips the 5-character suffix so only the bare keyword is searched.
            if (q.EndsWith("-淘宝商城"))
            {
                q = q.Substring(0, q.Length - 5);
            }
            string item_id = id;
            if (!string.IsNullOrEmpty(item_id))
            {
                try
                {
                    // Both lookups run before the null check; the commission values are copied
                    // only when the detail lookup also succeeded.
                    TaobaokeItemDetail item = GetDetails(item_id, user_id);
                    TaobaokeItem details = TaobaokeItemConvert(item_id, user_id);
                    if (item != null)
                    {
                        MyTotal = "1";
                        ItemTitle = item.Item.Title;
                        ClickUrl = item.ClickUrl;
                        ItemPicUrl = item.Item.PicUrl;
                        ItemPrice = item.Item.Price;
                        if (details != null)
                        {
                            CommissionRate = details.CommissionRate;
                            Commission = details.Commission;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
            try
            {
                PageList<TaobaokeItem> itemList = TaobaokeItemGet(pageSize, page, q, user_id);
                TotalResults = itemList.TotalResults.ToString();
                this.list = itemList.Content;
            }
            catch (Exception ex)
            {
            }
            #region 分页
            int totalRecords = int.Parse(TotalResults);
            string pageView = "";
            // For example, 45 records at 20 per page gives 3 pages, 40 gives 2; none still shows one page.
            int totalPages = Math.Max(1, (totalRecords + pageSize - 1) / pageSize);

            // The pager shows up to five page numbers on each side of the current page. For
            // example, page 8 of 10 gives 3 to 13, clamped to 3 to 10.
            int startPage = page - 5;//控制始点
            int endPage = page + 5;//控制终点
            // Applied after totalPages is computed, so the last-page link and the page count both
            // show at most 100 even when more records exist.
            if (totalPages > 100)
            {
                totalPages = 100;
            }
            // The query values are re-encoded so the links carry the same u, id and cleaned
            // keyword; page 1 is reached by this base url without a page parameter.
            string baseUrl = string.Format("?u={0}&id={1}&q={2}", HttpUtility.UrlEncode(u), HttpUtility.UrlEncode(id), HttpUtility.UrlEncode(q));
            if (startPage < 1)//控制始点不小于1
            {
                startPage = 1;
            }
            if (endPage > totalPages)//控制终点不大于总页数
            {
                endPage = totalPages;
            }
            pageView = "<a href=\"" + baseUrl + "\">首页</a>";
            if (!(page <= 1 || page == 2))
            {
                pageView = pageView + "<a href=\"" + baseUrl + "&page=" + (page - 1) + "\">上一页</a>";
            }

            // From page 2 the previous link points at the base url, matching how page 1 is linked
            // elsewhere.
            if (page == 2)
            {
                pageView = pageView + "<a href=\"" + baseUrl + "\">上一页</a>";
            }
            for (int i = startPage; i <= endPage; i++)
            {
                if (page == i)
                {
                    pageView = pageView + "<span class=\"current\">" + i + "</span>";
                }
                else if (i == 1)
                {
                    pageView = pageView + "<a href=\"" + baseUrl + "\">" + i + "</a>";
                }
                else
                {
                    pageView = pageView + "<a href=\"" + baseUrl + "&page=" + i + "\">" + i + "</a>";
                }
            }
            // The next link is left out on the last page.
            if (page < totalPages)
            {
                pageView = pageView + "<a href=\"" + baseUrl + "&page=" + (page + 1) + "\">下一页</a>";
            }
            pageView = pageView + "<a href=\"" + baseUrl + "&page=" +
                totalPages + "\">末页</a>";
            pageView = pageView + "<span class=\"pageinfo\">共<strong>" + totalPages + "</strong>页,<strong>"
                + totalRecords + "</strong>条记录</span>";
            Label_page_view.Text = pageView;
            #endregion
        }
        /// <summary>
        /// 根据商品ID查询商品信息
        /// </summary>
        /// <param name="numId"></param>
        /// <param name="outerCode"></param>
        /// <returns></returns>
        public TaobaokeItemDetail GetDetails(string numId,string outerCode)
        {
            TopXmlRestClient client = new TopXmlRestClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
            TaobaokeItemsDetailGetRequest req = new TaobaokeItemsDetailGetRequest();
            req.Fields = "num_iid,title,nick,pic_url,price,click_url,shop_click_url,commission,commission_rate,commission_num,commission_volume";
            req.Nick = config.taobaoke_nick_name;
            req.NumIids = numId;
            req.OuterCode = outerCode;
            PageList<TaobaokeItemDetail> list = client.TaobaokeItemsDetailGet(req);
            if (list.Content.Count > 0)
            {
                return list.Content[0];
            }
            return null;
        }
        /// <summary>
        /// 转换推广链接
        /// </summary>
        /// <param name="numId"></param>
        /// <param name="outerCode"></param>
        /// <returns></returns>
        public TaobaokeItem TaobaokeItemConvert(string numId,string outerCode)
        {
            TopXmlRestClient client = new TopXmlRestClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
            TaobaokeItemsConvertRequest req = new TaobaokeItemsConvertRequest();
            req.Fields = "pic_url,nick,price,click_url,seller_credit_score,title,volume,keyword_click_url,taobaoke_cat_click_url,shop_click_url,commission,commission_rate,num_iid";
            req.Nick = config.taobaoke_nick_name;           
            req.NumIids = numId;            
            req.OuterCode = outerCode;
            PageList<TaobaokeItem> list = client.TaobaokeItemsConvert(req);
            if (list.Content.Count > 0)
            {
                return list.Content[0];
            }
            return null;
        }
        /// <summary>
        /// 搜索淘宝客商品
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageNo"></param>
        /// <param name="keyword"></param>
        /// <param name="outerCode"></param>
        /// <returns></returns>
        public PageList<TaobaokeItem> TaobaokeItemGet(int pageSize, int pageNo,string keyword,string outerCode)
        {
                TopXmlRestClient client = new TopXmlRestClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
                TaobaokeItemsGetRequest req = new TaobaokeItemsGetRequest();
                req.Nick = config.taobaoke_nick_name;
                req.Keyword = keyword;
                req.Sort = "commissionRate_desc";
                req.PageSize = pageSize;
                req.PageNo = pageNo;
                req.OuterCode = outerCode;              
                req.Fields = "pic_url,nick,price,click_url,seller_credit_score,title,volume,keyword_click_url,taobaoke_cat_click_url,shop_click_url,commission,commission_rate,num_iid";
                return client.TaobaokeItemsGet(req);
        }
        public string GetIid(string url)
        {
            url = url.ToLower();
            // The digit group must contain at least one non-zero digit, so "id=000" does not
            // match.
            string[] reg = new string[] { "id=([0-9]*[1-9][0-9]*)" };
            for (int j = 0; j < reg.Length; j++)
            {
                string regReplace = reg[j];
                if (System.Text.RegularExpressions.Regex.IsMatch(url, regReplace, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    return RemoveHtml(System.Text.RegularExpressions.Regex.Match(url, regReplace).Groups[1].ToString()).Trim();

                }
            }
            return string.Empty;
        }
        /// <summary>
        /// 清除HTML标记
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string RemoveHtml(string value)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("<\\/*[^<>]*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return regex.Replace(value, "");
        }
    }
}
