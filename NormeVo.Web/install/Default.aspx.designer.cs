namespace NormeVo.Web.install
{
    public partial class _default
    {
        protected global::System.Web.UI.WebControls.TextBox txt_uid;

        protected global::System.Web.UI.WebControls.TextBox txt_pwd;

        protected global::System.Web.UI.WebControls.TextBox txt_site_name;

        protected global::System.Web.UI.WebControls.TextBox txt_home_title;

        protected global::System.Web.UI.WebControls.TextBox txt_domain;

        protected global::System.Web.UI.WebControls.TextBox txt_url;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label msg;
    }
}
