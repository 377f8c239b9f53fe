/*
 * Backs a two-tab page for browsing teachers by organization and for browsing the organizations
 * themselves. Every request first checks the session login and the page permission, and sets each
 * button's visibility from that button's own permission. The first load then builds both grids'
 * columns, binds both grids, fills the category dropdown and builds the tree. The tree has a root
 * valued 0001, category nodes beneath it, and structure nodes loaded on expansion; the selected
 * node decides the teacher grid's filter in DataShow, while the organization grid is filtered from
 * two dropdowns in DataShowStrcuture. Grid commands and buttons re-query through those two
 * methods, AJAX requests rebuild the tree or delete a node, and failures are appended to a log
 * file before redirecting to an error page.
 */
#region
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.BLL;
using Model = ZendaVio.SRMP_BLL.Model;
using ZendaVio.SRMP;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using Telerik.Web.UI;
#endregion
namespace SRMP.Structure
{
    public partial class Str_Manage_1 : System.Web.UI.Page
    {

        //搜索条件
        String strQuery = "";
        /// <summary>
        /// Filter for the organization grid. DataShowStrcuture appends to it, and because a new
        /// page object is created for each request it starts empty every time.
        /// </summary>
        String strQuery2 = "";

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // With no logged-in user, the script sends the parent window to the login page and
                // Response.End stops the request, so nothing below runs.
                if (Session["Eo_UserLog"] == null)
                {

                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");

                    Response.End();
                }

                //权限
                PublicClass pc = new PublicClass();
                // The session's role list is passed whole to PublicMuster, so it must end with ';'
                // for its last role to be checked. A missing Eo_UserPopedom would throw here,
                // outside the try block.
                bool result = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_1");

                if (!result)
                {
                    // Users whose roles lack the page's own function number go to the error page
                    // before any data is loaded.
                    Response.Redirect("../PageError.aspx");
                    return;
                }


                //控制按钮
                btnTab1Confirm.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_1_btnTab1Confirm");
                // Each button is shown only if one of the user's roles holds that button's
                // function number. This runs on every request, with up to one query per role for
                // each button, so a permission change takes effect on the next postback.
                btnTab1Detail.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_1_btnTab1Detail");
                btnTab1Transfer.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_1_btnTab1Transfer");
                btnTab2Confirm.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_1_btnTab2Confirm");
                btnDepartmentPop.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_1_btnDepartmentPop");
                btnTab2Detail.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_1_btnTab2Detail");
            }

            // Only the first-load work below is guarded; the login and permission checks above run
            // outside this try.
            try
            {
                if (!IsPostBack) //页面第一次加载。
                {
                    //打开窗口显示详细资料页面
                    btnTab1Detail.Attributes["onclick"] = "openShowDetailWin2();return false";
                    // These buttons open client-side windows, and returning false from onclick
                    // keeps them from posting back.
                    btnTab1Transfer.Attributes["onclick"] = "openShowDetailWin3();return false";
                    btnTab2Detail.Attributes["onclick"] = "openShowDetailWin4();return false";
                    btnDepartmentPop.Attributes["onclick"] = "openShowDetailWin5();return false";

                    //加载
                    BoundColumn();
                    // DataShow runs before LoadRootNodes has built the tree, so no node is
                    // selected and it takes the administrator-category branch.
                    DataShow();
                    //加载组织训类别
                    lstShowStructure();

                    BoundColumn1();
                    // lstShowStructure has just filled dropStructure with 全部 as its first item. On
                    // first load DataShowStrcuture therefore applies no category filter, and only
                    // dropHistory's initial value can narrow the list.
                    DataShowStrcuture();
                    // The tree is built last. It is populated only on first load and on the AJAX
                    // Rebind and delete paths.
                    LoadRootNodes();
                }
            }
            catch (Exception ex)
            {
                // The log file sits one folder up from this page. Each failure appends the
                // message, the full exception, the session login and the time in UTF-16, followed
                // by a separator line, and the message is then passed to the error page in the
                // query string.
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Fills the category dropdown. It appends without clearing, so it is run only on first
        /// load; calling it again on a postback would duplicate the items.
        /// </summary>
        private void lstShowStructure()
        {
            try
            {
                Os_OrganizationalStructure bll = new Os_OrganizationalStructure();
                DataSet ds = bll.GetList("");
                // 全部 goes first and doubles as the no-filter value that DataShowStrcuture checks
                // for.
                ListItem lty = new ListItem();
                lty.Text = "全部";
                lty.Value = "全部";
                dropStructure.Items.Add(lty);
                // Each category row becomes an item that shows OrganizationalStructureName and
                // uses OrganizationalStructureNo as its value, which DataShowStrcuture places into
                // the T1.OrganizationalStructureNo condition.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lty = new ListItem();
                    lty.Text = ds.Tables[0].Rows[i]["OrganizationalStructureName"].ToString();
                    lty.Value = ds.Tables[0].Rows[i]["OrganizationalStructureNo"].ToString();
                    dropStructure.Items.Add(lty);
                }
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 生成列
        /// </summary>
        private void BoundColumn()
        {
            try
            {

                // Each column is added to MasterTableView.Columns first and then given its
                // UniqueName, DataField and header. The DataField names must match columns
                // returned by Os_Structure.GetReuslt.
                GridBoundColumn gridBoundColumn1 = new GridBoundColumn();
                grdTab1DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "TeacherNo";
                gridBoundColumn1.DataField = "TeacherNo";
                gridBoundColumn1.HeaderText = "教工号";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab1DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "TeacherName";
                gridBoundColumn1.DataField = "TeacherName";
                gridBoundColumn1.HeaderText = "教工姓名";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab1DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "Position";
                gridBoundColumn1.DataField = "Position";
                gridBoundColumn1.HeaderText = "职位";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab1DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "TeacherState";
                gridBoundColumn1.DataField = "TeacherState";
                gridBoundColumn1.HeaderText = "在职情况";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab1DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "TeacherWeave";
                gridBoundColumn1.DataField = "TeacherWeave";
                gridBoundColumn1.HeaderText = "是否在编";

                // Rows are keyed by StructureTeacherId, so the GetReuslt result must include that
                // column even though it is not displayed.
                grdTab1DataShow.MasterTableView.DataKeyNames = new string[] { "StructureTeacherId" };
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 生成列
        /// </summary>
        private void BoundColumn1()
        {
            try
            {

                // The organization grid uses the same pattern, and its DataFields must match the
                // columns returned by GetResultStructure.
                GridBoundColumn gridBoundColumn1 = new GridBoundColumn();
                grdTab2DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "StructureName";
                gridBoundColumn1.DataField = "StructureName";
                gridBoundColumn1.HeaderText = "组织名称";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab2DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "Established";
                gridBoundColumn1.DataField = "Established";
                gridBoundColumn1.HeaderText = "加入时间";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab2DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "EndTime";
                gridBoundColumn1.DataField = "EndTime";
                gridBoundColumn1.HeaderText = "离开时间";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab2DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "History";
                gridBoundColumn1.DataField = "History";
                gridBoundColumn1.HeaderText = "是否历史";

                gridBoundColumn1 = new GridBoundColumn();
                grdTab2DataShow.MasterTableView.Columns.Add(gridBoundColumn1);
                gridBoundColumn1.UniqueName = "organizationalStructureName";
                gridBoundColumn1.DataField = "organizationalStructureName";
                gridBoundColumn1.HeaderText = "组织类别";

                // Rows are keyed by StructureNo, which must be present in the GetResultStructure
                // result.
                grdTab2DataShow.MasterTableView.DataKeyNames = new string[] { "StructureNo" };
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 数据呈现
        /// </summary>
        private void DataShow()
        {
            ////根据组织与角色把要查询的用户呈现出来
            try
            {
                string nodeText = "";
                string nodePath = "";
                // Three cases decide the scope. No selection or the root (0001) selects the
                // administrator category, a child of the root is a category node, and anything
                // deeper is a structure node; the same four search filters are then appended in
                // every case.
                if (this.RadTreeView1.SelectedNode == null || this.RadTreeView1.SelectedNode.Value == "0001")
                {
                    Os_OrganizationalStructure bllOs = new Os_OrganizationalStructure();

                    // Rows[0] requires at least one category marked Administrator='是'. With none,
                    // this throws and the catch logs and redirects; with several, only the first
                    // is used.
                    DataSet dsBllOs = bllOs.GetList("Administrator='是'");

                    // strQuery is assigned, not appended, so every call rebuilds it. It begins
                    // with "and" because it is joined after the History condition passed to
                    // GetReuslt.
                    strQuery = "and OrganizationalStructureNo='" + dsBllOs.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'";

                    if ((txtTeacherNo.Text != ""))
                    {
                        // Teacher number and name are matched by substring with LIKE '%…%' after
                        // trimming and doubling single quotes. Dropdown values are compared
                        // exactly, and 全部 means no filter.
                        strQuery = strQuery + " and Eo_UserLog like '%" + txtTeacherNo.Text.Trim().Replace("'", "''") + "%'";
                    }
                    if ((txtTeacherName.Text != ""))
                    {
                        strQuery = strQuery + " and Eo_UserName like '%" + txtTeacherName.Text.Trim().Replace("'", "''") + "%'";
                    }
                    if (dropTeacherState.SelectedValue != "全部")
                    {
                        strQuery = strQuery + " and Eo_UserState='" + dropTeacherState.SelectedValue + "'";
                    }
                    if (dropTeacherWeave.SelectedValue != "全部")
                    {
                        strQuery = strQuery + " and Eo_UserWeave='" + dropTeacherWeave.SelectedValue + "'";
                    }
                }
                else if (this.RadTreeView1.SelectedNode.ParentNode.Value == "0001")
                {
                    // A category node's value is its OrganizationalStructureNo, inserted without
                    // quotes. For example, value 12 with name 王 gives "and
                    // OrganizationalStructureNo=12 and Eo_UserName like '%王%'".
                    strQuery = "and OrganizationalStructureNo=" + this.RadTreeView1.SelectedNode.Value;
                    if ((txtTeacherNo.Text != ""))
                    {
                        strQuery = strQuery + " and Eo_UserLog like '%" + txtTeacherNo.Text.Trim().Replace("'", "''") + "%'";
                    }
                    if ((txtTeacherName.Text != ""))
                    {
                        strQuery = strQuery + " and Eo_UserName like '%" + txtTeacherName.Text.Trim().Replace("'", "''") + "%'";
                    }
                    if (dropTeacherState.SelectedValue != "全部")
                    {
                        strQuery = strQuery + " and Eo_UserState='" + dropTeacherState.SelectedValue + "'";
                    }
                    if (dropTeacherWeave.SelectedValue != "全部")
                    {
                        strQuery = strQuery + " and Eo_UserWeave='" + dropTeacherWeave.SelectedValue + "'";
                    }
                }
                else
                {
                    // A structure node's value is its StructureNo, matched against the T3 table of
                    // the query GetReuslt runs.
                    strQuery = "and T3.StructureNo=" + this.RadTreeView1.SelectedNode.Value;
                    if ((txtTeacherNo.Text != ""))
                    {
                        strQuery = strQuery + " and Eo_UserLog like '%" + txtTeacherNo.Text.Trim().Replace("'", "''") + "%'";
                    }
                    if ((txtTeacherName.Text != ""))
                    {
                        strQuery = strQuery + " and Eo_UserName like '%" + txtTeacherName.Text.Trim().Replace("'", "''") + "%'";
                    }
                    if (dropTeacherState.SelectedValue != "全部")
                    {
                        strQuery = strQuery + " and Eo_UserState='" + dropTeacherState.SelectedValue + "'";
                    }
                    if (dropTeacherWeave.SelectedValue != "全部")
                    {
                        strQuery = strQuery + " and Eo_UserWeave='" + dropTeacherWeave.SelectedValue + "'";
                    }
                }
                Os_Structure bllOl = new Os_Structure();
                // Only rows whose T3.History is 否 are shown. Continuing the example, the full
                // condition becomes "T3.History='否' and OrganizationalStructureNo=12 and
                // Eo_UserName like '%王%'".
                DataSet ds = bllOl.GetReuslt("T3.History='否' " + strQuery);

                grdTab1DataShow.DataSource = ds.Tables[0];
                // Rebind makes the grid bind to the DataSource just assigned. The source is set
                // only here, so every sort, page or group command has to come back through this
                // method.
                grdTab1DataShow.Rebind();
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 组织结构呈现
        /// </summary>
        private void DataShowStrcuture()
        {
            try
            {
                // Builds the organization-grid filter from the two dropdowns, and unlike strQuery
                // it has no leading "and". With category 03 and history 全部 it is
                // "T1.OrganizationalStructureNo='03'", and with both dropdowns at 全部 it stays
                // empty.
                if (dropStructure.SelectedValue != "全部")
                {
                    strQuery2 = strQuery2 + "T1.OrganizationalStructureNo='" + dropStructure.SelectedValue + "'";
                    if (dropHistory.SelectedValue != "全部")
                    {
                        strQuery2 = strQuery2 + "and History='" + dropHistory.SelectedValue + "'";
                    }
                }
                else
                {
                    if (dropHistory.SelectedValue != "全部")
                    {
                        // Without a category filter, the History condition is the only condition.
                        strQuery2 = strQuery2 + " History='" + dropHistory.SelectedValue + "'";
                    }
                }
                Os_Structure bllOl = new Os_Structure();
                // GetResultStructure receives only the built condition string, which may be empty.
                DataSet ds = bllOl.GetResultStructure(strQuery2);
                grdTab2DataShow.DataSource = ds.Tables[0];
                grdTab2DataShow.Rebind();
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 加载树
        /// </summary>
        private void LoadRootNodes()
        {
            try
            {
                // Clearing the tree also drops any selected node, so a DataShow call after this
                // falls into the administrator-category branch.
                RadTreeView1.Nodes.Clear();
                RadTreeNode node = new RadTreeNode();
                RadTreeNode node1 = new RadTreeNode();

                node.ImageUrl = "../images/schoolOrg.gif";
                node.Text = "学校组织结构";
                // The root's value 0001 is the marker that DataShow and RadTreeView1_NodeExpand
                // test for.
                node.Value = "0001";
                node.ExpandMode = TreeNodeExpandMode.ServerSide;
                node.Expanded = true;
                // Context menu IDs tag node kinds: MainContextMenu1 marks the root,
                // MainContextMenu2 a category and MainContextMenu3 a structure. The delete handler
                // decides what to delete from these IDs.
                node.ContextMenuID = "MainContextMenu1";
                RadTreeView1.Nodes.Add(node);

                Os_OrganizationalStructure bll = new Os_OrganizationalStructure();
                DataSet dsStructure = bll.GetList("");

                // Only categories are added here. Their structure children are loaded on demand by
                // RadTreeView1_NodeExpand, because ExpandMode is ServerSide.
                for (int i = 0; i < dsStructure.Tables[0].Rows.Count; i++)
                {
                    RadTreeNode childNode = new RadTreeNode();
                    childNode.Text = dsStructure.Tables[0].Rows[i]["OrganizationalStructureName"].ToString();
                    childNode.Value = dsStructure.Tables[0].Rows[i]["OrganizationalStructureNo"].ToString();
                    childNode.ImageUrl = "../images/orgTotal.gif";
                    childNode.ExpandMode = TreeNodeExpandMode.ServerSide;
                    childNode.ContextMenuID = "MainContextMenu2";
                    RadTreeView1.Nodes[0].Nodes.Add(childNode);
                }
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 单击树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadTreeView1_NodeClick(object sender, Telerik.Web.UI.RadTreeNodeEventArgs e)
        {

            // The transfer button is disabled whenever a tree node is clicked, and the teacher
            // grid is then re-queried for the newly selected node.
            btnTab1Transfer.Enabled = false;
            DataShow();
        }

        /// <summary>
        /// 单击展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadTreeView1_NodeExpand(object sender, Telerik.Web.UI.RadTreeNodeEventArgs e)
        {
            try
            {
                // Category nodes are refilled from scratch on every expansion, and clearing first
                // keeps repeated expansions from duplicating children.
                if (e.Node.Value != "0001")
                {
                    e.Node.Nodes.Clear();
                    Os_Structure bll = new Os_Structure();
                    // Every structure with History='否' is fetched, then matched to this node in
                    // memory by comparing its OrganizationalStructureNo as a string with the node
                    // value.
                    DataSet ds = bll.GetList("History='否'");
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (e.Node.Value == ds.Tables[0].Rows[i]["OrganizationalStructureNo"].ToString())
                        {
                            // Structure nodes carry StructureNo as their value, which DataShow's
                            // last branch and the delete handler rely on.
                            RadTreeNode rtndetail = new RadTreeNode();
                            rtndetail.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();
                            rtndetail.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                            rtndetail.ImageUrl = "../images/orgDetail.gif";
                            rtndetail.ContextMenuID = "MainContextMenu3";
                            e.Node.Nodes.Add(rtndetail);
                        }
                    }
                    e.Node.Expanded = true;
                }
                else
                {
                    // For the root, no children are loaded and the node is left collapsed.
                    e.Node.Expanded = false;
                }
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 单击查看按钮刷新教师记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTab1Confirm_Click(object sender, EventArgs e)
        {
            // Re-queries the teacher grid with the current search fields and tree selection.
            DataShow();
        }

        /// <summary>
        /// 树菜单单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadTreeView1_ContextMenuItemClick(object sender, Telerik.Web.UI.RadTreeViewContextMenuEventArgs e)
        {

        }

        /// <summary>
        /// AJAX发送至后台
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            try
            {
                // The argument comes from client-side code. Rebind rebuilds the tree and reloads
                // the teacher grid, which then uses the administrator category because the rebuilt
                // tree has no selection.
                if (e.Argument == "Rebind")//列表重绑
                {
                    Os_OrganizationalStructure bllOs = new Os_OrganizationalStructure();

                    DataSet dsBllOs = bllOs.GetList("Administrator='是'");

                    strQuery = "and OrganizationalStructureNo='" + dsBllOs.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'";

                    LoadRootNodes();
                    DataShow();
                }
                if (e.Argument == "delete") //删除子栏目
                {
                    // The selected node's context menu ID tells its kind. The root matches neither
                    // branch, so nothing is deleted but the tree is still reloaded; with no
                    // selected node, reading ContextMenuID throws and the catch logs it.
                    if (this.RadTreeView1.SelectedNode.ContextMenuID == "MainContextMenu2") //组织大类节点
                    {
                        Os_OrganizationalStructure bll = new Os_OrganizationalStructure();
                        Os_Structure bll1 = new Os_Structure();

                        // A category is deleted only if no structure row references it. Otherwise
                        // an alert is registered, and return skips the tree reload.
                        DataSet ds = bll1.GetList("organizationalStructureNo='" + this.RadTreeView1.SelectedNode.Value + "'");
                        if (ds.Tables[0].Rows.Count != 0)
                        {
                            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('组织大类里面含有组织，删除失败！');", true);
                            return;
                        }
                        else
                        {
                            bll.Delete(this.RadTreeView1.SelectedNode.Value);
                        }
                        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('删除成功！');", true);
                    }
                    else if (this.RadTreeView1.SelectedNode.ContextMenuID == "MainContextMenu3")
                    {
                        Os_Structure bll = new Os_Structure();
                        Os_StructureTeacher bll1 = new Os_StructureTeacher();
                        DataSet dsOs = bll.GetList("StructureNo='" + this.RadTreeView1.SelectedNode.Value + "'");
                        DataSet dsSt = bll1.GetList("StructureNo='" + this.RadTreeView1.SelectedNode.Value + "'");
                        // A structure is deleted only if Os_StructureTeacher has no teacher
                        // assigned to it, and the same early return applies.
                        if (dsSt.Tables[0].Rows.Count != 0)
                        {
                            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该组织存在人员，删除失败！');", true);
                            return;
                        }
                        else
                        {
                            bll.Delete(this.RadTreeView1.SelectedNode.Value);
                        }
                        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('删除成功！');", true);

                    }
                    // The tree is rebuilt after a delete so the removed node disappears. The
                    // teacher grid is not re-queried here.
                    LoadRootNodes();
                }
            }
            catch (Exception ex)
            {
                string logerrorinputpath = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter tw = new System.IO.StreamWriter(logerrorinputpath, true, System.Text.Encoding.Unicode);
                tw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                tw.WriteLine("---------------------------------------------------------------------------------------------------");
                tw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// 单击查看按钮刷新组织记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTab2Confirm_Click(object sender, EventArgs e)
        {
            // Re-queries the organization grid. Because strQuery2 starts empty on each request,
            // the two dropdowns alone decide the filter.
            DataShowStrcuture();
        }
        /// <summary>
        /// Sort, page and group commands on either grid re-run the matching query, because each
        /// grid's data source is assigned only inside DataShow or DataShowStrcuture.
        /// </summary>
        protected void grdTab1DataShow_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            DataShow();
        }
        protected void grdTab1DataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            DataShow();
        }
        protected void grdTab2DataShow_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            DataShowStrcuture();
        }
        protected void grdTab2DataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            DataShowStrcuture();
        }
        /// <summary>
        /// A grouping change on the organization grid re-queries it in the same way as sorting and
        /// paging.
        /// </summary>
        protected void grdTab2DataShow_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            DataShowStrcuture();
        }
        protected void grdTab1DataShow_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            DataShow();
        }
    }
}
