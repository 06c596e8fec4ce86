<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.user_details" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<table class="details">
<tr><th>id</th><td class="id">{item:id}</td></tr>
<tr><th>uid</th><td class="uid">{item:uid}</td></tr>
<tr><th>email</th><td class="email">{item:email}</td></tr>
<tr><th>alipay</th><td class="alipay">{item:alipay}</td></tr>
<tr><th>alipay_name</th><td class="alipay_name">{item:alipay_name}</td></tr>
<tr><th>introducer</th><td class="introducer">{item:introducer}</td></tr>
<tr><th>qq</th><td class="qq">{item:qq}</td></tr>
<tr><th>tel</th><td class="tel">{item:tel}</td></tr>
<tr><th>reg_time</th><td class="reg_time">{item:reg_time}</td></tr>
<tr><th>reg_ip</th><td class="reg_ip">{item:reg_ip}</td></tr>
<tr><th>login_time</th><td class="login_time">{item:login_time}</td></tr>
<tr><th>login_ip</th><td class="login_ip">{item:login_ip}</td></tr>
<tr><th>is_admin_text</th><td class="is_admin_text">{item:is_admin_text}</td></tr>
</table>
    新密码 <asp:TextBox ID="txt_new_pwd" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_new_pwd" ErrorMessage="请输入新密码" />
    <asp:Button ID="btn1" runat="server" Text="修改密码" OnClick="btn1_Click" />
    <asp:Label ID="msg" runat="server" />
</asp:Content>
