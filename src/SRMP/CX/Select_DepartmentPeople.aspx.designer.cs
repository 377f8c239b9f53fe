namespace SRMP.CX
{
    public partial class Select_DepartmentPeople
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblTeacherNo;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherNo;
        protected global::System.Web.UI.WebControls.Label lblTeacherName;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherName;
        protected global::System.Web.UI.WebControls.Label lblWeave;
        protected global::System.Web.UI.WebControls.DropDownList dropWeave;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
        protected global::System.Web.UI.WebControls.Button btnImport;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
