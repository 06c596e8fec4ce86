/*
 * Shows admins a paged list of registered users and deletes users on request. Page_Load handles a
 * del action before Render builds the list, so a deleted user is already gone from the page that
 * follows. Render captures the normal markup and takes its repeated block. It fills one copy per
 * user on a 20-row page from fx_user, newest id first, then adds the pager links and writes the
 * result.
 */
using System;
using System.Data;
using System.IO;
using NormeVo.Globals;
using NormeVo.OleDbDAL;
using System.Web.UI;

namespace NormeVo.Web.admin
{
    public class user : System.Web.UI.Page
    {
        /// <summary>
        /// Output is rendered into a StringWriter first, because the placeholders to replace only
        /// exist once the markup has rendered.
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


            // The page query value, when present, must be an integer for int.Parse. A missing
            // value means 1, and anything below 1 is raised to 1.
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

            string sql = "SELECT * FROM fx_user ";

            string displayfield = "id, uid, alipay, alipay_name, introducer, qq, reg_time, reg_ip, is_admin";


            // The out parameters pagecount and totalcount come from ExecutePager and feed the
            // pager and the record summary below.
            DataTable dt = adopager.ExecutePager(page_index, page_size, displayfield, sql, "", "id DESC", out pagecount, out totalcount);

            foreach (DataRow dr in dt.Rows)
            {

                // Only an is_admin value of exactly "1" shows the green yes; any other value,
                // including empty, shows the gray no.
                string is_admin_text = "<font color=gray>否</font>";
                if (dr["is_admin"].ToString() == "1")
                    is_admin_text = "<font color=green>是</font>";

                // User-entered text columns are HTML-encoded. is_admin_text is inserted as-is
                // because it is markup built just above, and reg_time is reformatted to yyyy-MM-dd
                // HH:mm.
                string loop_item_content = loop_content
                    .Replace("{item:uid}", Server.HtmlEncode(dr["uid"].ToString()))
                    .Replace("{item:id}", dr["id"].ToString())
                    .Replace("{item:alipay}", Server.HtmlEncode(dr["alipay"].ToString()))
                    .Replace("{item:alipay_name}", Server.HtmlEncode(dr["alipay_name"].ToString()))
                    .Replace("{item:introducer}", Server.HtmlEncode(dr["introducer"].ToString()))
                    .Replace("{item:qq}", Server.HtmlEncode(dr["qq"].ToString()))
                    .Replace("{item:reg_time}", DateTime.Parse(dr["reg_time"].ToString()).ToString("yyyy-MM-dd HH:mm"))
                    .Replace("{item:reg_ip}", Server.HtmlEncode(dr["reg_ip"].ToString()))
                    .Replace("{item:is_admin_text}", is_admin_text)

                                                            ;

                page_list += loop_item_content;
            }

            //输出分页
            string page_view = "";

            int showpages = 5;

            // The link window covers five pages on either side of the current one, clipped to the
            // valid range. For example, page 10 of 12 lists 5 to 12.
            int fStart = page_index - showpages;
            int fEnd = page_index + showpages;
            string page_url = "user.aspx?q=";

            // At most 100 pages are linked, and the count shown is capped the same way.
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

            // Page 1 is always linked by the bare URL, so the previous link from page 2 uses it
            // too.
            if (page_index == 2)
            {
                //首页 上一页
                page_view += "<li><a href=\"" + page_url + "\">上一页</a></li>";
            }

            //页码导航
            for (int i = fStart; i <= fEnd; i++)
            {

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

            // With action=del, the id from the query goes to UserDAL.Del; a missing or unparsable
            // id becomes 0. V6.GO receives the success or failure message with user.aspx as the
            // target.
            if (Request.QueryString["action"] == "del")
            {
                int id = 0;
                int.TryParse(Request.QueryString["id"], out id);
                int itemdel = UserDAL.Del(id);

                if (itemdel > 0)
                    V6.GO("恭喜，删除成功", "user.aspx");
                else
                    V6.GO("删除失败，请重试", "user.aspx");
            }
        }
    }
}
