using System;

namespace NormeVo.Models
{
    ///<summary>
    ///申诉的订单
    ///</summary>
    public class ClaimModel
    {
        ///<summary>
        ///编号
        ///</summary>
        public long id {get; set;}
        ///<summary>
        ///自定义跟踪参数
        ///</summary>
        public string outer_code {get; set;}
        ///<summary>
        ///订单编号
        ///跳转到http://trade.taobao.com/trade/detail/tradeSnap.htm?tradeId=xxx
        ///</summary>
        public long trade_id {get; set;}
        ///<summary>
        ///交易时间
        ///</summary>
        public DateTime pay_time {get; set;}
        ///<summary>
        ///商品编号
        ///</summary>
        public long num_iid {get; set;}
        ///<summary>
        ///商品名称
        ///</summary>
        public string item_title {get; set;}
        ///<summary>
        ///商家
        ///</summary>
        public string shop_title {get; set;}
        ///<summary>
        ///成交价
        ///</summary>
        public decimal pay_price {get; set;}
        ///<summary>
        ///成交数量
        ///</summary>
        public long item_num {get; set;}
        ///<summary>
        ///佣金比率
        ///</summary>
        public decimal commission_rate {get; set;}
        ///<summary>
        ///预估收入
        ///</summary>
        public decimal commission {get; set;}
        ///<summary>
        ///返现比例
        ///</summary>
        public decimal bonus_percentage {get; set;}
        ///<summary>
        ///返现金额
        ///</summary>
        public decimal bonus {get; set;}
        ///<summary>
        ///状态
        ///1 成功
        ///0 正在审核
        ///-1 失败
        ///</summary>
        public int status {get; set;}
        ///<summary>
        ///填写的订单号
        ///</summary>
        public long input_trade_id {get; set;}
        ///<summary>
        ///支付宝
        ///</summary>
        public string alipay {get; set;}
        ///<summary>
        ///支付宝用户姓名
        ///</summary>
        public string alipay_name {get; set;}
        ///<summary>
        ///ip
        ///</summary>
        public string ip {get; set;}
        ///<summary>
        ///实际返佣比例
        ///</summary>
        public decimal fact_commission_rate {get; set;}
        ///<summary>
        ///实际收入
        ///</summary>
        public decimal fact_commission {get; set;}
        ///<summary>
        ///申诉时间
        ///</summary>
        public DateTime claim_time {get; set;}
    }
}
