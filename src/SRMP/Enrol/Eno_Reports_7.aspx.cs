/*
 * Code-behind with no load-time work; its one handler, for btnTab1Export0, only queues the
 * client-side CancelEdit() script to run when the returned page loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;
using Excel = Microsoft.Office.Interop.Excel;

namespace SRMP.Enrol
{
    public partial class Eno_Reports_7 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }



        protected void btnTab1Export0_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
