namespace SRMP.Enrol
{
    public partial class Eno_Reports_7
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadGrid RadGrid1;
        protected global::System.Web.UI.WebControls.XmlDataSource St_1;
        protected global::System.Web.UI.WebControls.Button btnTab4Export;
        protected global::System.Web.UI.WebControls.Button btnTab1Export0;
    }
}
