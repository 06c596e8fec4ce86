/*
 * Renders the search results page by letting ASP.NET render the template into a string, then
 * replacing placeholders in that string before writing it out. Both page classes read q, sort and
 * page from the query string, load the site config and the cookie user, and build one HTML block
 * per product from the template loop. old_search runs a paged keyword search through the Top API
 * and builds page navigation from the result count. search instead treats a query holding an id=
 * number as an item lookup, fetches that item's details, and clears the navigation. GetIid decides
 * which path a query takes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Text.RegularExpressions;

using Taobao.Top.Api;
using Taobao.Top.Api.Util;
using Taobao.Top.Api.Request;
using Taobao.Top.Api.Domain;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;

namespace NormeVo.Web
{
    public partial class old_search : BasePage
    {
        /// <summary>
        /// Captures the base rendering as a string so tokens such as {item:Title} and
        /// {list:page_view} can be replaced; nothing reaches the real writer until the final Write.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            StringWriter sw = new StringWriter();
            HtmlTextWriter hWriter = new HtmlTextWriter(sw);
            base.Render(hWriter);
            hWriter.Close();
            sw.Close();
            string pageHtml = sw.ToString();

            // Collects one filled copy of the loop template per item; if the search fails or finds
            // nothing it stays empty, and the loop block is then removed from the page.
            string middleHtml = "";

            //htemplateloop
            string htemplateloop = V6.GetTemplateLoop(pageHtml);


            string q = Request.QueryString["q"];
            string sort = Request.QueryString["sort"];
            string page = Request.QueryString["page"];


            // Response.Redirect(string) ends the response, so an empty query never reaches the
            // search below.
            if (String.IsNullOrEmpty(q))
            {
                Response.Redirect("default.aspx");
            }

            if (String.IsNullOrEmpty(sort))
            {
                // When no sort is given, results are ordered by highest commission rate first.
                sort = "commissionRate_desc";
            }


            // The sort value is written back into the page, so it is HTML-encoded first.
            pageHtml = pageHtml.Replace("{QueryString:sort}", Server.HtmlEncode(sort));

            ConfigModel config = ConfigDAL.Load();
            UserModel user = UserCookiesInfo.Load();

            string bad_words = config.bad_words;

            // When V6.CheckKey reports a hit for the query against config.bad_words, the user sees
            // an alert saying the search contains forbidden keywords.
            if (V6.CheckKey(q, bad_words, true))
            {
                V6.Alert("您搜索中包含禁止关键字，请重试！");
            }

            // The cookie user's id is sent as the OuterCode of each Top API request.
            string outerCode = user.id.ToString();
            List<TaobaokeItem> items = new List<TaobaokeItem>();

            // A query that contains an id= number, such as a pasted item link, is redirected to
            // search.aspx with the same q instead of being searched here.
            string iid = GetIid(q);
            if (!String.IsNullOrEmpty(iid))
            {
                Response.Redirect("search.aspx?q=" + Server.UrlEncode(q));
            }
            else
            {
                int pageNo = 1;
                if (page != null)
                {
                    // A non-numeric page value makes int.Parse throw; values below 1 are raised to
                    // 1 just after this.
                    pageNo = int.Parse(page);
                }

                int pageSize = 20;
                if (pageNo < 1)
                {
                    pageNo = 1;
                }

                int totalRecord = 0;
                try
                {
                    // Any failure in the request or while parsing item fields goes to the catch
                    // below, leaving totalRecord at 0 and middleHtml holding only the rows built
                    // before the failure.
                    PageList<TaobaokeItem> list = TaobaokeItemGet(pageSize, pageNo, q, outerCode, sort);
                    totalRecord = int.Parse(list.TotalResults.ToString());
                    items = list.Content;

                    foreach (TaobaokeItem item in items)
                    {
                        // The reward percent is the item's commission rate divided by 100 and
                        // scaled by config.pay_pcnt, and the commission is price times that
                        // percent over 100. For CommissionRate 500, pay_pcnt 80 and Price 25.00:
                        // 500/100*80 = 400.00, then 25.00*400.00/100 = 100.00.
                        string new_Reward = (decimal.Parse(item.CommissionRate) / 100 * config.pay_pcnt).ToString("0.00");
                        string new_Commission = (decimal.Parse(item.Price) * decimal.Parse(new_Reward) / 100).ToString("0.00");

                        // Builds the gotoitem token: the commission in hundredths, left-padded
                        // with zeros to exactly seven digits, appended to NumIid. A commission of
                        // 100.00 gives 10000, padded to 0010000; if the value is longer, only its
                        // last seven digits are kept.
                        string gotoitem_id = (decimal.Parse(new_Commission) * 100).ToString("0");
                        gotoitem_id = "0000000" + gotoitem_id;
                        gotoitem_id = gotoitem_id.Substring(gotoitem_id.Length - 7, 7);
                        gotoitem_id = item.NumIid + gotoitem_id;

                        // Fills the per-item placeholders. Title goes in as returned, including
                        // any highlight span. TitleKey has those span tags removed, Nick is
                        // HTML-encoded and ClickUrl is URL-encoded.
                        string html = htemplateloop.Replace("{item:Title}", item.Title)
                                                   .Replace("{item:TitleKey}", item.Title.Replace("<span class=H>", "").Replace("</span>", ""))
                                                   .Replace("{item:PicUrl}", item.PicUrl)
                                                   .Replace("{item:NumIid}", item.NumIid.ToString())
                                                   .Replace("{item:Commission}", item.Commission)
                                                   .Replace("{item:Nick}", Server.HtmlEncode(item.Nick))
                                                   .Replace("{item:Price}", item.Price)
                                                   .Replace("{item:SellerCreditScore}", item.SellerCreditScore.ToString())
                                                   .Replace("{item:new_Commission}", new_Commission)
                                                   .Replace("{item:gotoitem}", gotoitem_id)
                                                   .Replace("{item:ClickUrl}", Server.UrlEncode(item.ClickUrl))
                                                   .Replace("{config:normevo_unit}", config.normevo_unit);

                        middleHtml += html;
                    }

                }
                catch (Exception ex)
                {
                    // Each exception is written to its own file under content/logs, named by the
                    // current time down to ten-thousandths of a second.
                    string file = Server.MapPath("content/logs/" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".log");

                    StreamWriter saver = new StreamWriter(file);
                    saver.Write(ex.ToString());
                    saver.Close();
                    saver.Dispose();
                }


                //分页导航
                string pageNav = "";

                // Ceiling division with a floor of one page: 45 records at 20 per page gives
                // (45+19)/20 = 3, and 0 records still gives 1.
                int totalPage = Math.Max(1, (totalRecord + pageSize - 1) / pageSize);

                // The numbered links show up to five pages on either side of the current page,
                // clipped to the range 1 to totalPage.
                int startPage = pageNo - 5;
                int endPage = pageNo + 5;

                string PageUrl = "search.aspx?q=" + Server.UrlEncode(q) + "&sort=" + Server.UrlEncode(sort);

                // Navigation never offers more than 100 pages.
                if (totalPage > 100)
                {
                    totalPage = 100;
                }

                if (startPage < 1)
                {
                    startPage = 1;
                }

                if (endPage > totalPage)
                {
                    endPage = totalPage;
                }

                // The first-page link and the page-1 number link both use PageUrl without a page
                // parameter, so page 1 always has the same URL.
                pageNav = "<li><a href=\"" + PageUrl + "\">首页</a></li>";


                // From page 3 on, the previous link carries page=pageNo-1. On page 2 it is the
                // bare PageUrl, matching the page-1 form.
                if (pageNo > 1 && pageNo != 2)
                {
                    pageNav += "<li><a href=\"" + PageUrl + "&page=" + (pageNo - 1).ToString() + "\">上一页</a></li>";
                }

                if (pageNo == 2)
                {
                    pageNav += "<li><a href=\"" + PageUrl + "\">上一页</a></li>";
                }

                for (int i = startPage; i <= endPage; i++)
                {
                    // The current page is shown in bold and is not a link.
                    if (pageNo == i)
                    {
                        pageNav += "<li><b>" + i.ToString() + "</b></li>";
                    }
                    else
                    {
                        if (i == 1)
                        {
                            pageNav += "<li><a href=\"" + PageUrl + "\">" + i.ToString() + "</a></li>";
                        }
                        else
                        {
                            pageNav += "<li><a href=\"" + PageUrl + "&page=" + i.ToString() + "\">" + i.ToString() + "</a></li>";
                        }
                    }
                }


                // Next appears only before the last page. The last-page link, the page count and
                // the record count are always added.
                if (pageNo < totalPage)
                {
                    pageNav += "<li><a href=\"" + PageUrl + "&page=" + (pageNo + 1).ToString() + "\">下一页</a></li>";
                }

                pageNav += "<li><a href=\"" + PageUrl + "&page=" + totalPage + "\">末页</a></li>";
                pageNav += "<li><span class=\"pageinfo\">共<strong>" + totalPage + "</strong>页,<strong>" + totalRecord + "</strong>条记录</span></li>";

                pageHtml = pageHtml.Replace("{list:page_view}", pageNav);


                // Replaces the whole loop template block with the generated rows, after the
                // navigation token has been filled.
                pageHtml = pageHtml.Replace(htemplateloop, middleHtml);

                writer.Write(pageHtml);
            }
        }



        protected void Page_Load(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Asks the Top API to convert one num_iid for the configured nick and outer code, and
        /// returns the first item, or null when the response content is empty.
        /// </summary>
        public TaobaokeItem TaobaokeItemConvert(string numId, string outerCode)
        {
            ConfigModel config = ConfigDAL.Load();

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
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Runs one keyword search page against the Top API with the config's credentials and nick,
        /// plus the given sort, page and outer code, and returns the page list with its total
        /// count.
        /// </summary>
        public PageList<TaobaokeItem> TaobaokeItemGet(int pageSize, int pageNo, string keyword, string outerCode, string sort)
        {
            ConfigModel config = ConfigDAL.Load();

            TopXmlRestClient client = new TopXmlRestClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);

            TaobaokeItemsGetRequest req = new TaobaokeItemsGetRequest();

            req.Nick = config.taobaoke_nick_name;
            req.Keyword = keyword;
            req.Sort = sort;
            req.PageSize = pageSize;
            req.PageNo = pageNo;
            req.OuterCode = outerCode;
            req.Fields = "pic_url,nick,price,click_url,seller_credit_score,title,volume,keyword_click_url,taobaoke_cat_click_url,shop_click_url,commission,commission_rate,num_iid";

            return client.TaobaokeItemsGet(req);
        }

        /// <summary>
        /// Lowercases the input and takes the digits after the first id=. The pattern needs at
        /// least one non-zero digit, so id=0123 yields 0123 (leading zeros kept), while id=000 or
        /// input with no id= yields an empty string.
        /// </summary>
        public string GetIid(string url)
        {
            url = url.ToLower();

            string[] patterns = new string[]{
                @"id=([0-9]*[1-9][0-9]*)"
            };

            foreach (var pattern in patterns)
            {
                if (Regex.IsMatch(url, pattern, RegexOptions.IgnoreCase))
                {
                    // The captured digits are passed through V6.RemoveHtml and trimmed before
                    // being returned.
                    return V6.RemoveHtml(Regex.Match(url, pattern).Groups[1].ToString()).Trim();
                }
            }

            return string.Empty;
        }

    }





















    public partial class search : BasePage
    {
        /// <summary>
        /// Uses the same capture-and-replace rendering as old_search. An id= query renders that
        /// item's details as rows, while a keyword query builds no rows at all.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            StringWriter sw = new StringWriter();
            HtmlTextWriter hWriter = new HtmlTextWriter(sw);
            base.Render(hWriter);
            hWriter.Close();
            sw.Close();
            string pageHtml = sw.ToString();

            string middleHtml = "";

            //htemplateloop
            string htemplateloop = V6.GetTemplateLoop(pageHtml);


            string q = Request.QueryString["q"];
            string sort = Request.QueryString["sort"];
            string page = Request.QueryString["page"];


            if (String.IsNullOrEmpty(q))
            {
                Response.Redirect("default.aspx");
            }

            if (String.IsNullOrEmpty(sort))
            {
                sort = "commissionRate_desc";
            }


            pageHtml = pageHtml.Replace("{QueryString:sort}", Server.HtmlEncode(sort));

            ConfigModel config = ConfigDAL.Load();
            UserModel user = UserCookiesInfo.Load();

            string bad_words = config.bad_words;

            if (V6.CheckKey(q, bad_words, true))
            {
                V6.Alert("您搜索中包含禁止关键字，请重试！");
            }

            string outerCode = user.id.ToString();

            // When the query carries an item id, details for that id are fetched and rendered as
            // rows, and no keyword search is made.
            string iid = GetIid(q);
            if (!String.IsNullOrEmpty(iid))
            {
                //批量返利
                try
                {
                    // If TaobaokeItemConvert returns a null list, the foreach throws and the catch
                    // below logs the error.
                    List<Top.Api.Domain.TaobaokeItemDetail> taobaokeItems = TaobaokeItemConvert(iid, outerCode);

                    foreach (Top.Api.Domain.TaobaokeItemDetail taobaokeItem in taobaokeItems)
                    {
                        // The reward percent is fixed at 0, so new_Commission is always 0.00 and
                        // the gotoitem token is NumIid followed by 0000000.
                        string new_Reward = "0";
                        string new_Commission = (decimal.Parse(taobaokeItem.Item.Price) * decimal.Parse(new_Reward) / 100).ToString("0.00");

                        string gotoitem_id = (decimal.Parse(new_Commission) * 100).ToString("0");
                        gotoitem_id = "0000000" + gotoitem_id;
                        gotoitem_id = gotoitem_id.Substring(gotoitem_id.Length - 7, 7);
                        gotoitem_id = taobaokeItem.Item.NumIid + gotoitem_id;

                        // Uses the same substitutions as the keyword path, except there is no
                        // {item:Commission} token, and the credit score and click URL come from
                        // the detail record rather than its Item.
                        string html = htemplateloop.Replace("{item:Title}", taobaokeItem.Item.Title)
                                                   .Replace("{item:TitleKey}", taobaokeItem.Item.Title.Replace("<span class=H>", "").Replace("</span>", ""))
                                                   .Replace("{item:PicUrl}", taobaokeItem.Item.PicUrl)
                                                   .Replace("{item:NumIid}", taobaokeItem.Item.NumIid.ToString())
                                                   .Replace("{item:Nick}", Server.HtmlEncode(taobaokeItem.Item.Nick))
                                                   .Replace("{item:Price}", taobaokeItem.Item.Price)
                                                   .Replace("{item:SellerCreditScore}", taobaokeItem.SellerCreditScore.ToString())
                                                   .Replace("{item:new_Commission}", new_Commission)
                                                   .Replace("{item:gotoitem}", gotoitem_id)
                                                   .Replace("{item:ClickUrl}", Server.UrlEncode(taobaokeItem.ClickUrl))
                                                   .Replace("{config:normevo_unit}", config.normevo_unit);

                        middleHtml += html;
                    }

                }
                catch (Exception ex)
                {
                    // Errors are appended to one log file per day, each preceded by a timestamped
                    // separator line.
                    string file = Server.MapPath("content/logs/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");

                    StreamWriter saver = new StreamWriter(file, true);
                    saver.Write("========================= " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " =========================\r\n" + ex.ToString() + "\r\n");
                    saver.Close();
                    saver.Dispose();
                }
                // An item lookup has no paging, so the navigation token is cleared.
                pageHtml = pageHtml.Replace("{list:page_view}", "");
            }
            else
            {
                int pageNo = 1;
                if (page != null)
                {
                    pageNo = int.Parse(page);
                }

                int pageSize = 20;
                if (pageNo < 1)
                {
                    pageNo = 1;
                }

                // No search is made on this path, so totalRecord stays 0 and totalPage becomes 1.
                // The navigation then shows only page 1, plus the first, last and summary links.
                int totalRecord = 0;


                //分页导航
                string pageNav = "";

                // The paging rules match old_search: ceiling division, a cap of 100 pages, and a
                // five-page window on each side.
                int totalPage = Math.Max(1, (totalRecord + pageSize - 1) / pageSize);

                int startPage = pageNo - 5;
                int endPage = pageNo + 5;

                string PageUrl = "search.aspx?q=" + Server.UrlEncode(q) + "&sort=" + Server.UrlEncode(sort);

                if (totalPage > 100)
                {
                    totalPage = 100;
                }

                if (startPage < 1)
                {
                    startPage = 1;
                }

                if (endPage > totalPage)
                {
                    endPage = totalPage;
                }

                pageNav = "<li><a href=\"" + PageUrl + "\">首页</a></li>";


                if (pageNo > 1 && pageNo != 2)
                {
                    pageNav += "<li><a href=\"" + PageUrl + "&page=" + (pageNo - 1).ToString() + "\">上一页</a></li>";
                }

                if (pageNo == 2)
                {
                    pageNav += "<li><a href=\"" + PageUrl + "\">上一页</a></li>";
                }

                for (int i = startPage; i <= endPage; i++)
                {
                    if (pageNo == i)
                    {
                        pageNav += "<li><b>" + i.ToString() + "</b></li>";
                    }
                    else
                    {
                        if (i == 1)
                        {
                            pageNav += "<li><a href=\"" + PageUrl + "\">" + i.ToString() + "</a></li>";
                        }
                        else
                        {
                            pageNav += "<li><a href=\"" + PageUrl + "&page=" + i.ToString() + "\">" + i.ToString() + "</a></li>";
                        }
                    }
                }


                if (pageNo < totalPage)
                {
                    pageNav += "<li><a href=\"" + PageUrl + "&page=" + (pageNo + 1).ToString() + "\">下一页</a></li>";
                }

                pageNav += "<li><a href=\"" + PageUrl + "&page=" + totalPage + "\">末页</a></li>";
                pageNav += "<li><span class=\"pageinfo\">共<strong>" + totalPage + "</strong>页,<strong>" + totalRecord + "</strong>条记录</span></li>";

                pageHtml = pageHtml.Replace("{list:page_view}", pageNav);
            }

            // Runs on both paths: it replaces the loop template with the rows built, or removes
            // the block when none were built.
            pageHtml = pageHtml.Replace(htemplateloop, middleHtml);

            writer.Write(pageHtml);
        }


        protected void Page_Load(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Requests details for numId through the Top API default client using the config's
        /// credentials, and returns response.TaobaokeItemDetails directly.
        /// </summary>
        public List<Top.Api.Domain.TaobaokeItemDetail> TaobaokeItemConvert(string numId, string outerCode)
        {
            ConfigModel config = ConfigDAL.Load();

            Top.Api.ITopClient client = new Top.Api.DefaultTopClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);

            Top.Api.Request.TaobaokeItemsDetailGetRequest req = new Top.Api.Request.TaobaokeItemsDetailGetRequest();

            req.Fields = "pic_url,nick,price,click_url,seller_credit_score,title,volume,keyword_click_url,taobaoke_cat_click_url,shop_click_url,commission,commission_rate,num_iid";
            req.NumIids = numId;
            req.OuterCode = outerCode;

            Top.Api.Response.TaobaokeItemsDetailGetResponse response = client.Execute(req);

            var list = response.TaobaokeItemDetails;
            return list;
        }
        
        /// <summary>
        /// Works like old_search.GetIid: it returns the digits after id= in the lowercased input,
        /// needing at least one non-zero digit, or an empty string.
        /// </summary>
        public string GetIid(string url)
        {
            url = url.ToLower();

            string[] patterns = new string[]{
                @"id=([0-9]*[1-9][0-9]*)"
            };

            foreach (var pattern in patterns)
            {
                if (Regex.IsMatch(url, pattern, RegexOptions.IgnoreCase))
                {
                    return V6.RemoveHtml(Regex.Match(url, pattern).Groups[1].ToString()).Trim();
                }
            }

            return string.Empty;
        }

    }
}
