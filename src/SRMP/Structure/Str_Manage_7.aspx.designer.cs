namespace SRMP.Structure
{
    public partial class Str_Manage_7
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox txtStructureName;
        protected global::Telerik.Web.UI.RadDatePicker dtpTime;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
