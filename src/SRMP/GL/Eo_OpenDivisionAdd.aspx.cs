/*
 * Adds one public-class record from a form that holds course name, place, teacher, type, date,
 * term and class period. Page_Load requires a logged-in session and the page permission, and sets
 * each button's visibility from that button's own permission. On the first request only, it fills
 * the teacher list from the office id stored in the session and the term list from active terms.
 * btnAdd_Click checks the inputs one at a time and builds the model with a new id from the data
 * layer. It saves the model through the business layer, asks the client to close and rebind, and
 * resets part of the form. Failures are appended to UserError.txt and end in a redirect to the
 * error page.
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

namespace SRMP.GL
{
    public partial class Eo_OpenDivisionAdd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //如果没有登录，提示并跳转到登录页面
            if (Session["Eo_UserLog"] == null)
            {
                // Without a login, the script alerts and moves the parent window to the login
                // page, and Response.End stops all further processing.
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();

            }
            else
            {
                PublicClass publicclass = new PublicClass();

                //如果没有此权限，跳转到PageError.aspx错误页面
                if (!publicclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivisionAdd"))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    // Visibility is set on every request, postbacks included, each button by its
                    // own permission key.
                    this.btnAdd.Visible = publicclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivisionAdd_btnAdd");
                    this.btnCancel.Visible = publicclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_OpenDivisionAdd_btnCancel");
                    try
                    {

                        // The lists are filled only on the first request, so the user's choices
                        // survive the postback that btnAdd_Click runs in; reloading them would
                        // reset every choice.
                        if (!IsPostBack)
                        {
                            LoadTeacher();//装载任课教师
                            LoadTerm();//装载学期
                        }
                    }
                    catch (Exception ex)
                    {
                        string st = Server.MapPath("..\\UserError.txt");
                        using System.IO.StreamWriter stream = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                        stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                        stream.WriteLine("---------------------------------------------------------------------------------------------------");
                        stream.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }
                }
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in this order, and the first missing input alerts and returns without
                // saving, so one click shows one message. The term is not checked: its list has no
                // blank entry, so a term is selected whenever any exist.
                if (txtOpenDivision.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('课程名没有填写,请填写课程名！');</script>");
                    return;
                }
                if (txtPlace.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('公开课地点没有填写,请填写公开课地点！');</script>");
                    return;
                }
                // The empty first entry that LoadTeacher adds has an empty value, which is what
                // this check catches.
                if (dropTeacher.SelectedValue=="")
                {
                    Response.Write("<script>window.alert('开课教师没有选择,请选择开课教师！');</script>");
                    return;
                }
                if (dropType.SelectedValue == "")
                {
                    Response.Write("<script>window.alert('公开课类别没有选择,请选择公开课类别！');</script>");
                    return;
                }
                if (dtpClassTime.SelectedDate.HasValue == false)
                {
                    Response.Write("<script>window.alert('开课时间没有选择,请选择开课时间！');</script>");
                    return;
                }
                if (dropClassNum.SelectedValue == "")
                {
                    Response.Write("<script>window.alert('课序没有选择,请选择课序！');</script>");
                    return;
                }
                ZendaVio.SRMP_BLL.Model.Eo_OpenDivision model = new ZendaVio.SRMP_BLL.Model.Eo_OpenDivision();
                ZendaVio.SRMP_BLL.DAL.Eo_OpenDivision dal = new ZendaVio.SRMP_BLL.DAL.Eo_OpenDivision();
                // The new id comes from the data-access class directly, while the insert itself
                // goes through the business-layer class below.
                model.Eo_OpenDivisionId = dal.CreateId();
                model.Eo_OpenDivisionName = txtOpenDivision.Text.Trim();
                model.Eo_OpenDivisionPlace = txtPlace.Text.Trim();
                model.Eo_OpenDivisionTer = dropTeacher.SelectedValue;
                model.Eo_OpenDivisionType = dropType.SelectedValue;
                // Only the date part is kept, stored as text in year-month-day form, so any time
                // of day picked is dropped.
                model.Eo_OpenDivisionTime = dtpClassTime.SelectedDate.Value.Date.ToString("yyyy-MM-dd");
                model.Eo_TermId = dropTerm.SelectedValue;
                model.Eo_ClassNum = dropClassNum.SelectedValue;
                ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision bll = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                bll.Add(model);
                // After the save, the course name, place, type and teacher are reset so another
                // record can be entered. The date, term and class period keep their values.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                txtOpenDivision.Text = "";
                txtPlace.Text = "";
                // Assigning SelectedValue needs an entry with this value in dropType's list.
                dropType.SelectedValue = "公开课";
                // Reloading puts the empty entry first again, so the teacher choice returns to
                // blank.
                LoadTeacher();


            }
            catch (Exception ex)
            {
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter stream = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 装载任课老师
        /// </summary>
        private void LoadTeacher()
        { 
            try
            {
                // The list is cleared first because btnAdd_Click calls this method again after a
                // save; without clearing, every teacher would be listed twice.
                dropTeacher.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher structure = new ZendaVio.SRMP_BLL.BLL.Os_StructureTeacher();
                ZendaVio.SRMP_BLL.BLL.Os_User teacher=new ZendaVio.SRMP_BLL.BLL.Os_User();
                 //获取教研室
                string teachingid = Session["TeachingId"].ToString();
                // TeachingId must be in the session; if it is absent, ToString throws and the
                // catch below logs the error and redirects.
                DataSet ds = structure.GetResultStrTer(teachingid,"");
                // An empty entry leads the list so that no teacher is chosen by default, which
                // forces the check in btnAdd_Click.
                ListItem item = new ListItem();
                item.Text = "";
                item.Value = "";
                dropTeacher.Items.Add(item);             
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                        item = new ListItem();
                        // Each entry shows the login in parentheses followed by the user name, and
                        // the value saved with the record is the user id.
                        item.Text = "(" + ds.Tables[0].Rows[i]["Eo_UserLog"].ToString() + ")" + ds.Tables[0].Rows[i]["Eo_UserName"].ToString();
                        item.Value = ds.Tables[0].Rows[i]["Eo_UserId"].ToString();
                        dropTeacher.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter stream = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        private void LoadTerm()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Eo_Term term = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                // Only terms whose Eo_TermState is '1' are offered.
                DataSet ds = term.GetList("Eo_TermState='1'");
                // No blank entry is added, so the first returned term is selected by default. With
                // no rows the list stays empty and SelectedValue is an empty string.
                dropTerm.Items.Clear();
                ListItem item = new ListItem();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = ds.Tables[0].Rows[i]["Eo_TermId"].ToString();
                    item.Text = ds.Tables[0].Rows[i]["Eo_TermName"].ToString();
                    dropTerm.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                string st = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter stream = new System.IO.StreamWriter(st, true, System.Text.Encoding.Unicode);
                stream.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                stream.WriteLine("---------------------------------------------------------------------------------------------------");
                stream.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // This only registers CancelEdit for the client; nothing is saved.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
