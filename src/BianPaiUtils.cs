/*
 * Seats each grade's students into that grade's exam rooms and stores the result as rows in the
 * BianPai table. The file also holds the queries the screens use around that table. Grade totals
 * for students and seats are checked first, then BianPai reads the rooms in id order and the
 * students either in entry order or grouped by class and shuffled, and inserts one BianPai row for
 * each filled seat. Two static members are shared by every call: celue, which should be set before
 * BianPai to pick the strategy, and rand, which both shuffleList and the seat loop use. All SQL is
 * built by string formatting, with quoted text values passed through escapeSql.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ShiShiBianPai
{
    class BianPaiUtils
    {
        /// <summary>
        /// Strategy for BianPai; both cases feed the same seat loop, which draws a random class
        /// list for each seat.
        /// </summary>
        public enum CeLue
        {
            ShunXu, // 按考生录入顺序进行编排
            ShuiJi  // 同年级各班考生混合随机排序后进行编排
        }

        /// <summary>
        /// Only BianPai reads this; until a caller assigns it, it holds ShunXu, the first enum
        /// member.
        /// </summary>
        public static CeLue celue;

        //随机数类，混洗和编排共用一个，同一时刻新建的实例种子相同
        private static Random rand = new Random();

        /// <summary>
        /// 转义 SQL 字符串中的单引号
        /// </summary>
        internal static string escapeSql(string s)
        {
            // Doubling each single quote keeps a quoted SQL literal intact, so a'b becomes a''b;
            // null is returned as null.
            return s == null ? null : s.Replace("'", "''");
        }

        /// <summary>
        /// 根据年级获取考室号列表
        /// </summary>
        public static List<string> getShiShiHaoList(string nianji)
        {
            // The reader is closed by hand rather than by using, so execution must reach Close
            // below; a grade with no rooms gives an empty list.
            OleDbDataReader dr = DB.getDataReader(string.Format(
                "select ShiShiHao from ShiShi where NianJi='{0}'", escapeSql(nianji)));
            List<string> result = new List<string>();
            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    string shishihao = dr["ShiShiHao"].ToString();
                    result.Add(shishihao);
                }
            }
            dr.Close();
            return result;
        }

        /// <summary>
        /// 获取考室的座位数
        /// </summary>
        public static int getZuoWeiShu(string shishihao)
        {
            using (OleDbDataReader dr = DB.getDataReader(string.Format(
                "select ZuoWeiShu from ShiShi where ShiShiHao='{0}'", escapeSql(shishihao))))
            {
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Only the first matching row is used; an unknown room number gives 0, and
                        // a non-numeric value makes int.Parse throw.
                        return int.Parse(dr["ZuoWeiShu"].ToString());
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// 根据考室编号和座位编号取得学生信息
        /// </summary>
        public static string getStudentInfo(string shishihao, string zuoweihao)
        {
            // The seat number goes into the SQL unquoted, so it must be the text of an integer. An
            // empty seat yields an empty string, and a found student comes back as grade, class
            // with the 班 suffix, exam number and name, separated by spaces.
            using (OleDbDataReader dr = DB.getDataReader("select xs.KaoHao, xs.XingMin, xs.BanJi, xs.NianJi from XueSheng as xs, BianPai as bp " +
                string.Format(" where xs.KaoHao=bp.KaoHao and bp.ShiShiHao='{0}' and bp.ZuoWeiHao={1}", escapeSql(shishihao), zuoweihao)))
            {
                if (dr.HasRows && dr.Read())
                {
                    return string.Format("{0} {1}班 {2} {3}", dr["NianJi"].ToString(), dr["BanJi"].ToString(), dr["KaoHao"].ToString(), dr["XingMin"].ToString());
                }
                return "";
            }
        }

        /// <summary>
        /// 交换两个学生的座位编排信息
        /// </summary>
        public static int exchangeZuoWei(string shishihao1, string zuoweihao1, string shishihao2, string zuoweihao2)
        {
            string id1 = "";
            string id2 = "";
            // Each seat's BianPai row id is looked up first, so that the two updates below can
            // target rows by id rather than by room and seat.
            OleDbDataReader dr = DB.getDataReader(string.Format("select id from BianPai where ShiShiHao='{0}' and ZuoWeiHao={1}", escapeSql(shishihao1), zuoweihao1));
            if (dr.HasRows && dr.Read())
            { id1 = dr["id"].ToString(); }
            dr.Close();
            dr = DB.getDataReader(string.Format("select id from BianPai where ShiShiHao='{0}' and ZuoWeiHao={1}", escapeSql(shishihao2), zuoweihao2));
            if (dr.HasRows && dr.Read())
            { id2 = dr["id"].ToString(); }
            dr.Close();
            // Both seats must be occupied; if either one is empty nothing changes and 0 is
            // returned.
            if (id1 != "" && id2 != "")
            {
                // Because each update matches on an id found earlier, the first move does not
                // disturb the second. If room A seat 3 holds id 10 and room B seat 5 holds id 22,
                // id 10 becomes B-5 and id 22 becomes A-3.
                DB.exec(string.Format("update BianPai set ShiShiHao='{0}',ZuoWeiHao={1} where id={2}  ", escapeSql(shishihao2), zuoweihao2, id1));
                DB.exec(string.Format("update BianPai set ShiShiHao='{0}',ZuoWeiHao={1} where id={2}  ", escapeSql(shishihao1), zuoweihao1, id2));
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// 获取编排之后的年级列表
        /// </summary>
        public static List<string> getBianPaiNianJi()
        {
            // Grouping by NianJi yields each grade once, sorted, and only grades that already have
            // seating rows.
            OleDbDataReader dr = DB.getDataReader("select NianJi from BianPai group by NianJi order by NianJi");
            List<string> result = new List<string>();
            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    string nianji = dr["NianJi"].ToString();
                    result.Add(nianji);
                }
            }
            dr.Close();
            return result;
        }

        /// <summary>
        /// 填充年级列表
        /// </summary>
        public static void fillTreeView(TreeView tvGU, TreeNode selectedNode)
        {
            // Grades come from the room table, so a grade is listed as soon as it has rooms, even
            // before it is seated.
            var dr = DB.getDataReader("select NianJi from ShiShi group by NianJi order by NianJi");
            // When no grade has rooms, the tree keeps its existing nodes.
            if (dr.HasRows)
            {
                tvGU.Nodes.Clear();
                TreeNode tn = new TreeNode();
                while (dr.Read())
                {
                    string temp = dr["NianJi"].ToString();
                    tn = new TreeNode();
                    // Name and Text are both the grade string, so a node can be looked up by key
                    // using the grade.
                    tn.Name = temp;
                    tn.Text = temp;
                    tvGU.Nodes.Add(tn);
                }
                tvGU.ExpandAll();
                tvGU.SelectedNode = selectedNode;
            }
            dr.Close();

        }

        /// <summary>
        /// 取得编排数
        /// </summary>
        public static int getBianPaiCount(string NianJi)
        {
            using (var dr = DB.getDataReader(string.Format("select count(*) from BianPai where NianJi='{0}'", escapeSql(NianJi))))
            {
                // count(*) without grouping returns a single row, so the else branch only guards
                // against an empty reader.
                if (dr.HasRows && dr.Read()) return int.Parse(dr[0].ToString());
                else return 0;
            }
        }

        /// <summary>
        /// 取得年级学生数
        /// </summary>
        public static int getStudentCount(string NianJi)
        {
            using (var dr = DB.getDataReader(string.Format("select count(*) from XueSheng where NianJi='{0}'", escapeSql(NianJi))))
            {
                if (dr.HasRows && dr.Read()) return int.Parse(dr[0].ToString());
                else return 0;
            }
        }

        /// <summary>
        /// 取得考室数
        /// </summary>
        public static int getRoomCount(string NianJi)
        {
            using (var dr = DB.getDataReader(string.Format("select count(*) from ShiShi where NianJi='{0}'", escapeSql(NianJi))))
            {
                if (dr.HasRows && dr.Read()) return int.Parse(dr[0].ToString());
                else return 0;
            }
        }

        /// <summary>
        /// 取得座位数
        /// </summary>
        public static int getSeatCount(string NianJi)
        {
            int num = 0;
            var dr = DB.getDataReader(string.Format("select sum(ZuoWeiShu) from ShiShi where NianJi='{0}'", escapeSql(NianJi)));
            // A sum over no rooms is NULL and reads as an empty string, so TryParse fails and num
            // stays 0 instead of throwing.
            if (dr.HasRows && dr.Read()) int.TryParse(dr[0].ToString(), out num);
            else num = 0;
            dr.Close();
            return num;
        }

        /// <summary>
        /// 编排合法性检查
        /// </summary>
        public static bool check(int studentCount, int seatCount)
        {
            // Equal counts pass: 40 students and 40 seats are allowed, while 41 students and 40
            // seats are not.
            return seatCount >= studentCount;
        }

        /// <summary>
        /// 对 list 进行混洗
        /// </summary>
        public static void shuffleList(List<string> list)
        {
            int rndIndex;
            string temp;
            // Each position is swapped with a random index from itself to the end of the list, so
            // every order is equally likely. Lists of 0 or 1 items are left as they are.
            for (int i = 0; i < list.Count; i++)
            {
                rndIndex = rand.Next(i, list.Count);
                if (rndIndex != i)
                {
                    temp = list[i];
                    list[i] = list[rndIndex];
                    list[rndIndex] = temp;
                }
            }
        }

        /// <summary>
        /// Holds one room's number and capacity, read once up front so the seat loop does not query
        /// the database for each room.
        /// </summary>
        private struct ShiShiObj
        {
            public string ShiShiHao;
            public int ZuoWeiShu;
        }

        // 按当前编排策略安排各考室的考生座位
        public static void BianPai(string NianJi)
        {
            // Both totals cover the whole grade, so passing this check means the seat loop below
            // can place every student before the rooms run out.
            int StudentCount = getStudentCount(NianJi);
            int SeatCount = getSeatCount(NianJi);
            if (!check(StudentCount, SeatCount))
            {
                MessageBox.Show("座位数小于学生数，无法编排！");
                return;
            }

            // Maps each class to its queue of exam numbers; the seat loop always takes the entry
            // at the front of the queue.
            Dictionary<string, List<string>> ClassDict = new Dictionary<string, List<string>>();
            List<ShiShiObj> ShiShiList = new List<ShiShiObj>();
            // Rooms are filled in id order, which decides which rooms get students first and which
            // stay partly or wholly empty.
            OleDbDataReader dr = DB.getDataReader(string.Format("select ShiShiHao, ZuoWeiShu from ShiShi where NianJi='{0}'  order by id", escapeSql(NianJi)));
            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    ShiShiList.Add(new ShiShiObj()
                    {
                        ShiShiHao = dr["ShiShiHao"].ToString(),
                        ZuoWeiShu = int.Parse(dr["ZuoWeiShu"].ToString())
                    });
                }
            }
            dr.Close();
            if(celue == CeLue.ShuiJi)
            {
                // Students are grouped per class and each group is shuffled, so order within a
                // class is random and the per-seat class draw below mixes the classes.
                dr = DB.getDataReader(string.Format("select KaoHao, BanJi from XueSheng where NianJi='{0}' order by BanJi", escapeSql(NianJi)));
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        string BanJi = dr["BanJi"].ToString();
                        if (!ClassDict.ContainsKey(BanJi))
                        {
                            ClassDict.Add(BanJi, new List<string>());
                        }
                        ClassDict[BanJi].Add(dr["KaoHao"].ToString());
                    }
                }
                dr.Close();

                foreach(var item in ClassDict)
                {
                    shuffleList(item.Value);
                }
            } else if (celue == CeLue.ShunXu)
            {
                // One group under a single key holds the whole grade in entry order; with only one
                // key the random draw always picks it, so seats follow entry order.
                dr = DB.getDataReader(string.Format("select KaoHao, BanJi from XueSheng where NianJi='{0}' order by id", escapeSql(NianJi)));
                if(dr.HasRows)
                {
                    string BanJi = "1";
                    ClassDict.Add(BanJi, new List<string>());
                    while (dr.Read())
                    {
                        ClassDict[BanJi].Add(dr["KaoHao"].ToString());
                    }
                }
                dr.Close();
            }
           
            List<string> keylist = ClassDict.Keys.ToList();// 必须是List，因为单纯的Keys生成的是一个不能使用索引访问的键集合
            // 依次安排各考场的考生座位
            foreach (ShiShiObj item in ShiShiList)
            {
                // Seat numbers restart at 1 in each room and run up to its ZuoWeiShu.
                int zuoweihao = 1;
                string shishihao = item.ShiShiHao;
                while (zuoweihao <= item.ZuoWeiShu)
                {
                    // Once every group is empty, the remaining seats and rooms stay unfilled. With
                    // two rooms of 30 seats and 45 students, room one gets seats 1-30 and room two
                    // gets seats 1-15.
                    if (ClassDict.Count == 0)
                    {
                        break;
                    }
                    // Each remaining class has an equal chance, whatever number of students it
                    // still holds.
                    int rndIndex = rand.Next(keylist.Count);
                    string classname = keylist[rndIndex];
                    string kaohao = ClassDict[classname][0];
                    string sql = string.Format("insert into BianPai(NianJi, ShiShiHao, ZuoWeiHao, KaoHao) values('{0}','{1}',{2},'{3}')",
                        escapeSql(NianJi), escapeSql(shishihao), zuoweihao, escapeSql(kaohao));
                    DB.exec(sql);         // 执行编排，插入数据表
                    ClassDict[classname].RemoveAt(0);  // 编排后删除数据列表中相应的考号项
                    if (ClassDict[classname].Count == 0)    // 如果某个班的列表为空，则删除该班
                    {
                        // Removing the class from both ClassDict and keylist keeps every index
                        // rand.Next can return valid for keylist, and every key drawn present in
                        // ClassDict.
                        ClassDict.Remove(classname);
                        keylist.Remove(classname);
                    }
                    zuoweihao++;
                }
            }
            // This message also appears when there were no students and nothing was inserted.
            MessageBox.Show("编排完成！");
        }

        /// <summary>
        /// 删除编排信息
        /// </summary>
        public static int DeleteBianPai(string NianJi)
        {
            string sql = string.Format("delete from BianPai where NianJi = '{0}'", escapeSql(NianJi));
            // Returns the result of DB.exec for the delete unchanged.
            return DB.exec(sql);
        }
    }
}
