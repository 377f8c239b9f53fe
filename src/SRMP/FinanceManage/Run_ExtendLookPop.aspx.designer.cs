namespace SRMP.FinanceManage
{
    public partial class Run_ExtendLookPop
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.WebControls.DropDownList DropYear;

        protected global::System.Web.UI.WebControls.DropDownList DropMonth;

        protected global::System.Web.UI.WebControls.TextBox txtTeacherNo;

        protected global::System.Web.UI.WebControls.TextBox txtTeacherName;

        protected global::System.Web.UI.WebControls.Button btnSure;

        protected global::Telerik.Web.UI.RadGrid RadDataShow;

        protected global::System.Web.UI.WebControls.Button btnPopExtendReport;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
