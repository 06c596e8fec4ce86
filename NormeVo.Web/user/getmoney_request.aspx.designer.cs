namespace NormeVo.Web.user
{
    public partial class getmoney_request
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;

        protected global::System.Web.UI.WebControls.TextBox txt_money_left;

        protected global::System.Web.UI.WebControls.TextBox txt_money;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label msg;
    }
}
