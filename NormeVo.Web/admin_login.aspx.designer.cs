namespace NormeVo.Web
{
    public partial class admin_login
    {
        protected global::System.Web.UI.WebControls.Login Login1;
    }
}
