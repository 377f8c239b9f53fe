namespace SRMP.Structure
{
    public partial class Str_Manage_9
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.WebControls.ListBox lstExisting;

        protected global::Telerik.Web.UI.RadDatePicker dtpAddTime;

        protected global::System.Web.UI.WebControls.ListBox lstSelectionPop;

        protected global::System.Web.UI.WebControls.Button btnAdd;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.ListBox lstSelectedPop;

        protected global::System.Web.UI.WebControls.Button btnSure;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
