/*
 * Code-behind for an upload page whose load handler, on every request including postbacks,
 * registers a startup call to the client-side ShowMsg script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NS = ZendaVio.SRMP_BLL;
using Excel = Microsoft.Office.Interop.Excel;

namespace EvaluateOnline.Upload
{
    public partial class UploadClass : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "ShowMsg()", true);
        }

    }


}
