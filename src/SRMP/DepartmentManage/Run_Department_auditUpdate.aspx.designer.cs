namespace SRMP.DepartmentManage
{
    public partial class Run_Department_auditUpdate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label LblTeacherId;

        protected global::System.Web.UI.WebControls.TextBox TxtName;

        protected global::System.Web.UI.WebControls.TextBox TxtMoney;

        protected global::System.Web.UI.WebControls.Button BtnConfirm;

        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
