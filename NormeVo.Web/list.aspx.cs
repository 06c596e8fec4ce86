/*
 * Renders every report row, with no paging, into the repeated block of the page's own markup.
 * Render captures the normal output and takes the block with V6.GetTemplateLoop. It fills one copy
 * for each ReportModel from ReportDAL.GetList, then swaps the block for the joined copies before
 * writing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using NormeVo.Globals;
using System.Web.UI;
using NormeVo.OleDbDAL;
using NormeVo.Models;

namespace NormeVo.Web
{
    public class list : System.Web.UI.Page
    {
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

            // GetList runs on every render, and its length decides how many copies of the block
            // appear; an empty list removes the block from the page.
            List<ReportModel> reportList = ReportDAL.GetList();

            foreach (ReportModel report in reportList)
            {
                // Only item_title is HTML-encoded. pay_time uses the default DateTime text of the
                // server culture, unlike the yyyy-MM-dd HH:mm format of the admin list.
                string loop_item_content = loop_content
                    .Replace("{item:item_title}", Server.HtmlEncode(report.item_title))
                    .Replace("{item:id}", report.id.ToString())
                    .Replace("{item:num_iid}", report.num_iid.ToString())
                    .Replace("{item:pay_price}", report.pay_price.ToString())
                    .Replace("{item:pay_time}", report.pay_time.ToString())
                    .Replace("{item:status_text}", NormeVo.Globals.StringFormat.ReportStatus(report.status))
                    .Replace("{item:fact_commission}", report.fact_commission.ToString())
                    .Replace("{item:item_num}", report.item_num.ToString())
                                                            ;

                page_list += loop_item_content;
            }

            // 替换掉模板中列表部分
            page = page.Replace(loop_content, page_list); ;
            writer.Write(page);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
