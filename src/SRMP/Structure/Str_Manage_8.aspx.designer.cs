namespace SRMP.Structure
{
    public partial class Str_Manage_8
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadDatePicker dtpEndTime;
        protected global::System.Web.UI.WebControls.TextBox txtEndCause;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
