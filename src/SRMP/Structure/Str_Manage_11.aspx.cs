/*
 * Lists teacher records in a Telerik RadGrid for the StructureNo given in the query string,
 * filtered by teacher number and name. Page_Load checks login and permission on every request. On
 * the first request it builds the grid columns in code and loads the data. The search button and
 * the grid's paging, sorting and grouping events each call DataShow again. DataShow turns the two
 * text boxes into LIKE clauses in the strQuery field and passes them with StructureNo to
 * Os_StructureTeacher.GetResultAllTer. Failures are appended to UserError.txt and redirect to the
 * error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP_BLL.BLL;
using Telerik.Web.UI;
using System.IO;

namespace SRMP.Structure
{
    public partial class Str_Manage_11 : System.Web.UI.Page
    {
        //存放动态查询条件
        private string strQuery = "";
        /// <summary>
        /// A missing login ends the response via Response.End. A failed permission check redirects
        /// and returns, so the grid code below never runs for that user.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                else
                {

                    PublicClass publicClass = new PublicClass();
                    //判断用户有无当前权限
                    if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_11"))
                    {
                        Response.Redirect("../PageError.aspx");
                        return;
                    }
                    else
                    {

                        // The search and cancel buttons have their own permission keys, rechecked
                        // on each request, so a user with page access may still see neither
                        // button.
                        btnSelect.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_11_btnSelect");
                        btnCancel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_11_btnCancel");
                    }
                }
            }

            try
            {
                // Columns and the first data load happen only on the first request; later requests
                // reload data only through the event handlers below.
                if (!IsPostBack)
                {
                    //绑定列
                    BoundColumn();

                    //加载表格
                    DataShow();
                }
            }
            catch (Exception ex)
            {

                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");

                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);

                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //动态列
        private void BoundColumn()
        {
            try
            {
                // Each column is added to MasterTableView.Columns before its properties are set.
                // That is the order RadGrid expects for columns created in code during the first
                // load, so they keep their settings across postbacks.
                GridBoundColumn gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "Eo_UserLog";
                gb.DataField = "Eo_UserLog";
                gb.HeaderText = "教工号";

                gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "Eo_UserName";
                gb.DataField = "Eo_UserName";
                gb.HeaderText = "教工姓名";

                gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "Position";
                gb.DataField = "Position";
                gb.HeaderText = "职位";

                gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "Eo_UserState";
                gb.DataField = "Eo_UserState";
                gb.HeaderText = "在职情况";

                gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "Eo_UserWeave";
                gb.DataField = "Eo_UserWeave";
                gb.HeaderText = "是否在编";

                gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "AddTime";
                gb.DataField = "AddTime";
                gb.HeaderText = "加入时间";

                gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "LeaveTime";
                gb.DataField = "LeaveTime";
                gb.HeaderText = "离开时间";

                gb = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gb);
                gb.UniqueName = "History";
                gb.DataField = "History";
                gb.HeaderText = "是否历史";

                // Eo_UserLog serves as the grid's data key, the same field the first column shows.
                grdDataShow.MasterTableView.DataKeyNames = new String[] { "Eo_UserLog" };
            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");

                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);

                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //加载表格
        private void DataShow()
        {
            try
            {
                //动态查询
                if (txtTeacherNo.Text != "")
                {
                    // strQuery starts empty with each page instance, so ' and ' is inserted only
                    // when the teacher-number clause is already there.
                    if (strQuery != "")
                    {
                        strQuery += " and ";
                    }
                    // Example: number 'ab' and name 'cd' build Eo_Userlog like '%ab%' and
                    // Eo_UserName like '%cd%'. Quotes are doubled, so O'x is searched as O''x.
                    // Empty boxes leave strQuery empty.
                    strQuery += "Eo_Userlog like '%" + txtTeacherNo.Text.Replace("'", "''") + "%'";
                }
                if (txtTeacherName.Text != "")
                {
                    if (strQuery != "")
                    {
                        strQuery += " and ";
                    }
                    strQuery += "Eo_UserName like '%" + txtTeacherName.Text.Replace("'", "''") + "%'";
                }
                Os_StructureTeacher osStructureTeacher = new Os_StructureTeacher();

                //得到历史教工的教工记录
                DataSet ds = osStructureTeacher.GetResultAllTer(this.Request["StructureNo"], strQuery);
                // The first table of the result becomes the data source, and Rebind redraws the
                // grid with it.
                grdDataShow.DataSource = ds.Tables[0];
                grdDataShow.Rebind();
            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");

                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);

                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Only registers the client function CancelEdit() for when the response loads.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
        /// <summary>
        /// Search reruns DataShow, which reads the text boxes as they were posted.
        /// </summary>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            DataShow();
        }
        /// <summary>
        /// Paging, sorting and grouping all reload through DataShow, so each applies whatever
        /// filter the text boxes hold when the event posts back.
        /// </summary>
        protected void grdDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            DataShow();
        }
        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            DataShow();
        }
        protected void grdDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            DataShow();
        }
    }
}
