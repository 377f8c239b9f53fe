namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard_Look
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblTeacherNo;

        protected global::System.Web.UI.WebControls.Label lblTeacherName;

        protected global::System.Web.UI.WebControls.Label lblDepartment;

        protected global::System.Web.UI.WebControls.Label lblWeave;

        protected global::System.Web.UI.WebControls.Label lblCardType;

        protected global::System.Web.UI.WebControls.TextBox txtCardNum;

        protected global::System.Web.UI.WebControls.TextBox txtRemark;

        protected global::System.Web.UI.WebControls.Button btnSure;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
