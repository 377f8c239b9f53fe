namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherNo;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherName;
        protected global::System.Web.UI.WebControls.DropDownList dropCardType;
        protected global::System.Web.UI.WebControls.TextBox txtCardNum;
        protected global::System.Web.UI.WebControls.DropDownList dropDepartment;
        protected global::System.Web.UI.WebControls.DropDownList dropWeave;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
        protected global::System.Web.UI.WebControls.HyperLink lnkTabFiles;
        protected global::System.Web.UI.WebControls.Button btnDetail;
        protected global::System.Web.UI.WebControls.Button btnCardType;
        protected global::System.Web.UI.WebControls.Button btnPrizeType;
        protected global::System.Web.UI.WebControls.Button btnInsert;
        protected global::System.Web.UI.WebControls.Button btnEduce;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
