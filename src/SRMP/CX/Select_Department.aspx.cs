/*
 * Shows a grid of active staff for the logged-in user's department and a chosen term, with their
 * lesson-observation counts, optionally narrowed to one teaching section. Every request first
 * checks the session login and the module permission, then shows or hides the three buttons by
 * their own permission keys. On the first request DataTerm and DataTeaching fill the two
 * drop-downs, BoundColumn builds the grid columns and DataLoad queries and binds. They run in that
 * order because DataLoad reads both drop-down selections. Later postbacks from the query button or
 * from grid paging, sorting and grouping call DataLoad again, and the report button redirects with
 * the same filters in a URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.DAL;
using ZendaVio.SRMP_BLL.Model;
using System.IO;
using ZendaVio.SRMP_PPM;

namespace SRMP.CX
{
    public partial class Select_department : System.Web.UI.Page
    {
        /// <summary>
        /// 设置查询条件
        /// </summary>
        private string strQuery = "";
        /// <summary>
        /// A missing Eo_UserLog sends the whole frame (window.parent) to the login page, and
        /// Response.End stops the request so nothing below runs. Session Eo_UserPopedom has
        /// ToString called on it directly, so it must be set whenever Eo_UserLog is.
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
                    //判断该用户是否有访问该模块权限权限 SRMP_Select_Department
                    if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Department"))
                        { Response.Redirect("../PageError.aspx"); }

                    // Each button has its own permission key and is re-evaluated on every request,
                    // postbacks included; a button the user lacks is not rendered.
                    this.btnInquire.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Department_btnInquire");
                    this.btnReportDepartment.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Department_btnReportDepartment");
                    this.btnLookEvaluate.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Department_btnLookEvaluate");

                    // Drop-downs and columns are filled only once; on postbacks their items and
                    // selections come back from view state, and since every fill uses Items.Add,
                    // filling again would duplicate entries.
                    if (!IsPostBack)
                    {
                        DataTerm();
                        DataTeaching();
                        BoundColumn();
                        DataLoad();
                        // Returning false after openShowDetailWin cancels the button's postback,
                        // so this click only opens the client-side window and never reaches the
                        // server.
                        btnLookEvaluate.Attributes["onclick"] = "openShowDetailWin();return false;";
                    }

                }

            }
        }

        /// <summary>
        /// Builds the row filter from the session department, the active-state check and the
        /// optional section, then asks GetReport for the selected term. For department D1 and
        /// section S2 the filter reads DepartmentId='D1'and Eo_UserState='在职'and TeachingId='S2'.
        /// </summary>
        private void DataLoad()
        {
            try
            {
                strQuery = "";
                if (dropTeaching.SelectedValue != "全部")
                {
                    // Single quotes are doubled inside the SQL literal, so a value ab'c becomes
                    // 'ab''c'.
                    strQuery = "and TeachingId='" + dropTeaching.SelectedValue.Replace("'", "''") + "'";
                }
                ZendaVio.SRMP_BLL.BLL.Eo_SetStaff Eo_SetStaffBll = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                // Session DepartmentId must be set; ToString on a missing entry throws and lands
                // in the catch below.
                string DepartmentId = Session["DepartmentId"].ToString();
                Session["SelectTerm"] = dropTerm.SelectedValue;
                DataSet dt = Eo_SetStaffBll.GetReport(dropTerm.SelectedValue, "DepartmentId='" + DepartmentId + "'and Eo_UserState='在职'" + strQuery);
                // The first table of the returned set is bound, and Rebind makes the grid bind
                // again at once, which the paging, sort and group handlers rely on to redraw.
                grdGroup.DataSource = dt.Tables[0];
                grdGroup.Rebind();
            }
            catch (Exception ex)
            {
                // Failures are appended to UserError.txt one folder up in UTF-16, with message,
                // full exception, the user's login and the time, then a separator line. The user
                // is then sent to PageError with the message in ErrorId. The other methods here
                // log the same way.
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// Creates the seven grid columns in code; DataField must match the column names GetReport
        /// returns, including the three count columns named in Chinese. Each column joins the
        /// collection before its properties are set, so RadGrid keeps them across postbacks, which
        /// is why this runs only on the first load.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                Telerik.Web.UI.GridBoundColumn boundColumn;

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "TeachersNo";
                boundColumn.DataField = "TeachersNo";
                boundColumn.HeaderText = "教工号";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_UserName";
                boundColumn.DataField = "Eo_UserName";
                boundColumn.HeaderText = "教工姓名";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "DepartmentName";
                boundColumn.DataField = "DepartmentName";
                boundColumn.HeaderText = "所属部门";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "TeachingName";
                boundColumn.DataField = "TeachingName";
                boundColumn.HeaderText = "所属教研室";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "听公开课次数";
                boundColumn.DataField = "听公开课次数";
                boundColumn.HeaderText = "听公开课次数";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "听非公开课次数";
                boundColumn.DataField = "听非公开课次数";
                boundColumn.HeaderText = "听非公开课次数";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                grdGroup.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "开课次数";
                boundColumn.DataField = "开课次数";
                boundColumn.HeaderText = "开课次数(公开课)";

                // Eo_UserId is the row key, so it must be a column of the bound table even though
                // no grid column shows it.
                grdGroup.MasterTableView.DataKeyNames = new string[] { "Eo_UserId" };
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        //学期绑定
        private void DataTerm()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Eo_Term TermBll = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                // An empty filter lists every term.
                DataSet dt = TermBll.GetList("");
                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    li.Value = dt.Tables[0].Rows[i]["Eo_TermId"].ToString();
                    li.Text = dt.Tables[0].Rows[i]["Eo_TermName"].ToString();
                    dropTerm.Items.Add(li);
                }
                // Only terms whose Eo_TermState is '1' count as open, and the first one becomes
                // the selection.
                DataSet dtClose = TermBll.GetList("Eo_TermState='1'");
                // With no open term, an alert is written and the method returns without choosing.
                // The list then keeps its default first item and DataLoad still runs with it. With
                // no terms at all the selection is empty, which the report button checks.
                if (dtClose.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }
                dropTerm.SelectedValue = dtClose.Tables[0].Rows[0]["Eo_TermId"].ToString();
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        //教研室
        private void DataTeaching()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure os_OrganizationalStructureBll = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                // The structure type whose Administrator is 教研室 supplies the section list. If no
                // such row exists, Rows[0] throws and the catch handles it.
                DataSet dtOrganizationalStructure = os_OrganizationalStructureBll.GetList("Administrator='教研室'");

                ZendaVio.SRMP_BLL.BLL.Os_Structure os_StructureBll = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                // Only structures of that type whose History is 否 are listed.
                DataSet dtteaching = os_StructureBll.GetList("OrganizationalStructureNo='"
                                        + dtOrganizationalStructure.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'  and History='否'");
                ListItem li = new ListItem();
                // 全部 is added first as the no-filter entry; DataLoad and the report button compare
                // against this exact text.
                li.Text = "全部";
                li.Value = "全部";
                dropTeaching.Items.Add(li);
                for (int i = 0; i < dtteaching.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = dtteaching.Tables[0].Rows[i]["StructureNo"].ToString();
                    li.Text = dtteaching.Tables[0].Rows[i]["StructureName"].ToString();
                    dropTeaching.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //查询
        protected void btnInquire_Click(object sender, EventArgs e)
        {
            DataLoad();
        }
        //打印报表
        protected void btnReportDepartment_Click(object sender, EventArgs e)
        {
            // An empty term arises when the term table has no rows. The alert goes through
            // ScriptManager so it runs after both full and partial postbacks.
            if (dropTerm.SelectedValue == "")
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('日期为空，查看失败！');", true);
                return;
            }
            strQuery = "";
            if (dropTeaching.SelectedValue != "全部")
            {
                // Here the section goes into a URL, so it is URL-encoded instead of quote-doubled.
                // For example, term T1 and section S2 give
                // ..\reports\reportDepartment.aspx?TermId=T1&TeachingId=S2.
                strQuery = "&TeachingId=" + Server.UrlEncode(dropTeaching.SelectedValue);
            }
            string Url = "..\\reports\\reportDepartment.aspx?TermId=" + dropTerm.SelectedValue + strQuery;
            Response.Redirect(Url);

        }

        /// <summary>
        /// Paging, sorting and grouping all reload through DataLoad, so the new page or order keeps
        /// the current term and section filters.
        /// </summary>
        protected void grdGroup_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            DataLoad();
        }

        protected void grdGroup_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            DataLoad();
        }

        protected void grdGroup_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            DataLoad();
        }
    }
}
