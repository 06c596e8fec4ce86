namespace NormeVo.Web.admin
{
    public partial class returngo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
