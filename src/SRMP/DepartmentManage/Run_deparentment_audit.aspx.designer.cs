namespace SRMP.DepartmentManage
{
    public partial class Run_deparentment_audit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager2;

        protected global::System.Web.UI.WebControls.DropDownList DropYear;

        protected global::System.Web.UI.WebControls.DropDownList DropMonth;

        protected global::System.Web.UI.WebControls.DropDownList DropPrizeType;

        protected global::System.Web.UI.WebControls.DropDownList DropWeave;

        protected global::System.Web.UI.WebControls.Button BtnSearch;

        protected global::Telerik.Web.UI.RadGrid RgDeparentment;

        protected global::System.Web.UI.WebControls.XmlDataSource XmlDataSource1;

        protected global::System.Web.UI.WebControls.HyperLink lnkTabFiles;

        protected global::System.Web.UI.WebControls.Button btnDetail;

        protected global::System.Web.UI.WebControls.Button BtnAudit;

        protected global::System.Web.UI.WebControls.Button BtnCancelAudit;

        protected global::System.Web.UI.WebControls.Button btnClear;

        protected global::System.Web.UI.WebControls.Button btnImport;

        protected global::System.Web.UI.WebControls.Button BtnExport;

        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager2;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
