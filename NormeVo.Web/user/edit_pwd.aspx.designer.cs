namespace NormeVo.Web.user
{
    public partial class edit_pwd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
        protected global::System.Web.UI.WebControls.TextBox txt_old_pwd;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_new_pwd;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txt_confirm_pwd;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label msg;
    }
}
