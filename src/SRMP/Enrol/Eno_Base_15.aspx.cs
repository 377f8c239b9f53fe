/*
 * Moves a student from one class to another. On the first request the page fills two year lists
 * and their class lists. On the left side, DropTYear, DropTClass and the name and exam-number
 * boxes build a filter, and BtnSelect lists the matching students in LstStaySelect. On the right
 * side, DropTGYear and DropTGClass pick the target class. BtnTransfer loads the selected student,
 * rewrites only its class id, saves it and drops the student from the list. Empty results appear
 * as placeholder items whose value equals their text, and failures are logged to UserError.txt
 * before a redirect to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace SRMP.Enrol
{
    public partial class Eno_Base_15 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Filling only on the first request keeps the user's year and class selections,
                // which view state restores on postbacks.
                if (!IsPostBack)
                {
                    BoundData();
                }
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        private void BoundData()
        {
            try
            {
                #region 绑定年度
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year ES_YEAR = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                // Each year row becomes one ListItem. The same instance goes into both year lists,
                // so both start with identical entries in the order GetDescList returns them.
                DataSet ds = ES_YEAR.GetDescList("");
                ListItem li = new ListItem();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["St_YearId"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropTYear.Items.Add(li);
                    DropTGYear.Items.Add(li);
                }
                #endregion

                #region 绑定班级
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Class ES_CLASS = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Class();
                // With no item explicitly selected, a DropDownList reports its first item, so this
                // loads the classes of the first listed year. Unlike the change handlers, this
                // query does not filter on St_ClassState.
                DataSet dsClass = ES_CLASS.GetList("St_ClassYear='" + DropTYear.SelectedValue +"'");
                ListItem liClass = new ListItem();
                // When that year has no classes, one placeholder item with equal value and text is
                // shared by both class lists. BtnTransfer rejects it by its value.
                if (dsClass.Tables[0].Rows.Count == 0)
                {
                    DropTGClass.Items.Clear();
                    liClass.Value = "尚未添加";
                    liClass.Text = "尚未添加";
                    DropTGClass.Items.Add(liClass);
                    DropTClass.Items.Add(liClass);
                }
                else
                {
                    // The still-empty liClass goes first into the target list only. The target
                    // therefore starts on a blank entry, which BtnTransfer rejects until a real
                    // class is picked. The source list gets no blank entry.
                    DropTGClass.Items.Add(liClass);
                    for (int i = 0; i < dsClass.Tables[0].Rows.Count; i++)
                    {
                        liClass = new ListItem();
                        liClass.Value = dsClass.Tables[0].Rows[i]["St_ClassId"].ToString();
                        liClass.Text = dsClass.Tables[0].Rows[i]["St_ClassName"].ToString();
                        DropTClass.Items.Add(liClass);
                        DropTGClass.Items.Add(liClass);
                    }

                }
                #endregion



            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void btnCanCel_Click(object sender, EventArgs e)
        {
            try
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void DropTYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Class Es_Class = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Class();
                // Rebuilds only the source class list for the newly chosen year, limited to
                // classes whose St_ClassState holds the flag value used here.
                string year = DropTYear.SelectedValue;
                DataSet dsClass = Es_Class.GetList("St_ClassYear='" + year + "' and St_ClassState='是'");
                ListItem li = new ListItem();
                // Items are cleared in both branches, so classes of the previous year never
                // remain; with no match, the placeholder is the only entry.
                if(dsClass.Tables[0].Rows.Count==0)
                {
                    DropTClass.Items.Clear();
                    li.Value = "尚未添加";
                    li.Text = "尚未添加";
                    DropTClass.Items.Add(li);
                }
                else
                {
                    DropTClass.Items.Clear();
                    for (int i = 0; i < dsClass.Tables[0].Rows.Count; i++)
                    {
                        li = new ListItem();
                        li.Value = dsClass.Tables[0].Rows[i]["St_ClassId"].ToString();
                        li.Text = dsClass.Tables[0].Rows[i]["St_ClassName"].ToString();
                        DropTClass.Items.Add(li);
                    }

                }
                // No DataSource is set, so DataBind leaves the manually added items in place.
                DropTClass.DataBind();
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void DropTGYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Class Es_Class = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Class();
                string year = DropTGYear.SelectedValue;
                // Mirrors the source-year handler for the target list. No blank first entry is
                // added here, so after a year change the first class of that year is preselected.
                DataSet dsClass = Es_Class.GetList("St_ClassYear='" + year + "'and St_ClassState='是'");
                ListItem li = new ListItem();
                if (dsClass.Tables[0].Rows.Count == 0)
                {
                    DropTGClass.Items.Clear();
                    li.Value = "尚未添加";
                    li.Text = "尚未添加";
                    DropTGClass.Items.Add(li);
                    DropTGClass.DataBind();
                }
                else
                {
                    DropTGClass.Items.Clear();
                    for (int i = 0; i < dsClass.Tables[0].Rows.Count; i++)
                    {
                        li = new ListItem();
                        li.Value = dsClass.Tables[0].Rows[i]["St_ClassId"].ToString();
                        li.Text = dsClass.Tables[0].Rows[i]["St_ClassName"].ToString();
                        DropTGClass.Items.Add(li);
                        DropTGClass.DataBind();

                    }

                }

            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void BtnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // The filter starts with the class condition and appends each non-empty text box
                // with " and ". Example: class id C1, name Li and no exam number give "
                // St_Student_Class = 'C1' and St_Name = 'Li'". Quotes are doubled so typed values
                // stay inside their SQL literals.
                string safor="";
                // If the source list shows the placeholder, its text is non-empty, so the
                // placeholder value itself becomes the class condition.
                if (DropTClass.SelectedItem.Text != "")
                {
                    safor = " St_Student_Class = '" + DropTClass.SelectedValue.Replace("'", "''") + "'";
                }
                if (TxtStuName.Text != "")
                {
                    safor= safor + " and St_Name = '" + TxtStuName.Text.Replace("'", "''") + "'";
                }
                if (TxtStuNum.Text != "")
                {
                    safor =safor + " and St_Exam = '" + TxtStuNum.Text.Replace("'", "''") + "'";
                }

                ZendaVio.SRMP.EnrolStudents.BLL.Es_Student StudentBLL = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
                DataSet DT = StudentBLL.GetList(safor);
                ListItem li = new ListItem();
                // When nothing matches, the list holds a single placeholder item, and BtnTransfer
                // refuses it by its value.
                if (DT.Tables[0].Rows.Count == 0)
                {
                    LstStaySelect.Items.Clear();
                    li.Value = "没有符合条件的结果";
                    li.Text = "没有符合条件的结果";
                    LstStaySelect.Items.Add(li);
                    LstStaySelect.DataBind();
                }
                else
                {
                    LstStaySelect.Items.Clear();
                    for (int i = 0; i < DT.Tables[0].Rows.Count; i++)
                    {
                        li = new ListItem();
                        // The item value is the student id that BtnTransfer loads. The text shows
                        // name and exam number, for example Li(1001).
                        li.Value = DT.Tables[0].Rows[i]["St_StudentId"].ToString();
                        li.Text = DT.Tables[0].Rows[i]["St_Name"].ToString() + "(" + DT.Tables[0].Rows[i]["St_Exam"].ToString() + ")";
                        LstStaySelect.Items.Add(li);
                        LstStaySelect.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void BtnTransfer_Click(object sender, EventArgs e)
        {
            try
            {
                // Both guards run before any database call. First a real student must be selected,
                // then a real target class that is neither the blank entry nor the placeholder.
                if(LstStaySelect.SelectedItem==null || LstStaySelect.SelectedValue == "没有符合条件的结果")
                {
                    Response.Write("<script>alert('请选择要调班的学生！')</script>");
                    return;
                }
                if (DropTGClass.SelectedItem.Text == "" || DropTGClass.SelectedValue == "尚未添加")
                {
                    Response.Write("<script>alert('请选择学生要调到的班级！')</script>");
                    return;
                }
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Student Es_Student_Bll = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
                ZendaVio.SRMP.EnrolStudents.Model.Es_Student Es_Student_M = new ZendaVio.SRMP.EnrolStudents.Model.Es_Student();
                // GetModel replaces the empty model created above. Only the class id changes
                // before Update, so the student's other fields are written back as loaded,
                // including any year field.
                Es_Student_M = Es_Student_Bll.GetModel(LstStaySelect.SelectedValue);
                Es_Student_M.St_Student_Class = DropTGClass.SelectedValue;
                Es_Student_Bll.Update(Es_Student_M);

                // Registering through ScriptManager also delivers the alert on partial-page
                // postbacks. JavaScriptStringEncode keeps quotes in names from breaking the alert
                // string. The message reads SelectedItem before the item is removed below.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('学生" + HttpUtility.JavaScriptStringEncode(LstStaySelect.SelectedItem.Text) + "调到班级" + HttpUtility.JavaScriptStringEncode(DropTGClass.SelectedItem.Text) + "成功！');", true);
                // Removing the moved student stops it from being transferred again from the same
                // result list, which is not requeried.
                LstStaySelect.Items.Remove(LstStaySelect.SelectedItem);
            }
            catch (Exception ex)
            {
                string filePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(filePath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                //跳到报错页面
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
