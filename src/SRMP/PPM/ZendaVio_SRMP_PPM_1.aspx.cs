/*
 * Lists the logged-in user's repair requests in a grid, filtered by reply state, resolve state and
 * a range of repair times, and lets the user delete a request. The page first checks login and a
 * page permission, then on the first load builds the columns once and binds. Every later query,
 * page change, sort, grouping, delete or "Rebind" AJAX call runs DataLoad again. DataLoad adds its
 * conditions to the shared queryString field after a condition on the user's number, so the query
 * asks only for that user's rows. Button visibility follows a permission key for each button.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using Telerik.Web.UI;
using Telerik.Web.UI.Grid;
using System.Text;
using ZendaVio.SRMP_PPM.BLL;
using ZendaVio.SRMP_PPM.Model;

namespace SRMP.PPM
{
    public class ZendaVio_SRMP_PPM_1 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected RadDatePicker dtpStartTime;
        protected RadDatePicker dtpEndTime;
        protected RadComboBox cboreversestate;
        protected RadComboBox cboresolvestate;
        protected Button btnQuery;
        protected RadGrid grdrepairdetail;
        protected Button btnDetail;
        protected Button btnCreate;
        protected RadStyleSheetManager RadStyleSheetManager1;
        protected RadWindowManager RadWindowManager1;
        protected RadScriptManager RadScriptManager1;
        protected RadAjaxManager RadAjaxManager1;

        /// <summary>
        /// Holds the conditions DataLoad appends, each starting with "and". It starts empty on each
        /// request and would repeat its conditions if DataLoad ran twice in the same request.
        /// </summary>
        string queryString = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no logged-in user, the page alerts, sends the parent window to login, and
            // Response.End stops the request.
            if (Session["Eo_UserLog"] == null)// session 回话
            {
                Response.Write("<script>alert('请先登录！')</script>");//页面弹出对话框提示内容
                Response.Write("<script>window.parent.location='../login.aspx'</script>");//页面跳转
                Response.End();

            }
            else
            {
                PublicClass PuC = new PublicClass();
                bool ss; 
                ss = PuC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1");
                if (ss == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    try
                    {
                        if (!IsPostBack) //! 取反 如果不是第一次加载页面
                        {

                            // The default window runs from fifteen days ago to fifteen days ahead.
                            dtpStartTime.DbSelectedDate = System.DateTime.Now.AddDays(-15);
                            dtpEndTime.DbSelectedDate = System.DateTime.Now.AddDays(15);
                           // Columns are built only on the first load. This method does not clear
                           // existing columns, so calling it again would add a second set.
                           BoundColumn();
                           DataLoad();
                            // Returning false stops these buttons from posting back; they only
                            // open the detail and create windows on the client.
                            btnDetail.Attributes["onclick"] = "openSelectSDetailWin1(); return false;";
                            btnCreate.Attributes["onclick"] = "openSelectReceiversWin(); return false;";
                        }
                    }
                    catch (Exception errer)// 捕获错误
                    {
                        string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                        using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                        sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                        sw.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");//跳转到错误页面
                    }

                    // Set on every request, after the try. Each key hides its button when
                    // PublicMuster returns false.
                    btnQuery.Visible = PuC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_btnQuery");
                    btnDetail.Visible = PuC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_btnDetail");
                    btnCreate.Visible = PuC.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_btnCreate");
                }
            }
        }

        //创建列
        private void BoundColumn()
        {
            GridBoundColumn myBoundColumn;     //创建一个能在RadGrid控件中绑定、显示数据源的一列实体类

            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_repairdetailId";
            myBoundColumn.DataField = "tb_repairdetailId";
            myBoundColumn.HeaderText = "管理号";
            
            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_repairtime";
            myBoundColumn.DataField = "tb_repairtime";
            myBoundColumn.HeaderText = "报修时间";

            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_repairdepartment";
            // Shows StructureName from the result while keeping tb_repairdepartment as the
            // column's unique name.
            myBoundColumn.DataField = "StructureName";
            myBoundColumn.HeaderText = "报修部门";

            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_repairclass";
            myBoundColumn.DataField = "tb_repairclass";
            myBoundColumn.HeaderText = "维修类别";

            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_grade";
            myBoundColumn.DataField = "tb_grade";
            myBoundColumn.HeaderText = "班级";

            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_address";
            myBoundColumn.DataField = "tb_address";
            myBoundColumn.HeaderText = "地点";

            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_repairreversestate";
            myBoundColumn.DataField = "tb_repairreversestate";
            myBoundColumn.HeaderText = "回复与否";

            myBoundColumn = new GridBoundColumn();
            grdrepairdetail.MasterTableView.Columns.Add(myBoundColumn);
            myBoundColumn.UniqueName = "tb_repairresolvestate";
            myBoundColumn.DataField = "tb_repairresolvestate";
            myBoundColumn.HeaderText = "解决与否";

            GridButtonColumn delete = new GridButtonColumn();
            grdrepairdetail.MasterTableView.Columns.AddAt(grdrepairdetail.Columns.Count, delete);
            delete.ButtonType = GridButtonColumnType.ImageButton;
            delete.CommandName = "Delete";
            delete.HeaderText = "删除";
            delete.ConfirmDialogType = GridConfirmDialogType.RadWindow;
            delete.ConfirmText = "您是否真的要进行删除？";
            delete.ConfirmTitle = "删除系部";
            delete.UniqueName = "Delete";
            // Listing tb_repairdetailId here lets the delete handler read the row key through
            // DataKeyValues.
            grdrepairdetail.MasterTableView.DataKeyNames = new string[] { "tb_repairdetailId"};
        }

        //数据
        private void DataLoad()
        {
           
            // "全部" in a combo means no filter on that column. Any other choice adds a LIKE on the
            // combo text, with quotes doubled.
            if (cboreversestate.SelectedItem.Text != "全部")
            {
                queryString = queryString + "and tb_repairreversestate like '%" + cboreversestate.Text.Replace("'", "''") + "%'";
            }
            if (cboresolvestate.SelectedItem.Text != "全部")
            {
                queryString = queryString + " and tb_repairresolvestate like '%" + cboresolvestate.Text.Replace("'", "''") + "%'";
            }
            // Blank dates fall back to DateTime.MinValue or MaxValue. Both bounds are bare
            // yyyy-MM-dd strings with no time part.
            queryString = queryString + " and tb_repairtime >= '" + (dtpStartTime.SelectedDate ?? DateTime.MinValue).ToString("yyyy-MM-dd")
                                           + "' and tb_repairtime <= '" + (dtpEndTime.SelectedDate ?? DateTime.MaxValue).ToString("yyyy-MM-dd") + "'";

            string username = Session["Eo_UserLog"].ToString();         
            ZendaVio.SRMP_PPM.BLL.PPM_repairdetail bllPPM_repairdetail = new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail();
            // Relies on Session["Eo_UserLog"], which Page_Load has already checked. Example: with
            // both combos on "全部", the filter is tb_repairpersonNo='user' followed by " and
            // tb_repairtime >= 'start' and tb_repairtime <= 'end'".
            DataSet ds = bllPPM_repairdetail.GetList1("tb_repairpersonNo='" + username.Replace("'", "''") + "'" + queryString);
            grdrepairdetail.DataSource = ds.Tables[0];
            grdrepairdetail.Rebind();
        }

        /// <summary>
        /// Data is set in code rather than kept across postbacks, so grouping, paging and sorting
        /// each query again.
        /// </summary>
        protected void grdrepairdetail_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            DataLoad();
        }

        protected void grdrepairdetail_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            DataLoad();
        }

        protected void grdrepairdetail_SortCommand(object source, GridSortCommandEventArgs e)
        {
            DataLoad();
        }

        protected void grdrepairdetail_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // Deletes the clicked row by its tb_repairdetailId key using a new business object,
            // then reloads the grid.
            new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail().Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["tb_repairdetailId"].ToString());
            DataLoad();
        }
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            DataLoad();
        }
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Only the "Rebind" argument reloads the grid; other arguments are ignored.
            if (e.Argument == "Rebind")
            {
                DataLoad();
            }
        }
    }
}
