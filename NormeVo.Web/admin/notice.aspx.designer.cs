namespace NormeVo.Web.admin
{
    public partial class notice
    {
        protected global::FredCK.FCKeditorV2.FCKeditor txt_notice;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label msg;
    }
}
