namespace NormeVo.Web
{
    public partial class searchagain
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
