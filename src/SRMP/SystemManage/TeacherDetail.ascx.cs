/*
 * A user control that shows one teacher's number, name, departments and role names for the
 * TeacherNo held in ViewState. The lookups run in Page_PreRender, so a TeacherNo set by the host
 * page during its load or event handlers is already available. Department names come from
 * non-historical structure rows, and role names come from splitting the user's Eo_UserPopedom
 * string on ";" and looking up each id's PdmName. Results are joined with a trailing ";" after
 * each name.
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

namespace SRMP.SystemManage
{
    public partial class TeacherDetail : System.Web.UI.UserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// 控件预展示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Single quotes are doubled before TeacherNo is placed in the two filters below.
            string teacherNoSql = TeacherNo.Replace("'", "''");

            //得到人员信息
            Os_User TeacherBll = new Os_User();
            // The code after this assumes exactly one matching user row; with no match, Rows[0]
            // throws, and this method has no catch block.
            DataSet TeacherDs = TeacherBll.GetList("Eo_UserLog='" + teacherNoSql + "'");

            //得到部门信息
            DataSet TeacherStructureDs = TeacherBll.GetStructureTeacherResult("TeachersNo='" + teacherNoSql + "'and T1.History='否'");
            string teacherStructureName = "";
            // Each name gets a trailing ";". For example, departments A and B give "A;B;", and no
            // rows give "".
            for (int i = 0; i < TeacherStructureDs.Tables[0].Rows.Count; i++)
            {
                teacherStructureName = teacherStructureName + TeacherStructureDs.Tables[0].Rows[i]["StructureName"].ToString() + ";";
            }

            //得到角色信息
            string teacherRoleName = "";
            // An empty popedom string leaves teacherRoleName empty.
            if (TeacherDs.Tables[0].Rows[0]["Eo_UserPopedom"].ToString() != "")
            {
                Os_UserRole roleBll = new Os_UserRole();
                //分解角色权限列表
                string[] roles = System.Text.RegularExpressions.Regex.Split(TeacherDs.Tables[0].Rows[0]["Eo_UserPopedom"].ToString(), ";");
                //将角色转化为汉字
                for (int i = 0; i < roles.Length - 1; i++)
                {
                    // The loop stops one short of the split length, which skips the empty last
                    // piece left by a trailing ";". For example, "R1;R2;" splits into R1, R2 and
                    // "", so only R1 and R2 are looked up.
                    DataSet rolesDs = roleBll.GetList("PdmId='" + roles[i] + "'");
                    // Each role id must exist in the role list, because Rows[0] is read with no
                    // count check.
                    teacherRoleName = teacherRoleName + rolesDs.Tables[0].Rows[0]["PdmName"].ToString() + ";";
                }
            }

            //实现人员信息数据绑定
            lblTeacherNo.Text = TeacherNo;
            lblTeacherName.Text = TeacherDs.Tables[0].Rows[0]["Eo_UserName"].ToString();
            lblRoleName.Text = teacherRoleName;
            lblStructureName.Text = teacherStructureName;
        }



        /// <summary>
        /// 传递教师编号
        /// </summary>
        public string TeacherNo
        {
            get
            {
                // Returns "" when nothing was ever set, so PreRender then searches for
                // Eo_UserLog=''.
                if (ViewState["TeacherNo"] == null)
                {
                    return "";
                }
                else
                {
                    return (string)ViewState["TeacherNo"];
                }
            }
            set
            {
                // Stored in ViewState, so the value survives postbacks of the host page.
                ViewState["TeacherNo"] = value;
            }
        }
    }
}
