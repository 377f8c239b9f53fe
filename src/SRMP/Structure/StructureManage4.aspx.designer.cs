namespace SRMP.Structure
{
    public partial class StructureManage4
    {
        protected global::System.Web.UI.WebControls.Label lblTeacherNo;
        protected global::System.Web.UI.WebControls.Label lblTeacherName;
        protected global::System.Web.UI.WebControls.Label lblDepartment;
        protected global::System.Web.UI.WebControls.Label lblJob;
        protected global::System.Web.UI.WebControls.DropDownList dropAddDepartment;
        protected global::System.Web.UI.WebControls.ListBox lstAlljob;
        protected global::System.Web.UI.WebControls.ListBox lstSelectedJob;
        protected global::Telerik.Web.UI.RadDatePicker dtpFlowTime;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnLeaveDepartment;
        protected global::System.Web.UI.WebControls.Button brnCancel;
    }
}
