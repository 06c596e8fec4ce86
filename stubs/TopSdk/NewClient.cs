// Stand-in for the newer Taobao SDK generation (Top.Api), written from the site's calls.
using System.Collections.Generic;
using Taobao.Top.Api.Parser;
using Taobao.Top.Api.Util;

namespace Top.Api
{
    /// <summary>
    /// Empty here. The SDK's TopResponse carries the error code and message and an IsError flag,
    /// while this stub reports an error answer by throwing TopException from TopUtils.Invoke.
    /// </summary>
    public abstract class TopResponse
    {
    }

    /// <summary>
    /// The SDK's request interface also declares GetParameters and Validate; this stub has neither
    /// and reads the parameters from public properties by reflection.
    /// </summary>
    public interface ITopRequest<T> where T : TopResponse
    {
        string GetApiName();
    }

    public interface ITopClient
    {
        T Execute<T>(ITopRequest<T> request) where T : TopResponse, new();
    }

    public class DefaultTopClient : ITopClient
    {
        private readonly string url, appKey, appSecret;

        public DefaultTopClient(string url, string appKey, string appSecret)
        {
            this.url = url;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        public T Execute<T>(ITopRequest<T> request) where T : TopResponse, new()
        {
            return TopXmlParser.Parse<T>(TopUtils.Invoke(url, appKey, appSecret, request.GetApiName(), request));
        }
    }
}

namespace Top.Api.Request
{
    using Top.Api.Response;

    public class TaobaokeItemsDetailGetRequest : ITopRequest<TaobaokeItemsDetailGetResponse>
    {
        public string Fields { get; set; }
        public string NumIids { get; set; }
        public string OuterCode { get; set; }
        public string GetApiName() { return "taobao.taobaoke.items.detail.get"; }
    }

    public class TaobaokeReportGetRequest : ITopRequest<TaobaokeReportGetResponse>
    {
        public string Fields { get; set; }
        public string Date { get; set; }
        public string GetApiName() { return "taobao.taobaoke.report.get"; }
    }
}

namespace Top.Api.Response
{
    using Top.Api.Domain;

    public class TaobaokeItemsDetailGetResponse : TopResponse
    {
        public List<TaobaokeItemDetail> TaobaokeItemDetails { get; set; }
    }

    public class TaobaokeReportGetResponse : TopResponse
    {
        public TaobaokeReport TaobaokeReport { get; set; }
    }
}

namespace Top.Api.Domain
{
    public class TaobaokeItem
    {
    }

    /// <summary>The same detail as the older generation's.</summary>
    public class TaobaokeItemDetail : Taobao.Top.Api.Domain.TaobaokeItemDetail
    {
    }

    public class TaobaokeReport
    {
        public List<TaobaokeReportMember> TaobaokeReportMembers { get; set; }
    }

    public class TaobaokeReportMember
    {
        public string AppKey { get; set; }
        public string OuterCode { get; set; }
        public long TradeId { get; set; }
        public string PayTime { get; set; }
        public string PayPrice { get; set; }
        public long NumIid { get; set; }
        public string ItemTitle { get; set; }
        public long ItemNum { get; set; }
        public long CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string ShopTitle { get; set; }
        public string CommissionRate { get; set; }
        public string Commission { get; set; }
        public string SellerNick { get; set; }
    }
}
