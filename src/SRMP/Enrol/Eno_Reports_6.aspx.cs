/*
 * Lets the user choose classes of a year by moving them between a candidate list, LstClass, and a
 * selected list, LstClass1. The year dropdown is filled from Es_Year.GetDescList, and chaxun turns
 * its value into the St_ClassYear filter in queryString that every class query uses. A move
 * appends the chosen ListItems to the other list, then rebuilds the source list from the database
 * minus whatever the target list now holds. The confirm button runs openShowDetailWin2 on the
 * client and does not post back. Failures are logged to UserError.txt and redirect to the error
 * page.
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
using System.IO;
using System.Text;
using Telerik.Web.UI;

namespace SRMP.Enrol
{
    public class Eno_Reports_6 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected RadWindowManager RadWindowManager2;
        protected RadAjaxManager RadAjaxManager1;
        protected DropDownList DropYear;
        protected ListBox LstClass;
        protected Button BtnAdd;
        protected ListBox LstClass1;
        protected Button BtnDelect;
        protected Button btnConfirm;
        protected Button btnCancel;
        protected RadWindowManager RadWindowManager1;

        /// <summary>
        /// These business objects belong to the page instance, which ASP.NET creates anew for each
        /// request.
        /// </summary>
        private Es_Year year = new Es_Year();
        private Es_Class clas = new Es_Class();
        public string banjihao = "";
        /// <summary>
        /// Holds the filter text built by chaxun. It starts empty on each request and is only ever
        /// appended to, so chaxun must run at most once before each query or the condition would
        /// appear twice.
        /// </summary>
        private string queryString = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // The trailing "return false" keeps the button from posting back. The
                    // attribute is set only on the first load and carries over postbacks in the
                    // control's view state.
                    this.btnConfirm.Attributes["onclick"] = "openShowDetailWin2(); return false;";

                    LstClass1.Items.Clear();
                    // The years are bound before the class list because the class query reads the
                    // selected year.
                    dropyear();
                    datashow();
                }

            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// Registers the client-side CancelEdit only; nothing is saved.
        /// </summary>
        protected void Button5_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }


        /// <summary>
        /// 绑定数据
        /// </summary>
        private void datashow()
        {
            // Filters by year only; unlike LstAddClass, this does not exclude classes already in
            // LstClass1.
            lstclass();
        }

        /// <summary>
        /// 年度编码
        /// </summary>
        protected void dropyear()
        {
            try
            {
                DropYear.Items.Clear();
                // No placeholder is added, so the first row returned becomes the selected year by
                // default, and the first class query filters by it.
                DataSet ds = year.GetDescList("");  //赋予year变量值
                ListItem li = new ListItem();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["St_YearId"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropYear.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 数据查询
        /// </summary>
        private void chaxun()
        {
            try
            {
                //年度编码
                if (DropYear.SelectedValue != "")
                {
                    // DropYear.Text returns the selected value, so a selected year id Y yields "
                    // St_ClassYear = Y", unquoted. With an empty dropdown the value is empty and
                    // queryString stays empty.
                    queryString = queryString + " St_ClassYear = " + DropYear.Text.ToString();
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 班级查询
        /// </summary>
        protected void lstclass()
        {
            try
            {
                chaxun();
                LstClass.Items.Clear();
                // The candidates are rebuilt from scratch, with the class id as value and the
                // class name as text.
                DataSet ds = clas.GetList(queryString);
                ListItem li = new ListItem();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["St_ClassId"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["St_ClassName"].ToString();
                    LstClass.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 添加班级
        /// </summary>
        protected void BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (LstClass.SelectedItem == null)//选择班级为空
                {
                    // ScriptManager registration lets the alert run in an AJAX partial postback as
                    // well as a full one.
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请先选择待选班级数据！');", true);
                    return;
                }
                int lstC = LstClass.Items.Count;
                // Every highlighted item is appended to the selected list. The same ListItem
                // objects are added, so they keep their Selected flag.
                for (int i = 0; i < lstC; i++)
                {
                    if (LstClass.Items[i].Selected == true)//添加班级
                    {
                        LstClass1.Items.Add(LstClass.Items[i]);
                    }
                }
                // The candidate list is rebuilt afterwards instead of having items removed inside
                // the loop above.
                LstAddClass();
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 移出班级
        /// </summary>
        private void LstAddClass()
        {
            try
            {
                chaxun();  //数据查询
                           //待选班级
                LstClass.Items.Clear();
                // For example, if the year has classes A, B and C and LstClass1 holds B, the
                // rebuild keeps A and C.
                DataSet ds = clas.GetList(queryString);    //班级实体类
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    bool isTask = true;
                    // The flag starts true and turns false on any id match. The self-assignment
                    // leaves it unchanged otherwise, so one match anywhere in the selected list
                    // excludes the row.
                    for (int j = 0; j < LstClass1.Items.Count; j++)
                    {
                        if (ds.Tables[0].Rows[i]["St_ClassId"].ToString() != LstClass1.Items[j].Value)
                        {
                            isTask = isTask;
                        }
                        else
                        {
                            isTask = false;
                        }
                    }
                    if (isTask == true)  //添加的值与已选择班级中的值比较
                    {
                        ListItem li = new ListItem();
                        li = new ListItem();
                        li = new ListItem();
                        li.Value = ds.Tables[0].Rows[i]["St_ClassId"].ToString();  //赋列ID
                        li.Text = ds.Tables[0].Rows[i]["St_ClassName"].ToString();
                        LstClass.Items.Add(li);
                    }
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 移除班级
        /// </summary>
        protected void BtnDelect_Click(object sender, EventArgs e)
        {
            try
            {
                if (LstClass1.SelectedItem == null)  //选择班级为空
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请先选择已选班级数据！');", true);
                    return;
                }
                int lstC = LstClass1.Items.Count;
                for (int i = 0; i < lstC; i++)
                {
                    // Selected items are first appended back to the candidates, because the
                    // rebuild below keeps in LstClass1 only classes that are absent from LstClass.
                    if (LstClass1.Items[i].Selected == true) //移除班级
                    {
                        LstClass.Items.Add(LstClass1.Items[i]);
                    }
                }
                LstDelectClass();
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 移除班级
        /// </summary>
        private void LstDelectClass()
        {
            try
            {
                chaxun();//数据查询
                         //待选班级
                LstClass1.Items.Clear();
                // Suppose the year has classes A, B and C, the candidates are A, and B and C are
                // selected. Removing C makes the candidates A and C, so the rebuilt selected list
                // is just B. Selected classes from other years drop out, since the query covers
                // the current year only.
                DataSet ds = clas.GetList(queryString);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    bool isTask = true;
                    // Uses the same exclusion test as LstAddClass: one id match in LstClass leaves
                    // the flag false for good.
                    for (int j = 0; j < LstClass.Items.Count; j++)
                    {
                        if (ds.Tables[0].Rows[i]["St_ClassId"].ToString() != LstClass.Items[j].Value)
                        {
                            isTask = isTask;
                        }
                        else
                        {
                            isTask = false;
                        }
                    }
                    if (isTask == true)  //添加的值与已选择班级中的值比较
                    {
                        ListItem li = new ListItem();
                        li = new ListItem();
                        li.Value = ds.Tables[0].Rows[i]["St_ClassId"].ToString();
                        li.Text = ds.Tables[0].Rows[i]["St_ClassName"].ToString();
                        LstClass1.Items.Add(li);
                    }
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void DropYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A year change refreshes only the candidate list; LstClass1 keeps whatever was
            // selected under earlier years.
            datashow();
        }


    }
}
