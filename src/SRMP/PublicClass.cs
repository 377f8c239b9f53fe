/*
 * Returns true when any role in a semicolon-separated list holds the given function number,
 * querying Os_FunctionCollate per role until one matches.
 */
using System;
using System.Text.RegularExpressions;

namespace SRMP
{
    public class PublicClass
    {
        ///公共方法调用
        public bool PublicMuster(string PopedomName, string FunctionNum)
        {
            string[] temp = Regex.Split(PopedomName, ";");
            bool Shows = false;
            ZendaVio.SRMP_BLL.BLL.Os_FunctionCollate bllOps = new ZendaVio.SRMP_BLL.BLL.Os_FunctionCollate();
            // The final segment is skipped, so "R1;R2;" checks R1 and R2, while "R1" alone checks
            // nothing and yields false.
            for (int i = 0; i < temp.Length - 1; i++)
            {
                System.Data.DataSet dsOps = bllOps.GetList("RoleId='" + temp[i] + "' and FunctionNum='" + FunctionNum + "'");

                if (dsOps.Tables[0].Rows.Count > 0)
                {
                    Shows = true;
                    return Shows;
                }

                Shows = false;
            }

            return Shows;
        }
    }
}
