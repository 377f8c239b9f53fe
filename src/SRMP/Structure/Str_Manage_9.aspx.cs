/*
 * Lets a signed-in user with the right permission assign people to one structure, whose number
 * comes from the StructureNo query-string value. The page shows the structure's current members
 * and uses two list boxes, one of candidates and one of people picked to add. On first load both
 * lists are filled from the business layer. The Add and Delete buttons move selected people
 * between the two lists, then rebuild one list from the candidate data so the two lists stay
 * disjoint. Confirm writes one membership record per picked person and then asks client script to
 * close and rebind. Every handler logs exceptions to UserError.txt and redirects to the error
 * page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SRMP.Structure
{
    public partial class Str_Manage_9 : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, so a missing session or revoked permission stops even button
        /// postbacks before any handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // A null login in session means the user is not signed in.
                if (Session["Eo_UserLog"] == null)
                {

                    Response.Write("<script>alert('请先登录！')</script>");
                    // Navigates the parent window rather than this page, so a page shown inside
                    // another window sends the whole window to the login page.
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    // Stops the response here, so the permission checks below never read the
                    // session without a login.
                    Response.End();
                }
                SRMP.PublicClass pcls = new PublicClass();
                // The page key SRMP_Str_Manage_9 must be granted in the user's permission string
                // or the user is sent to the error page.
                if (pcls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_9") == false)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                // Each button has its own permission key, and visibility is set again on every
                // request.
                this.btnSure.Visible = pcls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_9_btnSure");
                this.btnCancel.Visible = pcls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_9_btnCancel");
                this.btnAdd.Visible = pcls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_9_btnAdd");
                this.btnDelete.Visible = pcls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_9_btnDelete");
            }
            try
            {
                // Lists are filled only on the first request, so postbacks keep the selections the
                // user has moved between lists.
                if (IsPostBack == false)
                {
                    // Starts the picked-people list empty for a fresh edit.
                    this.lstSelectedPop.Items.Clear();
                    ShowExisting();
                    ShowSelectionTer();
                }
            }

            catch (Exception ex)
            {

                // Appends to UserError.txt in the folder above this page, using Unicode encoding.
                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                // One log entry holds the message, the full exception text, the signed-in login
                // and the current time, followed by a separator line.
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                // The exception message is sent to the error page in the query string.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        /// <summary>
        /// Rebuilds the list of people already in this structure from the rows the business layer
        /// returns for the query-string structure number.
        /// </summary>
        private void ShowExisting()
        {
            try
            {
                this.lstExisting.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher bllOs_StructureTeacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
                ZendaVio.SRMP_BLL.BLL.Os_User bllOs_User = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // Passes the structure number and an empty second argument.
                DataSet dsResult = bllOs_StructureTeacher.GetResultStrTer(Request["StructureNo"], "");
                for (int i = 0; i < dsResult.Tables[0].Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    // Item text is "(login)name" and the value is the login alone, which the save
                    // and move code later compares and stores.
                    item.Text = "(" + dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString() + ")" + dsResult.Tables[0].Rows[i]["Eo_UserName"].ToString();
                    item.Value = dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString();
                    this.lstExisting.Items.Add(item);
                }
            }
            catch (Exception ex)
            {

                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        /// <summary>
        /// Fills the candidate list for this structure, looked up through its organizational
        /// structure number.
        /// </summary>
        private void ShowSelectionTer()
        {
            try
            {
                lstSelectionPop.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher bllOs_StructureTeacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
                ZendaVio.SRMP_BLL.BLL.Os_Structure Os_Structure = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                // Single quotes are doubled inside the filter text, so a value a'b becomes 'a''b'.
                // A missing parameter becomes an empty string.
                DataSet dsResult2 = Os_Structure.GetList("StructureNo='" + (Request["StructureNo"] ?? "").Replace("'", "''") + "'");
                // If no structure matches, Rows[0] throws and the catch block logs and redirects.
                // Only the first matching row is used.
                DataSet dsResult = bllOs_StructureTeacher.GetResultSelectionTeacher(dsResult2.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString());
                for (int i = 0; i < dsResult.Tables[0].Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = "(" + dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString() + ")" + dsResult.Tables[0].Rows[i]["Eo_UserName"].ToString();
                    item.Value = dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString();
                    this.lstSelectionPop.Items.Add(item);

                }
            }
            catch (Exception ex)
            {

                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        /// <summary>
        /// Rebuilds the candidate list from fresh data, leaving out anyone already in the picked
        /// list, so after an add the two lists never share a login.
        /// </summary>
        private void LoadAddTeacher()
        {
            try
            {
                this.lstSelectionPop.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher bllOs_StructureTeacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
                ZendaVio.SRMP_BLL.BLL.Os_Structure Os_Structure = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet dsResult2 = Os_Structure.GetList("StructureNo='" + (Request["StructureNo"] ?? "").Replace("'", "''") + "'");
                DataSet dsResult = bllOs_StructureTeacher.GetResultSelectionTeacher(dsResult2.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString());
                for (int i = 0; i < dsResult.Tables[0].Rows.Count; i++)
                {
                    bool flg = true;
                    // Scans every picked item without stopping early. One match is enough to set
                    // the flag to false.
                    for (int j = 0; j < this.lstSelectedPop.Items.Count; j++)
                    {
                        if (dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString() != this.lstSelectedPop.Items[j].Value)
                        {
                            continue;
                        }
                        else
                        {
                            flg = false;
                        }
                    }
                    // For example, with candidates u1, u2, u3 and u2 picked, the list becomes u1,
                    // u3 in data order.
                    if (flg)
                    {
                        ListItem item = new ListItem();
                        item.Value = dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString();
                        item.Text = "(" + dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString() + ")" + dsResult.Tables[0].Rows[i]["Eo_UserName"].ToString();
                        this.lstSelectionPop.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {

                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        /// <summary>
        /// Moves every selected candidate into the picked list.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected the user gets an alert and neither list changes.
                if (this.lstSelectionPop.SelectedItem == null)
                {
                    Response.Write("<script>alert('请先选择待选人员数据！');</script>");
                    return;
                }
                // The count is read once. The loop only adds to the other list, so the candidate
                // list keeps its size during the scan.
                int count = this.lstSelectionPop.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    if (this.lstSelectionPop.Items[i].Selected == true)
                    {
                        lstSelectedPop.Items.Add(this.lstSelectionPop.Items[i]);
                    }
                }
                // Removes the moved people from the candidate list by rebuilding it against the
                // updated picked list.
                LoadAddTeacher();
            }
            catch (Exception ex)
            {

                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        /// <summary>
        /// Rebuilds the picked list as every candidate not currently in the candidate list. This
        /// works because Delete first puts the removed people back into the candidate list.
        /// </summary>
        private void LoadDeleteTeacher()
        {
            try
            {
                // Cleared first, so the picked list ends up holding only what the filter below
                // lets through.
                this.lstSelectedPop.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher bllOs_StructureTeacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
                ZendaVio.SRMP_BLL.BLL.Os_Structure Os_Structure = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet dsResult2 = Os_Structure.GetList("StructureNo='" + (Request["StructureNo"] ?? "").Replace("'", "''") + "'");
                DataSet dsResult = bllOs_StructureTeacher.GetResultSelectionTeacher(dsResult2.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString());
                for (int i = 0; i < dsResult.Tables[0].Rows.Count; i++)
                {
                    bool flg = true;
                    // Same no-early-exit scan as in LoadAddTeacher, this time against the
                    // candidate list.
                    for (int j = 0; j < this.lstSelectionPop.Items.Count; j++)
                    {
                        if (dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString() != this.lstSelectionPop.Items[j].Value)
                        {
                            continue;
                        }
                        else
                        {
                            flg = false;
                        }
                    }
                    if (flg)
                    {
                        ListItem item2 = new ListItem();
                        item2.Value = dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString();
                        item2.Text = "(" + dsResult.Tables[0].Rows[i]["Eo_UserLog"].ToString() + ")" + dsResult.Tables[0].Rows[i]["Eo_UserName"].ToString();
                        this.lstSelectedPop.Items.Add(item2);
                    }
                }
            }
            catch (Exception ex)
            {

                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        /// <summary>
        /// Moves selected people from the picked list back to the candidates.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lstSelectedPop.SelectedItem == null)
                {
                    // With nothing selected the user gets an alert and the lists stay as they are.
                    Response.Write("<script>alert('请先选择已选人员数据！');</script>");
                    return;
                }
                int count = this.lstSelectedPop.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    if (this.lstSelectedPop.Items[i].Selected == true)
                    {
                        // Returned people are appended at the end of the candidate list and stay
                        // there until the list is next rebuilt from data.
                        lstSelectionPop.Items.Add(this.lstSelectedPop.Items[i]);
                    }
                }
                // For example, with candidates u1, u2, u3 and u2 picked, returning u2 makes the
                // candidate list u1, u3, u2, and the rebuild leaves the picked list empty.
                LoadDeleteTeacher();
            }
            catch (Exception ex)
            {

                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        /// <summary>
        /// Saves one membership record for each picked person, then refreshes the page lists and
        /// asks client script to close the dialog.
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher bllOs_StructureTeacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
                ZendaVio.SRMP_BLL.Model.Os_StructureTeacher modelOs_StructureTeacher = new ZendaVio.SRMP_BLL.Model.Os_StructureTeacher();

                // A join date is required before anything is saved.
                if (this.dtpAddTime.SelectedDate == null)
                {
                    Response.Write("<script>alert('请先录入加入时间！');</script>");
                    return;
                }
                // An empty picked list ends the save with an alert and writes nothing.
                if (this.lstSelectedPop.Items.Count == 0)
                {
                    Response.Write("<script>alert('已选人员为空！');</script>");
                    return;
                }
                for (int i = 0; i < this.lstSelectedPop.Items.Count; i++)
                {
                    // One model object is reused for every person, and every field is set again on
                    // each pass so no value carries over. Each record gets a fresh id from
                    // CreateId.
                    modelOs_StructureTeacher.StructureTeacherId = bllOs_StructureTeacher.CreateId();
                    // The login held as the list item's value is stored as the teacher number.
                    modelOs_StructureTeacher.TeachersNo = this.lstSelectedPop.Items[i].Value;
                    modelOs_StructureTeacher.StructureNo = Request["StructureNo"];
                    modelOs_StructureTeacher.Position = "";
                    // New records are saved with History set to "否", with Position and Remarks
                    // left empty.
                    modelOs_StructureTeacher.History = "否";
                    // Formatting to yyyy-MM-dd and parsing back keeps only the day, so any time of
                    // day on the picker becomes midnight.
                    modelOs_StructureTeacher.AddTime = System.DateTime.Parse(dtpAddTime.SelectedDate.Value.ToString("yyyy-MM-dd"));
                    modelOs_StructureTeacher.Remarks = "";
                    bllOs_StructureTeacher.Add(modelOs_StructureTeacher);
                }
                // Both lists are reloaded from data so the new members appear under existing
                // members.
                ShowExisting();
                ShowSelectionTer();
                // The picked list is cleared last, after it has been saved.
                this.lstSelectedPop.Items.Clear();
                // Calls the client-side function CloseAndRebind when the returned page loads.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {

                string strResult = Server.MapPath("..\\" + "UserError.txt");

                using System.IO.StreamWriter sr = new System.IO.StreamWriter(strResult, true, System.Text.Encoding.Unicode);

                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Only calls the client-side CancelEdit function. Nothing on the server is saved or
            // cleared.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
