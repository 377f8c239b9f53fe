/*
 * Lists one staff member's organization membership history in a grid, with filters for
 * organization category and history flag. Page_Load checks login and permission on every request
 * and sets button visibility. On first load it adds the grid columns, loads the data and fills the
 * category list. LoadData builds a condition from the selected user's login and the two drop-downs
 * and binds the result to grdDataShow. Every grid event, the Confirm button and an Ajax "Rebind"
 * request call LoadData again, because the grid's data source is set by hand and isn't kept across
 * postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP_BLL.Model;
using ZendaVio.SRMP_BLL.DAL;
using ZendaVio.SRMP_BLL.BLL;
using System.IO;
using Telerik.Web.UI;
namespace SRMP.Structure
{
    public class Per_Manage_3 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected DropDownList drpStructure;
        protected DropDownList drpTime;
        protected Button btnConfirm;
        protected RadGrid grdDataShow;
        protected Button btnCancel;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        /// <summary>
        /// Holds the extra conditions LoadData adds after the TeachersNo test; each request gets a
        /// new page object, so it starts empty.
        /// </summary>
        private string queryString = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // Without a login, the user is alerted and sent to the login page, and
                // Response.End stops the request.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
			        Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }

                PublicClass Pub = new PublicClass();
                if (!Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_3"))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                // Each button is shown only to users holding its own permission key, and this is
                // checked again on every postback.
                btnConfirm.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_3_btnConfirm");
                 btnCancel.Visible = Pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Per_Manage_3_btnCancel");
            }
            if (!IsPostBack)
            {
                // LoadData runs before LoadDStructure fills drpStructure, so the first grid has no
                // category filter, because an empty drop-down's SelectedValue is an empty string.
                Boundcolumn();
                LoadData();
                LoadDStructure();
            }
        }

        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected void LoadData()
        {
            //加载历史
            try
            {

                string queryString2 = "";

                ZendaVio.SRMP_BLL.BLL.Os_User user = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // Request Eo_UserId picks the staff member, and that user's Eo_UserLog is the
                // value matched against TeachersNo below.
                DataSet Userdata = user.GetList("Eo_UserId='" + SqlText(Convert.ToString(Request["Eo_UserId"])) + "'");
                // With no matching user, the page alerts, closes the edit window through
                // CancelEdit and returns without binding the grid.
                if (Userdata.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('请先选择相关数据！')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey"
                    , "CancelEdit();", true);
                    return;
                }
                string jiaogonghao = Userdata.Tables[0].Rows[0]["Eo_UserLog"].ToString();

                // The "全部" item has an empty value, so choosing it adds no category condition.
                if (drpStructure.SelectedValue.ToString() != "")
                {
                    queryString = " and OrganizationalStructureName = '" + SqlText(drpStructure.SelectedValue.ToString()) + "'";
                }

                // In drpTime, "全部" skips the history condition; any other value is compared with
                // Os_StructureTeacher.History.
                if (drpTime.SelectedValue.ToString() != "全部")
                {
                    queryString = queryString + " and Os_StructureTeacher.History='" + SqlText(drpTime.SelectedValue.ToString()) + "'";
                    
                }

                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher os_structureteacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();

                // Example: login T01, category A and history 是 give " TeachersNo='T01' and
                // OrganizationalStructureName = 'A' and Os_StructureTeacher.History='是'". With
                // both filters off, only the TeachersNo test remains.
                if (queryString.Trim() != "")
                {
                    queryString2 = " TeachersNo='" + SqlText(jiaogonghao) + "'" + queryString;
                }
                else
                {
                    queryString2 = " TeachersNo='" + SqlText(jiaogonghao) + "'";
                }

              
                DataSet Data = os_structureteacher.GetShenList(queryString2);



                // The grid takes the first table of the returned set and redraws from it within
                // this request.
                grdDataShow.DataSource = Data.Tables[0];
                grdDataShow.Rebind();
            }
            catch (Exception Ex)
            {
                // Appends the error text, the login name and the time to UserError.txt one folder
                // up, then redirects to the error page with the message.
                string Pathstr = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Pathstr, true, System.Text.Encoding.Unicode);
                sw.WriteLine(Ex.Message.ToString() + Ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + Ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// Adds five bound columns in display order: category, organization, join time, leave time
        /// and history flag. Each DataField must match a column of the GetShenList result.
        /// </summary>
        protected void Boundcolumn()
        {
            try
            {
                GridBoundColumn col = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(col);
                col.UniqueName = "OrganizationalStructureName";
                col.DataField = "OrganizationalStructureName";
                col.HeaderText = "组织类别";


                GridBoundColumn col5 = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(col5);
                col5.UniqueName = "StructureName";
                col5.DataField = "StructureName";
                col5.HeaderText = "组织";


                GridBoundColumn colx = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(colx);
                colx.UniqueName = "AddTime";
                colx.DataField = "AddTime";
                colx.HeaderText = "加入时间";

                GridBoundColumn col1 = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(col1);
                col1.UniqueName = "LeaveTime";
                col1.DataField = "LeaveTime";
                col1.HeaderText = "离开时间";

                GridBoundColumn col6 = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(col6);
                col6.UniqueName = "History";
                col6.DataField = "History";
                col6.HeaderText = "是否历史";
            }
            catch (Exception Ex)
            {
                string Pathstr = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Pathstr, true, System.Text.Encoding.Unicode);
                sw.WriteLine(Ex.Message.ToString() + Ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + Ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        private void LoadDStructure()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure Structure = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();

                // An empty condition asks for every organizational structure row.
                DataSet data = Structure.GetList("");
                // Clearing first keeps repeated calls from stacking up duplicate items.
                drpStructure.Items.Clear();

                // The leading "全部" item carries an empty value, which LoadData treats as no
                // category filter.
                ListItem item = new ListItem();
                item.Text = "全部";
                item.Value = "";

                drpStructure.Items.Add(item);

                for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();

                    // The text and value are both the category name, so the chosen value is
                    // compared directly with OrganizationalStructureName. A name that appears in
                    // two rows shows up as two items.
                    item.Value = data.Tables[0].Rows[i]["OrganizationalStructureName"].ToString();
                    item.Text = data.Tables[0].Rows[i]["OrganizationalStructureName"].ToString();

                    drpStructure.Items.Add(item);
                }
            }
            catch (Exception Ex)
            {
                string Pathstr = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Pathstr, true, System.Text.Encoding.Unicode);
                sw.WriteLine(Ex.Message.ToString() + Ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + Ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// Only tells the client to run CancelEdit; nothing is saved.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey"
            , "CancelEdit();", true);
        }

        /// <summary>
        /// Re-queries using the current drop-down choices.
        /// </summary>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// This handler and the ones below all call LoadData, so paging, sorting, grouping and
        /// selection work on freshly bound data.
        /// </summary>
        protected void grdDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            LoadData();
        }
        protected void grdDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            LoadData();
        }
        protected void grdDataShow_PageSizeChanged(object source, GridPageSizeChangedEventArgs e)
        {
            LoadData();
        }
        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }
        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            LoadData();
        }
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Only the argument "Rebind" reloads the grid; any other Ajax argument does nothing.
            if (e.Argument == "Rebind")
            {
                LoadData();               
            }
        }
    }
}
