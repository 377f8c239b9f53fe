using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;

namespace SRMP.Structure
{
    public partial class Per_Manage_2
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblTeachersNo;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label lblDepartmentName;
        protected global::System.Web.UI.WebControls.DropDownList drpState;
        protected global::System.Web.UI.WebControls.DropDownList drpZState;
        protected global::Telerik.Web.UI.RadTextBox txtRemarks;
        protected global::System.Web.UI.WebControls.Button btnConfirm;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
