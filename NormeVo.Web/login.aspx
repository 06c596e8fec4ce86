<%@ Page Language="C#" Inherits="NormeVo.Web.login" %>
<html><head><meta charset="utf-8" /><title>登录</title>
<script type="text/javascript">function imgBtnClick(url) { window.open(url, 'qq', 'width=600,height=400'); }</script>
</head>
<body>
<form id="aspnetForm" runat="server">
    <asp:Login ID="LoginUser" runat="server" OnAuthenticate="Login1_Authenticate" />
    <asp:ImageButton ID="imgBtnQQ" runat="server" ImageUrl="" AlternateText="QQ登录" OnClick="imgBtnQQ_Click" />
    <asp:Label ID="labMsg" runat="server" />
    <p><a href="login_taobao.aspx">淘宝登录</a> | <a href="login_sina.aspx">微博登录</a> | <a href="reg.aspx">注册</a></p>
</form>
</body></html>
