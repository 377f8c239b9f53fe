/*
 * Lists bonus rows per teacher for a chosen year and month, and hands the same filters to a report
 * page. Page_Load needs a logged-in session and a page permission, sets two buttons' visibility
 * from finer permissions, and on the first request preselects today's year and month, adds grid
 * columns and loads data. DataShow builds a filter string in strQuery and passes it to
 * Pe_PopPrize.GetPopExtendResports. Grid paging, sorting and grouping call it again because the
 * data source is set each time rather than stored. The print button reuses strQuery as a URL query
 * string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using Telerik.Web.UI;
using System.IO;
namespace SRMP.FinanceManage
{
    public partial class Run_ExtendLookPop : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch buffer for both filter builders; each clears it before appending.
        /// </summary>
        string strQuery = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                // Ending the response here stops processing, so the permission checks below never
                // run without a session.
                Response.End();
            }
            else
            {
                PublicClass pc = new PublicClass();

                // Session["Eo_UserPopedom"] must be set whenever Eo_UserLog is, since ToString on
                // null would throw outside the try.
                if (!pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_ExtendLookPop"))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    //控制权限
                    this.btnSure.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_ExtendLookPop_btnSure");
                    this.btnPopExtendReport.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_ExtendLookPop_btnPopExtendReport");
                    
                    
                    
                    try
                    {
                        if (!IsPostBack)
                        {
                            DropYear.SelectedValue = System.DateTime.Now.Year.ToString();
                            // Characters 4–5 of yyyyMMdd are the zero-padded month; for example
                            // 20240307 gives "03", so DropMonth item values must use that form.
                            string strDate7 = System.DateTime.Now.ToString("yyyyMMdd").Substring(4, 2);
                            DropMonth.SelectedValue = strDate7;
                            // Columns are built before DataShow binds so their DataField names
                            // exist for the returned table.
                            this.BoundColumn();
                            this.DataShow();

                        }
                    }
                    catch (Exception ex)
                    {
                        string filePath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                        sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                        sw.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        private void BoundColumn()
        {
            GridBoundColumn boundColumn;

            boundColumn = new GridBoundColumn();//教工号
            this.RadDataShow.MasterTableView.Columns.Add(boundColumn);
            boundColumn.UniqueName = "TeacherId";
            boundColumn.DataField = "TeacherId";
            boundColumn.HeaderText = "教工号";

            boundColumn = new GridBoundColumn();//教工姓名
            this.RadDataShow.MasterTableView.Columns.Add(boundColumn);
            boundColumn.UniqueName = "Eo_UserName";
            boundColumn.DataField = "Eo_UserName";
            boundColumn.HeaderText = "教工姓名";

            boundColumn = new GridBoundColumn();//所属部门
            this.RadDataShow.MasterTableView.Columns.Add(boundColumn);
            boundColumn.UniqueName = "StructureName";
            boundColumn.DataField = "StructureName";
            boundColumn.HeaderText = "所属部门";
            
            boundColumn = new GridBoundColumn();//金额
            this.RadDataShow.MasterTableView.Columns.Add(boundColumn);
            boundColumn.UniqueName = "Money";
            boundColumn.DataField = "Money";
            boundColumn.HeaderText = "金额";
            // Money is summed into the grid footer, labelled by the footer text.
            boundColumn.Aggregate = GridAggregateFunction.Sum;
            boundColumn.FooterText = "总金额";

            boundColumn = new GridBoundColumn();//奖励月份
            this.RadDataShow.MasterTableView.Columns.Add(boundColumn);
            boundColumn.UniqueName = "ExtendMonth";
            boundColumn.DataField = "ExtendMonth";
            boundColumn.HeaderText = "奖金月份";
        }


        private void DataShow()
        {
            strQuery = "";

            // "全部" matches the whole year by prefix, for example ExtendMonth like '2024年%';
            // otherwise an exact value such as '2024年03月' is used.
            if (DropMonth.SelectedValue == "全部")
            {
                strQuery += "ExtendMonth like '" + DropYear.SelectedValue + "年%'";
            }
            else
            {
                strQuery += "ExtendMonth = '" + DropYear.SelectedValue + "年" + DropMonth.SelectedValue + "月'";
            }

            if (txtTeacherNo.Text != "")
            {
                // Quotes are doubled and the input is wrapped in % for a contains match; this
                // clause is appended straight after the month clause.
                strQuery += "and TeacherId like '%" + this.txtTeacherNo.Text.Trim().Replace("'", "''") + "%'";
            }

            if (txtTeacherName.Text != "")
            {
                strQuery += "and Eo_UserName like '%" + txtTeacherName.Text.Trim().Replace("'", "''") + "%'";
            }

            ZendaVio.SRMP_BLL.BLL.Pe_PopPrize pp = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
            DataSet ds = pp.GetPopExtendResports(strQuery);

            // Only the first table of the result is bound, and Rebind refreshes the grid with it.
            RadDataShow.DataSource = ds.Tables[0];
            RadDataShow.Rebind();
        }

        /// <summary>
        /// 查询
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            this.DataShow();
        }

        /// <summary>
        /// 打印
        /// </summary>
        protected void btnPopExtendReport_Click(object sender, EventArgs e)
        {
            // Builds URL parameters from the same inputs: ExtendYear for the whole year, otherwise
            // ExtendMonth. Each value is URL-encoded, and text filters are only added when not
            // empty.
            strQuery = "";

            if (DropMonth.SelectedValue == "全部")
            {
                strQuery += "ExtendYear=" + Server.UrlEncode(DropYear.SelectedValue + "年");
            }
            else
            {
                strQuery += "ExtendMonth=" + Server.UrlEncode(DropYear.SelectedValue + "年" + DropMonth.SelectedValue + "月");
            }

            if (txtTeacherNo.Text != "")
            {
                strQuery += "&TeacherId=" + Server.UrlEncode(this.txtTeacherNo.Text.Trim());
            }

            if (txtTeacherName.Text != "")
            {
                strQuery += "&TeacherName=" + Server.UrlEncode(txtTeacherName.Text.Trim());
            }
            string strUrl = "";
            // The report page is reached by a relative path from this page's folder.
            strUrl = "..\\reports\\reportPopExtend.aspx?" + strQuery;
            Response.Redirect(strUrl);
        }

        /*============服务器控件获取数据===============*/

        protected void RadDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            // Regrouping needs the data again because the grid's source is not kept across posts.
            this.DataShow();
        }



        protected void RadDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            // Reloads with the current filters before the grid shows the new page.
            this.DataShow();
        }

        protected void RadDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            // Reloads so the grid can sort the fresh rows by the chosen column.
            this.DataShow();
        }

       

    }
}
