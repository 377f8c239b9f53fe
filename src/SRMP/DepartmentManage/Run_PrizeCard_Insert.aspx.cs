/*
 * Imports prize card numbers for staff from an uploaded .xls sheet into a card type chosen from a
 * drop-down list. Page_Load turns away users with no login session or without the page permission.
 * It then hides each button whose own permission key fails, and on the first request fills the
 * list through dropcardtype. btnSure_Click saves the upload under a timestamped name, reads it
 * with ExecleDs, and checks the header, each staff number and duplicates; it calls Services only
 * when every row has passed. Each handler appends failures to UserError.txt and redirects to the
 * error page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.IO;
using System.Data.OleDb;
using System.Data.SqlClient;
using Telerik.Web.UI;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard_Insert : System.Web.UI.Page
    {
        /// <summary>
        /// Business object that supplies the card type rows listed in dropCardType.
        /// </summary>
        private ZendaVio.SRMP_BLL.BLL.Pe_CardType type = new ZendaVio.SRMP_BLL.BLL.Pe_CardType();
        private ZendaVio.SRMP_BLL.Model.Pe_CardType model = new ZendaVio.SRMP_BLL.Model.Pe_CardType();
        /// <summary>
        /// Business object used for the per-row IDs and for the final batch call to Services in
        /// btnSure_Click.
        /// </summary>
        private ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard bll = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard();
        private ZendaVio.SRMP_BLL.Model.Pe_PrizeCard modell = new ZendaVio.SRMP_BLL.Model.Pe_PrizeCard();
        private ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure Structure = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();

        private ZendaVio.SRMP_BLL.BLL.Os_User blljudge = new ZendaVio.SRMP_BLL.BLL.Os_User();
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no login in session the page alerts, sends the parent window to the login page
            // and ends the response, so nothing below runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();


            }
            else
            {

                PublicClass tt = new PublicClass();

                // The permission string held in session is checked against this page's key, and a
                // user who fails is sent to the error page before any control is set up.
                if (!tt.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_Insert"))
                {
                    Response.Redirect("../PageError.aspx");

                }
                else //进入到页面中的功能权限分配
                {
                    // Each button is shown only when the same check passes for its own key, so a
                    // user may open the page yet lack the import or cancel action.
                    btnSure.Visible = tt.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_Insert_btnSure");
                    btnCancel.Visible = tt.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_Insert_btnCancel");



                    try
                    {
                        // List items are kept across postbacks, so filling the list only on the
                        // first request stops the items from being added again on every click.
                        if (!IsPostBack)
                        {
                            dropcardtype();


                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure is appended to UserError.txt in Unicode as the message, the
                        // full exception, the session login and the time, followed by a divider
                        // line. The user is then redirected with the message in the query string.
                        string Path = Server.MapPath("..\\UserError.txt");
                        using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                        str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                        str.WriteLine("---------------------------------------------------------------------------------------------------");
                        str.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                    }




                }
            }
        }
        /// <summary>
        /// Adds a placeholder item first, then one item per card type row, with TypeNo as the value
        /// and TypeName as the text. btnSure_Click compares the selected value with the placeholder
        /// text to detect that no type was chosen.
        /// </summary>
        protected void dropcardtype()//绑定到下拉框
        {
            try
            {
                DataSet ds = type.GetList("");
                ListItem li = new ListItem();
                li.Value = "请选择所在的银行";
                li.Text = "请选择所在的银行";
                dropCardType.Items.Add(li);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = ds.Tables[0].Rows[i]["TypeNo"].ToString();
                    li.Text = ds.Tables[0].Rows[i]["TypeName"].ToString();
                    dropCardType.Items.Add(li);


                }


            }
            catch (Exception ex)
            {
                // Same logging and redirect as in Page_Load.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                str.WriteLine("---------------------------------------------------------------------------------------------------");
                str.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Each failed check writes an alert and returns before Services is called, so Services
        /// only receives sheets in which every row passed the checks.
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
             
                ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard prizeCard = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard();
                ZendaVio.SRMP_BLL.Model.Pe_PrizeCard model = new ZendaVio.SRMP_BLL.Model.Pe_PrizeCard();
               
          
                if (File_SpecialPeople.HasFile)
                {

                  
                    // Only the lower-cased extension is compared, so .XLS passes while .xlsx is
                    // rejected.
                    string strExtension = Path.GetExtension(File_SpecialPeople.FileName).ToString().ToLower();

                    if (strExtension != ".xls")
                    { //写脚本判断用户导入的文件格式是否正确！正确才允许用户进行导入操作，错误则弹回提示！
                        Response.Write("<script>alert('只可以选择Excel文件')</script>");

                        return;
                    }
                    //判断下拉列表中银行的名字是否存在
                    if (dropCardType.SelectedValue == "请选择所在的银行")
                    {
                        Response.Write("<script>alert('请选择所在的银行')</script>");

                        return;
                    }
                    else
                    {
                        // The stored name is the 14-digit timestamp, then the millisecond count
                        // without zero padding, then the uploaded file name. Uploads of the same
                        // file at different moments are therefore saved as separate files under
                        // ../File.
                        String fastname = DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond + File_SpecialPeople.FileName;

                        string newfname = Server.MapPath("../File/" + fastname);
                        File_SpecialPeople.SaveAs(newfname);

                        System.Data.DataSet ds = ExecleDs(newfname, fastname);//记录读取到的Excel数据的DataSet

                        // Select() with no filter returns every row of the sheet as an array, and
                        // its length sizes all the arrays and loops below.
                        DataRow[] dr = ds.Tables[0].Select();    // 声明DataRow对象，用来存放Excel取出的数据信息  


                        int temp = ds.Tables[0].Rows.Count;   //声明一个临时int变量来存放ds.Tables[0].Rows.Count
                        //判断用户所上传的Excel文件是否为空,如果为空提示用户'Excel表为空表,无数据!'   
                        if (temp == 0)
                        {
                            // A sheet with a header but no data rows stops here.
                            Response.Write("<script>alert('Excel表为空表,无数据!')</script>");

                            return;
                        }
                        else
                        {

                            //判断Excel模板是否正确
                            if (ds.Tables[0].Columns[0].ToString().Trim() != "教工号" || ds.Tables[0].Columns[1].ToString().Trim() != "卡号")
                            {
                                // Reached when the first header, after trimming, is not 教工号 or the
                                // second is not 卡号. Later code reads cells by exactly these two
                                // column names.
                                Response.Write("<script>alert('格式不正确，请使用模板文件导入!')</script>");

                                return; //判断两条if如有一条不符合则弹回数据模板错误提示。
                            }



                        }


                        ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure Structure = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                        // Takes the first organisational structure marked Administrator='是'. If
                        // there is none, Rows[0] throws and the catch block redirects to the error
                        // page.
                        DataSet StructNo = Structure.GetList("Administrator='是'");



                        // getUser holds the users under that structure, and their Eo_UserLog
                        // values are what each sheet row's staff number is matched against.
                        DataSet getUser = prizeCard.GetthreeResult("OrganizationalStructureNo='" + StructNo.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'");
                        string[] getTeacherNo = new string[dr.Length];
                        string[] getPrizeCardNo = new string[dr.Length];
                        string[] ID = new string[dr.Length];
                        // error gathers one line per problem, each ended by an escaped \n, so the
                        // browser alert shows the problems on separate lines.
                        string error = "";


                        for (int i = 0; i < dr.Length; i++)
                        {
                            int qq = 0;

                            // An ID is made for every row, including rows that later fail, because
                            // all three arrays are indexed by row position.
                            ID[i] = bll.CreateExcelId(i);

                            // qq counts how many users match this row's staff number; only whether
                            // it stays zero matters.
                            for (int j = 0; j < getUser.Tables[0].Rows.Count; j++)
                            {
                                if (dr[i]["教工号"].ToString().Trim() == getUser.Tables[0].Rows[j]["Eo_UserLog"].ToString().Trim())
                                {
                                    qq = qq + 1;
                                }
                            }

                            if (qq == 0)
                            {
                                // The staff number is JavaScript-encoded before it goes into the
                                // alert text, so quotes in a cell are escaped within the script
                                // string.
                                error = error + "教工号:" + HttpUtility.JavaScriptStringEncode(dr[i]["教工号"].ToString().Trim()) + "不存在" + "\\n";

                            }
                            else
                            {
                                // Looks for a card of the selected type with State '是' that
                                // already belongs to this staff number, doubling single quotes in
                                // both values. The staff and card numbers are stored at this row's
                                // index only when no such card exists.
                                DataSet ss = prizeCard.GetList(" TypeNo ='" + this.dropCardType.SelectedValue.Replace("'", "''") + "'and State ='是' and TeachersNo='" + dr[i]["教工号"].ToString().Trim().Replace("'", "''") + "'");
                                if (ss.Tables[0].Rows.Count == 0)
                                {
                                    getTeacherNo[i] = dr[i]["教工号"].ToString().Trim();
                                    getPrizeCardNo[i] = dr[i]["卡号"].ToString().Trim();
                                }
                                else
                                {
                                    error = error + "教工号:" + HttpUtility.JavaScriptStringEncode(dr[i]["教工号"].ToString().Trim()) + "已有该类别卡号存在，请修改该卡号" + "\\n";

                                }

                            }
                        }



                        // Any unknown staff number, or any staff number that already has a card,
                        // stops the import here. Past this point every slot of getTeacherNo is
                        // filled.
                        if (error != "")
                        {
                            Response.Write("<script>alert('" + error + "请检查！')</script>");
                            return;
                        }
                        // Compares every pair of rows once. A staff number on three rows produces
                        // three messages, one for each pair, such as (0,1), (0,2) and (1,2).
                        for (int i = 0; i < dr.Length-1; i++)
                        {
                            for (int j = i + 1; j <dr.Length; j++)
                            {
                                if (getTeacherNo[j]==getTeacherNo[i])
                                {
                                    error = error + "教工号:" + HttpUtility.JavaScriptStringEncode(getTeacherNo[j]) + "重复" + "\\n";
                                }
                            }
                        }
			if (error != "")
                        {
                            Response.Write("<script>alert('" + error + "请检查！')</script>");
                            return;
                        }
                        //记录blvalue的值，如果导入表格成功，该参数为"1"，否则该参数为空
                        string blvalue;

                        // Passes all rows in one call with the chosen card type, state '是' and the
                        // row count. Any return value other than "1" is reported as a failed
                        // import.
                        blvalue = bll.Services(ID, getTeacherNo, getPrizeCardNo,  this.dropCardType.SelectedValue,"是", dr.Length);

                        if (blvalue == "1")
                        {
                            Response.Write("<script>alert('Excle表导入成功！')</script>");
                            // Registers the client function CloseAndRebind to run when the
                            // response loads.
                            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                        }

                        else
                        {
                            Response.Write("<script>alert('本次导入失败！')</script>");
                        }

                    }
                }
                else
                {
                    // Without a chosen file, the only result is an alert.
                    Response.Write("<script>alert('请选择你要导入的文件！')</script>");
                    
                }



            }
            catch (Exception ex)
            {

                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                str.WriteLine("---------------------------------------------------------------------------------------------------");
                str.Close();
                string ToRequest = "";

                //修改了系统消息，当用户导入错误模板的时候，系统会提示格式不正确，请使用模板文件导入！
                //当系统出现问题的时候 系统仍然会提示管理员联系系统
                if (ex.Message.ToString().Trim() == "外部表不是预期的格式。")
                {
                    // An exception whose message equals this text is reported as a wrong template
                    // and the user stays on the page. Any other message goes to the error page.
                    Response.Write("<script>alert('格式不正确，请使用模板文件导入！')</script>");
                    return;
                }
                else
                {
                    ToRequest = ex.Message.ToString().Trim() + ",请与管理员联系！";
                    Response.Redirect("../PageError.aspx?ErrorId=" + ToRequest);
                }

                //结束
            }
        }

        /// <summary>
        /// Cancel only registers the client CancelEdit script, and nothing changes on the server.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter str = new StreamWriter(Path, true, Encoding.Unicode);
                str.WriteLine(ex.Message.ToString() + "---------" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                str.WriteLine("---------------------------------------------------------------------------------------------------");
                str.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 读取execle文件到dataSet
        /// </summary>
        public DataSet ExecleDs(string filenameurl, string table)
        {




            System.Data.DataSet ds = new System.Data.DataSet();


            // Wraps the single table returned by ExcelFile.Read for the saved path and saved name
            // in a new DataSet, so callers reach it as Tables[0].
            ds.Tables.Add(ZendaVio.SRMP_BLL.Tool.ExcelFile.Read(filenameurl, table));

            return ds;

        }




    }
}
