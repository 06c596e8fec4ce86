// Partner stand-in (not any partner's code): the shared part of the pages that stand in for the
// Taobao gateway, item pages and shop, and the Sina passport. Catalogue in App_Data/items.xml,
// bought trades in App_Data/trades.xml.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;

public static class Partners
{
    static readonly object TradeLock = new object();

    public static string Setting(string key) { return ConfigurationManager.AppSettings[key]; }

    public static string Md5(string text, bool upper)
    {
        using (MD5 md5 = MD5.Create())
        {
            string hex = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            return upper ? hex : hex.ToLower();
        }
    }

    /// <summary>Taobao's sign: upper-case MD5 of secret + sorted name/value pairs (sign left out) + secret.</summary>
    public static string TopSign(System.Collections.Specialized.NameValueCollection values, string secret)
    {
        SortedDictionary<string, string> sorted = new SortedDictionary<string, string>(StringComparer.Ordinal);
        foreach (string key in values.AllKeys)
            if (key != null && key != "sign") sorted[key] = values[key];
        StringBuilder text = new StringBuilder(secret);
        foreach (KeyValuePair<string, string> p in sorted) text.Append(p.Key).Append(p.Value);
        return Md5(text.Append(secret).ToString(), true);
    }

    public static XmlDocument Load(string name)
    {
        XmlDocument doc = new XmlDocument();
        string path = HttpContext.Current.Server.MapPath("~/App_Data/" + name);
        if (System.IO.File.Exists(path)) doc.Load(path);
        else doc.LoadXml("<trades/>");
        return doc;
    }

    public static List<XmlElement> Items()
    {
        List<XmlElement> list = new List<XmlElement>();
        foreach (XmlElement e in Load("items.xml").DocumentElement.SelectNodes("item")) list.Add(e);
        return list;
    }

    public static XmlElement Item(string numIid)
    {
        return Items().Find(e => F(e, "num_iid") == numIid.Trim());
    }

    public static string F(XmlElement e, string name)
    {
        XmlNode n = e.SelectSingleNode(name);
        return n == null ? "" : n.InnerText;
    }

    public static decimal D(XmlElement e, string name)
    {
        return decimal.Parse(F(e, name), CultureInfo.InvariantCulture);
    }

    /// <summary>Commission of one item: price × commission_rate (1/100 %).</summary>
    public static decimal Commission(XmlElement item)
    {
        return Math.Round(D(item, "price") * D(item, "commission_rate") / 10000m, 2);
    }

    public static string ClickUrl(XmlElement item, string outerCode)
    {
        return Setting("PartnerUrl") + "/item.aspx?id=" + F(item, "num_iid") + "&outer_code=" + HttpUtility.UrlEncode(outerCode ?? "");
    }

    /// <summary>Records a bought trade (pay_time now) and returns its trade id.</summary>
    public static long Buy(XmlElement item, string outerCode, int num)
    {
        lock (TradeLock)
        {
            XmlDocument doc = Load("trades.xml");
            long tradeId = 100000000000L + doc.DocumentElement.ChildNodes.Count * 7919 + new Random().Next(1000, 7000);
            decimal payPrice = D(item, "price") * num;
            decimal rate = D(item, "commission_rate") / 10000m;
            XmlElement t = doc.CreateElement("taobaoke_report_member");
            string[,] fields = {
                { "app_key", Setting("TopAppKey") }, { "outer_code", outerCode ?? "" }, { "trade_id", tradeId.ToString() },
                { "pay_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "pay_price", payPrice.ToString("0.00", CultureInfo.InvariantCulture) },
                { "num_iid", F(item, "num_iid") }, { "item_title", F(item, "title") }, { "item_num", num.ToString() },
                { "category_id", F(item, "category_id") }, { "category_name", F(item, "category_name") },
                { "shop_title", F(item, "shop_title") }, { "commission_rate", rate.ToString("0.0000", CultureInfo.InvariantCulture) },
                { "commission", Math.Round(payPrice * rate, 2).ToString("0.00", CultureInfo.InvariantCulture) }, { "seller_nick", F(item, "nick") } };
            for (int i = 0; i < fields.GetLength(0); i++)
                t.AppendChild(doc.CreateElement(fields[i, 0])).InnerText = fields[i, 1];
            doc.DocumentElement.AppendChild(t);
            doc.Save(HttpContext.Current.Server.MapPath("~/App_Data/trades.xml"));
            return tradeId;
        }
    }

    /// <summary>The trades paid on a day (yyyyMMdd).</summary>
    public static List<XmlElement> Trades(string date)
    {
        List<XmlElement> list = new List<XmlElement>();
        foreach (XmlElement t in Load("trades.xml").DocumentElement.ChildNodes)
            if (DateTime.Parse(F(t, "pay_time")).ToString("yyyyMMdd") == date) list.Add(t);
        return list;
    }
}
