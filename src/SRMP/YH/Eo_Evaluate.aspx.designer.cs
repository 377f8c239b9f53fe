namespace SRMP.YH
{
    public partial class Eo_Evaluate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblClassName;
        protected global::System.Web.UI.WebControls.TextBox txtClassName;
        protected global::System.Web.UI.WebControls.Label lblTeacherName;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherName;
        protected global::System.Web.UI.WebControls.Label lblStartTime;
        protected global::Telerik.Web.UI.RadDatePicker dtpStartTime;
        protected global::System.Web.UI.WebControls.Label lblEndTime;
        protected global::Telerik.Web.UI.RadDatePicker dtpEndTime;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::Telerik.Web.UI.RadGrid gridShowData;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
