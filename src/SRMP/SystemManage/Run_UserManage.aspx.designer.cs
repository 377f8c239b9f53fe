using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;

namespace SRMP.SystemManage
{
    public partial class Run_UserManage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected Telerik.Web.UI.RadGrid grdDataShow;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnDetail;
        protected Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
