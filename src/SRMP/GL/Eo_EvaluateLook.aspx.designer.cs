namespace SRMP.GL
{
    public partial class Eo_EvaluateLook
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtQueryTeacher;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.DropDownList dropDepartment;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList dropGroup;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
        protected global::System.Web.UI.WebControls.Button btnClose;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
