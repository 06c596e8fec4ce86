namespace NormeVo.Web.admin
{
    public partial class seo
    {
        protected global::System.Web.UI.WebControls.TextBox txt_keywords;

        protected global::System.Web.UI.WebControls.TextBox txt_description;

        protected global::System.Web.UI.WebControls.TextBox txt_top_ad;

        protected global::System.Web.UI.WebControls.TextBox txt_task_monitor_seconds;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;

        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;

        protected global::System.Web.UI.WebControls.TextBox txt_des3_key;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected global::System.Web.UI.WebControls.TextBox TextBox_passport_id;

        protected global::System.Web.UI.WebControls.TextBox TextBox_passport_key;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label msg;
    }
}
