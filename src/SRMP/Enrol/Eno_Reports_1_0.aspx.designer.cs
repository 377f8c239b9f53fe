namespace SRMP.Enrol
{
    public partial class Eno_Reports_1_0
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Label lblSex;
        protected global::System.Web.UI.WebControls.Label lblFees;
        protected global::System.Web.UI.WebControls.Label lblExam;
        protected global::System.Web.UI.WebControls.Label lblID;
        protected global::System.Web.UI.WebControls.Label lblAccommodation;
        protected global::System.Web.UI.WebControls.Label lblTotal;
        protected global::System.Web.UI.WebControls.Label lblLanguages;
        protected global::System.Web.UI.WebControls.Label lblMath;
        protected global::System.Web.UI.WebControls.Label lblEnglish;
        protected global::System.Web.UI.WebControls.Label lblPhysics;
        protected global::System.Web.UI.WebControls.Label lblChemistry;
        protected global::System.Web.UI.WebControls.Label lblPolitical;
        protected global::System.Web.UI.WebControls.Label lblHistroy;
        protected global::System.Web.UI.WebControls.Label lblSpeciality;
        protected global::System.Web.UI.WebControls.Label lblSpeciality0;
        protected global::System.Web.UI.WebControls.Label lblProfessional;
        protected global::System.Web.UI.WebControls.Label lblProfessional0;
        protected global::System.Web.UI.WebControls.Label lblarea;
        protected global::System.Web.UI.WebControls.Label lblSchoolLog;
        protected global::System.Web.UI.WebControls.Label lblFace;
        protected global::System.Web.UI.WebControls.Label lblSchoolNotes;
        protected global::System.Web.UI.WebControls.Label lblInterests;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblTitle1;
        protected global::System.Web.UI.WebControls.Label lblPhone1;
        protected global::System.Web.UI.WebControls.Label lblName1;
        protected global::System.Web.UI.WebControls.Label lblWork1;
        protected global::System.Web.UI.WebControls.Label lblTitle2;
        protected global::System.Web.UI.WebControls.Label lblPhone2;
        protected global::System.Web.UI.WebControls.Label lblName2;
        protected global::System.Web.UI.WebControls.Label lblWork2;
        protected global::System.Web.UI.WebControls.Label lblPost;
        protected global::System.Web.UI.WebControls.Label lblTelephone;
        protected global::System.Web.UI.WebControls.Button Btn_Cancel;
    }
}
