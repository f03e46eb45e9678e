/*
 * Runs DaYinUtils page handlers onto an in-memory bitmap to measure how far each layout gets
 * through its data on one page. The fixture seats five 高一 students, in classes 2,1,2,1,2, across
 * room 01 (seats 1 to 3) and room 02 (seats 1 to 2). printPage reports HasMorePages, and
 * curDataRowIdx shows how many data rows were consumed.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Xunit;

namespace ShiShiBianPai.Tests
{
    public class DaYinTests : TestDb
    {
        public DaYinTests()
        {
            room("01", "高一", 3);
            room("02", "高一", 2);
            string[] banji = { "2", "1", "2", "1", "2" };
            for (int i = 1; i <= 5; i++)
            {
                student("K" + i, banji[i - 1], "高一");
                seat("高一", i <= 3 ? "01" : "02", i <= 3 ? i : i - 3, "K" + i);
            }
        }

        private static DaYinUtils dayin(int pageCols)
        {
            return new DaYinUtils
            {
                examName = "期末考试",
                pageCols = pageCols,
                titleFont = new Font("黑体", 16, FontStyle.Bold),
                headFont = new Font("宋体", 11, FontStyle.Bold),
                dataFont = new Font("宋体", 10),
                bGenModal = true
            };
        }

        /// <summary>
        /// Prints one page onto a bitmap and returns whether the job asked for another page.
        /// </summary>
        private static bool printPage(PrintPageEventHandler handler, int height = 1100)
        {
            using (Bitmap page = new Bitmap(850, height))
            using (Graphics g = Graphics.FromImage(page))
            {
                // Margins of 100 on every side leave a 650 by height-minus-200 box, so a shorter
                // page fits fewer rows.
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, height - 200), new Rectangle(0, 0, 850, height), null);
                handler(null, e);
                return e.HasMorePages;
            }
        }

        // Class 1 has two students, room 01 three seats, and the overview two rooms.
        [Theory]
        [InlineData(0, 2)]
        [InlineData(1, 3)]
        [InlineData(2, 3)]
        [InlineData(3, 3)]
        [InlineData(4, 2)]
        [InlineData(5, 1)]
        public void Each_layout_prints_its_first_group_and_stops_while_unactivated(int layout, int rows)
        {
            DaYinUtils d = dayin(1);

            // While the software is unactivated, each job stops after its first page even when
            // data remains.
            Assert.False(printPage(MainForm.preparePrint(d, layout, "高一")));
            Assert.Equal(rows, d.curDataRowIdx);
            Assert.False(MainForm.bSoftActive);
        }

        [Fact]
        public void A_full_page_fills_every_column_then_ends_the_job_and_a_new_job_starts_at_the_first_row()
        {
            // Room 01 ends up with 58 seated students, more than one 500-high page holds.
            for (int i = 6; i <= 60; i++)
            {
                student("K" + i, "1", "高一");
                seat("高一", "01", i, "K" + i);
            }
            DaYinUtils one = dayin(1), two = dayin(2);
            one.getShiShiData("高一");
            two.getShiShiData("高一");

            Assert.False(printPage(one.printShiShi, 500));
            Assert.False(printPage(two.printShiShi, 500));
            Assert.InRange(one.curDataRowIdx, 1, 29);
            // Two columns on the same page take exactly twice as many rows as one.
            Assert.Equal(2 * one.curDataRowIdx, two.curDataRowIdx);

            // Setting bGenModal as BeginPrint does restarts from the first row, so the index lands
            // where it did before.
            two.bGenModal = true;
            printPage(two.printShiShi, 500);
            Assert.Equal(2 * one.curDataRowIdx, two.curDataRowIdx);
        }

        [Fact]
        public void calColWidth_shares_sum_to_one_and_follow_the_longest_text()
        {
            DaYinUtils d = dayin(1);
            d.getShiShiData("高一");
            using (Bitmap page = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(page))
            {
                // 姓名 is longer than 座, so its share is larger, and the shares are scaled to sum to
                // 1 within six decimal places.
                var shares = d.calColWidth(new[] { "ZuoWeiHao", "XingMin" }, new[] { "座", "姓名" }, g);
                Assert.Equal(1.0, shares.Sum(), 6);
                Assert.True(shares[1] > shares[0]);
            }
        }
    }
}
