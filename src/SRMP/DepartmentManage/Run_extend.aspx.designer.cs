namespace SRMP.DepartmentManage
{
    public partial class Run_extend
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager2;
        protected global::System.Web.UI.WebControls.DropDownList DropYear;
        protected global::System.Web.UI.WebControls.DropDownList DropMonth;
        protected global::System.Web.UI.WebControls.DropDownList DropPrizeType;
        protected global::System.Web.UI.WebControls.DropDownList DropCardType;
        protected global::System.Web.UI.WebControls.DropDownList DropWeave;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::Telerik.Web.UI.RadGrid RgAllPrizeExtend;
        protected global::System.Web.UI.WebControls.HyperLink lnkTabFiles;
        protected global::System.Web.UI.WebControls.Button btnNewExtend;
        protected global::System.Web.UI.WebControls.Button btnExtendUpdate;
        protected global::System.Web.UI.WebControls.Button btnSpecial;
        protected global::System.Web.UI.WebControls.Button btnDetail;
        protected global::System.Web.UI.WebControls.Button BtnAudit;
        protected global::System.Web.UI.WebControls.Button BtnCancelAudit;
        protected global::System.Web.UI.WebControls.Button BtnExport;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager2;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
