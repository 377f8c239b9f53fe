/*
 * Edits an existing open class whose id comes from the Eo_OpenDivisionId query value. Page_Load
 * checks login and permissions, then on every request loads the record and stops with an alert if
 * the id matches no result row. On the first request it fills the teacher list and listener label
 * and copies the record into the form. The listener picker opens in a client window, after which
 * an AJAX request with argument Rebind refreshes the listener label. btnSure writes the edited
 * fields back, keeping the record's original term id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using Telerik.Web.UI;
using System.IO;
using System.Text;

namespace SRMP.GL
{
    public partial class Eo_OpenDivisionUpdate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login the parent window goes to the login page and Response.End ends the
            // request.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass publicMuster = new PublicClass();
                if (publicMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivisionUpdate") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Each button's visibility comes from its own permission key and is recomputed
                    // on every request.
                    btnSelect.Visible = publicMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivisionUpdate_btnSelect");//选择听课人员
                    btnSure.Visible = publicMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivisionUpdate_btnSure");//确认
                    btnCancel.Visible = publicMuster.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivisionUpdate_btnCancel");//取消
               
                    try
                    {
                        ZendaVio.SRMP_BLL.Model.Eo_OpenDivision eoOpen = new ZendaVio.SRMP_BLL.Model.Eo_OpenDivision();
                        ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision bllOpen = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                        // The record is read on every request, but its fields are copied into the
                        // form only on the first one.
                        eoOpen = bllOpen.GetModel(Convert.ToString(Request["Eo_OpenDivisionId"]));
                        DataSet ds = bllOpen.GetOpenDivisionResult("Eo_OpenDivisionId='" + SqlText(Request["Eo_OpenDivisionId"]) + "'");
                        // This check runs on postbacks too, so a record with no result row blocks
                        // every action and asks the browser to run CancelEdit().
                        if (ds.Tables[0].Rows.Count == 0)//没有选择相关数据
                        {
                            Response.Write("<script>alert('请先选择相关数据！')</script>");
                            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                            return;
                        }
                        if (!IsPostBack)
                        {
                            // LoadTeacher must run before dropTeacher.SelectedValue is set,
                            // because a DropDownList can only select a value already among its
                            // items.
                            LoadTeacher();
                            LoadTaker();
                            txtOpenDivision.Text = eoOpen.Eo_OpenDivisionName.ToString();
                            txtPlace.Text = eoOpen.Eo_OpenDivisionPlace.ToString();
                            dropTeacher.SelectedValue = eoOpen.Eo_OpenDivisionTer.ToString();
                            dropType.SelectedValue = eoOpen.Eo_OpenDivisionType.ToString();
                            // The stored time is parsed back here; btnSure saves it as a
                            // yyyy-MM-dd string.
                            dtpClassTime.SelectedDate = DateTime.Parse(eoOpen.Eo_OpenDivisionTime);
                            dropClassNum.SelectedValue = eoOpen.Eo_ClassNum;
                            // Keeps the id in session under the same key, beyond this request's
                            // query string.
                            Session["Eo_OpenDivisionId"] = Convert.ToString(Request["Eo_OpenDivisionId"]);
                        }
                        // Opens the picker window on the client; return false stops the button
                        // from posting back.
                        btnSelect.Attributes["onclick"] = "openShowDetailWin1();return false;";//选择听课人员
                    }
                    catch (Exception r)
                    {
                        string b = Server.MapPath("..\\UserError.txt");
                        using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                        sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                        sw.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
                    }
                 }
            }
        }

        /// <summary>
        /// Doubles single quotes for a quoted SQL literal; null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills the teacher list with members of the teaching group recorded on the first result
        /// row, each shown as (login)name with the user id as value; the check in Page_Load has
        /// already made sure that row exists.
        /// </summary>
        private void LoadTeacher()
        {
            ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision bllOpenTeacher = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
            DataSet dsO = bllOpenTeacher.GetOpenDivisionResult("Eo_OpenDivisionId='" + SqlText(Request["Eo_OpenDivisionId"]) + "'");
            dropTeacher.Items.Clear();
            ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher bllStructureTeacher = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
            ZendaVio.SRMP_BLL.BLL.Os_User bllUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
            DataSet ds = bllStructureTeacher.GetResultStrTer(dsO.Tables[0].Rows[0]["TeachingId"].ToString(), "");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ListItem item = new ListItem();
                item.Text = "(" + ds.Tables[0].Rows[i]["Eo_UserLog"].ToString() + ")" + ds.Tables[0].Rows[i]["Eo_UserName"].ToString();
                item.Value = ds.Tables[0].Rows[i]["Eo_UserId"].ToString();
                dropTeacher.Items.Add(item);
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {  
            //取消
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        /// <summary>
        /// Builds a fresh model from the form, so only the fields set here are sent to Update; the
        /// term id is the one field carried over from the stored record. A missing date makes
        /// SelectedDate.Value throw, which is logged and redirected.
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
      
                ZendaVio.SRMP_BLL.Model.Eo_OpenDivision eoOpen = new ZendaVio.SRMP_BLL.Model.Eo_OpenDivision();
                ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision bllOpen = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                eoOpen = bllOpen.GetModel(Convert.ToString(Request["Eo_OpenDivisionId"]));
                ZendaVio.SRMP_BLL.Model.Eo_OpenDivision eoOpen1 = new ZendaVio.SRMP_BLL.Model.Eo_OpenDivision();
                eoOpen1.Eo_OpenDivisionId = Convert.ToString(Request["Eo_OpenDivisionId"]);
                eoOpen1.Eo_OpenDivisionName = txtOpenDivision.Text.Trim();
                eoOpen1.Eo_OpenDivisionPlace = txtPlace.Text.Trim();
                eoOpen1.Eo_OpenDivisionTer = dropTeacher.SelectedValue;
                eoOpen1.Eo_OpenDivisionType = dropType.SelectedValue;
                // Only the date part is kept, formatted as yyyy-MM-dd.
                eoOpen1.Eo_OpenDivisionTime = dtpClassTime.SelectedDate.Value.Date.ToString("yyyy-MM-dd");
                eoOpen1.Eo_ClassNum = dropClassNum.SelectedValue;
                eoOpen1.Eo_TermId = eoOpen.Eo_TermId;
                bllOpen.Update(eoOpen1);
                // Asks the browser to run CloseAndRebind() after the update.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception r)
            {
                // Failures are appended to UserError.txt with login and time, then the browser is
                // sent to the error page with the message.
                string b = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                sw.WriteLine(r.Message.ToString() + r.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + r.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Handles the AJAX call raised after the listener picker closes; only the argument Rebind
        /// does anything, and only when the session holds at least one item.
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            
            try
            {
                if (e.Argument == "Rebind")
                {
                    if (Session.Count != 0)
                    {
                        LoadTaker();
                    }
                }
            }

            catch (Exception y)
            {
                string b = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(b, true, System.Text.Encoding.Unicode);
                sw.WriteLine(y.Message.ToString() + y.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);

                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + y.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// Lists the open class's listeners as (login)name; entries, with one user lookup per staff
        /// row and staff whose user id has no user row skipped; e.g. two found users give two
        /// entries, each ending in a semicolon.
        /// </summary>
        private void LoadTaker()
        {
            string takerName = "";
            ZendaVio.SRMP_BLL.BLL.Eo_SetStaff bllStaff = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
            ZendaVio.SRMP_BLL.BLL.Os_User bllUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
            DataSet ds = bllStaff.GetList("Eo_OpenDivisionId='" + SqlText(Convert.ToString(Request["Eo_OpenDivisionId"])) + "'");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataSet ds1 = bllUser.GetList("Eo_UserId='" + SqlText(ds.Tables[0].Rows[i]["Eo_UserId"].ToString()) + "'");
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    takerName += "(" + ds1.Tables[0].Rows[0]["Eo_UserLog"].ToString() + ")" + ds1.Tables[0].Rows[0]["Eo_UserName"].ToString() + ";";
                }
            }
            lblTake.Text = takerName.ToString();
            lblTake.DataBind();
        }
    }
}
