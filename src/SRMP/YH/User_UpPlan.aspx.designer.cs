namespace SRMP.YH
{
    public partial class User_UpPlan
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadGrid grdPlan;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
    }
}
