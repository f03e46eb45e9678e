/*
 * Tests the export of a grade's seat arrangement to an .xls file. Each test fills the tables,
 * calls genDataBianPai and then DataTableToExcel, and checks the result. One test reads the
 * workbook back with NPOI; the other checks that a grade with no seats gives false and writes no
 * file.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ShiShiBianPai.Tests
{
    public class DaoChuTests : TestDb
    {
        /// <summary>
        /// Each test instance gets its own temp file name, so no test reads another test's
        /// workbook.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

        [Fact]
        public void Export_writes_the_header_and_the_rows_in_room_and_seat_order()
        {
            room("01", "高一", 30);
            room("02", "高一", 30);
            student("K1", "1", "高一");
            student("K2", "2", "高一");
            student("K3", "1", "高一");
            // Seats are inserted out of order on purpose. Sorted by room and then seat, the rows
            // must read K3 (01/1), K2 (01/2), K1 (02/1).
            seat("高一", "02", 1, "K1");
            seat("高一", "01", 2, "K2");
            seat("高一", "01", 1, "K3");

            DaoChuUtils daochu = new DaoChuUtils();
            daochu.genDataBianPai("高一");
            Assert.True(daochu.DataTableToExcel(file));

            using (FileStream fs = File.OpenRead(file))
            {
                ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // Every cell is read with StringCellValue, so the export must write class and seat
                // numbers as text.
                string[][] rows = Enumerable.Range(0, sheet.LastRowNum + 1)
                    .Select(i => sheet.GetRow(i).Cells.Select(c => c.StringCellValue).ToArray()).ToArray();
                Assert.Equal(new[] { "年级", "班级", "考号", "姓名", "考场", "考场地点", "座位号" }, rows[0]);
                Assert.Equal(new[] { "高一", "1", "K3", "姓名K3", "01", "楼01", "1" }, rows[1]);
                Assert.Equal(new[] { "K3", "K2", "K1" }, rows.Skip(1).Select(r => r[2]));
            }
            File.Delete(file);
        }

        [Fact]
        public void A_grade_without_arrangement_writes_no_file()
        {
            room("01", "高一", 30);
            student("K1", "1", "高一");

            DaoChuUtils daochu = new DaoChuUtils();
            daochu.genDataBianPai("高一");
            Assert.False(daochu.DataTableToExcel(file));
            Assert.False(File.Exists(file));
        }
    }
}
