namespace NormeVo.Web.admin
{
    public partial class import_report
    {
        protected global::System.Web.UI.WebControls.TextBox txt_start;

        protected global::System.Web.UI.WebControls.TextBox txt_end;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label msg;
    }
}
