namespace NormeVo.Web
{
    public partial class login_sina
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
