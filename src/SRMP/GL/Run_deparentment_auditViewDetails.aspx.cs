using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using Telerik.Web.UI;
using ZendaVio.SRMP_PPM.BLL;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_PPM.Model;
using ZendaVio.SRMP_BLL.Model;

namespace SRMP.GL
{
    public partial class Run_deparentment_auditViewDetails : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the extra search clauses. sqlcl resets it to "" after use so filters do not
        /// pile up across calls.
        /// </summary>
        private string queryString = "";
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass Public = new PublicClass();
                // Response.Redirect ends the response, so the button checks below run only for
                // permitted users.
                if (!Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditViewDetails"))
                {
                    Response.Redirect("../PageError.aspx");
                }

                BtnSearch.Visible = Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditViewDetails_BtnSearch");
                btnUpdate.Visible = Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditViewDetails_btnUpdate");
                btnCancel.Visible = Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_deparentment_auditViewDetails_btnCancel");

                try
                {
                    if (!IsPostBack)
                    {
                        // Columns are created before the data is bound, so the Money footer sum
                        // and the delete column exist on the first render.
                        BoundColumn();
                        sqlcl();

                        btnUpdate.Attributes["onclick"] = "openSelectAReceiversWin();return false;";
                    }
                }
                catch (Exception ex)
                {
                    string strConn = Server.MapPath("..\\UserError.txt");
                    using StreamWriter sw = new StreamWriter(strConn, true, System.Text.Encoding.Unicode);
                    sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                    sw.WriteLine("---------------------------------------------------------------------------------------------------");
                    sw.Close();
                    Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                }
            }
        }


        #region 数据绑定

        /// <summary>
        /// 依字段查找SQL查询语句
        /// </summary>
        public void sqlcl()
        {
            try
            {
                // The teacher-id clause replaces queryString and the name clause appends to it, so
                // the id test must come first. Empty boxes add no filter. For example, the name
                // O'Li becomes " and Eo_UserName like '%O''Li%'".
                if (TxtUserLog.Text.ToString() != "")
                {
                    queryString = " and TeacherId like '%" + TxtUserLog.Text.ToString().Replace("'", "''") + "%' ";
                }
                if (TxtUserName.Text.ToString() != "")
                {
                    queryString = queryString + " and Eo_UserName like '%" + TxtUserName.Text.ToString().Replace("'", "''") + "%'";
                }
                // Request["ID"] is a string, so Convert.ToString returns null when ID is absent.
                // Replace then throws and the catch shows the error page.
                string departmentId = Convert.ToString(Request["ID"]).Replace("'", "''");
                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend Peize = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                //得到系部资金核算编号
                DataSet ds = Peize.GetList("DepartmentExtendId = '" + departmentId + "'");
                //得到奖贴id
                string prizeId = ds.Tables[0].Rows[0]["PrizeExtendId"].ToString();
                ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend peize1 = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
                // Details are limited to this department record and its prize extension id, plus
                // any search clauses.
                DataSet res = peize1.GetDetail("DepartmentExtendId = '" + departmentId + "' and Tdp.PrizeExtendId = '" + ds.Tables[0].Rows[0]["PrizeExtendId"].ToString().Replace("'", "''") + "'", queryString == null ? "" : queryString);

                RgDeparentmentDetail.DataSource = res.Tables[0];
                RgDeparentmentDetail.Rebind();
                // Reset so the next call starts from an empty filter.
                queryString = "";
            }
            catch (Exception ex)
            {
                string strConn = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strConn, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 列表列绑定
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                // Cleared first so a second call does not add the columns twice.
                RgDeparentmentDetail.MasterTableView.Columns.Clear();
                GridBoundColumn c1 = new GridBoundColumn();
                RgDeparentmentDetail.MasterTableView.Columns.Add(c1);
                c1.UniqueName = "TeacherId";
                c1.DataField = "TeacherId";
                c1.HeaderText = "教工号";


                GridBoundColumn c2 = new GridBoundColumn();
                RgDeparentmentDetail.MasterTableView.Columns.Add(c2);
                c2.UniqueName = "Eo_UserName";
                c2.DataField = "Eo_UserName";
                c2.HeaderText = "教工姓名";


                //字段绑定，创建一个boundfield对象
                GridBoundColumn c3 = new GridBoundColumn();
                //将boundfield对象添加到RgDeparentmentDetail中
                RgDeparentmentDetail.MasterTableView.Columns.Add(c3);
                //改boundfield对象中的字段值
                c3.UniqueName = "Money";
                c3.DataField = "Money";
                //给该条字段起别名
                c3.HeaderText = "金额";
                // The footer shows the sum of Money over the rows bound to the grid, under the
                // label "总金额：".
                c3.Aggregate = GridAggregateFunction.Sum;
                c3.FooterText = "总金额：";

                //删除按钮绑定
                GridButtonColumn Gb = new GridButtonColumn();
                // Inserting at the current column count puts the delete button after the three
                // bound columns.
                RgDeparentmentDetail.MasterTableView.Columns.AddAt(RgDeparentmentDetail.Columns.Count, Gb);
                Gb.ButtonType = GridButtonColumnType.ImageButton;
                // The "Delete" command name is what routes a click to
                // RgDeparentmentDetail_DeleteCommand.
                Gb.CommandName = "Delete";
                Gb.HeaderText = "删除";
                Gb.ConfirmDialogType = GridConfirmDialogType.RadWindow;
                Gb.ConfirmText = "您是否真的要进行删除？";
                Gb.ConfirmTitle = "删除系部";
                Gb.UniqueName = "Delete";
                // PrizeId is the key the delete handler reads for the clicked row.
                RgDeparentmentDetail.MasterTableView.DataKeyNames = new string[] { "PrizeId" };
            }
            catch (Exception ex)
            {
                string strConn = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strConn, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        #endregion

        #region 关闭，刷新页面

        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument == "Rebind")
                sqlcl();
        }

        #endregion

        #region 查询

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            sqlcl();
        }

        #endregion

        #region 表格换页时触发

        /// <summary>
        /// 表格换页时触发
        /// </summary>
        protected void RgDeparentmentDetail_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlcl();
        }

        #endregion

        #region 表格列排序时触发

        /// <summary>
        /// 表格列排序时触发
        /// </summary>
        protected void RgDeparentmentDetail_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlcl();
        }
        #endregion

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
        }
        protected void RgDeparentmentDetail_DeleteCommand(object source, GridCommandEventArgs e)
        {
            ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend deptExtendBLL = new ZendaVio.SRMP_BLL.BLL.Pe_DepartmentPeizeExtend();
            // Deleting is refused while the department record's AuditingState is "是". The audit
            // must be withdrawn first.
            if (deptExtendBLL.GetList("DepartmentExtendId = '" + Convert.ToString(Request["ID"]).Replace("'", "''") + "' ").Tables[0].Rows[0]["AuditingState"].ToString() == "是")
            {
                Response.Write("<script>alert('该记录已经审核，不能进行调整操作，请取消审核！')</script>");
                return;
            }
            // The prize row is deleted before UpdateAllMoney runs, so the recomputed total leaves
            // out the removed amount.
            new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize().Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["PrizeId"].ToString());
            deptExtendBLL.UpdateAllMoney(Convert.ToString(Request["ID"]));
            sqlcl();
        }
    }
}
