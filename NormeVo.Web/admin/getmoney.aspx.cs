/*
 * An admin list of withdrawal requests, rendered by text substitution. Page_Load runs first and
 * handles the del, updatestatus0 and updatestatus1 actions; each one ends the response through
 * V6.GO with a message and a link back to the list. Otherwise Render captures the page markup,
 * uses its loop block as the row template, and fills one copy per row of a 20-row AdoPager page.
 * It then replaces the loop block and {list:page_view} with the rows and a pager.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data;
using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.admin
{
    public class getmoney : System.Web.UI.Page
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            //模板摸出来
            System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
            // The page renders into a string first, so placeholders can be replaced before
            // anything reaches the client.
            base.Render(oHtmlTextWriter);
            oHtmlTextWriter.Close();
            oStringWriter.Close();

            string pageContent = oStringWriter.ToString();


            string list = "";



            string loopString = NormeVo.Globals.V6.GetTemplateLoop(pageContent);

            //当前页
            string tmpPage = Request.QueryString["page"];
            int currPage = 1;
            if (tmpPage != null)
            {
                // A non-numeric page makes TryParse write 0. The check below raises that to 1, as
                // it does for negative values.
                int.TryParse(tmpPage, out currPage);
            }

            //每页记录数
            int pageSize = 20;
            if (currPage < 1) { currPage = 1; }


            int totalPage = 0;
            int totalCount = 0;


            NormeVo.OleDbDAL.AdoPager AdoPager = new NormeVo.OleDbDAL.AdoPager();

            string from = "SELECT * FROM fx_getmoney ";


            string field = "id, user_id, money, get_time, status, report_ids";
            // The query uses no filter and orders by id, highest first. totalPage and totalCount
            // come back as out values for the links below.
            System.Data.DataTable dt = AdoPager.ExecutePager(currPage, pageSize, field, from, "", "id DESC", out totalPage, out totalCount);

            foreach (DataRow dr in dt.Rows)
            {
                string statusStr = "<font color=gray>提现申请中</font>";
                // Status "1" shows as completed, and every other value, including 0, shows as
                // pending.
                if (dr["status"].ToString() == "1")
                    statusStr = "<font color=green>提现成功</font>";



                string tmpBlock = loopString.Replace("{item:user_id}", dr["user_id"].ToString()).
                    Replace("{item:id}", dr["id"].ToString()).
                                Replace("{item:money}", dr["money"].ToString()).
                                Replace("{item:get_time}", DateTime.Parse(dr["get_time"].ToString()).ToString("yyyy-MM-dd HH:mm")).
                                Replace("{item:report_ids}", dr["report_ids"].ToString()).
                                Replace("{item:status_text}", statusStr);

                list = list + tmpBlock;

            }



            string pageView = "";
            int showIndex = 5;
            // The pager shows up to five page numbers on each side of the current page; for
            // example, page 8 of 10 shows 3 to 10.
            int startShowIndex = currPage - showIndex;
            int endShowIndex = currPage + showIndex;
            string url = "getmoney.aspx?q=";

            //超过100页只显示100
            if (totalPage > 100) { totalPage = 100; }
            // totalPage has just been capped at 100, which also caps the window and the last-page
            // link.
            if (startShowIndex < 1) { startShowIndex = 1; }
            if (endShowIndex > totalPage) { endShowIndex = totalPage; }

            // Page 1 is linked without a page value, since a missing page already means 1.
            pageView = "<li><a href=\"" + url + "\">首页</a></li>"; ;


            // Page 2's previous link goes to the bare url for the same reason, and the two
            // conditions never both hold.
            if (currPage > 1 && currPage != 2)
            {
                pageView = pageView + "<li><a href=\"" + url + "&page=" + (currPage - 1) + "\">上一页</a></li>";
            }
            if (currPage == 2)
            {
                pageView = pageView + "<li><a href=\"" + url + "\">上一页</a></li>";
            }
            for (int i = startShowIndex; i <= endShowIndex; i++)
            {
                if (currPage == i)
                {
                    pageView = pageView + "<li><b>" + i + "</b></li>";
                }
                else
                {
                    if (i == 1)
                    {
                        pageView = pageView + "<li><a href=\"" + url + "\">" + i + "</a></li>";
                    }
                    else
                    {
                        pageView = pageView + "<li><a href=\"" + url + "&page=" + i + "\">" + i + "</a></li>";
                    }
                }
            }
            // If totalPage is 0, the number loop and the next link produce nothing. The last-page
            // link then carries page=0, which is raised to 1 when followed.
            if (currPage < totalPage)
            {
                pageView = pageView + "<li><a href=\"" + url + "&page=" + (currPage + 1) + "\">下一页</a></li>";
            }
            pageView = pageView + "<li><a href=\"" + url + "&page=" + totalPage + "\">末页</a></li>";
            pageView = pageView + "<li><span class=\"pageinfo\">共<strong>" + totalPage + "</strong>页,<strong>" + totalCount + "</strong>条记录</span></li>";


            pageContent = pageContent.Replace("{list:page_view}", pageView);
            // The loop block, without its markers, is replaced by the filled rows, so an empty
            // page leaves only the markers.
            pageContent = pageContent.Replace(loopString, list);


            writer.Write(pageContent);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            int id = 0;
            // A missing or non-numeric id becomes 0.
            int.TryParse(Request.QueryString["id"], out id);
            string action = Request.QueryString["action"];

            int rows = 0;
            // Any other action, or no action, does nothing here and the list renders.
            if (action == "del")
            {
                rows = NormeVo.OleDbDAL.GetMoneyDAL.Del(id);
                if (rows > 0)
                    NormeVo.Globals.V6.GO("恭喜，删除成功", "getmoney.aspx");
                else
                    NormeVo.Globals.V6.GO("删除失败，请重试", "getmoney.aspx");
            }
            else if (action == "updatestatus0")
            {
                // These links set only 0 or 1, and 1 is the value the list shows as completed.
                rows = NormeVo.OleDbDAL.GetMoneyDAL.UpdateStatus(id,0);
                if (rows > 0)
                    NormeVo.Globals.V6.GO("恭喜，更新成功", "getmoney.aspx");
                else
                    NormeVo.Globals.V6.GO("更新失败，请重试", "getmoney.aspx");
            }
            else if (action == "updatestatus1")
            {
                rows = NormeVo.OleDbDAL.GetMoneyDAL.UpdateStatus(id,1 );
                if (rows > 0)
                    NormeVo.Globals.V6.GO("恭喜，更新成功", "getmoney.aspx");
                else
                    NormeVo.Globals.V6.GO("更新失败，请重试", "getmoney.aspx");
            }

        }
    }
}
