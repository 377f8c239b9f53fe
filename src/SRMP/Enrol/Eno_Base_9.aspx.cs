/*
 * Adds a school to the active enrolment year under an area the user picks. On the first request
 * the area list is filled with the active year's areas, led by a blank entry. When the confirm
 * button is clicked, the name and area are checked and a school with the same name in that area
 * and year is rejected. Otherwise a new Es_Shool record is saved and the page asks the client to
 * close and rebind. Every handler catches its own exceptions, appends them to UserError.txt in the
 * parent folder, and redirects to PageError.aspx with the message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP.EnrolStudents.BLL;
using ZendaVio.SRMP.EnrolStudents.Model;
using System.IO;
using System.Text;


namespace SRMP.Enrol
{
    public partial class Eno_Base_9 : Page
    {
        /// <summary>
        /// The area list is filled only on the first request, so the user's selection survives the
        /// confirm postback instead of being rebuilt away.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {
                    BoundDropArea(); 
                }
            }
            catch (Exception ex)
            {
                // Appends in Unicode to the shared log: message, full exception text, the
                // session's Eo_UserLog value and the current time, then a separator line. The
                // message is then passed in the ErrorId query string of the error page.
                string UserErrorLog = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(UserErrorLog, true, Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + "\n" + ex.ToString() + "\n" + "---------" + (Convert.ToString(Session["Eo_UserLog"]) + "\n" + "--------" + DateTime.Now)); sr.WriteLine("---------------------------------------------------------------------------------------------------"); sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        #region  BoundDropArea()
        /// <summary>
        /// Both early exits show an alert, run CancelEdit on the client and return before DropArea
        /// is touched, so the list keeps whatever it held.
        /// </summary>
        private void BoundDropArea()
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year bllYe = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                // Only the first active year row is used; if several rows are marked '激活', which
                // one comes first depends on what GetList returns.
                DataSet dsYe = bllYe.GetDescList(""); DataSet dsYear = bllYe.GetList("St_YearStates='激活'");
                if (dsYear.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('目前招生系统没有激活的年度,请与管理员联系！')</script>"); ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true); return;

                }
                ListItem item = new ListItem();

                ZendaVio.SRMP.EnrolStudents.BLL.Es_Area bllType = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Area();
                // Areas belong to a year through St_AreaYear, which holds that year's St_YearId.
                DataSet dsType = bllType.GetList("St_AreaYear='" + dsYear.Tables[0].Rows[0]["St_YearId"] + "'");
                ListItem item1 = new ListItem();
                if (dsType.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('区域还没有添加!')</script>"); ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true); return;
                }
                // The list is cleared first, then an empty item goes in at index 0, so the list
                // starts blank and BtnConfirm can detect that no area was chosen.
                DropArea.Items.Clear();
                DropArea.Items.Add(item1);
                // Each area row becomes one item, keyed by id and showing the name; for example,
                // row (St_AreaId "A01", St_AreaName "North") gives Value "A01", Text "North".
                for (int i = 0; i < dsType.Tables[0].Rows.Count; i++)
                {
                    item1 = new ListItem();
                    item1.Value = dsType.Tables[0].Rows[i]["St_AreaId"].ToString();
                    item1.Text = dsType.Tables[0].Rows[i]["St_AreaName"].ToString();
                    DropArea.Items.Add(item1);
                }
            }
            catch (Exception ex)
            {
                string UserErrorLog = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(UserErrorLog, true, Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + "\n" + ex.ToString() + "\n" + "---------" + (Convert.ToString(Session["Eo_UserLog"]) + "\n" + "--------" + DateTime.Now)); sr.WriteLine("---------------------------------------------------------------------------------------------------"); sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion
        protected void dropTeaching_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #region 教学点取消按钮
        /// <summary>
        /// Runs only the client CancelEdit function; nothing is saved on the server.
        /// </summary>
        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string UserErrorLog = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(UserErrorLog, true, Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + "\n" + ex.ToString() + "\n" + "---------" + (Convert.ToString(Session["Eo_UserLog"]) + "\n" + "--------" + DateTime.Now)); sr.WriteLine("---------------------------------------------------------------------------------------------------"); sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        #region 已保存的教学点信息
        /// <summary>
        /// Looks up the active year and the schools already in it for the chosen area, validates
        /// the input, then builds and adds the record.
        /// </summary>
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year bllYe = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                // With no active year, Rows[0] throws, and the catch below logs the exception and
                // redirects.
                DataSet dsYe = bllYe.GetDescList(""); DataSet dsYear = bllYe.GetList("St_YearStates='激活'");
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool bllType = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool();
                // Apostrophes in the area value are doubled before it is placed in the quoted
                // filter; the year id is inserted as read from the data.
                DataSet dsType = bllType.GetList("St_SchoolYear = '" + dsYear.Tables[0].Rows[0]["St_YearId"].ToString() + "' and St_SchoolPopedom='" + DropArea.SelectedValue.Replace("'", "''") + "'");
                // The blank first item has empty text, so leaving the list on it triggers this
                // alert just like an empty name does.
                if (TxtSName.Text == "" || DropArea.SelectedItem.ToString() == "")
                {
                    Response.Write("<script>alert('学校名称、所属区域不能为空！')</script>"); return;
                }
                // The duplicate test is an exact, case-sensitive string match against schools of
                // the same year and area, so "No.1 School" and "No.1 school" both pass.
                for (int i = 0; i < dsType.Tables[0].Rows.Count; i++)
                {
                    if (dsType.Tables[0].Rows[i]["St_SchoolName"].ToString() == TxtSName.Text)
                    {
                        Response.Write("<script>alert('该区域名称已经存在，请检查！')</script>"); return;
                    }
                }
                #region  添加到学校信息表
                ZendaVio.SRMP.EnrolStudents.Model.Es_Shool modelType = new ZendaVio.SRMP.EnrolStudents.Model.Es_Shool();
                // The id comes from the business layer's CreateId rather than from the form.
                modelType.St_SchoolId = bllType.CreateId(); 
                modelType.St_SchoolName = TxtSName.Text;
                modelType.St_SchoolPopedom = DropArea.SelectedValue;
                modelType.St_SchoolTemp = null;
                // The school is stamped with the same active year used for the duplicate query, so
                // the check and the insert agree.
                modelType.St_SchoolYear = dsYear.Tables[0].Rows[0]["St_YearId"].ToString();
                modelType.St_SpecialityRemarks = TxtNotes.Text;
                bllType.Add(modelType);
                #endregion

                // Registered only after Add returns, so the client closes and rebinds only when
                // the save did not throw.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true); 
            }
            catch (Exception ex)
            {
                string UserErrorLog = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(UserErrorLog, true, Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + "\n" + ex.ToString() + "\n" + "---------" + (Convert.ToString(Session["Eo_UserLog"]) + "\n" + "--------" + DateTime.Now)); sr.WriteLine("---------------------------------------------------------------------------------------------------"); sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion
    }
}
