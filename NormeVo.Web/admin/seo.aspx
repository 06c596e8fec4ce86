<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.seo" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    关键字 <asp:TextBox ID="txt_keywords" runat="server" /><br />
    描述 <asp:TextBox ID="txt_description" runat="server" /><br />
    顶部广告 <asp:TextBox ID="txt_top_ad" runat="server" TextMode="MultiLine" /><br />
    任务间隔(秒) <asp:TextBox ID="txt_task_monitor_seconds" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_task_monitor_seconds" ErrorMessage="请输入任务间隔" />
    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txt_task_monitor_seconds" Type="Integer" MinimumValue="1" MaximumValue="86400" ErrorMessage="任务间隔应在1到86400秒之间" /><br />
    3DES密钥 <asp:TextBox ID="txt_des3_key" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_des3_key" ErrorMessage="请输入3DES密钥" /><br />
    通行证ID <asp:TextBox ID="TextBox_passport_id" runat="server" /><br />
    通行证密钥 <asp:TextBox ID="TextBox_passport_key" runat="server" /><br />
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</asp:Content>
