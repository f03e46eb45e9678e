/*
 * Exports one grade's seating to an .xls sheet. genDataBianPai fills the public data table from
 * the seating, student and room tables, and DataTableToExcel must be called after it to write that
 * table out with an NPOI HSSF workbook. The join keeps only seats whose exam number and room
 * number match an existing student and room, and sorts them by room and then seat.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ShiShiBianPai
{
    class DaoChuUtils
    {
        /// <summary>
        /// Stays null until genDataBianPai runs; DataTableToExcel reads it as it stands.
        /// </summary>
        public DataTable data;
        public void genDataBianPai(string nianji)
        {
            // The order of these seven selected columns must match the seven header cells written
            // in DataTableToExcel.
            string sql = string.Format("select xs.NianJi,xs.BanJi, xs.KaoHao, xs.XingMin, bp.ShiShiHao, ss.ShiShiMinChen, bp.ZuoWeiHao " + 
                "from BianPai as bp, XueSheng as xs, ShiShi as ss " + 
                "where xs.KaoHao=bp.KaoHao and ss.ShiShiHao=bp.ShiShiHao and bp.NianJi='{0}' order by bp.ShiShiHao, bp.ZuoWeiHao", BianPaiUtils.escapeSql(nianji));
            data = DB.getTable(sql);
        }

        public bool DataTableToExcel(string filepath)
        {
            bool result = false;
            IWorkbook workbook = null;
            FileStream fs = null;
            IRow row = null;
            ISheet sheet = null;
            ICell cell = null;
            try
            {
                // With null or empty data the method writes no file and returns false.
                if (data != null && data.Rows.Count > 0)
                {
                    workbook = new HSSFWorkbook();
                    sheet = workbook.CreateSheet("Sheet0");    //创建一个名称为Sheet0的表
                    int rowCount = data.Rows.Count;            //行数
                    int columnCount = data.Columns.Count;      //列数

                    //首行写标题
                    row = sheet.CreateRow(0);      //在sheet表中添加首行
                    cell = row.CreateCell(0);
                    cell.SetCellValue("年级");
                    cell = row.CreateCell(1);
                    cell.SetCellValue("班级");
                    cell = row.CreateCell(2);
                    cell.SetCellValue("考号");
                    cell = row.CreateCell(3);
                    cell.SetCellValue("姓名");
                    cell = row.CreateCell(4);
                    cell.SetCellValue("考场");
                    cell = row.CreateCell(5);
                    cell.SetCellValue("考场地点");
                    cell = row.CreateCell(6);
                    cell.SetCellValue("座位号");


                    //逐行逐列的写入内容
                    for (int i = 0; i < rowCount; i++)
                    {
                        // Data rows start at index 1 because row 0 holds the headers. Every value
                        // is written as text, so numbers such as seat numbers are stored as
                        // strings.
                        row = sheet.CreateRow(i + 1);      //在sheet表中添加行
                        for (int j = 0; j < columnCount; j++)
                        {
                            cell = row.CreateCell(j);      //在行中添加列
                            cell.SetCellValue(data.Rows[i][j].ToString());
                        }
                    }
                    //写到文件中
                    using (fs = File.Create(filepath))
                    {
                        workbook.Write(fs);          //将excel内容写入文件
                        result = true;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Any failure shows the message and returns false; fs is closed only if the file
                // was opened.
                MessageBox.Show(ex.Message);
                if (fs != null)
                {
                    fs.Close();
                }
                return false;
            }

        }
    }
}
