/*
 * Shows admins a paged list of imported report rows and deletes rows on request. Page_Load runs
 * before Render in the page lifecycle, so a del action takes effect before Render queries the
 * table. Render lets the markup render into a string and takes the repeated block from it. It
 * fills one copy of the block per row of a 20-row page from fx_report, newest id first. It then
 * builds the pager links and writes the substituted text to the real writer.
 */
using System;
using System.Data;
using System.IO;
using NormeVo.Globals;
using NormeVo.OleDbDAL;
using System.Web.UI;

namespace NormeVo.Web.admin
{
    public class report : System.Web.UI.Page
    {
        /// <summary>
        /// Base output must be captured first, because the {item:...} and {list:page_view}
        /// placeholders exist only in that rendered text and nothing reaches the client until the
        /// final writer.Write.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            base.Render(htw);
            htw.Close();
            sw.Close();

            string page = sw.ToString();

            string page_list = "";
            string loop_content = V6.GetTemplateLoop(page);


            // A present page value must be an integer because int.Parse is used; a missing value
            // means page 1, and values below 1 are raised to 1.
            string _page = Request.QueryString["page"];
            int page_index = 1;
            if (_page != null)
                page_index = int.Parse(_page);

            int page_size = 20;

            if (page_index < 1)
                page_index = 1;

            int totalcount = 0;
            int pagecount = 0;

            NormeVo.OleDbDAL.AdoPager adopager = new AdoPager();

            string sql = "SELECT * FROM fx_report ";

            string displayfield = "id, outer_code, trade_id, pay_time, pay_price, num_iid, item_title, item_num, commission, fact_commission, status, claim_time";


            // ExecutePager returns only the requested page and reports the page count and total
            // row count through its out parameters, which drive the pager below.
            DataTable dt = adopager.ExecutePager(page_index, page_size, displayfield, sql, "", "id DESC", out pagecount, out totalcount);

            foreach (DataRow dr in dt.Rows)
            {
                // status is read as an int and shown as the text from StringFormat.ReportStatus.
                // Title and outer code are HTML-encoded, and the numeric columns are inserted as
                // stored.
                int status = int.Parse(dr["status"].ToString());

                string loop_item_content = loop_content
                    .Replace("{item:item_title_cut}", Server.HtmlEncode(V6.CutStr(dr["item_title"].ToString(), 30, "...")))
                    .Replace("{item:id}", dr["id"].ToString())
                    .Replace("{item:item_title}", Server.HtmlEncode(dr["item_title"].ToString()))
                    .Replace("{item:num_iid}", dr["num_iid"].ToString())
                    .Replace("{item:trade_id}", dr["trade_id"].ToString())
                    .Replace("{item:outer_code}", Server.HtmlEncode(dr["outer_code"].ToString()))
                    .Replace("{item:pay_price}", dr["pay_price"].ToString())
                    .Replace("{item:pay_time}", DateTime.Parse(dr["pay_time"].ToString()).ToString("yyyy-MM-dd HH:mm"))
                    .Replace("{item:status_text}", NormeVo.Globals.StringFormat.ReportStatus(status))
                    .Replace("{item:commission}", dr["commission"].ToString())
                    .Replace("{item:fact_commission}", dr["fact_commission"].ToString())
                    .Replace("{item:item_num}", dr["item_num"].ToString())
                                                            ;
                // When claim_time cannot be parsed as a date, including when it is empty, the cell
                // shows -- instead of the page failing.
                try
                {
                    loop_item_content = loop_item_content.Replace("{item:claim_time}",
                        DateTime.Parse(dr["claim_time"].ToString()).ToString("yyyy-MM-dd HH:mm"));
                }
                catch
                {
                    loop_item_content = loop_item_content.Replace("{item:claim_time}", "--");
                }

                page_list += loop_item_content;
            }

            //输出分页
            string page_view = "";

            int showpages = 5;

            // The numbered links span up to five pages on each side of the current one, clipped to
            // 1..pagecount. For example, page 7 of 30 lists 2 to 12, and page 3 lists 1 to 8.
            int fStart = page_index - showpages;
            int fEnd = page_index + showpages;
            // page_url already carries a query string, so links append &page=N, and the bare URL
            // stands for page 1.
            string page_url = "report.aspx?q=";

            // Links never go past page 100, and the last-page link and the page total shown both
            // use this capped value.
            if (pagecount > 100)
                pagecount = 100;

            if (fStart < 1)
                fStart = 1;

            if (fEnd > pagecount)
                fEnd = pagecount;

            page_view = "<li><a href=\"" + page_url + "\">首页</a></li>";

            if (page_index > 1 && page_index != 2)
            {
                //首页 上一页
                page_view += "<li><a href=\"" + page_url + "&page=" + (page_index - 1).ToString() + "\">上一页</a></li>";
            }

            // On page 2 the previous link points at the bare URL instead of &page=1, matching how
            // page 1 is linked in the numbered list.
            if (page_index == 2)
            {
                //首页 上一页
                page_view += "<li><a href=\"" + page_url + "\">上一页</a></li>";
            }

            //页码导航
            for (int i = fStart; i <= fEnd; i++)
            {

                // The current page is shown as bold text, not as a link.
                if (page_index == i)
                {
                    page_view += "<li><b>" + i.ToString() + "</b></li>";
                }
                else
                {
                    if (i == 1)
                    {
                        page_view += "<li><a href=\"" + page_url + "\">" + i.ToString() + "</a></li>";
                    }
                    else
                    {
                        page_view += "<li><a href=\"" + page_url + "&page=" + i.ToString() + "\">" + i.ToString() + "</a></li>";
                    }
                }
            }

            //下一页
            if (page_index < pagecount)
            {
                page_view += "<li><a href=\"" + page_url + "&page=" + (page_index + 1).ToString() + "\">下一页</a></li>";
            }

            page_view += "<li><a href=\"" + page_url + "&page=" + pagecount + "\">末页</a></li>";

            page_view += "<li><span class=\"pageinfo\">共<strong>" + pagecount + "</strong>页,<strong>" + totalcount + "</strong>条记录</span></li>";

            page = page.Replace("{list:page_view}", page_view);


            // 替换掉模板中列表部分
            page = page.Replace(loop_content, page_list); ;
            writer.Write(page);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // A GET with action=del deletes the row whose id is in the query. A missing or
            // non-numeric id becomes 0 before ReportDAL.Del, and the result message goes to V6.GO
            // with report.aspx as the target.
            if (Request.QueryString["action"] == "del")
            {
                int id = 0;
                int.TryParse(Request.QueryString["id"], out id);
                int itemdel = ReportDAL.Del(id);

                if (itemdel > 0)
                    V6.GO("恭喜，删除成功", "report.aspx");
                else
                    V6.GO("删除失败，请重试", "report.aspx");
            }
        }
    }
}
