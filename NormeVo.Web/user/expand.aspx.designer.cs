namespace NormeVo.Web.user
{
    public partial class expand
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText txt_url;
    }
}
