namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Detail_Detail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox TxtUserLog;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::Telerik.Web.UI.RadGrid RgD_Detail;
        protected global::System.Web.UI.WebControls.Button BtnCacel;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
