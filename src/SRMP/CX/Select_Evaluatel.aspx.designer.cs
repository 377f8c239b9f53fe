namespace SRMP.CX
{
    public partial class Select_Evaluatel
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
        protected global::Telerik.Web.UI.RadScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblQueryClass;
        protected global::System.Web.UI.WebControls.TextBox txtQueryClass;
        protected global::System.Web.UI.WebControls.Label lblQueryTeacher;
        protected global::System.Web.UI.WebControls.TextBox txtQueryTeacher;
        protected global::System.Web.UI.WebControls.Label lblGroup;
        protected global::System.Web.UI.WebControls.DropDownList dropGroup;
        protected global::System.Web.UI.WebControls.Label lblDepartment;
        protected global::System.Web.UI.WebControls.DropDownList dropDepartment;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList dropClassNum;
        protected global::System.Web.UI.WebControls.Label lblClassType;
        protected global::System.Web.UI.WebControls.DropDownList dropDivisionType;
        protected global::System.Web.UI.WebControls.Label lblStartTime;
        protected global::Telerik.Web.UI.RadDatePicker dtpStartTime;
        protected global::System.Web.UI.WebControls.Label lblEndTime;
        protected global::Telerik.Web.UI.RadDatePicker dtpEndTime;
        protected global::System.Web.UI.WebControls.Button btnQuery;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
        protected global::System.Web.UI.WebControls.Button btnClass;
        protected global::System.Web.UI.WebControls.Button btnTeachingPlan;
        protected global::System.Web.UI.WebControls.Button btnkan;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
