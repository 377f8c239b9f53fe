/*
 * Lets a user attach a teaching plan and a courseware file to one open-division record named by
 * the Eo_OpenDivisionId query value. Page load checks the login and permission codes, shows the
 * confirm and cancel buttons according to their own codes, and on first load shows the record's id
 * and name. On confirm, both uploads are saved to temporary files under ../File and read back into
 * byte arrays. They are then stored, with their extensions, in an Eo_File row that is added when
 * none exists for the division and updated otherwise. The temporary files are then deleted and a
 * client script closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EBLL = SRMP.YH;
using NS = ZendaVio.SRMP_BLL;
using System.IO;

namespace SRMP.YH
{
    public partial class User_UpPlanData : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass Public = new PublicClass();
                if (!Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_User_UpPlanData"))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                else
                {
                    btnConfirm.Visible = Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_User_UpPlanData_btnConfirm");
                    btnCancel.Visible = Public.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_User_UpPlanData_btnCancel");
                }

                try
                {
                    if (!IsPostBack)
                    {
                        DataLoad();
                    }
                }
                catch (Exception ex)
                {
                    string strfilepath = Server.MapPath("..\\UserError.txt");
                    using StreamWriter sw = new StreamWriter(strfilepath, true, System.Text.Encoding.Unicode);
                    sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                    sw.WriteLine("---------------------------------------------------------------------------------------------------");
                    sw.Close();
                    Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                }
            }
        }

        #region 生成上传文件题目的随机数
        /// <summary>
        /// Returns one digit from 0 to 8, because Next's upper bound is exclusive; it is appended
        /// to the timestamp file names to make two saves in the same millisecond less likely to
        /// collide.
        /// </summary>
        private string random()
        {
            Random rd = new Random();
            return rd.Next(0, 9).ToString();
        }
        #endregion
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty FileName means no file was chosen, so both uploads are required before
                // anything is written.
                if (fileClass.FileName == "" || fileTeaPlan.FileName == "")
                {
                    Response.Write("<script>window.alert('课件与教案必须上传！');</script>");
                    return;
                }
                NS.BLL.Eo_File bll = new NS.BLL.Eo_File();
                NS.DAL.Eo_File dal = new NS.DAL.Eo_File();
                NS.Model.Eo_File model = new NS.Model.Eo_File();

                string OMsgPath = fileTeaPlan.FileName;
                // The extension is taken from the last dot, so "plan.v2.doc" gives ".doc". A name
                // without a dot gives -1, which makes Substring throw into the catch.
                int nouT = fileTeaPlan.FileName.LastIndexOf(".");
                string nannT = fileTeaPlan.FileName.Substring(nouT, fileTeaPlan.FileName.Length - nouT);
                // The temporary name is the time to the second, then the milliseconds (not
                // zero-padded), then one random digit, with no extension.
                string a = Server.MapPath("../File/" + DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond.ToString() + random());
                //保存上传文件到指定路径
                fileTeaPlan.SaveAs(a);

                string OMsgPath2 = fileClass.FileName;
                int nouT2 = OMsgPath2.LastIndexOf(".");
                string nannT2 = OMsgPath2.Substring(nouT2, OMsgPath2.Length - nouT2);
                // The "_class" suffix keeps the courseware path distinct from the plan path even
                // when both timestamps and digits coincide.
                string b = Server.MapPath("../File/" + DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond.ToString() + random() + "_class");
                //保存上传文件到指定路径
                fileClass.SaveAs(b);

                // The whole file is read into one array; Convert.ToInt32 limits this to files
                // under 2 GB.
                FileStream stream = new FileStream(a, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(stream);
                byte[] tp = new byte[stream.Length];
                reader.Read(tp, 0, Convert.ToInt32(stream.Length));

                FileStream stream2 = new FileStream(b, FileMode.Open, FileAccess.Read);
                BinaryReader reader2 = new BinaryReader(stream2);
                byte[] ta = new byte[stream2.Length];
                reader2.Read(ta, 0, Convert.ToInt32(stream2.Length));

                // The lookup uses the query value, while the saved row takes its division from
                // lblId, which DataLoad filled from the same record on first load.
                DataSet ds = bll.GetList("Eo_OpenDivision='" + Convert.ToString(Request["Eo_OpenDivisionId"]).Replace("'", "''") + "'");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // A new row gets a fresh id from the data layer, whereas the update branch
                    // keeps the existing Eo_FileId so the row is overwritten in place.
                    model.Eo_FileId = dal.CreateId();
                    model.Eo_OpenDivision = lblId.Text.Trim(); ;
                    model.Eo_TeachingPlan = tp;
                    model.Eo_ClassFile = ta;
                    model.Eo_TeaPlanType = nannT;
                    model.Eo_ClassType = nannT2;
                    bll.Add(model);
                }
                else
                {
                    model.Eo_FileId = ds.Tables[0].Rows[0]["Eo_FileId"].ToString();
                    model.Eo_OpenDivision = lblId.Text.Trim(); ;
                    model.Eo_TeachingPlan = tp;
                    model.Eo_ClassFile = ta;
                    model.Eo_TeaPlanType = nannT;
                    model.Eo_ClassType = nannT2;
                    bll.Update(model);
                }
                // The streams are closed before deletion, since their open handles would make
                // File.Delete fail on Windows.
                stream.Close();
                stream2.Close();
                File.Delete(a);//删除文件  
                File.Delete(b);
                // CloseAndRebind runs on the client once the postback response loads.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind()", true);
            }
            catch (Exception ex)
            {
                string strfilepath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strfilepath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }
        /// <summary>
        /// Loads the division's id and name into the labels; btnConfirm_Click later reads lblId as
        /// the key of the saved row.
        /// </summary>
        private void DataLoad()
        {
            try
            {
                NS.BLL.Eo_OpenDivision bll= new NS.BLL.Eo_OpenDivision();
                DataSet ds = bll.GetList("Eo_OpenDivisionId='" + Convert.ToString(Request["Eo_OpenDivisionId"]).Replace("'", "''") + "'");

                // Rows[0] assumes the query id matched; an empty result is logged and redirected
                // by this method's own catch.
                lblId.Text = ds.Tables[0].Rows[0]["Eo_OpenDivisionId"].ToString();
                lblName.Text = ds.Tables[0].Rows[0]["Eo_OpenDivisionName"].ToString();
            }
            catch (Exception ex)
            {
                string strfilepath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strfilepath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only calls the client-side CancelEdit; nothing is saved or deleted on the
            // server.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
    }
}
