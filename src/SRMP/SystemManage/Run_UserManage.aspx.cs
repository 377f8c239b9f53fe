/*
 * Lists user roles in a RadGrid and lets permitted users delete a role, open add and detail
 * windows, and reload the list. Page_Load checks login and the SRMP_Run_PopedomManage permission
 * on every request. On the first request it builds the columns with BoundColumn and then binds
 * data with DataLoad. Sorting, paging, grouping, an ajax "Rebind" request and a successful delete
 * all call DataLoad again, because the data source is assigned in code. A role is deleted only
 * when no user's Eo_UserPopedom list contains its PdmId.
 */
using System;
using System.Data;
using ZendaVio.SRMP_BLL.BLL;
using Telerik.Web.UI;
namespace SRMP.SystemManage
{
    public partial class Run_UserManage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    // Response.End stops the request, so the permission check below is reached
                    // only with a login in session.
                    Response.End();
                }
                PublicClass _PublicClass = new PublicClass();
                if (_PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage") == false)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                else
                {
                    btnAdd.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_btnAdd");
                    btnDetail.Visible = _PublicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_btnDetail");
                }
            }
            try
            {
                if (!IsPostBack)
                {
                    // return false keeps both buttons from posting back; they only open
                    // client-side windows.
                    btnDetail.Attributes["onclick"] = "openSelectReceiversWin();return false;";
                    btnAdd.Attributes["onclick"] = "openSelectAddWin();return false;";
                    BoundColumn();
                    DataLoad();
                }

            }
            catch (Exception ex)
            {
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Builds the role name and remarks columns, plus a trailing image-button column. Its
        /// Delete command, once confirmed in a RadWindow dialog, raises grdDataShow_DeleteCommand.
        /// Each column is added before its properties are set so that RadGrid keeps it in view
        /// state.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                GridBoundColumn boundColumn;
                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "PdmName";
                boundColumn.DataField = "PdmName";
                boundColumn.HeaderText = "用户角色";
                boundColumn = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Remarks";
                boundColumn.DataField = "Remarks";
                boundColumn.HeaderText = "备注";

                GridButtonColumn buttonColumn = new GridButtonColumn();
                // Inserting at the current column count puts the delete button after the two bound
                // columns.
                grdDataShow.MasterTableView.Columns.AddAt(grdDataShow.Columns.Count, buttonColumn);
                buttonColumn.ButtonType = GridButtonColumnType.ImageButton;
                buttonColumn.CommandName = "Delete";
                buttonColumn.HeaderText = "操作";
                buttonColumn.ConfirmDialogType = GridConfirmDialogType.RadWindow;
                buttonColumn.ConfirmText = "您是否真的要进行删除？";
                buttonColumn.ConfirmTitle = "删除用户";
                buttonColumn.UniqueName = "Delete";
                // PdmId is the data key that the delete handler reads to find the role.
                grdDataShow.MasterTableView.DataKeyNames = new string[] { "PdmId" };
            }
            catch (Exception ex)
            {
                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
               Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Fetches the role rows from Os_UserRole and rebinds the grid to the first table.
        /// </summary>
        private void DataLoad()
        {
            try
            {
                Os_UserRole _Os_UserRole = new Os_UserRole();
                DataSet _DataSet = _Os_UserRole.GetList("");
                grdDataShow.DataSource = _DataSet.Tables[0];
                grdDataShow.Rebind();
            }
            catch (Exception ex)
            {

                string strDetail = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter s = new System.IO.StreamWriter(strDetail, true, System.Text.Encoding.Unicode);
                s.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now + "");
                s.WriteLine("---------------------------------------------------------------------------------------------------");
                s.Close();
               Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Only the argument "Rebind" reloads the grid; other arguments are ignored.
            if (e.Argument == "Rebind")
            {
                DataLoad();
            }
        }
        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            DataLoad();
        }
        protected void grdDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            DataLoad();
        }
        protected void grdDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            DataLoad();
        }
        protected void grdDataShow_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // The role id comes from the data keys by the clicked row's index, not from a visible
            // cell.
            string id = e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["PdmId"].ToString();
            // Eo_UserPopedom holds role ids, each followed by ';'. The two patterns match the id
            // as the first entry or as a later one. With id 7, "7;12;" matches '7;%' and "3;7;"
            // matches '%;7;%', while "17;" matches neither, because the id must sit at the start
            // or right after a ';'. An entry without a trailing ';' is not matched.
            if (new Os_User().GetList("Eo_UserPopedom like '" + id + ";%' or Eo_UserPopedom like '%;" + id + ";%'").Tables[0].Rows.Count != 0)
            {
                Response.Write("<script>alert('该角色中已有人员，不能删除！')</script>");
                return;
            }
            // Deletion and reload happen only when no user holds the role.
            new Os_UserRole().Delete(id);
            DataLoad();
        }
    }
}
