/*
 * Imports commission reports from the Top API into the report table for a date range chosen by an
 * admin. Page_Load fills the range with yesterday and today. Button1_Click checks the range and
 * calls Report once per day. It maps each returned member to a ReportModel and inserts only those
 * whose trade_id is not stored yet. It then shows how many rows were read and how many were
 * inserted.
 */
using NormeVo.Models;
using NormeVo.OleDbDAL;
using System;
using Top.Api;
using Top.Api.Domain;
using Top.Api.Request;
using Top.Api.Response;
using System.Web.UI;

namespace NormeVo.Web.admin
{
    public partial class import_report : System.Web.UI.Page
    {
        /// <summary>
        /// 联盟app_key
        /// </summary>
        protected string appkey = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET fills the boxes, so dates the admin typed survive the postback
            // that runs Button1_Click.
            if (!IsPostBack)
            {
                txt_start.Text = System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                txt_end.Text = System.DateTime.Today.ToString("yyyy-MM-dd");
                ConfigModel data = NormeVo.OleDbDAL.ConfigDAL.Load();
                // appkey is filled only on the first load and stays empty on postbacks.
                appkey = data.taobaoke_app_key;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                ConfigModel config = ConfigDAL.Load();
                DateTime start = System.DateTime.Today.AddDays(-1);
                DateTime end = System.DateTime.Today;
                //日期无法识别时保留默认的昨天、今天
                DateTime parsed;
                if (DateTime.TryParse(txt_start.Text, out parsed)) start = parsed;
                if (DateTime.TryParse(txt_end.Text, out parsed)) end = parsed;

                // ts1 is how far back the start lies and ts2 is how far past today the end lies.
                // For example, a start 91 days ago gives ts1.TotalDays 91 and is rejected, while
                // an end equal to today gives ts2 zero and passes.
                TimeSpan ts1 = System.DateTime.Today - start;//开始时间
                TimeSpan ts2 = end - System.DateTime.Today;//结束时间
                if (ts1.TotalDays > 90)
                {
                    msg.Text = "开始时间距离现在大于3个月";
                    return;
                }
                if (ts2.TotalDays > 0)
                {
                    msg.Text = "结束时间不能大于今天";
                    return;
                }

                int total = 0;
                int inserttotal = 0;
                // Both ends are inclusive, so the default range of yesterday to today makes two
                // Report calls, one per yyyyMMdd day.
                for (DateTime dt = start; dt <= end; dt = dt.AddDays(1))
                {
                    string date = dt.ToString("yyyyMMdd");
                    TaobaokeReport report = Report(date);
                    // A day that returns no report (null) is skipped and adds nothing to either
                    // count.
                    if (report != null)
                    {
                        foreach (TaobaokeReportMember m in report.TaobaokeReportMembers)
                        {
                            total++;
                            ReportModel model = new ReportModel();

                            model.app_key = m.AppKey;
                            model.outer_code = m.OuterCode;
                            model.trade_id = m.TradeId;
                            // PayTime, PayPrice, CommissionRate and Commission arrive as strings
                            // and go through DateTime.Parse and Decimal.Parse. A malformed value
                            // throws and ends the import part way through, and rows inserted for
                            // earlier members stay in place.
                            model.pay_time = DateTime.Parse(m.PayTime);
                            model.pay_price = Decimal.Parse(m.PayPrice);
                            model.num_iid = m.NumIid;
                            model.item_title = m.ItemTitle;
                            model.item_num = m.ItemNum;
                            model.category_id = m.CategoryId;
                            model.category_name = m.CategoryName;
                            model.shop_title = string.IsNullOrEmpty(m.ShopTitle) ? "" : m.ShopTitle;
                            // The rate is scaled by 100, and the fact_ figures are also multiplied
                            // by config.pay_pcnt. For example, rate 0.05, commission 10 and
                            // pay_pcnt 0.8 give commission_rate 5, fact_commission_rate 4 and
                            // fact_commission 8.
                            model.commission_rate = Decimal.Parse(m.CommissionRate) * 100;
                            model.commission = Decimal.Parse(m.Commission);
                            model.fact_commission_rate = Decimal.Parse(m.CommissionRate) * 100 * config.pay_pcnt;
                            model.fact_commission = Decimal.Parse(m.Commission) * config.pay_pcnt;
                            model.seller_nick = m.SellerNick;
                            // Rows with an outer code get status 1, and the rest keep the status
                            // ReportModel starts with.
                            if (!string.IsNullOrEmpty(m.OuterCode))
                            {
                                model.status = 1;
                            }
                            int check = 0;
                            // trade_id is the duplicate key. Re-importing an overlapping range
                            // counts the repeats in total but never inserts them again, so
                            // inserttotal can be lower than total.
                            if (ReportDAL.CheckExist(model.trade_id) == 0)
                            {
                                check = NormeVo.OleDbDAL.ReportDAL.insert(model);
                                if (check > 0) inserttotal++;
                            }

                        }
                    }
                }
                msg.Text = string.Format("导入总数：{0}，成功：{1}", total, inserttotal);
            }
        }

        /// <summary>
        /// Fetches one day's report. It loads the config again on every call and builds a client
        /// from its URL, key and secret. It then requests the listed fields for the given yyyyMMdd
        /// date and returns the response's report, which can be null.
        /// </summary>
        TaobaokeReport Report(string date)
        {
            ConfigModel config = ConfigDAL.Load();

            TaobaokeReportGetRequest request = new TaobaokeReportGetRequest();
            ITopClient client = new DefaultTopClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
            request.Fields = "outer_code,trade_id,pay_time,pay_price,num_iid,item_title,item_num,category_id,category_name,shop_title,commission_rate,commission,seller_nick";
            request.Date = date;

            TaobaokeReportGetResponse rsp = client.Execute(request);

            return rsp.TaobaokeReport;

        }

    }
}
