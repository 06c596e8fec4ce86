namespace NormeVo.Web
{
    public partial class login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;

        protected global::System.Web.UI.WebControls.Login LoginUser;

        protected global::System.Web.UI.WebControls.Label labMsg;
    }
}
