/*
 * Runs the data layer's SQL against the connection string named SRMP in the configuration. Each
 * call opens its own connection and closes it on return, so no transaction spans two calls. Values
 * bind to ? placeholders by position. Query, ExecuteSql and GetSingle are the base calls, and
 * InsertRows, Insert, Update, GetModel and NewId build their SQL and go through them. Where and
 * Filter only build condition text for callers to append.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using MySqlConnector;

namespace ZendaVio.SRMP_BLL.Tool
{
    /// <summary>
    /// 数据库操作：执行SQL（连接字符串为 web.config 中的 "SRMP"），参数以 ? 按顺序传入。
    /// </summary>
    public static class DbHelperSQL
    {
        private static MySqlCommand Command(MySqlConnection conn, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            foreach (object value in values)
            {
                // Parameters carry no names, so the i-th value fills the i-th ?; null is bound as
                // DBNull.Value, the ADO.NET form of SQL NULL.
                cmd.Parameters.Add(new MySqlParameter { Value = value ?? DBNull.Value });
            }
            return cmd;
        }

        private static MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["SRMP"].ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>执行查询，返回DataSet</summary>
        public static DataSet Query(string sql, params object[] values)
        {
            using (MySqlConnection conn = Open())
            {
                DataSet ds = new DataSet();
                // Fill uses the already open connection and leaves it open for the using block to
                // close; callers read the result as Tables[0].
                new MySqlDataAdapter(Command(conn, sql, values)).Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>执行SQL语句，返回影响的记录数</summary>
        public static int ExecuteSql(string sql, params object[] values)
        {
            using (MySqlConnection conn = Open())
            {
                return Command(conn, sql, values).ExecuteNonQuery();
            }
        }

        /// <summary>执行查询，返回第一行第一列</summary>
        public static object GetSingle(string sql, params object[] values)
        {
            using (MySqlConnection conn = Open())
            {
                // ExecuteScalar gives null when the query returns no row and DBNull.Value when the
                // first cell is NULL.
                return Command(conn, sql, values).ExecuteScalar();
            }
        }

        /// <summary>一条语句插入 count 行（row(i) 为第 i 行各列的值），全部插入返回 "1"</summary>
        public static string InsertRows(string table, string columns, int count, Func<int, object[]> row)
        {
            // With no rows the statement would have no values list, so nothing is sent and the
            // batch counts as done.
            if (count == 0) return "1";
            string sql = "insert into " + table + " (" + columns + ") values ";
            List<object> values = new List<object>();
            for (int i = 0; i < count; i++)
            {
                object[] cells = row(i);
                // Each row gets as many ? as it has cells: two rows of three cells give values (?,
                // ?, ?), (?, ?, ?) with six values in row order.
                sql += (i == 0 ? "(" : ", (") + string.Join(", ", Array.ConvertAll(cells, c => "?")) + ")";
                values.AddRange(cells);
            }
            return ExecuteSql(sql, values.ToArray()) == count ? "1" : "0";
        }

        /// <summary>实体的各属性为同名列：插入一行（未赋值的日期为空）</summary>
        public static void Insert(string table, object model)
        {
            // One property array gives both the column list and the values, so they line up
            // whatever order reflection returns; every public property needs a column of the same
            // name.
            PropertyInfo[] columns = model.GetType().GetProperties();
            ExecuteSql("insert into " + table + " (" + string.Join(", ", columns.Select(c => c.Name)) + ") values ("
                + string.Join(", ", columns.Select(c => "?")) + ")", columns.Select(c => Value(c, model)).ToArray());
        }

        /// <summary>实体的各属性为同名列：按主键 key 更新其余各列</summary>
        public static void Update(string table, string key, object model)
        {
            // key must name a public property of the model: its value fills the where placeholder,
            // appended after the other columns' values, and GetProperty gives null for an unknown
            // name.
            PropertyInfo[] columns = model.GetType().GetProperties().Where(c => c.Name != key).ToArray();
            ExecuteSql("update " + table + " set " + string.Join(", ", columns.Select(c => c.Name + "=?")) + " where " + key + "=?",
                columns.Select(c => Value(c, model)).Concat(new[] { model.GetType().GetProperty(key).GetValue(model) }).ToArray());
        }

        /// <summary>按主键读出一行为实体（没有时为 null）</summary>
        public static T GetModel<T>(string table, string key, string id) where T : new()
        {
            DataSet ds = Query("select * from " + table + " where " + key + "=?", id);
            if (ds.Tables[0].Rows.Count == 0) return default(T);
            T model = new T();
            foreach (PropertyInfo column in typeof(T).GetProperties())
            {
                // The DataRow indexer throws when a property has no column. A NULL cell leaves the
                // property at its default; string properties take the text of any column type, and
                // the others need the column's own type for SetValue to accept it.
                object value = ds.Tables[0].Rows[0][column.Name];
                if (value != DBNull.Value) column.SetValue(model, column.PropertyType == typeof(string) ? value.ToString() : value);
            }
            return model;
        }

        private static object Value(PropertyInfo column, object model)
        {
            object value = column.GetValue(model);
            // An unassigned DateTime holds DateTime.MinValue; it is written as NULL, so Insert and
            // Update leave such dates empty.
            return value is DateTime && (DateTime)value == DateTime.MinValue ? null : value;
        }

        /// <summary>页面传入的查询条件：为空时不加 where</summary>
        public static string Where(string strWhere)
        {
            return string.IsNullOrWhiteSpace(strWhere) ? "" : " where " + strWhere;
        }

        /// <summary>页面传入的筛选值：conditions 为（条件，值）对，值不为空的条件以 and 相连（条件中以 ? 代值），其值依次加入 values</summary>
        public static string Filter(List<object> values, params string[] conditions)
        {
            List<string> where = new List<string>();
            for (int i = 0; i < conditions.Length; i += 2)
            {
                // Conditions come in (text, value) pairs. For "a=?", "x", "b=?", "", "c=?", "y"
                // the result is "a=? and c=?", and x, y are added after whatever values already
                // holds. When every value is empty the result is empty, and Where then adds no
                // clause.
                if (string.IsNullOrEmpty(conditions[i + 1])) continue;
                where.Add(conditions[i]);
                values.Add(conditions[i + 1]);
            }
            return string.Join(" and ", where);
        }

        /// <summary>新编号：当前最大值加一；一批中的第 offset 个再往后顺延</summary>
        public static string NewId(string table, string column, int offset = 0)
        {
            // The offset goes in as a parameter: an empty table gives 0+1+0 = 1, and a maximum of
            // 7 with offset 2 gives 10.
            return GetSingle("select ifnull(max(" + column + "),0)+1+? from " + table, offset).ToString();
        }
    }
}
