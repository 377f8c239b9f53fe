namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard_Insert
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList dropCardType;

        protected global::System.Web.UI.WebControls.FileUpload File_SpecialPeople;

        protected global::System.Web.UI.WebControls.Button btnSure;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
