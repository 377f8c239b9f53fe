namespace SRMP.Enrol
{
    public partial class Eno_Infor_Write_1_1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtStuName;
        protected global::System.Web.UI.WebControls.RadioButtonList radSex;
        protected global::System.Web.UI.WebControls.TextBox txtExamNumber;
        protected global::System.Web.UI.WebControls.TextBox txtIDNumber;
        protected global::Telerik.Web.UI.RadDatePicker dtpBirth;
        protected global::System.Web.UI.WebControls.RadioButtonList radStay;
        protected global::System.Web.UI.WebControls.RadioButtonList radAccFace;
        protected global::System.Web.UI.WebControls.TextBox txtExamTotal;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.TextBox txtPostcode;
        protected global::System.Web.UI.WebControls.TextBox txtTell;
        protected global::System.Web.UI.WebControls.TextBox txtFeepayable;
        protected global::System.Web.UI.WebControls.TextBox txtPayName;
        protected global::System.Web.UI.WebControls.TextBox txtPay;
        protected global::Telerik.Web.UI.RadDatePicker dtpPayTime;
        protected global::System.Web.UI.WebControls.TextBox txtPayNum;
        protected global::System.Web.UI.WebControls.TextBox txtderate;
        protected global::System.Web.UI.WebControls.DropDownList dropTheYear;
        protected global::System.Web.UI.WebControls.DropDownList dropSpeciality1;
        protected global::System.Web.UI.WebControls.DropDownList dropSpecialty1;
        protected global::System.Web.UI.WebControls.DropDownList dropGraSchool;
        protected global::System.Web.UI.WebControls.DropDownList dropSchool;
        protected global::System.Web.UI.WebControls.DropDownList dropSpeciality2;
        protected global::System.Web.UI.WebControls.DropDownList dropSpecialty2;
        protected global::Telerik.Web.UI.RadDockLayout RadDockLayout1;
        protected global::Telerik.Web.UI.RadDockZone RadDockZone1;
        protected global::Telerik.Web.UI.RadDock RadDock1;
        protected global::System.Web.UI.WebControls.TextBox txtExamC;
        protected global::System.Web.UI.WebControls.TextBox txtExamM;
        protected global::System.Web.UI.WebControls.TextBox txtExamE;
        protected global::System.Web.UI.WebControls.TextBox txtExamP;
        protected global::System.Web.UI.WebControls.TextBox txtExamCh;
        protected global::System.Web.UI.WebControls.TextBox txtExamPo;
        protected global::System.Web.UI.WebControls.TextBox txtExamH;
        protected global::System.Web.UI.WebControls.TextBox txtExamAdd;
        protected global::System.Web.UI.WebControls.TextBox txtParentLitile1;
        protected global::System.Web.UI.WebControls.TextBox txtParentLitile2;
        protected global::System.Web.UI.WebControls.TextBox txtParentTel1;
        protected global::System.Web.UI.WebControls.TextBox txtParentName1;
        protected global::System.Web.UI.WebControls.TextBox txtParentName2;
        protected global::System.Web.UI.WebControls.TextBox txtParentTel2;
        protected global::System.Web.UI.WebControls.TextBox txtParentJop1;
        protected global::System.Web.UI.WebControls.TextBox txtParentJop2;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.TextBox txtStuForte;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.RadioButtonList radEff;
        protected global::System.Web.UI.WebControls.Button btnOk;
        protected global::System.Web.UI.WebControls.Button btncancel;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
