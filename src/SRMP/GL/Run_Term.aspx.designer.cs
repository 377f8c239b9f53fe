using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;

namespace SRMP.GL
{
    public partial class Run_Term
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected Telerik.Web.UI.RadGrid grdTerm;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnSet;
        protected Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;

    }
}
