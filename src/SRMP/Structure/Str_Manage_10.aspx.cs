/*
 * Shows the jobs that belong to one organization type and lets a permitted user add or delete
 * them. The type comes from the OrganizationalStructureNo query value on first load and from the
 * drop-down afterwards. Every request first checks the login and page permission and sets which
 * buttons are visible. On first load, lstOStructure fills the type drop-down, the query value
 * selects an entry, and lstShowJob lists that type's jobs. Adding, deleting and changing the type
 * each write through the job business class and then call lstShowJob to rebuild the list.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;

namespace SRMP.Structure
{
    public partial class Str_Manage_10 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // A request without a logged-in user gets a script that sends the parent window to
                // the login page, and Response.End stops the request, so the permission checks
                // below run only for logged-in users.
                if (this.Session["Eo_UserLog"] == null)
                {
                    this.Response.Write("<script>alert('请先登录！')</script>");
                    this.Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    this.Response.End();
                }
                PublicClass Eo = new PublicClass();
                // PublicMuster checks the session's Eo_UserPopedom string against a permission
                // key, and a false result sends the user to the error page. Keys with a button
                // suffix then decide each button's visibility. This runs on postbacks too, so a
                // hidden button stays hidden.
                bool falg = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_10");
                if (!falg)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                btnAdd.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_10_btnAdd");
                btnDelete.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_10_btnDelete");
                btnCancel.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_10_btnCancel");
            }
            try
            {
                // The order matters: the drop-down must hold its items before SelectedValue can be
                // set, and lstShowJob reads that selected value to choose which jobs to list.
                if (!IsPostBack)
                {
                    lstOStructure();
                    // If the query value matches no item in the drop-down, setting SelectedValue
                    // throws, and the catch below logs the error and redirects.
                    dropStrType.SelectedValue = Request["OrganizationalStructureNo"];
                    lstShowJob();

                }
            }
            catch (Exception s)
            {
                // Errors are appended to UserError.txt one folder up, in Unicode, with the
                // message, the full exception, the session login and the time, followed by a
                // separator line. The user is then redirected to the error page with the message
                // in the query string. The other handlers in this page do the same.
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定组织类型
        /// </summary>
        private void lstOStructure()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure Os = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                DataSet ds = Os.GetList("");
                // long.Parse throws if the OrganizationalStructureNo query value is missing or not
                // numeric, which sends the request to this method's catch.
                DataSet ds2 = Os.GetList("OrganizationalStructureNo=" + long.Parse(Request["OrganizationalStructureNo"]));
                System.Web.UI.WebControls.ListItem itm = new ListItem();
                // Each organization type becomes an item with its name as text and its number as
                // value. Items are appended without clearing, and the method is called only on
                // first load.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    itm = new ListItem();
                    itm.Text = ds.Tables[0].Rows[i]["OrganizationalStructureName"].ToString();
                    itm.Value = ds.Tables[0].Rows[i]["OrganizationalStructureNo"].ToString();
                    dropStrType.Items.Add(itm);
                }
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定职务
        /// </summary>
        private void lstShowJob()
        {
            try
            {
                // Clearing first lets every caller rebuild the list from the database, so it
                // always shows the currently selected type's jobs.
                lstSelectedJob.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Os_DepartmentJob Os = new ZendaVio.SRMP_BLL.BLL.Os_DepartmentJob();
                // The filter uses the drop-down's selected value, so the jobs shown always follow
                // the chosen organization type.
                DataSet ds = Os.GetList("JobDepartment=" + dropStrType.SelectedValue);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    System.Web.UI.WebControls.ListItem itm = new ListItem();
                    itm.Text = ds.Tables[0].Rows[i]["JobName"].ToString();
                    itm.Value = ds.Tables[0].Rows[i]["JobId"].ToString();
                    lstSelectedJob.Items.Add(itm);
                }
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an exactly empty name is rejected. ScriptManager registration lets the
                // alert run after an AJAX postback as well as a full one.
                if (txtAddJob.Text == "")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请输入职位名称！');", true);
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Os_DepartmentJob Os = new ZendaVio.SRMP_BLL.BLL.Os_DepartmentJob();
                ZendaVio.SRMP_BLL.Model.Os_DepartmentJob Oss = new ZendaVio.SRMP_BLL.Model.Os_DepartmentJob();
                // The new job gets an id from CreateId, the state "否" and the currently selected
                // type as its department.
                Oss.JobId = Os.CreateId();
                Oss.JobName = txtAddJob.Text;
                Oss.JobState = "否";
                Oss.JobDepartment = dropStrType.SelectedValue;
                Os.Add(Oss);
                // The list is reloaded before the text box is cleared, so the new job appears at
                // once and the box is ready for the next name.
                lstShowJob();
                txtAddJob.Text = "";
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Deleting needs a selected job, otherwise an alert is shown and nothing changes.
                if (lstSelectedJob.SelectedItem == null)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择要删除的职位！');", true);
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Os_DepartmentJob Os = new ZendaVio.SRMP_BLL.BLL.Os_DepartmentJob();
                // The selected item's value is the JobId set in lstShowJob, so that id is passed
                // to Delete.
                Os.Delete(lstSelectedJob.SelectedValue);
                lstShowJob();
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void dropStrType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing another type rebuilds the job list for it.
            lstShowJob();
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Registers a call to the page's client-side CancelEdit function, which runs when the
            // response loads.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
