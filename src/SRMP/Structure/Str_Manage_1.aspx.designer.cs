namespace SRMP.Structure
{
    public partial class Str_Manage_1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip1;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage1;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::Telerik.Web.UI.RadTreeView RadTreeView1;
        protected global::Telerik.Web.UI.RadTreeViewContextMenu MainContextMenu1;
        protected global::Telerik.Web.UI.RadTreeViewContextMenu MainContextMenu2;
        protected global::Telerik.Web.UI.RadTreeViewContextMenu MainContextMenu3;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherNo;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherName;
        protected global::System.Web.UI.WebControls.DropDownList dropTeacherState;
        protected global::System.Web.UI.WebControls.DropDownList dropTeacherWeave;
        protected global::System.Web.UI.WebControls.Button btnTab1Confirm;
        protected global::Telerik.Web.UI.RadGrid grdTab1DataShow;
        protected global::System.Web.UI.WebControls.Button btnTab1Detail;
        protected global::System.Web.UI.WebControls.Button btnTab1Transfer;
        protected global::Telerik.Web.UI.RadPageView RadPageView2;
        protected global::System.Web.UI.WebControls.DropDownList dropStructure;
        protected global::System.Web.UI.WebControls.DropDownList dropHistory;
        protected global::System.Web.UI.WebControls.Button btnTab2Confirm;
        protected global::Telerik.Web.UI.RadGrid grdTab2DataShow;
        protected global::System.Web.UI.WebControls.Button btnDepartmentPop;
        protected global::System.Web.UI.WebControls.Button btnTab2Detail;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
