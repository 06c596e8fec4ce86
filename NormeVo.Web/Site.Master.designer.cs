namespace NormeVo.Web
{
    public partial class Site
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder TitleContent;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
