/*
 * Shows a read-only grid of the per-department rows stored under one Pe_AllPrizeExtend record,
 * chosen by the ID request value. Page_Load requires a logged-in session and page permission, then
 * on the first request builds the grid columns and calls sqlcl to load and bind the rows. Sort,
 * page and group events call sqlcl again, because the data is not kept between requests. Each
 * method catches its own exceptions, appends them to a shared error file and redirects to the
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
using Telerik.Web.UI;
using ZendaVio.SRMP_BLL.BLL;
using System.IO;
using System.Text;
using ZendaVio.SRMP_BLL.Model;

namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Detail : System.Web.UI.Page//延续补助查看
    {
        /// <summary>
        /// Running total of AllMoney added up by sqlcl. As an instance field it starts at 0 on
        /// every request, and each sqlcl call in the same request adds to it again.
        /// </summary>
        decimal summoney = 0;//全部总合

        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否正确登陆
            if (Session["Eo_UserLog"] == null)
            {
                // Without a login the script alerts and sends the parent window to the login page.
                // Response.End then stops the request before any permission check.
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                //权限验证
                ZendaVio.SRMP_BLL.PublicClass testMuster = new ZendaVio.SRMP_BLL.PublicClass();
                // The user's permission string from session must grant this page's key. Otherwise
                // the request goes to the error page and nothing is bound.
                if (testMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Detail") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    //权限验证
                    btnDetail.Visible = testMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Detail_btnDetail");
                    btnCancel.Visible = testMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_Extend_Detail_btnCancel");
                    try
                    {
                        // Returning false from the client handler cancels the submit, so this
                        // button opens a client window and never posts back.
                        btnDetail.Attributes["onclick"] = "openSelectAReceiversWin(); return false;";
                        if (IsPostBack == false)
                        {
                            // Columns are built in code only on the first request, and the grid
                            // keeps them in view state for postbacks. sqlcl rebuilds them anyway
                            // when it rebinds.
                            BoundColumn();
                            //邦定显示函数
                            sqlcl();
                        }
                    }
                    catch (Exception ae)
                    {
                        // Appends the message, the full exception text, the logged-in user and the
                        // time to UserError.txt one folder up, in UTF-16, followed by a separator
                        // line. The same block repeats in the other methods.
                        string localPath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter fs = new StreamWriter(localPath, true, Encoding.Unicode);
                        fs.WriteLine(ae.Message.ToString() + ae.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        fs.WriteLine("---------------------------------------------------------------------------------------------------");
                        fs.Close();//关闭资源 
                        Response.Redirect("../PageError.aspx?ErrorId=" + ae.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        public void sqlcl()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend xbll = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                // The ID goes into the filter as an SQL string literal with each quote doubled, so
                // O'B becomes 'O''B'. A missing ID gives PrizeExtendId=''.
                DataSet ds = xbll.GetDetail("PrizeExtendId='" + (Convert.ToString(Request["ID"]) ?? "").Replace("'", "''") + "'");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each AllMoney value is parsed from its text form. A null value gives an
                    // empty string, decimal.Parse throws, and the catch below logs and redirects.
                    summoney += decimal.Parse(ds.Tables[0].Rows[i]["AllMoney"].ToString());
                }
                // BoundColumn clears the columns before adding them, so calling it again after
                // Page_Load still leaves exactly four columns.
                BoundColumn();
                RgDetail.DataSource = ds.Tables[0];
                RgDetail.Rebind();
            }
            catch (Exception ae)
            {
                string localPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter fs = new StreamWriter(localPath, true, Encoding.Unicode);
                fs.WriteLine(ae.Message.ToString() + ae.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                fs.WriteLine("---------------------------------------------------------------------------------------------------");
                fs.Close();//关闭资源 
                Response.Redirect("../PageError.aspx?ErrorId=" + ae.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 创建列表
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                //StructureName
                RgDetail.MasterTableView.Columns.Clear();
                GridBoundColumn StructureName = new GridBoundColumn();
                // Each column joins the collection before its properties are set. Telerik asks for
                // that order with columns made in code, so that their settings are tracked in view
                // state.
                RgDetail.MasterTableView.Columns.Add(StructureName);
                StructureName.UniqueName = "StructureName";
                StructureName.DataField = "StructureName";
                StructureName.HeaderText = "部门名称";

                GridBoundColumn AllMoney = new GridBoundColumn();
                RgDetail.MasterTableView.Columns.Add(AllMoney);
                AllMoney.UniqueName = "AllMoney";
                AllMoney.DataField = "AllMoney";
                AllMoney.HeaderText = "金额";
                // The grid totals AllMoney in the footer from the bound rows, separately from
                // summoney.
                AllMoney.Aggregate = Telerik.Web.UI.GridAggregateFunction.Sum;
                AllMoney.FooterText = "总金额：";

                GridBoundColumn AuditingState = new GridBoundColumn();
                RgDetail.MasterTableView.Columns.Add(AuditingState);
                AuditingState.UniqueName = "AuditingState";
                AuditingState.DataField = "AuditingState";
                AuditingState.HeaderText = "是否审核";

                GridBoundColumn AuditingTime = new GridBoundColumn();
                RgDetail.MasterTableView.Columns.Add(AuditingTime);
                AuditingTime.UniqueName = "AuditingTime";
                AuditingTime.DataField = "AuditingTime";
                AuditingTime.HeaderText = "审核时间";
            }
            catch (Exception ae)
            {
                string localPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter fs = new StreamWriter(localPath, true, Encoding.Unicode);
                fs.WriteLine(ae.Message.ToString() + ae.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                fs.WriteLine("---------------------------------------------------------------------------------------------------");
                fs.Close();//关闭资源 
                Response.Redirect("../PageError.aspx?ErrorId=" + ae.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void RgDetail_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            // Sorting, paging and regrouping need the data again, because the DataSet is not
            // stored between requests.
            sqlcl(); //表格邦定列显示
        }

        //RadGrid模板列表 事件响应  列表项绑定
        protected void RgDetail_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            sqlcl(); //表格邦定列显示
        }

        protected void RgDetail_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            sqlcl(); //表格邦定列显示
        }

        protected void btnSure_Click(object sender, EventArgs e)
        {
            // Registers a script that calls the client-side CancelEdit function once the page
            // loads. Nothing is changed on the server.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);// 执行前台代码 
        }

    }
}
