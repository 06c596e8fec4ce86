namespace NormeVo.Web.admin
{
    public partial class config
    {
        protected global::System.Web.UI.WebControls.TextBox txt_site_name;

        protected global::System.Web.UI.WebControls.TextBox txt_stat_code;

        protected global::System.Web.UI.WebControls.TextBox txt_home_title;

        protected global::System.Web.UI.WebControls.TextBox txt_icp;

        protected global::System.Web.UI.WebControls.TextBox txt_domain;

        protected global::System.Web.UI.WebControls.TextBox txt_url;

        protected global::System.Web.UI.WebControls.TextBox txt_copyright;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label msg;
    }
}
