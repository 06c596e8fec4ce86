// Stand-in for the older Taobao SDK generation (Taobao.Top.Api), written from the site's calls.
using System.Collections.Generic;
using System.Xml;
using Taobao.Top.Api.Domain;
using Taobao.Top.Api.Parser;
using Taobao.Top.Api.Request;
using Taobao.Top.Api.Util;

namespace Taobao.Top.Api
{
    public class PageList<T>
    {
        public List<T> Content { get; set; }
        public long TotalResults { get; set; }
    }

    public class TopXmlRestClient
    {
        private readonly string url, appKey, appSecret;

        public TopXmlRestClient(string url, string appKey, string appSecret)
        {
            this.url = url;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        public PageList<TaobaokeItem> TaobaokeItemsGet(TaobaokeItemsGetRequest request)
        {
            return GetList<TaobaokeItem>("taobao.taobaoke.items.get", request);
        }

        public PageList<TaobaokeItem> TaobaokeItemsConvert(TaobaokeItemsConvertRequest request)
        {
            return GetList<TaobaokeItem>("taobao.taobaoke.items.convert", request);
        }

        public PageList<TaobaokeItemDetail> TaobaokeItemsDetailGet(TaobaokeItemsDetailGetRequest request)
        {
            return GetList<TaobaokeItemDetail>("taobao.taobaoke.items.detail.get", request);
        }

        /// <summary>The answer's list="true" element and its total_results.</summary>
        private PageList<T> GetList<T>(string method, object request) where T : new()
        {
            XmlElement root = TopUtils.Invoke(url, appKey, appSecret, method, request);
            PageList<T> page = new PageList<T> { Content = new List<T>() };
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null) continue;
                if (child.Name == "total_results")
                    page.TotalResults = long.Parse(child.InnerText);
                else if (child.GetAttribute("list") == "true")
                    foreach (XmlNode item in child.ChildNodes)
                        if (item is XmlElement)
                            page.Content.Add(TopXmlParser.Parse<T>((XmlElement)item));
            }
            return page;
        }
    }
}

namespace Taobao.Top.Api.Request
{
    public class TaobaokeItemsGetRequest
    {
        public string Fields { get; set; }
        public string Nick { get; set; }
        public string Keyword { get; set; }
        public string Sort { get; set; }
        public int? PageSize { get; set; }
        public int? PageNo { get; set; }
        public string OuterCode { get; set; }
    }

    public class TaobaokeItemsConvertRequest
    {
        public string Fields { get; set; }
        public string Nick { get; set; }
        public string NumIids { get; set; }
        public string OuterCode { get; set; }
    }

    public class TaobaokeItemsDetailGetRequest
    {
        public string Fields { get; set; }
        public string Nick { get; set; }
        public string NumIids { get; set; }
        public string OuterCode { get; set; }
    }
}

namespace Taobao.Top.Api.Domain
{
    public class TaobaokeItem
    {
        public long NumIid { get; set; }
        public string Title { get; set; }
        public string Nick { get; set; }
        public string PicUrl { get; set; }
        public string Price { get; set; }
        public string ClickUrl { get; set; }
        public string Commission { get; set; }
        public string CommissionRate { get; set; }
        public long SellerCreditScore { get; set; }
    }

    public class TaobaokeItemDetail
    {
        public Item Item { get; set; }
        public string ClickUrl { get; set; }
        public long SellerCreditScore { get; set; }
    }

    /// <summary>
    /// Only the fields the site reads are declared; the SDK's Item has many more, and this stub's
    /// parser skips any answer element that has no matching property.
    /// </summary>
    public class Item
    {
        public long NumIid { get; set; }
        public string Title { get; set; }
        public string Nick { get; set; }
        public string PicUrl { get; set; }
        public string Price { get; set; }
        public long Num { get; set; }
        public string ListTime { get; set; }
        public string DelistTime { get; set; }
        public Location Location { get; set; }
    }

    public class Location
    {
        public string State { get; set; }
        public string City { get; set; }
    }
}
