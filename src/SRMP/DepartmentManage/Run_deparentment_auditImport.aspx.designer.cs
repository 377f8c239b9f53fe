namespace SRMP.DepartmentManage
{
    public partial class Run_deparentment_auditImport
    {
        protected global::System.Web.UI.WebControls.Label LblCardType;
        protected global::System.Web.UI.WebControls.Label LblPrizeType;
        protected global::System.Web.UI.WebControls.Label LblWeave;
        protected global::System.Web.UI.WebControls.Label LblMonth;
        protected global::System.Web.UI.WebControls.FileUpload File_SpecialPeople;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
