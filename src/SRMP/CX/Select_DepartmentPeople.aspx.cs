/*
 * Lists the current staff of the department stored in Session["DepartmentId"] in a Telerik
 * RadGrid, filtered by teacher-number prefix, name substring and weave value. Page_Load checks
 * login and permissions on every request, and on first load adds the four bound columns and binds
 * the data. The search, sort, group and page events all rebuild the filter and rebind through
 * dataLoad. The export button builds the same filter text, stores it in
 * Session["DepartmentPeopleQuery"] and redirects to the report page, which reads that key back, so
 * the two filter builders must stay identical.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.IO;
using ZendaVio.SRMP_BLL.BLL;

namespace SRMP.CX
{
    public partial class Select_DepartmentPeople : System.Web.UI.Page
    {
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // This check runs on postbacks too, so a session that has expired is caught before
                // any grid event handler touches session values.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    // Response.End stops the request here, so the permission code below never
                    // reads a null Session["Eo_UserPopedom"].
                    Response.End();
                }
                else
                {
                    // PublicMuster is called with the session's popedom string and a permission
                    // key; each call returns a bool that either gates the page or sets a button's
                    // visibility.
                    PublicClass pcAssist = new PublicClass();
                    //1权限控制
                    if (pcAssist.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_DepartmentPeople") == false)
                    {
                        // Response.Redirect(url) ends the request, so the button visibility lines
                        // below run only when the page permission passes.
                        Response.Redirect("../PageError.aspx");
                    }

                    // Visibility is set on every request, not only on first load, so both buttons
                    // follow the session's current popedom string.
                    btnSure.Visible = pcAssist.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_DepartmentPeople_btnSure");
                    btnImport.Visible = pcAssist.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_DepartmentPeople_btnImport");

                    // Columns and data are set up only on the first GET; postbacks rebind through
                    // the button and grid event handlers below.
                    if (!IsPostBack)
                    {
                        //2绑定属性列
                        boundColumn();
                        //3绑定方法
                        dataLoad();
                    }
                }
            }
        }

        /// <summary>
        /// 绑定列和每列的状态
        /// </summary>
        private void boundColumn()
        {
            try
            {
                // Each column is added to the collection before its properties are set, and the
                // variable is then reused for the next column; every DataField must match a column
                // name in the DataSet returned by GetDepartmentPeople.
                Telerik.Web.UI.GridBoundColumn gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserLog";
                gridCol1.UniqueName = "Eo_UserLog";
                gridCol1.HeaderText = "教工号";

                gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserName";
                gridCol1.UniqueName = "Eo_UserName";
                gridCol1.HeaderText = "教工姓名";

                gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserWeave";
                gridCol1.UniqueName = "Eo_UserWeave";
                gridCol1.HeaderText = "教工编制";

                gridCol1 = new Telerik.Web.UI.GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(gridCol1);
                gridCol1.DataField = "Eo_UserState";
                gridCol1.UniqueName = "Eo_UserState";
                gridCol1.HeaderText = "教工状态";
            }
            catch (Exception eMM)
            {
                // Appends the message, full exception text, the user's login and the current time
                // to UserError.txt one folder up in UTF-16, then sends the user to the error page
                // with the message in the query string.
                string strFilePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strFilePath, true, Encoding.Unicode);
                sw.WriteLine(eMM.Message.ToString() + eMM.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + eMM.Message.ToString()
                    + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 对页面数据进行初始化
        /// </summary>
        private void dataLoad()
        {
            try
            {
                //1数据的绑定
                string strWhere = "StructureNo='" + Session["DepartmentId"] + "'" + " and History='否'";

                // The base filter limits rows to the session department and History='否', and each
                // non-empty field appends one clause with its single quotes doubled. For example,
                // teacher number 2020 produces ...History='否'and Eo_UserLog like '2020%', with no
                // space before "and".
                if (txtTeacherNo.Text != "")
                {
                    // Matches by prefix only: the % comes after the typed number.
                    strWhere = strWhere + "and Eo_UserLog like '" + txtTeacherNo.Text.Replace("'", "''") + "%'";
                }

                if (txtTeacherName.Text != "")
                {
                    // Matches the name anywhere, because % is placed on both sides.
                    strWhere = strWhere + "and Eo_UserName like '%" + txtTeacherName.Text.Replace("'", "''") + "%'";
                }

                // The value "全部" means no weave filter; any other selected value must match
                // exactly.
                if (dropWeave.SelectedValue != "全部")
                {
                    strWhere = strWhere + "and Eo_UserWeave = '" + dropWeave.SelectedValue.Replace("'", "''") + "'";
                }

                // The query runs again on every call, so sorting, grouping and paging always show
                // current database rows.
                Os_User TeachersBll = new Os_User();
                DataSet teacherDs = TeachersBll.GetDepartmentPeople(strWhere);
                grdDataShow.DataSource = teacherDs;
                grdDataShow.Rebind();
            }
            catch (Exception eMM)
            {
                string strFilePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strFilePath, true, Encoding.Unicode);
                sw.WriteLine(eMM.Message.ToString() + eMM.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + eMM.Message.ToString()
                    + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Builds the same filter text as dataLoad. A change to one builder must be copied to
            // the other, or the report will show different rows from the grid.
            string strWhere = "StructureNo='" + Session["DepartmentId"] + "'" + " and History='否'";

            if (txtTeacherNo.Text != "")
            {
                strWhere = strWhere + "and Eo_UserLog like '" + txtTeacherNo.Text.Replace("'", "''") + "%'";
            }

            if (txtTeacherName.Text != "")
            {
                strWhere = strWhere + "and Eo_UserName like '%" + txtTeacherName.Text.Replace("'", "''") + "%'";
            }

            if (dropWeave.SelectedValue != "全部")
            {
                strWhere = strWhere + "and Eo_UserWeave = '" + dropWeave.SelectedValue.Replace("'", "''") + "'";
            }

            // The report page reads its whole WHERE text from this session key.
            Session["DepartmentPeopleQuery"] = strWhere;
            string strX = "..\\reports\\reportDepartmentPeople.aspx";
            Response.Redirect(strX);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void brnSure_Click(object sender, EventArgs e)
        {
            // Runs the search again with the current textbox and dropdown values.
            dataLoad();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdDataShow_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            // Gives the grid a fresh data source so it can apply the new sort order.
            dataLoad();
        }

        /// <summary>
        /// 分组
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdDataShow_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            // Gives the grid a fresh data source so it can regroup the rows.
            dataLoad();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdDataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            // Gives the grid a fresh data source so it can show the requested page.
            dataLoad();
        }
    }
}
