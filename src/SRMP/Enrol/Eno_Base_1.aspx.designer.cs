namespace SRMP.Enrol
{
    public partial class Eno_Base_1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadTabStrip TabSBase;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage1;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::Telerik.Web.UI.RadGrid RGdYear;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::System.Web.UI.WebControls.Button BtnAddYear;
        protected global::System.Web.UI.WebControls.Button BtnViewYear;
        protected global::Telerik.Web.UI.RadPageView RadPageView2;
        protected global::System.Web.UI.WebControls.DropDownList DropAYear;
        protected global::System.Web.UI.WebControls.DropDownList DropSYear;
        protected global::System.Web.UI.WebControls.DropDownList DropSArea;
        protected global::System.Web.UI.WebControls.TextBox TxtSName;
        protected global::System.Web.UI.WebControls.Button BtnSSelect;
        protected global::System.Web.UI.WebControls.ListBox LstArea;
        protected global::Telerik.Web.UI.RadGrid RGrdSchool;
        protected global::System.Web.UI.WebControls.Button BtnAddArea;
        protected global::System.Web.UI.WebControls.Button BtnViewArea;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected global::System.Web.UI.WebControls.Button BtnAddSchool;
        protected global::System.Web.UI.WebControls.Button BtnViewSchool;
        protected global::Telerik.Web.UI.RadPageView RadPageView3;
        protected global::System.Web.UI.WebControls.DropDownList DropSpsYear;
        protected global::System.Web.UI.WebControls.DropDownList DropSpYear;
        protected global::System.Web.UI.WebControls.DropDownList DropSpecialtys;
        protected global::System.Web.UI.WebControls.TextBox TxtSpecialty;
        protected global::System.Web.UI.WebControls.Button BtnSpSelect;
        protected global::System.Web.UI.WebControls.ListBox LstSpecialtys;
        protected global::Telerik.Web.UI.RadGrid RGrdSpecialty;
        protected global::System.Web.UI.WebControls.Button BtnAddSpecialtys;
        protected global::System.Web.UI.WebControls.Button BtnViewSpecialtys;
        protected global::System.Web.UI.WebControls.Button BtnDelSpecialtys;
        protected global::System.Web.UI.WebControls.Button BtnAddSpecialty;
        protected global::System.Web.UI.WebControls.Button BtnViewSpecialty;
        protected global::Telerik.Web.UI.RadPageView RadPageView4;
        protected global::System.Web.UI.WebControls.DropDownList DropClYear;
        protected global::System.Web.UI.WebControls.HyperLink lnkTabFiles;
        protected global::System.Web.UI.WebControls.FileUpload FileUpClass;
        protected global::System.Web.UI.WebControls.Button BtnUpStudent;
        protected global::System.Web.UI.WebControls.Button BtnTransfer;
        protected global::System.Web.UI.WebControls.ListBox LstClass;
        protected global::System.Web.UI.WebControls.Button BtnAddClass;
        protected global::System.Web.UI.WebControls.Button BtnViewClass;
        protected global::System.Web.UI.WebControls.Button BtnDelClass;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
