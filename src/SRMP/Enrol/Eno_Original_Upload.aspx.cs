/*
 * Saves an uploaded document, with a name and a remark, as a new Es_Original record and then tells
 * the client page to close and rebind. BtnOk_Click checks that a name and a file are given and
 * that the extension is allowed. It writes the upload to a temporary file under ../File, reads the
 * file back as bytes into the Model field, passes that to Original.Add and deletes the temporary
 * file. Failures are appended to UserError.txt and send the user to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Original_Upload : System.Web.UI.Page
    {
        /// <summary>
        /// Business object and model used by BtnOk_Click; the model is filled field by field before
        /// Add.
        /// </summary>
        Es_Original Original = new Es_Original();
        ZendaVio.SRMP.EnrolStudents.Model.Es_Original Model = new ZendaVio.SRMP.EnrolStudents.Model.Es_Original();
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel only registers a startup call to the client CancelEdit function; nothing
                // is saved.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string content = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(content, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// Returns one digit from 0 to 8, because the upper bound of Next is exclusive; it is
        /// appended to temporary file names.
        /// </summary>
        private string random()
        {
            Random random = new Random();
            return random.Next(0, 9).ToString();
        }
        protected void BtnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Each check writes an alert script and returns before any file work, so no record
                // is added.
                if (TxtName.Text.ToString() == "")
                {
                    Response.Write("<script>alert('请输入课件与教案名称!')</script>");
                    return;
                }
                if (FileUdOriginal.FileName == "")
                {
                    Response.Write("<script>window.alert('课件与教案必须上传！');</script>");

                    return;
                }

                // The extension is taken from the last dot, so plan.v2.docx gives .docx. The
                // comparison below is case-sensitive, so .DOCX is rejected.
                string filepath = FileUdOriginal.FileName;
                int i = filepath.LastIndexOf(".");
                string Others = filepath.Substring(i, filepath.Length - i);

                if (Others == ".docx" || Others == ".rar" || Others == ".xlsx" || Others == ".doc" || Others == ".xls"
                    || Others == ".zip")
                {

                    // The temporary name joins the timestamp, the millisecond count and the random
                    // digit, so uploads close together in time are unlikely to collide.
                    string newfilename = Server.MapPath("../File/" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + System.DateTime.Now.Millisecond + random() + Others);
                    FileUdOriginal.SaveAs(newfilename);
                    //以读入的方式打开刚才保存的文件
                    FileStream fs = new FileStream(newfilename, FileMode.Open, FileAccess.Read);
                    //用文件流创建二进制阅读器
                    BinaryReader br = new BinaryReader(fs);
                    //用二进制阅读器将文件字节读入Byte数组
                    byte[] fileData = new byte[fs.Length];
                    // The whole file is read into a byte array sized from the stream length, so
                    // the record carries the file content itself and not a path.
                    br.Read(fileData, 0, System.Convert.ToInt32(fs.Length));
                    // CreateId supplies the new key, and St_OriginalTemp keeps the extension so
                    // the file type is stored alongside the bytes.
                    Model.St_OriginalId = Original.CreateId();
                    Model.St_OriginalName = TxtName.Text.ToString();
                    Model.St_OriginalDate = System.DateTime.Now;
                    Model.St_OriginalFile = fileData;
                    Model.St_OriginalTemp = Others;
                    Model.St_OriginalRemark = TextBox2.Text.ToString();
                    Original.Add(Model);
                    // The stream is closed before File.Delete because its open handle would block
                    // deleting the temporary file.
                    fs.Close();
                    File.Delete(newfilename);
                    // Registers a startup call to the client CloseAndRebind function once the
                    // record is stored.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind()", true);
                }
                else
                {
                    // A disallowed extension only produces an alert; nothing is saved to disk or
                    // to the database.
                    Response.Write("<script>window.alert('只可以选择文件" + "docx.rar 、" + ".xlsx、" + ".doc、" + ".xls、" + " .zip" + "的后缀名的文件！');</script>");
                }

            }
            catch (Exception ex)
            {
                string content = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(content, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        private void DataLoad()
        {
            try
            {   
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Original Original = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Original();
                DataSet ds = Original.GetList("St_OriginalId='" + System.Convert.ToString(Request["St_OriginalId"] ?? "").Replace("'", "''") + "'");
                TxtName.Text = ds.Tables[0].Rows[0]["St_OriginalName"].ToString();
                TextBox2.Text = ds.Tables[0].Rows[0]["St_OriginalRemark"].ToString();
            }
            catch (Exception ex)
            {
                string content = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(content, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
