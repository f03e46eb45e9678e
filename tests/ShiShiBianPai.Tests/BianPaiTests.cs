/*
 * Checks the arrangement, counting and swapping helpers of BianPaiUtils against a database seeded
 * through helpers inherited from TestDb. Rooms are seeded as number, grade and seat count, and
 * students as number, class and grade. seats returns a grade's placements as room/seat/student
 * strings, compared against traced expectations.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ShiShiBianPai.Tests
{
    public class BianPaiTests : TestDb
    {
        [Fact]
        public void ShunXu_fills_rooms_in_id_order()
        {
            // Room 02 is inserted before 01, and the expected seating fills 02 first, so
            // sequential order follows insertion rather than room number.
            room("02", "高一", 30);
            room("01", "高一", 20);
            for (int i = 1; i <= 45; i++) student("K" + i, (i % 3).ToString(), "高一");

            bianPai("高一", BianPaiUtils.CeLue.ShunXu);

            // K1 to K30 take 02 seats 1 to 30, then K31 to K45 take 01 seats 1 to 15, e.g. K31
            // goes to 01/1. The class values from i % 3 do not change the order.
            string[] expected = Enumerable.Range(1, 45)
                .Select(i => i <= 30 ? "02/" + i + "/K" + i : "01/" + (i - 30) + "/K" + i).ToArray();
            Assert.Equal(expected, seats("高一"));
        }

        [Fact]
        public void ShuiJi_seats_every_student_of_the_grade_once_in_its_rooms()
        {
            room("01", "高一", 10);
            room("02", "高一", 10);
            // A second grade with its own room and student checks that arranging 高一 touches
            // neither.
            room("03", "高二", 50);
            for (int i = 1; i <= 18; i++) student("K" + i, (i % 4).ToString(), "高一");
            student("X1", "1", "高二");

            bianPai("高一", BianPaiUtils.CeLue.ShuiJi);

            string[][] rows = seats("高一").Select(s => s.Split('/')).ToArray();
            // The random order is not pinned, so the test checks properties: the same 18 students,
            // 18 distinct room/seat pairs, and only rooms 01 and 02 with seats 1 to 10.
            Assert.Equal(Enumerable.Range(1, 18).Select(i => "K" + i).OrderBy(k => k), rows.Select(r => r[2]).OrderBy(k => k));
            Assert.Equal(18, rows.Select(r => r[0] + "/" + r[1]).Distinct().Count());
            Assert.All(rows, r => Assert.True((r[0] == "01" || r[0] == "02") && int.Parse(r[1]) >= 1 && int.Parse(r[1]) <= 10));
            Assert.Empty(seats("高二"));
        }

        [Fact]
        public void Too_few_seats_inserts_nothing_and_equal_counts_fill_every_seat()
        {
            room("01", "高一", 2);
            for (int i = 1; i <= 3; i++) student("K" + i, "1", "高一");

            // Three students for two seats inserts nothing at all rather than a partial
            // arrangement.
            bianPai("高一", BianPaiUtils.CeLue.ShunXu);
            Assert.Empty(seats("高一"));

            room("02", "高一", 1);
            // One more seat makes 3 students for 3 seats, and every seat is filled in order.
            bianPai("高一", BianPaiUtils.CeLue.ShunXu);
            Assert.Equal(new[] { "01/1/K1", "01/2/K2", "02/1/K3" }, seats("高一"));
        }

        [Fact]
        public void DeleteBianPai_returns_the_rows_removed_of_that_grade_only()
        {
            seat("高一", "01", 1, "K1");
            seat("高一", "01", 2, "K2");
            seat("高二", "03", 1, "X1");

            // The count returned is the rows removed for 高一 only; the 高二 row survives.
            Assert.Equal(2, BianPaiUtils.DeleteBianPai("高一"));
            Assert.Equal(0, BianPaiUtils.getBianPaiCount("高一"));
            Assert.Equal(1, BianPaiUtils.getBianPaiCount("高二"));
        }

        [Fact]
        public void Grade_counts_and_a_grade_without_rooms()
        {
            room("01", "高一", 30);
            room("02", "高一", 20);
            student("K1", "1", "高一");
            student("K2", "2", "高一");
            student("X1", "1", "高二");
            seat("高一", "01", 1, "K1");

            Assert.Equal(2, BianPaiUtils.getStudentCount("高一"));
            Assert.Equal(2, BianPaiUtils.getRoomCount("高一"));
            // Seat count sums room capacities, 30 + 20 = 50, and a grade with no rooms gives 0.
            Assert.Equal(50, BianPaiUtils.getSeatCount("高一"));
            Assert.Equal(1, BianPaiUtils.getBianPaiCount("高一"));
            Assert.Equal(0, BianPaiUtils.getSeatCount("高二"));
        }

        [Fact]
        public void Seats_of_a_room_show_their_student_or_nothing()
        {
            room("01", "高一", 30);
            room("02", "高一", 20);
            room("03", "高二", 40);
            student("K1", "2", "高一");
            seat("高一", "01", 1, "K1");

            Assert.Equal(new[] { "01", "02" }, BianPaiUtils.getShiShiHaoList("高一"));
            Assert.Equal(20, BianPaiUtils.getZuoWeiShu("02"));
            // An unknown room gives 0 seats, so fillSeats would list nothing for it.
            Assert.Equal(0, BianPaiUtils.getZuoWeiShu("09"));
            // The text is grade, class with 班, student number and the name seeded by the student
            // helper.
            Assert.Equal("高一 2班 K1 姓名K1", BianPaiUtils.getStudentInfo("01", "1"));
            // An empty seat gives an empty string, so fillSeats shows only the seat number.
            Assert.Equal("", BianPaiUtils.getStudentInfo("01", "2"));
        }

        [Fact]
        public void exchangeZuoWei_swaps_two_occupied_seats_and_leaves_an_empty_one_alone()
        {
            student("K1", "1", "高一");
            student("K2", "2", "高一");
            seat("高一", "01", 3, "K1");
            seat("高一", "02", 5, "K2");

            Assert.Equal(1, BianPaiUtils.exchangeZuoWei("01", "3", "02", "5"));
            Assert.Equal(new[] { "02/5/K1", "01/3/K2" }, seats("高一"));

            // If either seat is empty, 02/6 here or 01/4 below, the call returns 0 and the table
            // is unchanged.
            Assert.Equal(0, BianPaiUtils.exchangeZuoWei("01", "3", "02", "6"));
            Assert.Equal(0, BianPaiUtils.exchangeZuoWei("01", "4", "02", "5"));
            Assert.Equal(new[] { "02/5/K1", "01/3/K2" }, seats("高一"));
        }

        [Fact]
        public void fillTreeView_lists_each_grade_once_and_keeps_the_tree_when_there_are_no_rooms()
        {
            TreeView tree = new TreeView();
            tree.Nodes.Add("旧");
            // With no rooms at all, the existing nodes are left in place rather than cleared.
            BianPaiUtils.fillTreeView(tree, null);
            Assert.Equal(new[] { "旧" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

            room("01", "高二", 30);
            room("02", "高一", 30);
            room("03", "高二", 30);
            BianPaiUtils.fillTreeView(tree, null);
            // Three rooms over two grades give one node per grade, keyed by Name, with 高一 first
            // even though 高二 was inserted first; the old node is gone.
            Assert.Equal(new[] { "高一", "高二" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name));
        }
    }
}
