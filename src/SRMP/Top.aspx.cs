/*
 * Top frame banner. On each request it either sends a visitor who is not logged in to the login
 * page in the parent window, or builds a one-line user summary from session values. Role names
 * come from looking up each entry of the semicolon-separated permission string in the user role
 * table. One image button logs out by clearing the session keys and reloading the parent at login.
 * The other returns the main frame to the content page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
namespace SRMP
{
    public partial class Top : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='login.aspx'</script>");
                    Response.End();
                }
                else
                {
                    string struName = "";
                    string departmentName = "";
                    string teachingName = "";
                    // A missing or empty department, and likewise teaching office, is shown as "无"
                    // so the summary never has a blank field.
                    if (Session["DepartmentName"] != null && Session["DepartmentName"].ToString() != "")
                    {
                        departmentName = Session["DepartmentName"].ToString();
                    }
                    else
                    {
                        departmentName = "无";
                    }

                    if (Session["TeachingName"] != null && Session["TeachingName"].ToString() != "")
                    {
                        teachingName = Session["TeachingName"].ToString();
                    }
                    else
                    {
                        teachingName = "无";
                    }
                    ZendaVio.SRMP_BLL.BLL.Os_UserRole bll = new ZendaVio.SRMP_BLL.BLL.Os_UserRole();
                    string[] newstruName = Regex.Split(Session["Eo_UserPopedom"].ToString(), ";");
                    // The loop skips the last element of the split, which is empty when the string
                    // ends with ';'. For example, "A;B;" splits into "A", "B" and "", so only two
                    // lookups run.
                    for (int i = 0; i < newstruName.Length - 1; i++)
                    {
                        // Quotes in the id are doubled before it is embedded in the filter, and
                        // Rows[0] assumes every id has a matching role row.
                        DataSet ds = bll.GetList("PdmId='" + newstruName[i].Replace("'", "''") + "'");
                        struName += ds.Tables[0].Rows[0]["PdmName"].ToString() + ";";
                    }
                    lblUserinformation.Text = "　　　　教工号：" + Session["Eo_UserLog"].ToString() + "　教工姓名：" + Session["Eo_UserName"].ToString() + "　角色：" + struName + "　部门：" + departmentName + "　教研室：" + teachingName;
                }

      
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            // Only these five keys are cleared; the session itself is not abandoned.
            Session["Eo_UserLog"] = null;
            Session["Eo_UserName"] = null;
            Session["Eo_UserPopedom"] = null;
            Session["DepartmentName"] = null;
            Session["TeachingName"] = null;
            Response.Write("<script>window.parent.location='login.aspx'</script>");
            Response.End();
        }
        protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {
            // The script is written into the response so that the parent's frame named mainFrame
            // navigates to content.aspx.
            Response.Write("<script>parent.mainFrame.location.href='content.aspx';</script>");
        }
    }
}
