/*
 * Gives each test a fresh database built from the shipped schema and points the static DB.connStr
 * at it. It also offers helpers that insert rooms, students and seats, read back a grade's seats,
 * and run the arrangement with its closing dialog dismissed. Parallel runs are off because
 * DB.connStr and BianPaiUtils.celue are static and every test overwrites them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShiShiBianPai.Tests
{
    /// <summary>
    /// Each test gets a temporary database made from the shipped schema; DB points at it.
    /// </summary>
    public abstract class TestDb : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb");

        protected TestDb()
        {
            // The schema script runs before any helper inserts, and this first connection creates
            // the file at path.
            run(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ShiShiBianPai.sql")));
            DB.connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path;
        }

        public void Dispose() { File.Delete(path); }

        private void run(string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + path))
            {
                conn.Open();
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                // Values bind by position to @p0, @p1 and so on, so each insert lists its
                // arguments in placeholder order.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        protected void room(string shishihao, string nianji, int zuoweishu)
        {
            run("insert into ShiShi(ShiShiHao, ShiShiMinChen, NianJi, ZuoWeiShu) values(@p0, @p1, @p2, @p3)",
                shishihao, "楼" + shishihao, nianji, zuoweishu);
        }

        protected void student(string kaohao, string banji, string nianji)
        {
            run("insert into XueSheng(KaoHao, XingMin, BanJi, NianJi) values(@p0, @p1, @p2, @p3)",
                kaohao, "姓名" + kaohao, banji, nianji);
        }

        protected void seat(string nianji, string shishihao, int zuoweihao, string kaohao)
        {
            run("insert into BianPai(NianJi, ShiShiHao, ZuoWeiHao, KaoHao) values(@p0, @p1, @p2, @p3)",
                nianji, shishihao, zuoweihao, kaohao);
        }

        /// <summary>
        /// The seats of a grade as "room/seat/kaohao", in insertion order.
        /// </summary>
        protected string[] seats(string nianji)
        {
            // Reads every seat ordered by id and filters by grade in memory. For example,
            // seat("高一","01",1,"K3") yields "01/1/K3".
            return DB.getTable("select * from BianPai order by id").Rows.Cast<System.Data.DataRow>()
                .Where(r => r["NianJi"].ToString() == nianji).Select(r => r["ShiShiHao"] + "/" + r["ZuoWeiHao"] + "/" + r["KaoHao"]).ToArray();
        }

        /// <summary>
        /// Runs BianPai, closing the message box it ends with.
        /// </summary>
        internal static void bianPai(string nianji, BianPaiUtils.CeLue celue)
        {
            BianPaiUtils.celue = celue;
            // A Windows Forms timer ticks on the UI thread, so it still fires inside the modal
            // box's message loop. Every 100 ms it closes any modal form, which lets BianPai return
            // instead of blocking the test.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) form.Close();
                };
                timer.Start();
                BianPaiUtils.BianPai(nianji);
            }
        }
    }
}
