/*
 * Decides whether a role name may open a page: JudgePop picks one fixed page list by the role
 * string and reports whether the page name appears in it. It keeps no state, so calls can come in
 * any order. An unknown role, or a page missing from that role's list, yields false.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace EvaluateOnline
{
    public class PopedomJudge
    {
        /// <summary>
        /// Matching is exact and case-sensitive, because Array.IndexOf uses the string's default
        /// equality. For example, role "查询用户" with "Select_Query.aspx" returns true, but with
        /// "select_query.aspx" it returns false.
        /// </summary>
        public bool JudgePop(string PopedomName, string PageName)
        {
            // The five page lists are built again on every call, and each list belongs to one role
            // case below.
            string[] UserPower = { "Eo_Evaluate.aspx", "User_manage.aspx","User_UpPlan.aspx", "Select_Evaluatel.aspx","User_manage.aspx"};
            string[] DepartmentPower ={ "Eo_Evaluate.aspx", "Select_Department.aspx","User_manage.aspx" };
            string[] GroupPower ={ "Eo_OpenDivision.aspx", "Select_Group.aspx", "User_manage.aspx" };
            string[] AdminPower = { "Select_Evaluatel.aspx", "Select_Query.aspx", "Eo_EvaluateLook.aspx", "Eo_OpenDivision.aspx", "Eo_OpenDivisionUpdate.aspx", "Eo_SetStaff.aspx", "Run_department.aspx", "Run_department_info.aspx", "Run_gorup_info.aspx", "Run_group.aspx", "Run_term.aspx", "Run_term_info.aspx", "Run_user.aspx", "Run_user_info.aspx", "reportDepartment.aspx", "reportGroup.aspx", "reportQuery.aspx", "Eo_Evaluate.aspx", "Eo_EvaluateClass.aspx", "User_manage.aspx", "User_UpPlan.aspx", "User_UpPlanData.aspx","User_manage.aspx" };
            string[] SearchPower = { "Select_Query.aspx", "User_manage.aspx" };
            // Role names must match a case label exactly. A null or unlisted role matches no case
            // and falls through to the final false.
            switch (PopedomName)
            {
                case "普通用户":
                    {
                        // A miss breaks out of the case rather than returning, so every miss
                        // reaches the single return false at the end.
                        if (Array.IndexOf(UserPower, PageName) != -1)
                        {
                            return true;
                        }
                        break;

                    }
                case "部门管理员":
                    {
                        if (Array.IndexOf(DepartmentPower, PageName) != -1)

                        {
                            return true;
                        }
                        break;
                    }
                case "教研室管理员":
                    {
                        if (Array.IndexOf(GroupPower, PageName) != -1)
                        {
                            return true;
                        }
                        break;
                    } 
                case "管理员":
                    {
                        if (Array.IndexOf(AdminPower, PageName) != -1)
                        {
                            return true;
                        }
                        break;

                    }
                case "查询用户":
                    {
                        if (Array.IndexOf(SearchPower, PageName) != -1)
                        {
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }
    }
}
