<%@ WebHandler Language="C#" Class="TopRouter" %>
// Partner stand-in for the Taobao open platform gateway: checks the sign against the registered
// app key and secret and answers taobaoke items.get / items.convert / items.detail.get /
// report.get from the catalogue and the recorded trades, in the gateway's XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Xml;

public class TopRouter : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        HttpRequest req = context.Request;
        context.Response.ContentType = "text/xml";
        context.Response.ContentEncoding = System.Text.Encoding.UTF8;
        XmlWriter w = XmlWriter.Create(context.Response.Output);
        string method = req.Form["method"] ?? "";
        if (req.Form["app_key"] != Partners.Setting("TopAppKey"))
            Error(w, "29", "Invalid app Key");
        else if (req.Form["sign"] != Partners.TopSign(req.Form, Partners.Setting("TopAppSecret")))
            Error(w, "25", "Invalid signature");
        else if (method == "taobao.taobaoke.items.get" || method == "taobao.taobaoke.items.convert")
        {
            List<XmlElement> found = new List<XmlElement>();
            string keyword = req.Form["keyword"];
            List<string> ids = new List<string>((req.Form["num_iids"] ?? "").Split(','));
            foreach (XmlElement item in Partners.Items())
                if (method.EndsWith("convert") ? ids.Contains(Partners.F(item, "num_iid")) : Partners.F(item, "title").Contains(keyword ?? ""))
                    found.Add(item);
            if (req.Form["sort"] == "commissionRate_desc")
                found.Sort((a, b) => Partners.D(b, "commission_rate").CompareTo(Partners.D(a, "commission_rate")));
            int size = int.Parse(req.Form["page_size"] ?? "40"), no = int.Parse(req.Form["page_no"] ?? "1");
            w.WriteStartElement(method.Substring(7).Replace('.', '_') + "_response");
            w.WriteStartElement("taobaoke_items");
            w.WriteAttributeString("list", "true");
            for (int i = (no - 1) * size; i < found.Count && i < no * size; i++)
            {
                XmlElement item = found[i];
                w.WriteStartElement("taobaoke_item");
                foreach (string f in new[] { "num_iid", "title", "nick", "pic_url", "price", "seller_credit_score", "commission_rate" })
                    w.WriteElementString(f, Partners.F(item, f));
                w.WriteElementString("commission", Partners.Commission(item).ToString(CultureInfo.InvariantCulture));
                w.WriteElementString("click_url", Partners.ClickUrl(item, req.Form["outer_code"]));
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteElementString("total_results", found.Count.ToString());
            w.WriteEndElement();
        }
        else if (method == "taobao.taobaoke.items.detail.get")
        {
            w.WriteStartElement("taobaoke_items_detail_get_response");
            w.WriteStartElement("taobaoke_item_details");
            w.WriteAttributeString("list", "true");
            int count = 0;
            foreach (string id in (req.Form["num_iids"] ?? "").Split(','))
            {
                XmlElement item = Partners.Item(id);
                if (item == null) continue;
                count++;
                w.WriteStartElement("taobaoke_item_detail");
                w.WriteElementString("click_url", Partners.ClickUrl(item, req.Form["outer_code"]));
                w.WriteElementString("seller_credit_score", Partners.F(item, "seller_credit_score"));
                w.WriteStartElement("item");
                foreach (string f in new[] { "num_iid", "title", "nick", "pic_url", "price", "num", "list_time", "delist_time" })
                    w.WriteElementString(f, Partners.F(item, f));
                w.WriteStartElement("location");
                w.WriteElementString("state", Partners.F(item, "state"));
                w.WriteElementString("city", Partners.F(item, "city"));
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteElementString("total_results", count.ToString());
            w.WriteEndElement();
        }
        else if (method == "taobao.taobaoke.report.get")
        {
            List<XmlElement> trades = Partners.Trades(req.Form["date"] ?? "");
            w.WriteStartElement("taobaoke_report_get_response");
            w.WriteStartElement("taobaoke_report");
            w.WriteStartElement("taobaoke_report_members");
            w.WriteAttributeString("list", "true");
            foreach (XmlElement t in trades)
                t.WriteTo(w);
            w.WriteEndElement();
            w.WriteElementString("total_results", trades.Count.ToString());
            w.WriteEndElement();
            w.WriteEndElement();
        }
        else
            Error(w, "22", "Invalid method");
        w.Flush();
    }

    static void Error(XmlWriter w, string code, string msg)
    {
        w.WriteStartElement("error_response");
        w.WriteElementString("code", code);
        w.WriteElementString("msg", msg);
        w.WriteEndElement();
    }
}
