/*
 * Renders an item landing page for a promotion link. The page markup is captured and query-string
 * values are HTML-encoded into it. When the id parameter carries an item number with a seven-digit
 * rebate suffix, item details fetched from the Taobaoke API fill the item placeholders. Page_Load
 * runs first and handles a posted save by recording the buyer's mobile number through GotoItemDAL.
 * Redirects are only issued for absolute addresses on taobao.com or its subdomains, as checked by
 * IsTaobaoUrl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.Security.AntiXss;
using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;
using Taobao.Top.Api;
using Taobao.Top.Api.Request;
using Taobao.Top.Api.Response;
using Taobao.Top.Api.Domain;

namespace NormeVo.Web
{
    public partial class gotoitem : System.Web.UI.Page
    {
        /// <summary>
        /// 输出重写获取Html后的HTML源码
        /// </summary>
        /// <param name="writer">System.Web.UI.HtmlTextWriter</param>
        protected override void Render(HtmlTextWriter writer)
        {
            //System.IO.StringWriter对象实现文本读写器 
            StringWriter sw = new StringWriter();
            //HtmlTextWriter类，以特定方式重写文件，如果System.Web.UI.Control类和HTML文件同时使用时，
            //如果有必要，可以指定数据的输送格式。
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            //采用基类的Render方法，生成静态网页
            base.Render(htw);
            //关闭HtmlTextWriter
            htw.Close();
            //关闭StringWriter
            sw.Close();
            //将生成的内存数据转为String
            string html = sw.ToString();

            ConfigModel config = ConfigDAL.Load();
            UserModel umodel = UserCookiesInfo.Load();

            //取得地址栏参数
            string id = Request.QueryString["id"];
            string ClickUrl = Request.QueryString["ClickUrl"];
            html = html.Replace("{QueryString:id}", HttpUtility.HtmlEncode(id));
            html = html.Replace("{QueryString:ClickUrl}", HttpUtility.HtmlEncode(ClickUrl));

            string numIid = "";
            string outerCode = "";
            string new_Commission = "";

            // A logged-in visitor with a Taobao click URL is sent straight on; Response.Redirect
            // ends the response, so the rendered page is never written.
            if(umodel.id>0 && IsTaobaoUrl(ClickUrl)){
                Response.Redirect(ClickUrl);
            }


            //id 为商品编号加 7 位返现数字
            if (!string.IsNullOrEmpty(id) && System.Text.RegularExpressions.Regex.IsMatch(id, @"^\d{8,}$"))
            {
                // The last seven characters are the rebate code and the rest the item number: for
                // id 123456780001250, numIid is 12345678 and outerCode 0001250.
                numIid = id.Substring(0, id.Length - 7);
                outerCode = id.Substring(id.Length - 7, 7);

                // The rebate code is read as hundredths, so 0001250 becomes 1250 / 100 = 12.5.
                new_Commission = (decimal.Parse(outerCode) / 100).ToString();
                string TKUserId = umodel.id.ToString();


                // The outer code sent to the API is the visitor's user id, not the seven-digit
                // suffix, which only feeds the displayed commission.
                TaobaokeItemDetail di = TKDetail(config, numIid, TKUserId);
                // When the API returns no item, the item placeholders stay in the page unreplaced.
                if (di != null)
                    html = html.Replace("{item:Title}", HttpUtility.HtmlEncode(di.Item.Title))
                        .Replace("{item:PicUrl}", HttpUtility.HtmlEncode(di.Item.PicUrl))
                        .Replace("{item:Nick}", HttpUtility.HtmlEncode(di.Item.Nick))
                        .Replace("{item:Price}", HttpUtility.HtmlEncode(di.Item.Price))
                        .Replace("{item:Num}", di.Item.Num.ToString())
                        .Replace("{item:ListTime}", HttpUtility.HtmlEncode(di.Item.ListTime))
                        .Replace("{item:DelistTime}", HttpUtility.HtmlEncode(di.Item.DelistTime))
                        .Replace("{item:Location.State}", HttpUtility.HtmlEncode(di.Item.Location.State))
                        .Replace("{item:Location.City}", HttpUtility.HtmlEncode(di.Item.Location.City))
                        .Replace("{item:SellerCreditScore}", di.SellerCreditScore.ToString())
                        .Replace("{new_Commission}", new_Commission)
                        .Replace("{config:normevo_unit}", config.normevo_unit);
                

            }

            writer.Write(html);
        }

        /// <summary>
        /// Builds a new client from configuration on every call and asks for one item's details
        /// under the configured nick. Only the first returned item is used, and null comes back
        /// when the list is empty.
        /// </summary>
        public TaobaokeItemDetail TKDetail(ConfigModel config,string numIids, string outerCode)
        {


            TopXmlRestClient client = new TopXmlRestClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
            TaobaokeItemsDetailGetRequest req = new TaobaokeItemsDetailGetRequest();

            req.Fields = "iid,detail_url,num_iid,title,nick,type,cid,desc,pic_url,num,list_time,delist_time,stuff_status,location,price,post_fee,express_fee,ems_fee,has_discount,freight_payer,seller_credit_score,shop_click_url,click_url";
            req.Nick = config.taobaoke_nick_name;
            req.NumIids = numIids;

            req.OuterCode = outerCode;



            PageList<TaobaokeItemDetail> items = client.TaobaokeItemsDetailGet(req);
            if (items.Content.Count > 0)
            {
                return items.Content[0];
            }
            else
            {
                return null;
            }

        }



        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before Render, so a posted save is handled, and can redirect, before
            // any markup is produced.
            if (Request.Form["action"] == "save")
            {
                //写入数据库


                string mobile = Request.Form["mobile"];
                string goods_id = Request.Form["id"];
                // Strips the same seven-character suffix Render strips, so the posted id must be
                // longer than seven characters; the remaining digits are parsed as the item
                // number.
                long product_id = long.Parse(goods_id.Substring(0, goods_id.Length - 7));



                GotoItemDAL.buy(product_id, mobile);

                //淘宝联盟链接（只跳转到淘宝的地址）
                if (IsTaobaoUrl(Request.Form["ClickUrl"]))
                    Response.Redirect(Request.Form["ClickUrl"]);

            }
        }

        /// <summary>
        /// 推广链接是否指向淘宝（taobao.com 及其子域名）
        /// </summary>
        static bool IsTaobaoUrl(string url)
        {
            Uri uri;
            // The host must be exactly taobao.com or end in .taobao.com. A subdomain such as
            // item.taobao.com passes, but a host merely ending in taobao.com without the dot
            // fails. Relative, null or malformed addresses fail TryCreate.
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Host == "taobao.com" || uri.Host.EndsWith(".taobao.com"));
        }

        /// <summary>
        /// Converts one item number into a Taobaoke promotion item under the configured nick and
        /// outer code, returning the first result or null when none comes back.
        /// </summary>
        public TaobaokeItem TaobaokeItemConvert(string numId, string outerCode)
        {
            ConfigModel config = ConfigDAL.Load();
            TopXmlRestClient client = new TopXmlRestClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
            TaobaokeItemsConvertRequest req = new TaobaokeItemsConvertRequest();
            req.Fields = "pic_url,nick,price,click_url,seller_credit_score,title,volume,keyword_click_url,taobaoke_cat_click_url,shop_click_url,commission,commission_rate,num_iid";
            
            req.Nick = config.taobaoke_nick_name;
            req.NumIids = numId;
            req.OuterCode = outerCode;

            PageList<TaobaokeItem> list = client.TaobaokeItemsConvert(req);
            if (list.Content.Count > 0)
            {
                return list.Content[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the client's page of items for a keyword search, sorted and paged as the caller
        /// asks.
        /// </summary>
        public PageList<TaobaokeItem> TaobaokeItemGet(int pageSize, int pageNo, string keyword, string outerCode, string sort)
        {
            ConfigModel config = ConfigDAL.Load();
            TopXmlRestClient client = new TopXmlRestClient(config.taobaoke_app_url, config.taobaoke_app_key, config.taobaoke_app_secret);
            TaobaokeItemsGetRequest req = new TaobaokeItemsGetRequest();
            req.Nick = config.taobaoke_nick_name;
            req.Keyword = keyword;
            req.Sort = sort;
            req.PageSize = pageSize;
            req.PageNo = pageNo;
            req.OuterCode = outerCode;
            req.Fields = "pic_url,nick,price,click_url,seller_credit_score,title,volume,keyword_click_url,taobaoke_cat_click_url,shop_click_url,commission,commission_rate,num_iid";
            return client.TaobaokeItemsGet(req);
        }

        public string GetIid(string url)
        {
            // Lowercasing first lets the later Regex.Match, which has no IgnoreCase option, find
            // the same text IsMatch found.
            url = url.ToLower();
            string[] reg = new string[] {
		@"id=([0-9]*[1-9][0-9]*)"};
            foreach (string key in reg)
            {
                if (Regex.IsMatch(url, key, RegexOptions.IgnoreCase))
                {
                    return V6.RemoveHtml(Regex.Match(url, key).Groups[1].ToString()).Trim();
                }
            }
            return string.Empty;
        }

    }
}
