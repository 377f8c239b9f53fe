namespace SRMP.CX
{
    public partial class Select_department
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.WebControls.Label Label10;

        protected global::System.Web.UI.WebControls.Label lblTerm;

        protected global::System.Web.UI.WebControls.DropDownList dropTerm;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.DropDownList dropTeaching;

        protected global::System.Web.UI.WebControls.Button btnInquire;

        protected global::Telerik.Web.UI.RadGrid grdGroup;

        protected global::System.Web.UI.WebControls.XmlDataSource XmlDataSource2;

        protected global::System.Web.UI.WebControls.Button btnLookEvaluate;

        protected global::System.Web.UI.WebControls.Button btnReportDepartment;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
