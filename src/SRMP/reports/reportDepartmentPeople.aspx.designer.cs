namespace SRMP.reports
{
    public partial class reportDepartmentPeople
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
    }
}
