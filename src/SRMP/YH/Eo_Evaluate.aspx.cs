/*
 * Lists the open-class records tied to the logged-in user through T3.Eo_UserId, together with
 * their rating and review, filtered by class name, teacher name and a date range. Page_Load checks
 * the login and the SRMP_Eo_Evaluate permission. On the first request it presets the range to
 * fifteen days either side of now, adds the grid columns and calls LoadData. LoadData builds a
 * condition string from the filter controls, stops on a half-filled date range or when no term has
 * Eo_TermState='1', and binds the first table of Eo_OpenDivision.GetRuselt. The query button,
 * paging, sorting, grouping and AJAX requests with the argument Rebind all rerun LoadData.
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

namespace SRMP.YH
{
    public partial class Eo_Evaluate : System.Web.UI.Page
    {
        //定义公共字符串
        String queryString = "";
        protected void Page_Load(object sender, EventArgs e)
        {
           
            #region 判断登录状态
            // Without a login in the session, the parent frame is sent to the login page and
            // Response.End stops the request before the permission checks read
            // Session["Eo_UserPopedom"].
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
            // A false PublicMuster result for the page's code redirects to the error page before
            // any grid setup.
            bol = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_Evaluate");
            if (bol == false)
            {
                Response.Redirect("../PageError.aspx");
                return;
            }
            // The query and rate buttons are shown only when their own permission codes pass.
            btnSure.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_Evaluate_btnSure");
            btnUpdate.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_Evaluate_btnUpdate");
            #endregion
            try
            {
                // Setup runs only on the first request; later requests reach LoadData only through
                // the button, grid and AJAX handlers.
                if (!IsPostBack)
                {
                    //设置日期查询的默认初始值
                    dtpStartTime.DbSelectedDate = System.DateTime.Now.AddDays(-15);
                    // Both pickers start with values, so the first LoadData adds a 30-day window
                    // on Eo_OpenDivisionTime, running from 15 days ago to 15 days ahead.
                    dtpEndTime.DbSelectedDate = System.DateTime.Now.AddDays(15);

                    // Columns are added before the first bind. The rate button is then wired to
                    // client script that returns false, so it opens the detail window without
                    // posting back.
                    BoundColumn();
                    LoadData();
                    //评定
                    btnUpdate.Attributes["onclick"] = "openShowDetailWin();return false;";
                }
            }
            catch (Exception ex)
            {
                //记录错误日志
                string UserError;
                // The exception is appended to UserError.txt with the session login and the time,
                // followed by a separator line, and the user is redirected to PageError.aspx with
                // the message.
                UserError = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(UserError, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 绑定显示字段
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                // Each column is added to the collection first, then given its field, header and,
                // for all but the review column, a fixed pixel width.
                GridBoundColumn column = new GridBoundColumn();
                gridShowData.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_OpenDivisionName";
                column.DataField = "Eo_OpenDivisionName";
                column.HeaderText = "公开课名称";
                column.HeaderStyle.Width = Unit.Pixel(100);
                column = new GridBoundColumn();
                gridShowData.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_UserName";
                column.DataField = "Eo_UserName";
                column.HeaderText = "开课教师";
                column.HeaderStyle.Width = Unit.Pixel(60);
                column = new GridBoundColumn();
                gridShowData.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_OpenDivisionPlace";
                column.DataField = "Eo_OpenDivisionPlace";
                column.HeaderText = "开课地点";
                column.HeaderStyle.Width = Unit.Pixel(100);
                column = new GridBoundColumn();
                gridShowData.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_OpenDivisionTime";
                column.DataField = "Eo_OpenDivisionTime";
                column.HeaderText = "开课时间";
                column.HeaderStyle.Width = Unit.Pixel(60);
                column = new GridBoundColumn();
                gridShowData.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_OpenDivisionType";
                column.DataField = "Eo_OpenDivisionType";
                column.HeaderText = "课程类型";
                column.HeaderStyle.Width = Unit.Pixel(60);
                column = new GridBoundColumn();
                gridShowData.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_Rating";
                column.DataField = "Eo_Rating";
                column.HeaderText = "评定等级";
                column.HeaderStyle.Width = Unit.Pixel(60);
                column = new GridBoundColumn();
                gridShowData.MasterTableView.Columns.Add(column);
                column.UniqueName = "Eo_Reviews";
                column.DataField = "Eo_Reviews";
                column.HeaderText = "评定内容";

                // Rows are keyed by Eo_OpenDivisionId, which no column displays.
                gridShowData.MasterTableView.DataKeyNames = new String[] { "Eo_OpenDivisionId" };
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
        /// 数据源装载
        /// </summary>
        private void LoadData()
        {
            try
            {
                // The branches cover the four combinations of a filled or empty class name and
                // teacher name. In each branch the first term is assigned to queryString and later
                // terms are appended, and every term starts with ' and ' because the whole string
                // follows the user condition in the query.
                if (txtClassName.Text.ToString() != "")
                {
                    queryString = " and Eo_OpenDivisionName like '%" + txtClassName.Text.ToString().Replace("'", "''") + "%'";
                    if (txtTeacherName.Text.ToString() != "")
                    {
                        queryString = queryString + "  and Eo_UserName like '%" + txtTeacherName.Text.Replace("'", "''") + "%'";
                        // SelectedDate is a nullable DateTime whose ToString() is empty when no
                        // date is picked, so these tests ask whether each picker has a date. When
                        // both do, an inclusive range on Eo_OpenDivisionTime is added using
                        // yyyy-MM-dd strings.
                        if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() != "")
                        {
                            queryString = queryString + "  and  Eo_OpenDivisionTime >= '" + dtpStartTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                            queryString = queryString + "  and  Eo_OpenDivisionTime <= '" + dtpEndTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                        }
                        else
                        {
                            // With only one date picked, an alert names the missing bound and
                            // LoadData returns without querying or rebinding.
                            if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() == "")
                            {
                                Response.Write("<script>alert('结束时间段不能为空!')</script>");
                                return;
                            }
                            if (dtpStartTime.SelectedDate.ToString() == "" && dtpEndTime.SelectedDate.ToString() != "")
                            {
                                Response.Write("<script>alert('开始时间段不能为空!')</script>");
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Class name without teacher: only the date terms can follow the name
                        // term.
                        if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() != "")
                        {
                            queryString = queryString + "  and  Eo_OpenDivisionTime >= '" + dtpStartTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                            queryString = queryString + "  and  Eo_OpenDivisionTime <= '" + dtpEndTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                        }
                        else
                        {
                            if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() == "")
                            {
                                Response.Write("<script>alert('结束时间段不能为空!')</script>");
                                return;
                            }
                            if (dtpStartTime.SelectedDate.ToString() == "" && dtpEndTime.SelectedDate.ToString() != "")
                            {
                                Response.Write("<script>alert('开始时间段不能为空!')</script>");
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (txtTeacherName.Text.ToString() != "")
                    {
                        // Teacher name alone starts the condition, with quotes doubled as in the
                        // class-name term.
                        queryString = " and Eo_UserName like '%" + txtTeacherName.Text.ToString().Replace("'", "''") + "%'";
                        if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() != "")
                        {
                            queryString = queryString + "  and  Eo_OpenDivisionTime >= '" + dtpStartTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                            queryString = queryString + "  and  Eo_OpenDivisionTime <= '" + dtpEndTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                        }
                        else
                        {
                            if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() == "")
                            {
                                Response.Write("<script>alert('结束时间段不能为空!')</script>");
                                return;
                            }
                            if (dtpStartTime.SelectedDate.ToString() == "" && dtpEndTime.SelectedDate.ToString() != "")
                            {
                                Response.Write("<script>alert('开始时间段不能为空!')</script>");
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() != "")
                        {
                            // With no text filters the date terms alone form the condition; on the
                            // first request this is the preset 30-day window.
                            queryString = " and Eo_OpenDivisionTime >= '" + dtpStartTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                            queryString = queryString + "  and  Eo_OpenDivisionTime  <= '" + dtpEndTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                        }
                        else
                        {
                            if (dtpStartTime.SelectedDate.ToString() != "" && dtpEndTime.SelectedDate.ToString() == "")
                            {
                                Response.Write("<script>alert('结束时间段不能为空!')</script>");
                                return;
                            }
                            if (dtpStartTime.SelectedDate.ToString() == "" && dtpEndTime.SelectedDate.ToString() != "")
                            {
                                Response.Write("<script>alert('开始时间段不能为空!')</script>");
                                return;
                            }
                        }
                    }
                }

                ZendaVio.SRMP_BLL.BLL.Eo_Term bllTerm = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision bllOD = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();

                ZendaVio.SRMP_BLL.BLL.Os_User bllUser = new ZendaVio.SRMP_BLL.BLL.Os_User();

                ZendaVio.SRMP_BLL.BLL.Eo_SetStaff bll1 = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();

               

                // At least one term row must have Eo_TermState='1'; with none, an alert is written
                // and nothing is bound.
                DataSet ds = bllTerm.GetList("Eo_TermState='1'");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }

                ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision bllED = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                ZendaVio.SRMP_BLL.BLL.Os_User bllUD = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // The session's Eo_UserId limits rows to T3.Eo_UserId, and queryString is appended
                // after it. For example, class name ab with no teacher and both dates set adds and
                // Eo_OpenDivisionName like '%ab%' followed by the two date terms.
                string UserId = Session["Eo_UserId"].ToString();
                DataSet dsED = bllED.GetRuselt("T3.Eo_UserId='" + UserId + "'   " + queryString + "");               
                gridShowData.DataSource = dsED.Tables[0];
                // Only the first table of the result is bound, and Rebind redraws the grid from
                // it.
                gridShowData.Rebind();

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
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            // Querying reruns LoadData with the current text boxes and pickers.
            LoadData();
        }

        /// <summary>
        /// 更新评审列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Client script sending the argument Rebind reloads the list; any other argument is
            // ignored.
            if (e.Argument == "Rebind")
            {
                LoadData();
            }
        }

        /// <summary>
        /// 页码绑定事件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void gridShowData_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            // The source is set from code, so changing the page re-queries before the grid shows
            // the new page.
            LoadData();
        }
        /// <summary>
        /// 列排序
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void gridShowData_SortCommand(object source, GridSortCommandEventArgs e)
        {
            // Sorting re-queries so the grid has rows to order.
            LoadData();
        }
        /// <summary>
        /// 分组
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void gridShowData_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            // Regrouping re-queries so the grid has rows to group.
            LoadData();
        }

        /// <summary>
        /// Like RadAjaxManager1_AjaxRequest, this reloads the list only for the argument Rebind.
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest1(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument == "Rebind")
            {
                LoadData();
            }
        }

    }
}
