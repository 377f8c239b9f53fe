namespace SRMP.Structure
{
    public partial class StructureManage3
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblTeachersNo;
        protected global::System.Web.UI.WebControls.Label lblTeachersName;
        protected global::System.Web.UI.WebControls.Label lblDepartmentName;
        protected global::System.Web.UI.WebControls.Label lblTeachersJob;
        protected global::System.Web.UI.WebControls.Label lblTeachersWeave;
        protected global::System.Web.UI.WebControls.Label lblTeachersState;
        protected global::System.Web.UI.WebControls.Label lblHistory;
        protected global::System.Web.UI.WebControls.Label lblAddTime;
        protected global::System.Web.UI.WebControls.Label lblLeaveTime;
        protected global::System.Web.UI.WebControls.Label lblRemarks;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
