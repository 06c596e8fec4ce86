namespace NormeVo.Web
{
    public partial class claim
    {
        protected global::System.Web.UI.WebControls.TextBox txt_trade_id;

        protected global::System.Web.UI.WebControls.TextBox txt_alipay;

        protected global::System.Web.UI.WebControls.TextBox txt_alipay_name;

        protected global::System.Web.UI.WebControls.Button btn1;

        protected global::System.Web.UI.WebControls.Label msg;

        protected global::System.Web.UI.WebControls.Label msg1;

        protected global::System.Web.UI.WebControls.Label msg2;
    }
}
