/*
 * Shows one report record to an admin and lets them change its status, always keyed by the id
 * query parameter. Page_Load preselects the status list from the stored record on the first
 * request. Render fills the {item:...} placeholders in the finished HTML with that record's
 * fields. btn1_Click writes the chosen status back and reports the outcome in msg. On a postback
 * Render runs after the click handler and reloads the record, so the status text shown already
 * reflects a successful update.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.admin
{
    public class report_details : System.Web.UI.Page
    {
        /// <summary>
        /// Its SelectedValue is compared with the status number as text, so its item values have to
        /// be the numeric status codes.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddl_status;
        protected System.Web.UI.WebControls.Button btn1;

        protected System.Web.UI.WebControls.Label msg;

        /// <summary>
        /// The page is rendered into a string first so placeholders can be swapped before anything
        /// is sent; the record is fetched again here rather than shared with Page_Load.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            //模板摸出来
            System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
            base.Render(oHtmlTextWriter);
            oHtmlTextWriter.Close();
            oStringWriter.Close();

            string pageContent = oStringWriter.ToString();

            int id = 0;
            // A missing or non-numeric id leaves id at 0, and that 0 is passed to GetDetails as it
            // is.
            int.TryParse(Request.QueryString["id"], out id);

            NormeVo.Models.ReportModel ReportModel = NormeVo.OleDbDAL.ReportDAL.GetDetails(id);

            // Text fields go through HtmlEncode while numbers and the date use ToString, so a
            // title such as 'A&B' appears in the page as 'A&amp;B'.
            pageContent = pageContent.Replace("{item:id}", ReportModel.id.ToString());
            pageContent = pageContent.Replace("{item:item_title}", HttpUtility.HtmlEncode(ReportModel.item_title));
            pageContent = pageContent.Replace("{item:shop_title}", HttpUtility.HtmlEncode(ReportModel.shop_title));
            pageContent = pageContent.Replace("{item:category_name}", HttpUtility.HtmlEncode(ReportModel.category_name));
            pageContent = pageContent.Replace("{item:seller_nick}", HttpUtility.HtmlEncode(ReportModel.seller_nick));
            pageContent = pageContent.Replace("{item:num_iid}", ReportModel.num_iid.ToString());
            pageContent = pageContent.Replace("{item:trade_id}", ReportModel.trade_id.ToString());
            pageContent = pageContent.Replace("{item:outer_code}", HttpUtility.HtmlEncode(ReportModel.outer_code));
            pageContent = pageContent.Replace("{item:pay_price}", ReportModel.pay_price.ToString());
            pageContent = pageContent.Replace("{item:pay_time}", ReportModel.pay_time.ToString());
            // The stored status number is shown as the text StringFormat.ReportStatus returns, not
            // as the raw number.
            pageContent = pageContent.Replace("{item:status_text}", NormeVo.Globals.StringFormat.ReportStatus(ReportModel.status));
            pageContent = pageContent.Replace("{item:commission_rate}", ReportModel.commission_rate.ToString());
            pageContent = pageContent.Replace("{item:commission}", ReportModel.commission.ToString());
            pageContent = pageContent.Replace("{item:fact_commission_rate}", ReportModel.fact_commission_rate.ToString());
            pageContent = pageContent.Replace("{item:fact_commission}", ReportModel.fact_commission.ToString());
            pageContent = pageContent.Replace("{item:bonus}", ReportModel.bonus.ToString());
            pageContent = pageContent.Replace("{item:bonus_percentage}", ReportModel.bonus_percentage.ToString());
            pageContent = pageContent.Replace("{item:item_num}", ReportModel.item_num.ToString());
            pageContent = pageContent.Replace("{item:alipay}", HttpUtility.HtmlEncode(ReportModel.alipay));
            pageContent = pageContent.Replace("{item:alipay_name}", HttpUtility.HtmlEncode(ReportModel.alipay_name));
            pageContent = pageContent.Replace("{item:ip}", HttpUtility.HtmlEncode(ReportModel.ip));

            // Only the substituted string is written; the unmodified render is discarded.
            writer.Write(pageContent);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is preselected only on the first request, so on a postback the admin's
            // choice in ddl_status is kept for btn1_Click.
            if (!IsPostBack)
            {
                int id = 0;
                int.TryParse(Request.QueryString["id"], out id);

                NormeVo.Models.ReportModel ReportModel = NormeVo.OleDbDAL.ReportDAL.GetDetails(id);

                ddl_status.SelectedValue = ReportModel.status.ToString();

            }
        }

        protected void btn1_Click(object sender, EventArgs e)
        {

            // Nothing is written when any validator on the page has failed.
            if (IsValid == true)
            {
                int id = 0;
                int status = 0;
                // Both values fall back to 0 when they cannot be parsed, so an empty selection
                // sets status 0 on the record.
                int.TryParse(Request.QueryString["id"], out id);
                int.TryParse(ddl_status.SelectedValue, out status);

                int rows = NormeVo.OleDbDAL.ReportDAL.UpdateStatus(id, status);
                // A row count of zero, for example an id that matches no record, shows the failure
                // message.
                if (rows > 0)
                    msg.Text="恭喜，更新成功";
                else
                    msg.Text="更新失败，请重试";
            }
        }
    }
}
