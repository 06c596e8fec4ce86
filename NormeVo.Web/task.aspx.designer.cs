namespace NormeVo.Web
{
    public partial class task
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
