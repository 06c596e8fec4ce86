namespace NormeVo.Web
{
    public partial class login_taobao
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
