/*
 * Static helpers run SQL text against the database file beside the executable. Each call opens its
 * own connection: getDataReader hands back a reader that owns that connection, getTable fills and
 * returns a DataTable, and exec returns the affected-row count.
 */
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace ShiShiBianPai
{
    /// <summary>
    /// 数据库访问，每次调用打开自己的连接
    /// </summary>
    static class DB
    {
        /// <summary>
        /// Built once from the startup folder, so the database file must sit next to the
        /// executable.
        /// </summary>
        public static string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(Application.StartupPath, "ShiShiBianPai.mdb");

        /// <summary>
        /// 执行查询，返回数据读取器（关闭读取器时关闭连接）
        /// </summary>
        public static OleDbDataReader getDataReader(string sql)
        {
            OleDbConnection conn = new OleDbConnection(connStr);
            conn.Open();
            // With CloseConnection the connection lives as long as the reader, so the caller must
            // close or dispose the reader or the connection stays open.
            return new OleDbCommand(sql, conn).ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 执行查询，返回数据表
        /// </summary>
        public static DataTable getTable(string sql)
        {
            DataTable dt = new DataTable();
            using (OleDbConnection conn = new OleDbConnection(connStr))
            {
                new OleDbDataAdapter(sql, conn).Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// 执行更新语句，返回受影响的行数
        /// </summary>
        public static int exec(string sql)
        {
            using (OleDbConnection conn = new OleDbConnection(connStr))
            {
                conn.Open();
                return new OleDbCommand(sql, conn).ExecuteNonQuery();
            }
        }
    }
}
