/*
 * Shows a filterable grid of users for the permission-management screen, open only to a logged-in
 * user whose permission string passes the SRMP_Run_UserManage check. On the first request
 * Page_Load adds the grid columns, fills the organization, structure and role drop-downs, then
 * calls DataLoad. DataLoad reads those lists, the state list and the two text boxes into a
 * condition string and binds the first table of Os_User.GetResult to the grid. Changing the
 * organization rebuilds the structure list. The query button, paging, sorting, grouping and an
 * AJAX request with the argument Rebind all call DataLoad again, so the grid follows the current
 * filter controls.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;

namespace SRMP.SystemManage
{
    public partial class Run_PopedomManage : System.Web.UI.Page
    {
        //定义公共变量
        String queryString = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                #region 判断登录状态
                // Without a login in the session, the script alerts and sends the parent frame to
                // the login page, and Response.End stops the request so the permission checks
                // below, which read Session["Eo_UserPopedom"], are never reached.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                #endregion

                #region 判断权限
                PublicClass pc = new PublicClass();
                bool bol;
                // PublicMuster is asked whether the session permission string grants this page's
                // code; a false result sends the user to the error page before any control is
                // loaded or bound.
                bol = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage");
                if (bol == false)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                // The query and detail buttons each have their own permission code, so a user may
                // open the page yet see neither button.
                btnSure.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage_btnSure");
                btnDetail.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage_btnDetail");
                #endregion
            }
            // Setup runs only on the first request. The lists are filled before DataLoad because
            // DataLoad compares their SelectedValue with 全部, and each filled list starts with a 全部
            // item that is selected by default.
            if (!IsPostBack)
            {
                // Returning false from the client handler keeps the detail button from posting
                // back; it only runs the browser script that opens the selection window.
                btnDetail.Attributes["onclick"] = "openSelectReceiversWin();return false;";
                BoundColumn();
                LoadOrganizationalStructure();
                LoadStructure();
                LoadRole();
                DataLoad();
            }
        }
        /// <summary>
        /// 绑定显示字段
        /// </summary>
        private void BoundColumn()
        {
            try
            {

                // The grid gets three bound columns, for Eo_UserLog, Eo_UserName and Eo_UserState;
                // each column object is added to the MasterTableView collection first and then
                // given its unique name, data field and header.
                GridBoundColumn column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_UserLog";
                column.DataField = "Eo_UserLog";
                column.HeaderText = "教工号";

                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_UserName";
                column.DataField = "Eo_UserName";
                column.HeaderText = "教工姓名";

                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_UserState";
                column.DataField = "Eo_UserState";
                column.HeaderText = "教工状态";

                // Each row is keyed by its Eo_UserLog value, the same field the first column
                // shows.
                grdDataShow.MasterTableView.DataKeyNames = new String[] { "Eo_UserLog" };
            }
            catch (Exception ex)
            {
                //记录错误日志
                string UserError;
                // The failure is appended to UserError.txt one folder above this page in
                // Encoding.Unicode, with the message, the full exception text, the session login
                // and the time, then a dashed separator line. The user is then redirected to
                // PageError.aspx with the message in ErrorId. Every loader in this page ends with
                // the same block.
                UserError = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(UserError, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 数据源装载
        /// </summary>
        private void DataLoad()
        {
            try
            {
                // The column conditions go into the queryString field, which starts empty on each
                // request because ASP.NET creates a new page object per request. The where clause
                // stays empty unless no structure is chosen, and GetResult receives both strings.
                String where = "";
                // Text filters use LIKE '%…%', so any substring matches, and single quotes in the
                // typed text are doubled before it is placed inside the quoted literal.
                if (txtLog.Text.ToString() != "")
                {
                    if (queryString != "")
                    {
                        queryString += " and ";
                    }
                    queryString = "Eo_UserLog like '%" + txtLog.Text.ToString().Replace("'", "''") + "%'";
                }
                if (txtName.Text.ToString() != "")
                {
                    // When a term is already present, ' and ' joins the name term to it; for
                    // example, login 12 and name ab give Eo_UserLog like '%12%' and   Eo_UserName
                    // like '%ab%'.
                    if (queryString != "")
                    {
                        queryString += " and ";
                    }
                    queryString = queryString + "  Eo_UserName like '%" + txtName.Text.ToString().Replace("'", "''") + "%'";
                }
                // A chosen structure is matched exactly on StructureNo, the value that
                // LoadStructure and the organization handler store in each list item.
                if (drpXStructure.SelectedValue.ToString() != "全部")
                {
                    if (queryString != "")
                    {
                        queryString += " and ";
                    }
                    queryString = queryString + " StructureNo = '" + drpXStructure.SelectedValue.ToString() + "'";
                }
                // drpState holds role ids (PdmId, loaded by LoadRole), and the condition is a LIKE
                // on Eo_UserPopedom, so a user matches when the id appears anywhere in that
                // column's text.
                if (drpState.SelectedValue != "全部")
                {
                    if (queryString != "")
                    {
                        queryString += " and ";
                    }
                    queryString = queryString + " Eo_UserPopedom like '%" + drpState.SelectedValue.ToString() + "%'";
                }
                // The state list works the same way as the other lists: 全部 adds nothing, and any
                // other value must equal Eo_UserState.
                if (drpZState.SelectedValue.ToString() != "全部")
                {
                    if (queryString != "")
                    {
                        queryString += " and ";
                    }
                    queryString = queryString + " Eo_UserState = '" + drpZState.SelectedValue.ToString() + "'";
                }
                // With no structure chosen, a where clause that keeps only rows with
                // Administrator='是' is passed as GetResult's first argument. Once a structure is
                // chosen this clause is dropped and the StructureNo condition applies instead.
                if (drpXStructure.SelectedValue == "全部")
                {
                    where = " where Administrator='是'";
                }

                ZendaVio.SRMP_BLL.BLL.Os_User bllUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // Only the first table of the result is bound, and Rebind makes the grid redraw
                // from the new source.
                DataSet dsU = bllUser.GetResult(where, queryString);
                grdDataShow.DataSource = dsU.Tables[0];
                grdDataShow.Rebind();

            }
            catch (Exception ex)
            {
                //记录错误日志
                string UserError;
                UserError = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(UserError, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            // Querying simply reruns DataLoad, which reads the filter controls as they are now.
            DataLoad();
        }

        /// <summary>
        /// The grid's source is assigned from code rather than kept between requests, so changing
        /// the page re-queries through DataLoad before the grid shows the new page.
        /// </summary>
        protected void grdDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            DataLoad();
        }

        /// <summary>
        /// Sorting also re-queries, so the grid has fresh rows to order.
        /// </summary>
        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            DataLoad();
        }

        protected void dropOrgStructure_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Picking an organization rebuilds the structure list from its structures with
                // History='否'. Choosing 全部 reloads every structure with History='否', as
                // LoadStructure does on the first request.
                if (dropOrgStructure.SelectedValue != "全部")
                {
                    ZendaVio.SRMP_BLL.BLL.Os_Structure bll = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                    DataSet ds = bll.GetList("" + "OrganizationalStructureNo='" + dropOrgStructure.SelectedValue + "'" + " " + " and History='否'");
                    // The list is cleared because LoadStructure already filled it. 全部 is put back
                    // first, so it becomes the selection again and DataLoad falls back to its
                    // Administrator clause until a structure is picked.
                    drpXStructure.Items.Clear();
                    ListItem li = new ListItem();
                    li.Value = "全部"; li.Text = "全部";
                    drpXStructure.Items.Add(li);
                    // Each row becomes an item whose value is StructureNo and whose text is
                    // StructureName.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        li = new ListItem();
                        li.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                        li.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();
                        drpXStructure.Items.Add(li);
                    }
                }
                else
                {
                    ZendaVio.SRMP_BLL.BLL.Os_Structure bll = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                    DataSet ds = bll.GetList(" History='否'");
                    drpXStructure.Items.Clear();
                    ListItem li = new ListItem();
                    li.Value = "全部"; li.Text = "全部";
                    drpXStructure.Items.Add(li);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        li = new ListItem();
                        li.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                        li.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();
                        drpXStructure.Items.Add(li);
                    }
                }
            }
            catch (Exception ex)
            {
                //记录错误日志
                string UserError;
                UserError = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(UserError, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Fills the organization list with 全部 followed by every row GetList("") returns, using
        /// OrganizationalStructureNo as the value and OrganizationalStructureName as the text.
        /// Nothing is cleared first, so this must run only once, on the first request.
        /// </summary>
        private void LoadOrganizationalStructure()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure bll = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                DataSet ds = bll.GetList("");
                ListItem li = new ListItem();
                li.Value = "全部"; li.Text = "全部";
                dropOrgStructure.Items.Add(li);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["OrganizationalStructureNo"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["OrganizationalStructureName"].ToString();
                    dropOrgStructure.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                //记录错误日志
                string UserError;
                UserError = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(UserError, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
		
        /// <summary>
        /// Fills the structure list on the first request with all structures marked History='否', in
        /// the same shape the organization handler later rebuilds.
        /// </summary>
        private void LoadStructure()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_Structure bll = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet ds = bll.GetList(" History='否'");
                ListItem li = new ListItem();
                li.Value = "全部"; li.Text = "全部";
                drpXStructure.Items.Add(li);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();
                    drpXStructure.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                //记录错误日志
                string UserError;
                UserError = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(UserError, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Fills the role list from Os_UserRole after a leading 全部 item, using PdmId as the value
        /// and PdmName as the text; these ids feed DataLoad's Eo_UserPopedom condition.
        /// </summary>
        private void LoadRole()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_UserRole bll = new ZendaVio.SRMP_BLL.BLL.Os_UserRole();
                DataSet ds = bll.GetList("");
                ListItem li = new ListItem();
                li.Value = "全部"; li.Text = "全部";
                drpState.Items.Add(li);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["PdmId"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["PdmName"].ToString();
                    drpState.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                //记录错误日志
                string UserError;
                UserError = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(UserError, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }




        /// <summary>
        /// 刷新教工列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Client script sending the argument Rebind reloads the grid; any other argument is
            // ignored.
            if (e.Argument == "Rebind")
            {
                DataLoad();
            }
        }
        /// <summary>
        /// Regrouping re-queries too, so the grid has rows to group.
        /// </summary>
        protected void grdDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            DataLoad();
        }
    }
}
