<%@ Page Language="C#" Inherits="NormeVo.Web.searchagain" %>
<html><head><meta charset="utf-8" /><title>在结果中搜索</title></head>
<body>
<form id="aspnetForm" runat="server">
    <asp:TextBox ID="TextBox1" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="再搜索" OnClick="Button1_Click" />
</form>
</body></html>
