namespace SRMP.Enrol
{
    public partial class Eno_InforWrite_1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip1;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage1;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.TextBox txtName1;
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.TextBox txtNumber1;
        protected global::System.Web.UI.WebControls.Label lblAdmYear;
        protected global::System.Web.UI.WebControls.DropDownList DropAdmYear;
        protected global::System.Web.UI.WebControls.Label lblTerTime0;
        protected global::System.Web.UI.WebControls.DropDownList DropEff;
        protected global::System.Web.UI.WebControls.Label lblTime;
        protected global::Telerik.Web.UI.RadDatePicker dtpStarTime;
        protected global::System.Web.UI.WebControls.Label lblTerTime;
        protected global::Telerik.Web.UI.RadDatePicker dtpEndTime;
        protected global::System.Web.UI.WebControls.Button btnInquire1;
        protected global::Telerik.Web.UI.RadGrid grdBaseInfor;
        protected global::System.Web.UI.WebControls.Label LblTip;
        protected global::System.Web.UI.WebControls.Button btnAddStuInf;
        protected global::System.Web.UI.WebControls.Button btnInfor1;
        protected global::Telerik.Web.UI.RadPageView RadPageView2;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtName2;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::System.Web.UI.WebControls.TextBox txtNumber2;
        protected global::System.Web.UI.WebControls.DropDownList DropTheYear;
        protected global::System.Web.UI.WebControls.Label Label14;
        protected global::System.Web.UI.WebControls.DropDownList DropClass;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.DropDownList DropCroClear;
        protected global::System.Web.UI.WebControls.Button btnInquire2;
        protected global::Telerik.Web.UI.RadGrid grdChargeInfor;
        protected global::System.Web.UI.WebControls.Button btnInfor2;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
