namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Update
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList DropPrizeType;
        protected global::System.Web.UI.WebControls.DropDownList DropCardType;
        protected global::System.Web.UI.WebControls.DropDownList DropWeave;
        protected global::System.Web.UI.WebControls.DropDownList DropYear;
        protected global::System.Web.UI.WebControls.DropDownList DropMonth;
        protected global::System.Web.UI.WebControls.CheckBox ChkDepartmentCheck;
        protected global::Telerik.Web.UI.RadDatePicker RdpAccountTime;
        protected global::System.Web.UI.WebControls.FileUpload File_SpecialPeople;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
