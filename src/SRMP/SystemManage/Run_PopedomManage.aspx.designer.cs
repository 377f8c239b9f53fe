namespace SRMP.SystemManage
{
    public partial class Run_PopedomManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox txtLog;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.DropDownList dropOrgStructure;
        protected global::System.Web.UI.WebControls.DropDownList drpXStructure;
        protected global::System.Web.UI.WebControls.DropDownList drpState;
        protected global::System.Web.UI.WebControls.DropDownList drpZState;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
        protected global::System.Web.UI.WebControls.Button btnDetail;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
