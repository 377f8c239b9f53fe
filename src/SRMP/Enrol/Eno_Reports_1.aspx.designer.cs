namespace SRMP.Enrol
{
    public partial class Eno_Reports_1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList DropYear;
        protected global::System.Web.UI.WebControls.DropDownList DropState;
        protected global::System.Web.UI.WebControls.DropDownList DropRegional;
        protected global::System.Web.UI.WebControls.DropDownList DropSchool;
        protected global::System.Web.UI.WebControls.DropDownList DropProCategories;
        protected global::System.Web.UI.WebControls.DropDownList DropProfessiona;
        protected global::Telerik.Web.UI.RadDatePicker DtpDataStart;
        protected global::Telerik.Web.UI.RadDatePicker DtpDateEnd;
        protected global::System.Web.UI.WebControls.Button btnTab1Confirm;
        protected global::System.Web.UI.WebControls.LinkButton lbtnSelectclass;
        protected global::System.Web.UI.WebControls.DropDownList DropYear0;
        protected global::System.Web.UI.WebControls.DropDownList DropClass;
        protected global::System.Web.UI.WebControls.TextBox txtStudentName;
        protected global::System.Web.UI.WebControls.TextBox txtStudentNum;
        protected global::System.Web.UI.WebControls.Button btnTab5Confirm;
        protected global::System.Web.UI.WebControls.DropDownList DropYear1;
        protected global::System.Web.UI.WebControls.DropDownList DropRegional1;
        protected global::System.Web.UI.WebControls.DropDownList DropSchool1;
        protected global::Telerik.Web.UI.RadDatePicker DtpDataStart1;
        protected global::Telerik.Web.UI.RadDatePicker DtpDateEnd1;
        protected global::System.Web.UI.WebControls.Button btnTab2Confirm;
        protected global::System.Web.UI.WebControls.DropDownList DropYear2;
        protected global::System.Web.UI.WebControls.DropDownList DropProCategories1;
        protected global::System.Web.UI.WebControls.DropDownList DropProfessiona1;
        protected global::Telerik.Web.UI.RadDatePicker DtpDataStart2;
        protected global::Telerik.Web.UI.RadDatePicker DtpDateEnd2;
        protected global::System.Web.UI.WebControls.Button btnTab3Confirm;
        protected global::System.Web.UI.WebControls.DropDownList DropYear3;
        protected global::System.Web.UI.WebControls.DropDownList DropRegional2;
        protected global::Telerik.Web.UI.RadDatePicker DtpDataStart3;
        protected global::Telerik.Web.UI.RadDatePicker DtpDateEnd3;
        protected global::System.Web.UI.WebControls.Button btnTab4Confirm;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
