namespace NormeVo.Web.admin
{
    public partial class user_details
    {
        protected global::System.Web.UI.WebControls.TextBox txt_new_pwd;
        protected global::System.Web.UI.WebControls.Button btn1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Label msg;
    }
}
