<%@ Page Language="C#" Inherits="NormeVo.Web.claim" %>
<html><head><meta charset="utf-8" /><title>认领订单</title></head>
<body>
<form id="aspnetForm" runat="server">
<table class="claim">
<tr><th>商品</th><td class="item_title">{item:item_title}</td></tr>
<tr><th>数量</th><td class="item_num">{item:item_num}</td></tr>
<tr><th>订单号</th><td class="trade_id">{item:trade_id_hidden}</td></tr>
<tr><th>金额</th><td class="pay_price">{item:pay_price}</td></tr>
<tr><th>返现比率</th><td class="rate">{item:fact_commission_rate}</td></tr>
<tr><th>返现</th><td class="cashback">{item:fact_commission}</td></tr>
<tr><th>状态</th><td class="status">{item:status_text}</td></tr>
</table>
{template:status_0}
    淘宝订单号 <asp:TextBox ID="txt_trade_id" runat="server" /><br />
    支付宝 <asp:TextBox ID="txt_alipay" runat="server" Text="{user:alipay}" /><br />
    支付宝姓名 <asp:TextBox ID="txt_alipay_name" runat="server" Text="{user:alipay_name}" /><br />
    <asp:Button ID="btn1" runat="server" Text="认领" OnClick="btn1_Click" />
{/template:status_0}
<asp:Label ID="msg" runat="server" CssClass="msg" />
<asp:Label ID="msg1" runat="server" CssClass="msg1" />
<asp:Label ID="msg2" runat="server" CssClass="msg2" />
</form>
</body></html>
