/*
 * Lists, for the first open term, the open lessons whose Eo_OpenDivisionTer equals the logged-in
 * user's id, in a read-only grid. Each request checks the login session and the page permission
 * key, and shows the update button only with its own key. The first load adds the grid columns,
 * runs the query and wires the button to open a client window. Paging, sorting and regrouping all
 * re-run the same query. The user cannot choose a term: it is always the first row with
 * Eo_TermState '1'.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP_BLL;
using ZendaVio.SRMP_BLL.BLL;
using System.IO;

namespace SRMP.YH
{
    public partial class User_UpPlan : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // An anonymous request has the parent frame sent to the login page, and Response.End
            // stops the rest of the page from running.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass publicClass = new PublicClass();
                if (!(publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_User_UpPlan")))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Button visibility is set again on every request, postbacks included.
                    btnUpdate.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_User_UpPlan_btnUpdate");
                    try
                    {
                        if (!(IsPostBack))
                        {
                            // The columns must exist before DataLoad binds the result to them.
                            BoundColumn();
                            DataLoad();
                            // Returning false cancels the submit, so the button only opens the
                            // client window.
                            btnUpdate.Attributes["onclick"] = "openShowDetailWin(); return false;";
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception, the login name and a timestamp are appended in UTF-16 to
                        // UserError.txt one folder up. The user is then sent to the error page
                        // with the message in the query string.
                        string errorPath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                        stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                        stream.WriteLine("---------------------------------------------------------------------------------------------------");
                        stream.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first open term and binds the current user's open lessons in that term to the
        /// grid.
        /// </summary>
        private void DataLoad()
        {
            try
            {
                Eo_Term Eo_Term = new Eo_Term();
                DataSet DataSet = Eo_Term.GetList("Eo_TermState='1'");
                // With no open term, the method alerts and returns without binding, so the grid
                // gets no data source.
                if (DataSet.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }
                Eo_OpenDivision Eo_OpenDivision = new Eo_OpenDivision();
                // A missing Session["Eo_UserId"] throws here and ends up in the catch.
                string Eo_OpenDivisionTer = Session["Eo_UserId"].ToString();
                // Example: user id U7 and term 12 give Eo_OpenDivisionTer='U7' and Eo_TermId='12'.
                // Single quotes in either value are doubled.
                DataSet DataSet1 = Eo_OpenDivision.GetUpPlanResult("Eo_OpenDivisionTer='" + Eo_OpenDivisionTer.Replace("'", "''") + "' and Eo_TermId='" + DataSet.Tables[0].Rows[0]["Eo_TermId"].ToString().Replace("'", "''") + "'");
                grdPlan.DataSource = DataSet1.Tables[0];
                grdPlan.Rebind();
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Adds five bound columns in display order. Their DataFields must match the names returned
        /// by GetUpPlanResult.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                Telerik.Web.UI.GridBoundColumn Eo_OpenDivisionNameColumn = new Telerik.Web.UI.GridBoundColumn();
                grdPlan.MasterTableView.Columns.Add(Eo_OpenDivisionNameColumn);
                Eo_OpenDivisionNameColumn.UniqueName = "Eo_OpenDivisionName";
                Eo_OpenDivisionNameColumn.DataField = "Eo_OpenDivisionName";
                Eo_OpenDivisionNameColumn.HeaderText = "公开课名";

                Telerik.Web.UI.GridBoundColumn Eo_UserNameColumn = new Telerik.Web.UI.GridBoundColumn();
                grdPlan.MasterTableView.Columns.Add(Eo_UserNameColumn);
                Eo_UserNameColumn.UniqueName = "Eo_UserName";
                Eo_UserNameColumn.DataField = "Eo_UserName";
                Eo_UserNameColumn.HeaderText = "开课教师";

                Telerik.Web.UI.GridBoundColumn Eo_OpenDivisionPlaceColumn = new Telerik.Web.UI.GridBoundColumn();
                grdPlan.MasterTableView.Columns.Add(Eo_OpenDivisionPlaceColumn);
                Eo_OpenDivisionPlaceColumn.UniqueName = "Eo_OpenDivisionPlace";
                Eo_OpenDivisionPlaceColumn.DataField = "Eo_OpenDivisionPlace";
                Eo_OpenDivisionPlaceColumn.HeaderText = "开课地点";

                Telerik.Web.UI.GridBoundColumn Eo_OpenDivisionTypeColumn = new Telerik.Web.UI.GridBoundColumn();
                grdPlan.MasterTableView.Columns.Add(Eo_OpenDivisionTypeColumn);
                Eo_OpenDivisionTypeColumn.UniqueName = "Eo_OpenDivisionType";
                Eo_OpenDivisionTypeColumn.DataField = "Eo_OpenDivisionType";
                Eo_OpenDivisionTypeColumn.HeaderText = "课程类型";

                Telerik.Web.UI.GridBoundColumn Eo_OpenDivisionTimeColumn = new Telerik.Web.UI.GridBoundColumn();
                grdPlan.MasterTableView.Columns.Add(Eo_OpenDivisionTimeColumn);
                Eo_OpenDivisionTimeColumn.UniqueName = "Eo_OpenDivisionTime";
                Eo_OpenDivisionTimeColumn.DataField = "Eo_OpenDivisionTime";
                Eo_OpenDivisionTimeColumn.HeaderText = "开课时间";
                // Eo_OpenDivisionId is the row key; no column displays it.
                grdPlan.MasterTableView.DataKeyNames = new string[] { "Eo_OpenDivisionId" };
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter stream = new StreamWriter(errorPath,true,System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Paging, sorting and regrouping all call DataLoad, since it is the only place the grid's
        /// data source is set.
        /// </summary>
        protected void grdPlan_PageIndexChanged(object source, global::Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            DataLoad();
        }

        protected void grdPlan_SortCommand(object source, global::Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            DataLoad();
        }
        protected void grdPlan_GroupsChanging(object source, global::Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            DataLoad();
        }
    }

}
