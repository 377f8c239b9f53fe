namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Detail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadGrid RgDetail;
        protected global::System.Web.UI.WebControls.Button btnDetail;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
