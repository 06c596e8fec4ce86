/*
 * Pulls the affiliate report for yesterday and today through the TOP API client and stores every
 * trade not already saved. It computes the site's share of each commission from config.pay_pcnt.
 * When it is called without a request context, it first builds a minimal HttpContext so the data
 * layer can resolve its database path. Any exception ends the run and its message goes to the
 * daily log through Log.SaveNote.
 */
using System;
using System.IO;
using System.Web;
using NormeVo.Models;
using NormeVo.OleDbDAL;
using Top.Api;
using Top.Api.Domain;
using Top.Api.Request;

namespace NormeVo.Globals
{
    /// <summary>
    /// 定时导入昨天和今天的淘宝客报表（与 admin/import_report.aspx 相同的规则）
    /// </summary>
    public static class AutoImportReport
    {
        public static void DoTask()
        {
            // 定时器线程没有请求上下文，数据访问层需要用它找到数据库
            if (HttpContext.Current == null)
                HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("task.aspx", "", TextWriter.Null));
            try
            {
                ConfigModel config = ConfigDAL.Load();
                ITopClient client = new DefaultTopClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
                // The loop runs twice, for yesterday and then today, and each day is queried by
                // its yyyyMMdd date.
                for (DateTime dt = DateTime.Today.AddDays(-1); dt <= DateTime.Today; dt = dt.AddDays(1))
                {
                    TaobaokeReportGetRequest request = new TaobaokeReportGetRequest();
                    request.Fields = "outer_code,trade_id,pay_time,pay_price,num_iid,item_title,item_num,category_id,category_name,shop_title,commission_rate,commission,seller_nick";
                    request.Date = dt.ToString("yyyyMMdd");
                    TaobaokeReport report = client.Execute(request).TaobaokeReport;
                    // A day without a report is skipped rather than treated as an error.
                    if (report == null)
                        continue;
                    foreach (TaobaokeReportMember m in report.TaobaokeReportMembers)
                    {
                        // A positive CheckExist count skips the trade, which lets the task run
                        // again over overlapping days without inserting a trade twice.
                        if (ReportDAL.CheckExist(m.TradeId) > 0)
                            continue;
                        ReportModel model = new ReportModel();
                        model.app_key = m.AppKey;
                        model.outer_code = m.OuterCode;
                        model.trade_id = m.TradeId;
                        model.pay_time = DateTime.Parse(m.PayTime);
                        model.pay_price = decimal.Parse(m.PayPrice);
                        model.num_iid = m.NumIid;
                        model.item_title = m.ItemTitle;
                        model.item_num = m.ItemNum;
                        model.category_id = m.CategoryId;
                        model.category_name = m.CategoryName;
                        model.shop_title = m.ShopTitle ?? "";
                        // Rates are multiplied by 100, and the fact_ values are scaled by
                        // pay_pcnt. For example, rate "0.05", commission "2.00" and pay_pcnt 0.6
                        // give commission_rate 5, fact_commission_rate 3 and fact_commission 1.20.
                        model.commission_rate = decimal.Parse(m.CommissionRate) * 100;
                        model.commission = decimal.Parse(m.Commission);
                        model.fact_commission_rate = decimal.Parse(m.CommissionRate) * 100 * config.pay_pcnt;
                        model.fact_commission = decimal.Parse(m.Commission) * config.pay_pcnt;
                        model.seller_nick = m.SellerNick;
                        // Trades with an outer_code start at status 1, so MoneyLeft counts them
                        // for that code at once. Trades without one start at 0.
                        model.status = string.IsNullOrEmpty(m.OuterCode) ? 0 : 1;
                        ReportDAL.insert(model);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows inserted before the failure remain, because there is no transaction; the
                // trade-id check skips them on the next run.
                Log.SaveNote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":AutoImportReport " + ex.Message);
            }
        }
    }
}
