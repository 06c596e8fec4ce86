<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.report_details" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<table class="details">
<tr><th>id</th><td class="id">{item:id}</td></tr>
<tr><th>item_title</th><td class="item_title">{item:item_title}</td></tr>
<tr><th>shop_title</th><td class="shop_title">{item:shop_title}</td></tr>
<tr><th>category_name</th><td class="category_name">{item:category_name}</td></tr>
<tr><th>seller_nick</th><td class="seller_nick">{item:seller_nick}</td></tr>
<tr><th>num_iid</th><td class="num_iid">{item:num_iid}</td></tr>
<tr><th>trade_id</th><td class="trade_id">{item:trade_id}</td></tr>
<tr><th>outer_code</th><td class="outer_code">{item:outer_code}</td></tr>
<tr><th>pay_price</th><td class="pay_price">{item:pay_price}</td></tr>
<tr><th>pay_time</th><td class="pay_time">{item:pay_time}</td></tr>
<tr><th>status_text</th><td class="status_text">{item:status_text}</td></tr>
<tr><th>commission_rate</th><td class="commission_rate">{item:commission_rate}</td></tr>
<tr><th>commission</th><td class="commission">{item:commission}</td></tr>
<tr><th>fact_commission_rate</th><td class="fact_commission_rate">{item:fact_commission_rate}</td></tr>
<tr><th>fact_commission</th><td class="fact_commission">{item:fact_commission}</td></tr>
<tr><th>bonus</th><td class="bonus">{item:bonus}</td></tr>
<tr><th>bonus_percentage</th><td class="bonus_percentage">{item:bonus_percentage}</td></tr>
<tr><th>item_num</th><td class="item_num">{item:item_num}</td></tr>
<tr><th>alipay</th><td class="alipay">{item:alipay}</td></tr>
<tr><th>alipay_name</th><td class="alipay_name">{item:alipay_name}</td></tr>
<tr><th>ip</th><td class="ip">{item:ip}</td></tr>
</table>
    <asp:DropDownList ID="ddl_status" runat="server">
        <asp:ListItem Value="-1">失败</asp:ListItem><asp:ListItem Value="0">正在审核</asp:ListItem>
        <asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="2">已领取</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btn1" runat="server" Text="修改状态" OnClick="btn1_Click" />
    <asp:Label ID="msg" runat="server" />
</asp:Content>
