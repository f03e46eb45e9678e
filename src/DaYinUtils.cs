/*
 * Lays out and prints seating reports filtered by NianJi through PrintPage handlers: seat lists
 * grouped by BanJi or by ShiShiHao, two styles of seat labels, a room summary and room door signs.
 * A caller loads printData with a get*Data method, sets the fonts, examName and pageCols, sets
 * bGenModal to true, and then lets the print engine call the matching print* handler once per
 * page. On the first call the handler resets its paging state and builds a GridTable of template
 * cells through its genModal_* method. Later pages reuse that template, offsetting cells by row
 * and by table, while the index fields and titleVar carry progress between pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;


namespace ShiShiBianPai
{
    /// <summary>
    /// Holds the state of one print job at a time. The loaded table, the built layout and the
    /// paging cursors all live in instance fields, so one instance drives one document, and
    /// bGenModal must be raised again before the next job.
    /// </summary>
    class DaYinUtils
    {
        /// <summary>
        /// Number of the page being printed. Each print handler sets it to 1 on the first page and
        /// adds one each time it asks for another page.
        /// </summary>
        public int pageCount = 1;
        private int pageNum = 1;
        /// <summary>
        /// Format arguments for the title template. Index 0 is examName, and the later slots are
        /// refilled from the current record whenever the grouping key changes.
        /// </summary>
        private List<string> titleVars = new List<string>();
        /// <summary>
        /// Row position inside the current side-by-side table on this page. It is multiplied by the
        /// template row height to place each record, and it returns to 0 when a table fills, a page
        /// ends or the group changes.
        /// </summary>
        public int curPrintRowIdx = 0;
        /// <summary>
        /// Index of the next record in printData to draw. It persists between PrintPage calls, so
        /// each page picks up where the previous one stopped.
        /// </summary>
        public int curDataRowIdx = 0;
        /// <summary>
        /// Grouping key (BanJi or ShiShiHao) of the records on the current page. An empty value
        /// tells the handler to take the key from the next record.
        /// </summary>
        private string titleVar = "";

        /// <summary>
        /// How many tables are laid out side by side across one page. Every layout copies it into
        /// GridTable.tableCount except the door sign, which forces one.
        /// </summary>
        public int pageCols;
        public String examName;
        public string selectedGrade;

        /// <summary>
        /// Fonts for the title line, the header row and the data rows. The layouts measure one line
        /// in each font to size their cells, so all three must be set before printing starts.
        /// </summary>
        public Font titleFont;
        public Font headFont;
        public Font dataFont;

        /// <summary>
        /// Records for the current report, replaced by each get*Data call. calColWidth, the
        /// door-sign layout and every print handler read it, so it has to be loaded before the
        /// first page.
        /// </summary>
        DataTable printData;

        /// <summary>
        /// Template built by a genModal_* method on the first page. It holds the cell rectangles
        /// for the first table's title, header and first data row, which the handlers copy and
        /// offset.
        /// </summary>
        GridTable gridTable;
        /// <summary>
        /// The caller sets this to true before a print job. The next handler call then resets the
        /// paging fields, rebuilds the template from that page's margins and clears the flag.
        /// </summary>
        public bool bGenModal = false;
        public PrintType printType = PrintType.None;

        /// <summary>
        /// Report kinds. The member names match the suffixes of the genModal_ and print methods,
        /// though nothing in this class reads printType.
        /// </summary>
        public enum PrintType {
            BanJi,
            ShiShi,
            BiaoQian,
            GaiKuang,
            KaoChangTie,
            None
        }


        /// <summary>
        /// Returns one width share per column, with the shares summing to 1, so that a layout can
        /// multiply each share by its usable width. For each column it keeps the longest text by
        /// character count among the header and every printData value, then measures that text with
        /// dataFont. printData must be loaded first, and headNames must have at least as many
        /// entries as colNames.
        /// </summary>
        public List<double> calColWidth(string[] colNames,string[] headNames, Graphics g)
        {

            int cols = colNames.Length;
            List<double> rst = new List<double>();
            // 计算表格列宽
            // 计算表头字符串列表
            List<string> arrHeadStr= new List<string>();
            double dwsum;
            for (int i = 0; i < cols; i++)
            {
                arrHeadStr.Add( headNames[i]);
                rst.Add(1.0);
            }

            // An empty printData leaves each column's header as its sample text, so the shares
            // then follow the header widths alone.
            foreach(DataRow dr in printData.Rows)
            {
                for (int i = 0; i < cols; i++)
                {

                    // The sample is chosen by character count, not by drawn width, so a shorter
                    // string of wide characters can lose to a longer string of narrow ones.
                    if (dr[colNames[i]].ToString().Length > arrHeadStr[i].Length)
                    {
                        arrHeadStr[i] = dr[colNames[i]].ToString();
                    }
                }
            }
            // 计算列宽
            dwsum = 0.0f;
            for (int i = 0; i < cols; i++)
            {

                // Headers are measured with dataFont as well, even though they print in headFont,
                // so the header widths are only approximated.
                rst[i] = g.MeasureString(arrHeadStr[i], dataFont).Width;
                dwsum += rst[i];
            }

            // 每列按宽度比例求%
            for (int i = 0; i < cols; i++)
            {
                // Example: measured widths of 40, 60 and 100 sum to 200 and give shares of 0.2,
                // 0.3 and 0.5.
                rst[i] = (rst[i]) / dwsum;
            }
            return rst;
        }

        #region 生成modal
        /// <summary>
        /// Builds the template for the seat list grouped by BanJi. It holds a full-width title, one
        /// header row, and one data row with columns for KaoHao, XingMin, ShiShiHao, ShiShiMinChen
        /// and ZuoWeiHao, all for the first table on the page. It also fixes how many rows fit
        /// under the header, which printBanJi uses to decide when to move on to the next table or
        /// the next page.
        /// </summary>
        public void genModal_BanJi(PrintPageEventArgs e)
        {


            // 计算表头和表格数据高度
            SizeF sizeTitle = e.Graphics.MeasureString(examName, titleFont);
            // examName is measured only to get the height of one line in each font. The widths are
            // not used here.
            SizeF sizeHead = e.Graphics.MeasureString(examName, headFont);
            SizeF sizeData = e.Graphics.MeasureString(examName, dataFont);

            int paperWidth = (int)e.MarginBounds.Width;
            int paperHeight = (int)e.MarginBounds.Height;

            int printWidth = e.MarginBounds.Left;
            int printTop = e.MarginBounds.Top;

            gridTable = new GridTable();

            gridTable.tableCount = pageCols;

            // The title spans the whole margin width and is 10 units taller than one title line.
            // It is drawn once per page, whatever the table count.
            Rectangle title = new Rectangle(printWidth, printTop, paperWidth, (int)sizeTitle.Height +10);
            // The template keeps {0} and {1} so that printBanJi can fill them from titleVars on
            // each page, with examName and the BanJi of that page's records.
            gridTable.TitleCell = new Cell(title, "{0}{1}班座位安排表", Pens.Black, titleFont,Brushes.Black,Brushes.White);


            string[] colNames = { "KaoHao", "XingMin", "ShiShiHao", "ShiShiMinChen", "ZuoWeiHao" };
            string[] headNames = { "考号", "姓名", "考场", "地点", "座号" };
            List<double> rst = calColWidth(colNames, headNames, e.Graphics);


            // 生成表格的头列
            List<Cell>  headCells= new List<Cell>();

            int pagePaperWidth = paperWidth;
            // With several tables per page, the margin width minus the gaps between the tables is
            // split evenly. Example: a width of 750, two tables and a gap of 20 give (750 - 20) /
            // 2 = 365 per table.
            if (gridTable.tableCount > 1) pagePaperWidth = (paperWidth - (gridTable.tableSpace * (gridTable.tableCount - 1))) / gridTable.tableCount;

            // The header starts one head-line height below the title's measured height, which
            // leaves a gap under the title rectangle.
            int headTop = printTop + (int)(sizeTitle.Height + sizeHead.Height);
            int x = printWidth;
            // Height left for the header and the data rows once the title and the gap above the
            // header are taken off.
            int paperPrintHeight = paperHeight - (int)(sizeTitle.Height + sizeHead.Height);

            int height = 8;
            // Headers get 8 units of padding above and below one head line.
            int headHeight = (int)sizeHead.Height + height * 2;

            // Each share is truncated to whole units, so the column widths can add up to slightly
            // less than pagePaperWidth. Example: shares of 0.2, 0.3 and 0.5 of 365 give 73, 109
            // and 182, a total of 364.
            int[] colRectWidth = new int[] { (int)(rst[0]* pagePaperWidth), (int)(rst[1]* pagePaperWidth), (int)(rst[2] * pagePaperWidth), (int)(rst[3] * pagePaperWidth), (int)(rst[4] * pagePaperWidth) };

            int left = x;
            int top = headTop;

            // 处理表格head
            for (int i = 0; i < colNames.Length; i++)
            {
                Cell aCell = new Cell();
                // Header cells are laid out left to right from the left margin, and the running
                // value of left gives each cell its x position.
                aCell.rect = new System.Drawing.Rectangle(left, top, colRectWidth[i], headHeight);
                aCell.text = headNames[i];
                aCell.font = headFont;
                aCell.backBrush = Brushes.WhiteSmoke;
                headCells.Add(aCell);
                left += colRectWidth[i];
            }


            gridTable.headCellls = headCells;


            // 生成表格的行列

            height = 4;
            List<Cell> rowCells = new List<Cell>();
            int dataRecordHeight = (int)sizeData.Height + height * 2;
            // Number of rows that fit below the header. Example: a margin height of 1000 with a
            // title of 30 and a head line of 20 leaves 950; a header of 36 and rows of 26 then
            // give (950 - 36) / 26 = 35 rows per table.
            gridTable.tableRowCount = (paperPrintHeight - headHeight) / dataRecordHeight;
            left = x;
            // The data template sits directly under the header. The print handler moves each later
            // row down by curPrintRowIdx row heights.
            top = top + headHeight;
            for (int i = 0; i < colNames.Length; i++)
            {
                Cell aCell = new Cell();
                aCell.rect = new System.Drawing.Rectangle(left, top, colRectWidth[i], dataRecordHeight);
                // When the row is printed, {0} is replaced with the current record's value for
                // fieldName.
                aCell.text = "{0}";
                aCell.fieldName = colNames[i];
                aCell.font = dataFont;
                rowCells.Add(aCell);
                left += colRectWidth[i];
            }

            gridTable.rowCellls = rowCells;
        }
        /// <summary>
        /// Builds the template for the seat list grouped by ShiShiHao, in the same way as the BanJi
        /// list, with columns for ZuoWeiHao, KaoHao, XingMin and BanJi. The title holds three
        /// placeholders, which printShiShi fills with examName, ShiShiHao and ShiShiMinChen.
        /// </summary>
        public void genModal_ShiShi(PrintPageEventArgs e)
        {

            // 计算表头和表格数据高度
            SizeF sizeTitle = e.Graphics.MeasureString(examName, titleFont);
            SizeF sizeHead = e.Graphics.MeasureString(examName, headFont);
            SizeF sizeData = e.Graphics.MeasureString(examName, dataFont);

            int paperWidth = (int)e.MarginBounds.Width;
            int paperHeight = (int)e.MarginBounds.Height;

            int printWidth = e.MarginBounds.Left;
            int printTop = e.MarginBounds.Top;

            gridTable = new GridTable();

            gridTable.tableCount = pageCols;

            Rectangle title = new Rectangle(printWidth, printTop, paperWidth, (int)sizeTitle.Height + 10);
            gridTable.TitleCell = new Cell(title, "{0} {1}（{2}）考场座位安排表", Pens.Black, titleFont, Brushes.Black, Brushes.White);


            string[] colNames = { "ZuoWeiHao", "KaoHao", "XingMin", "BanJi"};
            string[] headNames = { "座号", "考号", "姓名", "班级" };
            List<double> rst = calColWidth(colNames, headNames, e.Graphics);


            // 生成表格的头列
            List<Cell> headCells = new List<Cell>();

            int pagePaperWidth = paperWidth;
            if (gridTable.tableCount > 1) pagePaperWidth = (paperWidth - (gridTable.tableSpace * (gridTable.tableCount - 1))) / gridTable.tableCount;

            int headTop = printTop + (int)(sizeTitle.Height + sizeHead.Height);
            int x = printWidth;
            int paperPrintHeight = paperHeight - (int)(sizeTitle.Height + sizeHead.Height);

            int height = 8;
            int headHeight = (int)sizeHead.Height + height * 2;

            // colRectWidth needs one entry per colNames item, because both loops index it by
            // column. Here there are four.
            int[] colRectWidth = new int[] { (int)(rst[0] * pagePaperWidth), (int)(rst[1] * pagePaperWidth), (int)(rst[2] * pagePaperWidth), (int)(rst[3] * pagePaperWidth)};

            int left = x;
            int top = headTop;

            // 处理表格head
            for (int i = 0; i < colNames.Length; i++)
            {
                Cell aCell = new Cell();
                aCell.rect = new System.Drawing.Rectangle(left, top, colRectWidth[i], headHeight);
                aCell.text = headNames[i];
                aCell.font = headFont;
                aCell.backBrush = Brushes.WhiteSmoke;
                headCells.Add(aCell);
                left += colRectWidth[i];
            }


            gridTable.headCellls = headCells;


            // 生成表格的行列

            height = 4;
            List<Cell> rowCells = new List<Cell>();
            int dataRecordHeight = (int)sizeData.Height + height * 2;
            // Same capacity rule as the BanJi list: the space under the header divided by one
            // padded data row, rounded down.
            gridTable.tableRowCount = (paperPrintHeight - headHeight) / dataRecordHeight;
            left = x;
            top = top + headHeight;
            for (int i = 0; i < colNames.Length; i++)
            {
                Cell aCell = new Cell();
                aCell.rect = new System.Drawing.Rectangle(left, top, colRectWidth[i], dataRecordHeight);
                aCell.text = "{0}";
                aCell.fieldName = colNames[i];
                aCell.font = dataFont;
                rowCells.Add(aCell);
                left += colRectWidth[i];
            }

            gridTable.rowCellls = rowCells;

        }
        /// <summary>
        /// Builds the template for the first label style. Each record becomes a block of four
        /// stacked lines (ZuoWeiHao, KaoHao, XingMin, BanJi) as wide as one table column, with
        /// rowSpace between blocks. There is no header row, and tableRowCount counts whole blocks
        /// rather than single lines.
        /// </summary>
        public void genModal_BiaoQian(PrintPageEventArgs e)
        {
            // 计算表头和表格数据高度
            SizeF sizeTitle = e.Graphics.MeasureString(examName, titleFont);
            SizeF sizeHead = e.Graphics.MeasureString(examName, headFont);
            SizeF sizeData = e.Graphics.MeasureString(examName, dataFont);

            int paperWidth = (int)e.MarginBounds.Width;
            int paperHeight = (int)e.MarginBounds.Height;

            int printWidth = e.MarginBounds.Left;
            int printTop = e.MarginBounds.Top;

            gridTable = new GridTable();

            gridTable.tableCount = pageCols;
            // Vertical gap between consecutive label blocks. printBiaoQian adds it to every block
            // step.
            gridTable.rowSpace = 16;
            Rectangle title = new Rectangle(printWidth, printTop, paperWidth, (int)sizeTitle.Height + 10);
            gridTable.TitleCell = new Cell(title, "{0} {1}（{2}）考场座位标签", Pens.Black, titleFont, Brushes.Black, Brushes.White);


            List<Cell> headCells = new List<Cell>();

            int pagePaperWidth = paperWidth;
            if (gridTable.tableCount > 1) pagePaperWidth = (paperWidth - (gridTable.tableSpace * (gridTable.tableCount - 1))) / gridTable.tableCount;

            // Each line of a label uses the full per-table width, so printBiaoQian can take the
            // first cell's width as the table width.
            int[] colWidth = new int[] { pagePaperWidth, pagePaperWidth, pagePaperWidth, pagePaperWidth };

            int headTop = printTop + (int)(sizeTitle.Height + sizeHead.Height);
            int x = printWidth;
            // Labels start at headTop, so the title and the head line heights are both taken off.
            int paperPrintHeight = paperHeight - (int)(sizeTitle.Height + sizeHead.Height);

            int height = 8;
            // There is no header row, so the first label starts at headTop.
            int headHeight = 0;



            int left = x;
            int top = headTop;


            Cell aCell= new Cell();


            // 生成表格的行列

            height = 2;
            List<Cell> rowCells = new List<Cell>();
            int dataRecordHeight = (int)sizeData.Height + height * 2;
            // One label block is four lines tall.
            int rowHeight = dataRecordHeight * 4;
            // Adding one rowSpace to the available height allows for the last block needing no gap
            // after it. Example: 950 available, with lines of 22 (a block of 88) and a gap of 16,
            // gives (950 + 16) / 104 = 9 labels, which use 9 × 88 + 8 × 16 = 920.
            gridTable.tableRowCount = (paperPrintHeight  + gridTable.rowSpace   ) / (rowHeight + gridTable.rowSpace);
            left = x;
            top = top + headHeight;


            aCell = new Cell();
            aCell.rect = new System.Drawing.Rectangle(left, top, colWidth[0], dataRecordHeight);
            aCell.text = " 座位号：{0}";
            aCell.fieldName = "ZuoWeiHao";
            aCell.font = dataFont;
            rowCells.Add(aCell);
            // Each line sits one line height below the previous one. printBiaoQian keeps this
            // stacking and offsets the whole block.
            top += dataRecordHeight;

            aCell = new Cell();
            aCell.rect = new System.Drawing.Rectangle(left, top, colWidth[1], dataRecordHeight);
            aCell.text = " 考  号：{0}";
            aCell.fieldName = "KaoHao";
            aCell.font = dataFont;
            rowCells.Add(aCell);
            top += dataRecordHeight;


            aCell = new Cell();
            aCell.rect = new System.Drawing.Rectangle(left, top, colWidth[2], dataRecordHeight);
            aCell.text = " 姓  名：{0}";
            aCell.fieldName = "XingMin";
            aCell.font = dataFont;
            rowCells.Add(aCell);
            top += dataRecordHeight;



            aCell = new Cell();
            aCell.rect = new System.Drawing.Rectangle(left, top, colWidth[3], dataRecordHeight);
            aCell.text = " 班  级：{0}";
            aCell.fieldName = "BanJi";
            aCell.font = dataFont;
            rowCells.Add(aCell);
            top += dataRecordHeight;

            gridTable.rowCellls = rowCells;
        }
        /// <summary>
        /// Builds the template for the second label style. The left 30% of the width holds
        /// ZuoWeiHao alone, in a large bold font, across the block's full height. The right side
        /// holds KaoHao, XingMin and BanJi on three lines, and blocks are three lines tall with
        /// rowSpace between them.
        /// </summary>
        public void genModal_BiaoQian2(PrintPageEventArgs e)
        {
            // 计算表头和表格数据高度
            SizeF sizeTitle = e.Graphics.MeasureString(examName, titleFont);
            SizeF sizeHead = e.Graphics.MeasureString(examName, headFont);
            SizeF sizeData = e.Graphics.MeasureString(examName, dataFont);

            int paperWidth = (int)e.MarginBounds.Width;
            int paperHeight = (int)e.MarginBounds.Height;

            int printWidth = e.MarginBounds.Left;
            int printTop = e.MarginBounds.Top;

            gridTable = new GridTable();

            gridTable.tableCount = pageCols;
            gridTable.rowSpace = 16;
            Rectangle title = new Rectangle(printWidth, printTop, paperWidth, (int)sizeTitle.Height + 10);
            gridTable.TitleCell = new Cell(title, "{0} {1}（{2}）考场座位标签", Pens.Black, titleFont, Brushes.Black, Brushes.White);


            List<Cell> headCells = new List<Cell>();

            int pagePaperWidth = paperWidth;
            if (gridTable.tableCount > 1) pagePaperWidth = (paperWidth - (gridTable.tableSpace * (gridTable.tableCount - 1))) / gridTable.tableCount;

            // Only the first entry belongs to the left column; the other three are the right
            // column's width. Example: a width of 365 gives 109 on the left and 255 on the right.
            int[] colWidth = new int[] { (int)(0.3f * pagePaperWidth), (int)(0.7f * pagePaperWidth), (int)(0.7f * pagePaperWidth), (int)(0.7f * pagePaperWidth) };

            int headTop = printTop + (int)(sizeTitle.Height + sizeHead.Height);
            int x = printWidth;
            int paperPrintHeight = paperHeight - (int)(sizeTitle.Height + sizeHead.Height);

            int height = 8;
            int headHeight = 0;



            int left = x;
            int top = headTop;


            Cell aCell = new Cell();


            // 生成表格的行列

            height = 2;
            List<Cell> rowCells = new List<Cell>();
            int dataRecordHeight = (int)sizeData.Height + height * 2;
            // The block is three lines tall, matching the three right-hand lines, and the seat
            // cell alone covers that same height.
            int rowHeight = dataRecordHeight * 3;
            // Whole blocks are counted the same way as in the first label style. Example: 950
            // available, with lines of 22 (a block of 66) and a gap of 16, gives (950 + 16) / 82 =
            // 11 labels.
            gridTable.tableRowCount = (paperPrintHeight + gridTable.rowSpace) / (rowHeight + gridTable.rowSpace);
            left = x;
            top = top + headHeight;


            aCell = new Cell();
            // The seat cell's height is rowHeight, not one line, and printBiaoQian2 uses this
            // first cell's height as the block step.
            aCell.rect = new System.Drawing.Rectangle(left, top, colWidth[0], rowHeight);
            aCell.text = "{0}";
            aCell.fieldName = "ZuoWeiHao";
            // A new font object is created each time this layout is built, and the template cell
            // keeps a reference to it.
            Font headfont = new Font(new FontFamily("黑体"), 30, FontStyle.Bold);
            aCell.font = headfont;
            rowCells.Add(aCell);

            aCell = new Cell();
            // The right-hand lines start where the seat cell ends, at left plus the left column's
            // width.
            aCell.rect = new System.Drawing.Rectangle(left + colWidth[0], top, colWidth[1], dataRecordHeight);
            aCell.text = " 考  号：{0}";
            aCell.fieldName = "KaoHao";
            aCell.font = dataFont;
            rowCells.Add(aCell);
            top += dataRecordHeight;


            aCell = new Cell();
            aCell.rect = new System.Drawing.Rectangle(left + colWidth[0], top, colWidth[2], dataRecordHeight);
            aCell.text = " 姓  名：{0}";
            aCell.fieldName = "XingMin";
            aCell.font = dataFont;
            rowCells.Add(aCell);
            top += dataRecordHeight;



            aCell = new Cell();
            aCell.rect = new System.Drawing.Rectangle(left + colWidth[0], top, colWidth[3], dataRecordHeight);
            aCell.text = " 班  级：{0}";
            aCell.fieldName = "BanJi";
            aCell.font = dataFont;
            rowCells.Add(aCell);
            top += dataRecordHeight;

            gridTable.rowCellls = rowCells;
        }
        /// <summary>
        /// Builds the room-summary template: one header row plus data rows of ShiShiHao,
        /// ShiShiMinChen and ZuoWeiShu, sized like the seat lists. Its title has a single
        /// placeholder, because printGaiKuang pages only by capacity, not by group.
        /// </summary>
        public void genModal_GaiKuang(PrintPageEventArgs e)
        {
            // 计算表头和表格数据高度
            SizeF sizeTitle = e.Graphics.MeasureString(examName, titleFont);
            SizeF sizeHead = e.Graphics.MeasureString(examName, headFont);
            SizeF sizeData = e.Graphics.MeasureString(examName, dataFont);

            int paperWidth = (int)e.MarginBounds.Width;
            int paperHeight = (int)e.MarginBounds.Height;

            int printWidth = e.MarginBounds.Left;
            int printTop = e.MarginBounds.Top;

            gridTable = new GridTable();

            gridTable.tableCount = pageCols;

            Rectangle title = new Rectangle(printWidth, printTop, paperWidth, (int)sizeTitle.Height + 10);
            gridTable.TitleCell = new Cell(title, "{0}考场安排概况表", Pens.Black, titleFont, Brushes.Black, Brushes.White);


            // ZuoWeiShu exists only as the count column produced by the grouped query in
            // getGaiKuangData.
            string[] colNames = { "ShiShiHao", "ShiShiMinChen", "ZuoWeiShu" };
            string[] headNames = { "考场", "考场地点", "考试人数" };
            List<double> rst = calColWidth(colNames, headNames, e.Graphics);


            // 生成表格的头列
            List<Cell> headCells = new List<Cell>();

            int pagePaperWidth = paperWidth;
            if (gridTable.tableCount > 1) pagePaperWidth = (paperWidth - (gridTable.tableSpace * (gridTable.tableCount - 1))) / gridTable.tableCount;

            int headTop = printTop + (int)(sizeTitle.Height + sizeHead.Height);
            int x = printWidth;
            int paperPrintHeight = paperHeight - (int)(sizeTitle.Height + sizeHead.Height);

            int height = 8;
            int headHeight = (int)sizeHead.Height + height * 2;

            int[] colRectWidth = new int[] { (int)(rst[0] * pagePaperWidth), (int)(rst[1] * pagePaperWidth), (int)(rst[2] * pagePaperWidth) };

            int left = x;
            int top = headTop;

            // 处理表格head
            for (int i = 0; i < colNames.Length; i++)
            {
                Cell aCell = new Cell();
                aCell.rect = new System.Drawing.Rectangle(left, top, colRectWidth[i], headHeight);
                aCell.text = headNames[i];
                aCell.font = headFont;
                aCell.backBrush = Brushes.WhiteSmoke;
                headCells.Add(aCell);
                left += colRectWidth[i];
            }


            gridTable.headCellls = headCells;


            // 生成表格的行列

            height = 4;
            List<Cell> rowCells = new List<Cell>();
            int dataRecordHeight = (int)sizeData.Height + height * 2;
            // Summary rows use the same rows-per-table rule as the seat lists.
            gridTable.tableRowCount = (paperPrintHeight - headHeight) / dataRecordHeight;
            left = x;
            top = top + headHeight;
            for (int i = 0; i < colNames.Length; i++)
            {
                Cell aCell = new Cell();
                aCell.rect = new System.Drawing.Rectangle(left, top, colRectWidth[i], dataRecordHeight);
                aCell.text = "{0}";
                aCell.fieldName = colNames[i];
                aCell.font = dataFont;
                rowCells.Add(aCell);
                left += colRectWidth[i];
            }

            gridTable.rowCellls = rowCells;
        }
        /// <summary>
        /// Builds the door-sign template: a centered title showing examName, and two large lines
        /// for ShiShiHao and ZuoWeiShu, with a single table per page. It reads printData to size
        /// the lines, so getKaoChangTieData must run before the first page.
        /// </summary>
        public void genModal_KaoChangTie(PrintPageEventArgs e)
        {
            // 计算表头和表格数据高度
            Font font = new Font(new FontFamily("黑体"), 40, FontStyle.Bold);
            SizeF sizeTitle = e.Graphics.MeasureString(examName, font);
            SizeF sizeHead = e.Graphics.MeasureString(examName, font);
            SizeF sizeData = e.Graphics.MeasureString(examName, font);

            int paperWidth = (int)e.MarginBounds.Width;
            int paperHeight = (int)e.MarginBounds.Height;

            int printWidth = e.MarginBounds.Left;
            int printTop = e.MarginBounds.Top;
            // printTop is recomputed so that a block about nine measured lines tall sits centered
            // in a height equal to the margin height. Example: a margin height of 1000 and lines
            // of 60 give (1000 - 540) / 2 = 230.
            printTop = (int)(paperHeight - 9f * sizeData.Height) / 2;

            gridTable = new GridTable();

            gridTable.tableCount = pageCols;
            // The sign layout always uses one table per page, overriding pageCols, so the width
            // split below never applies.
            gridTable.tableCount = 1;
            gridTable.rowSpace = 16;
            // The measuring font is no longer needed. The title gets its own 30-point font, which
            // the title cell keeps, and a fresh 40-point font is then created for the two data
            // lines.
            font.Dispose();
            font = new Font(new FontFamily("黑体"), 30, FontStyle.Bold);
            // The title box is twice the 40-point line height, which leaves room for the smaller
            // title text.
            Rectangle title = new Rectangle(printWidth, printTop, paperWidth, (int)sizeTitle.Height * 2);
            gridTable.TitleCell = new Cell(title, "{0}", Pens.Black, font, Brushes.Black, Brushes.White);
            font = new Font(new FontFamily("黑体"), 40, FontStyle.Bold);

            List<Cell> headCells = new List<Cell>();

            int pagePaperWidth = paperWidth;
            if (gridTable.tableCount > 1) pagePaperWidth = (paperWidth - (gridTable.tableSpace * (gridTable.tableCount - 1))) / gridTable.tableCount;

            // The data lines start below the two-line title box plus one more line of space.
            int headTop = printTop + (int)(sizeTitle.Height * 2f + sizeHead.Height);
            int x = printWidth;
            int headHeight = 0;
            // Only the title height is subtracted here, since there is no header.
            int paperPrintHeight = paperHeight - (int)(sizeTitle.Height + headHeight);

            int height = 8;

            int left = x;
            int top = headTop;

            // 取最长的考场号
            string longestShiShiHao = "";
            // Finds the ShiShiHao with the most characters, so that the sign width fits the
            // longest room label.
            foreach (DataRow dr in printData.Rows)
            {
                if (dr["ShiShiHao"].ToString().Length > longestShiShiHao.Length)
                {
                    longestShiShiHao = dr["ShiShiHao"].ToString();
                }
            }
            sizeData = e.Graphics.MeasureString(string.Format("考 场：{0}", longestShiShiHao), font);
            // Centers the widest label inside the page column and adds the left margin. Example: a
            // width of 750 and a measured label of 300 give left = 225 plus the left margin.
            left = (int)(pagePaperWidth - sizeData.Width) / 2 + x;
            // The cell is half again as wide as the longest label, so that text drawn from left
            // has room.
            int[] colWidth = new int[] { (int)(sizeData.Width * 1.5) };

            Cell aCell = new Cell();


            // 生成表格的行列

            height = 20;
            List<Cell> rowCells = new List<Cell>();
            // Each line gets 20 units of padding above and below.
            int dataRecordHeight = (int)sizeData.Height + height * 2;
            int rowHeight = dataRecordHeight * 3;
            // Computed the same way as for labels. However, printKaoChangTie starts a new page
            // whenever ShiShiHao changes, so consecutive records with different ShiShiHao each get
            // their own page.
            gridTable.tableRowCount = (paperPrintHeight - headHeight + gridTable.rowSpace) / (rowHeight + gridTable.rowSpace);
            top = top + headHeight;


            aCell = new Cell();
            // Both lines share the same left position and width; the second line sits one padded
            // line lower.
            aCell.rect = new System.Drawing.Rectangle(left, top, colWidth[0], dataRecordHeight);
            aCell.text = "考 场：{0}";
            aCell.fieldName = "ShiShiHao";
            aCell.font = font;
            rowCells.Add(aCell);
            top += dataRecordHeight;

            aCell = new Cell();
            aCell.rect = new System.Drawing.Rectangle(left, top, colWidth[0], dataRecordHeight);
            aCell.text = "人 数：{0}";
            aCell.fieldName = "ZuoWeiShu";
            aCell.font = font;
            rowCells.Add(aCell);
            top += dataRecordHeight;

            gridTable.rowCellls = rowCells;
        }

        #endregion

        




        #region  获取数据
        /// <summary>
        /// Doubles each single quote so that the value can sit inside a quoted SQL literal; null
        /// becomes an empty string. Example: a'b becomes a''b.
        /// </summary>
        private static string escapeSql(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Loads one row per pair of ShiShiHao and ShiShiMinChen for the given NianJi, ordered by
        /// ShiShiHao, with ZuoWeiShu counting the BianPai rows. The door-sign handler pages by
        /// ShiShiHao.
        /// </summary>
        public void getKaoChangTieData(string NianJi)
        {
            string sql = string.Format("select bp.ShiShiHao, ss.ShiShiMinChen, count(*) as ZuoWeiShu from BianPai as bp, ShiShi as ss where ss.ShiShiHao=bp.ShiShiHao and bp.NianJi='{0}' group by bp.ShiShiHao, ss.ShiShiMinChen  order by bp.ShiShiHao ", escapeSql(NianJi));
            printData = DB.getTable(sql);
        }
        /// <summary>
        /// Loads seat records joined with XueSheng and ShiShi for one NianJi, ordered by BanJi and
        /// then XingMin. The ordering matters: printBanJi starts a new page whenever BanJi changes,
        /// so all records of one BanJi must be adjacent.
        /// </summary>
        public void getBianPaiBanData(string NianJi)
        {
            string sql = string.Format("select xs.BanJi, xs.KaoHao, xs.XingMin, bp.ShiShiHao, ss.ShiShiMinChen, bp.ZuoWeiHao from BianPai as bp, XueSheng as xs, ShiShi as ss where xs.KaoHao=bp.KaoHao and ss.ShiShiHao=bp.ShiShiHao and bp.NianJi='{0}' order by xs.BanJi,xs.XingMin", escapeSql(NianJi));
            printData = DB.getTable(sql);
        }

        /// <summary>
        /// Loads the same joined seat records ordered by ShiShiHao and then ZuoWeiHao. This keeps
        /// each ShiShiHao's records together for printShiShi's page breaks.
        /// </summary>
        public void getShiShiData(string NianJi)
        {
            string sql = string.Format("select xs.BanJi, xs.KaoHao, xs.XingMin, bp.ShiShiHao, ss.ShiShiMinChen, bp.ZuoWeiHao from BianPai as bp, XueSheng as xs, ShiShi as ss where xs.KaoHao=bp.KaoHao and ss.ShiShiHao=bp.ShiShiHao and bp.NianJi='{0}' order by bp.ShiShiHao, bp.ZuoWeiHao ", escapeSql(NianJi));
            printData = DB.getTable(sql);
        }
        /// <summary>
        /// Same grouped count query as getKaoChangTieData; here it feeds the summary table.
        /// </summary>
        public void getGaiKuangData(string NianJi)
        {
            string sql = string.Format("select bp.ShiShiHao, ss.ShiShiMinChen, count(*) as ZuoWeiShu from BianPai as bp, ShiShi as ss where ss.ShiShiHao=bp.ShiShiHao and bp.NianJi='{0}' group by bp.ShiShiHao, ss.ShiShiMinChen  order by bp.ShiShiHao ", escapeSql(NianJi));
            printData = DB.getTable(sql);
        }

        /// <summary>
        /// Same query and ordering as getShiShiData, because both label styles group their pages by
        /// ShiShiHao.
        /// </summary>
        public void getBiaoQianData(string NianJi)
        {
            string sql = string.Format("select xs.BanJi, xs.KaoHao, xs.XingMin, bp.ShiShiHao, ss.ShiShiMinChen, bp.ZuoWeiHao from BianPai as bp, XueSheng as xs, ShiShi as ss where xs.KaoHao=bp.KaoHao and ss.ShiShiHao=bp.ShiShiHao and bp.NianJi='{0}' order by bp.ShiShiHao, bp.ZuoWeiHao ", escapeSql(NianJi));
            printData = DB.getTable(sql);
        }
        #endregion


        #region 打印数据
        /// <summary>
        /// PrintPage handler for the seat list grouped by BanJi. Each call draws one page: the
        /// title, then up to tableCount side-by-side tables, each with a header and up to
        /// tableRowCount records, all with one BanJi. It sets HasMorePages when records remain,
        /// either because BanJi changed or because the last table filled.
        /// </summary>
        public void printBanJi(object sender, PrintPageEventArgs e)
        {

            if (bGenModal)
            {
                // titleVars gets examName plus an empty slot, which the first record's BanJi
                // fills.
                titleVars.Clear();
                titleVars.Add(examName);
                titleVars.Add("");

                // 初始化状态变量
                curDataRowIdx = 0;          // 打印数据记录索引
                curPrintRowIdx = 0;         // 打印行索引
                pageCount = 1;              // 第几页
                titleVar = "";              // 标题变量

                // The layout is built from this first page's margins and reused for all later
                // pages.
                genModal_BanJi(e);
                bGenModal = false;
            }

            // 批量打印数据库记录
            if (curDataRowIdx < printData.Rows.Count)
            {

                // On the first page titleVar is empty, so the title takes the first record's
                // BanJi. On later pages it was already set when the previous page ended.
                if (titleVar.Equals(string.Empty))
                {
                    titleVar = printData.Rows[curDataRowIdx]["BanJi"].ToString() ;
                    titleVars[1] = titleVar;
                }


                // 打印标题
                Cell titleCell = (Cell)gridTable.TitleCell.Clone();
                // The formatted text goes on the clone, so the template keeps its placeholders for
                // the next page.
                titleCell.text = string.Format(gridTable.TitleCell.text, titleVars.ToArray());
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                printCell(titleCell, e.Graphics, sf, false, false);

                // 打印表头
                sf.LineAlignment = StringAlignment.Center;
                // Width of one table, the sum of its header cell widths. Together with tableSpace
                // it gives the horizontal step between tables.
                int tablewidth = gridTable.headCellls.Aggregate<Cell, int>(0, (acc, el) => acc = acc + el.rect.Width);

                // Each pass fills one side-by-side table, and the record index carries over from
                // the previous table.
                for (int k = 0; k < gridTable.tableCount; k++)
                {

                    // When the records run out, the remaining tables on the page are left blank,
                    // headers included.
                    if (!(curDataRowIdx < printData.Rows.Count)) break;

                    for (int i = 0; i < gridTable.headCellls.Count; i++)
                    {
                        // Header cells are shifted right by k table steps. Example: a table width
                        // of 364 and a gap of 20 put table 1's header 384 units to the right of
                        // table 0's.
                        Rectangle recthead = new Rectangle(gridTable.headCellls[i].rect.Left + (tablewidth+gridTable.tableSpace) * k, gridTable.headCellls[i].rect.Top, gridTable.headCellls[i].rect.Width, gridTable.headCellls[i].rect.Height);
                        titleCell = (Cell)gridTable.headCellls[i].Clone();
                        titleCell.rect = recthead;
                        printCell(titleCell, e.Graphics, sf, true, true);
                    }
                    // 打印数据
                    int left = (tablewidth + gridTable.tableSpace ) * k;
                    int top = gridTable.rowCellls[0].rect.Top;

                    // 打印当前分班
                    while (curDataRowIdx < printData.Rows.Count)
                    {

                        // A new BanJi ends the page before its first record is drawn. The title
                        // arguments are switched now, and curDataRowIdx stays where it is, so the
                        // next page starts with that record.
                        if (printData.Rows[curDataRowIdx]["BanJi"].ToString() != titleVar)
                        {
                            titleVar = printData.Rows[curDataRowIdx]["BanJi"].ToString();
                            titleVars[1] = titleVar;
                            curPrintRowIdx = 0;
                            // Within this class pageCount starts at 1 and only grows, so this test
                            // turns on MainForm.bSoftActive. When that is false, the handler
                            // returns without setting HasMorePages, and the job ends after this
                            // page.
                            if ( !(MainForm.bSoftActive ||pageCount<1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        // The last table on the page is full, so the page ends and the next record
                        // starts a new page. This check runs after the group check, so a change of
                        // BanJi takes precedence.
                        if (curPrintRowIdx == gridTable.tableRowCount && k == gridTable.tableCount - 1)
                        {
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        // A full table that is not the last one hands over to the next table on
                        // the same page, which starts again at its top row.
                        if (curPrintRowIdx == gridTable.tableRowCount)
                        {
                            curPrintRowIdx = 0;
                            break;
                        }

                        for (int i = 0; i < gridTable.rowCellls.Count; i++)
                        {
                            // Row n sits n template heights below the first data row and is
                            // shifted by the table's left offset. Example: with rows of 26, the
                            // row at index 3 sits 78 units below the first.
                            Rectangle rectdate = new Rectangle(gridTable.rowCellls[i].rect.Left + left, gridTable.rowCellls[i].rect.Top + (curPrintRowIdx) * gridTable.rowCellls[i].rect.Height, gridTable.rowCellls[i].rect.Width, gridTable.rowCellls[i].rect.Height);
                            string curDataVal = "";
                            // An empty fieldName leaves the cell blank; otherwise the record's
                            // value fills the {0} in the template text.
                            if (gridTable.rowCellls[i].fieldName != "") curDataVal = string.Format(gridTable.rowCellls[i].text , printData.Rows[curDataRowIdx][gridTable.rowCellls[i].fieldName].ToString());
                            titleCell = (Cell)gridTable.rowCellls[i].Clone();
                            titleCell.text = curDataVal;
                            titleCell.rect = rectdate;
                            printCell(titleCell, e.Graphics, sf, true);
                        }
                        // Both cursors advance only after the whole row has been drawn.
                        curPrintRowIdx++;
                        curDataRowIdx++;


                    }

                }

            }
        }
        /// <summary>
        /// PrintPage handler for the seat list grouped by ShiShiHao. It follows printBanJi step by
        /// step, but it groups pages by ShiShiHao and fills the title with ShiShiHao and
        /// ShiShiMinChen.
        /// </summary>
        public void printShiShi(object sender, PrintPageEventArgs e)
        {

            if (bGenModal)
            {
                titleVars.Clear();
                titleVars.Add(examName);
                titleVars.Add("");
                titleVars.Add("");
                // 初始化状态变量
                curDataRowIdx = 0;          // 打印数据记录索引
                curPrintRowIdx = 0;         // 打印行索引
                pageCount = 1;              // 第几页
                titleVar = "";              // 标题变量

                genModal_ShiShi(e);
                bGenModal = false;
            }

            // 批量打印数据库记录
            if (curDataRowIdx < printData.Rows.Count)
            {

                if (titleVar.Equals(string.Empty))
                {
                    titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                    titleVars[1] = titleVar;
                    // ShiShiMinChen is taken from the same record as the key, so each page's title
                    // names the ShiShiMinChen of its first record.
                    titleVars[2] = printData.Rows[curDataRowIdx]["ShiShiMinChen"].ToString();
                }


                // 打印标题
                Cell titleCell = (Cell)gridTable.TitleCell.Clone();
                titleCell.text = string.Format(gridTable.TitleCell.text, titleVars.ToArray());
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                printCell(titleCell, e.Graphics, sf, false, false);

                // 打印表头
                sf.LineAlignment = StringAlignment.Center;
                int tablewidth = gridTable.headCellls.Aggregate<Cell, int>(0, (acc, el) => acc = acc + el.rect.Width);

                for (int k = 0; k < gridTable.tableCount; k++)
                {

                    if (!(curDataRowIdx < printData.Rows.Count)) break;

                    for (int i = 0; i < gridTable.headCellls.Count; i++)
                    {
                        Rectangle recthead = new Rectangle(gridTable.headCellls[i].rect.Left + (tablewidth + gridTable.tableSpace) * k, gridTable.headCellls[i].rect.Top, gridTable.headCellls[i].rect.Width, gridTable.headCellls[i].rect.Height);
                        titleCell = (Cell)gridTable.headCellls[i].Clone();
                        titleCell.rect = recthead;
                        printCell(titleCell, e.Graphics, sf, true, true);
                    }
                    // 打印数据
                    int left = (tablewidth + gridTable.tableSpace) * k;
                    int top = gridTable.rowCellls[0].rect.Top;

                    // 打印当前考场
                    while (curDataRowIdx < printData.Rows.Count)
                    {

                        // A new ShiShiHao ends the page. The next title gets the new ShiShiHao and
                        // ShiShiMinChen, and that record prints first on the next page.
                        if (printData.Rows[curDataRowIdx]["ShiShiHao"].ToString() != titleVar )
                        {
                            titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                            titleVars[1] = titleVar;
                            titleVars[2] = printData.Rows[curDataRowIdx]["ShiShiMinChen"].ToString();
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        // The page ends only when the last side-by-side table is full; an earlier
                        // full table hands over to the next one through the check below.
                        if (curPrintRowIdx == gridTable.tableRowCount && k == gridTable.tableCount - 1)
                        {
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount)
                        {
                            curPrintRowIdx = 0;
                            break;
                        }

                        for (int i = 0; i < gridTable.rowCellls.Count; i++)
                        {
                            Rectangle rectdate = new Rectangle(gridTable.rowCellls[i].rect.Left + left, gridTable.rowCellls[i].rect.Top + (curPrintRowIdx) * gridTable.rowCellls[i].rect.Height, gridTable.rowCellls[i].rect.Width, gridTable.rowCellls[i].rect.Height);
                            string curDataVal = "";
                            if (gridTable.rowCellls[i].fieldName != "") curDataVal = string.Format(gridTable.rowCellls[i].text, printData.Rows[curDataRowIdx][gridTable.rowCellls[i].fieldName].ToString());
                            titleCell = (Cell)gridTable.rowCellls[i].Clone();
                            titleCell.text = curDataVal;
                            titleCell.rect = rectdate;
                            printCell(titleCell, e.Graphics, sf, true);
                        }
                        curPrintRowIdx++;
                        curDataRowIdx++;


                    }

                }

            }
        }
        /// <summary>
        /// PrintPage handler for the room summary. It has no grouping key: records flow through the
        /// side-by-side tables, and onto a new page only when the tables fill, under the same
        /// MainForm.bSoftActive check as the other handlers.
        /// </summary>
        public void printGaiKuang(object sender, PrintPageEventArgs e)
        {

            if (bGenModal)
            {
                titleVars.Clear();
                // Only examName is needed, since the summary title has a single placeholder.
                titleVars.Add(examName);
 
                // 初始化状态变量
                curDataRowIdx = 0;          // 打印数据记录索引
                curPrintRowIdx = 0;         // 打印行索引
                pageCount = 1;              // 第几页
                titleVar = "";              // 标题变量

                genModal_GaiKuang(e);
                bGenModal = false;
            }

            // 批量打印数据库记录
            if (curDataRowIdx < printData.Rows.Count)
            {

  


                // 打印标题
                Cell titleCell = (Cell)gridTable.TitleCell.Clone();
                titleCell.text = string.Format(gridTable.TitleCell.text, titleVars.ToArray());
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                printCell(titleCell, e.Graphics, sf, false, false);

                // 打印表头
                sf.LineAlignment = StringAlignment.Center;
                int tablewidth = gridTable.headCellls.Aggregate<Cell, int>(0, (acc, el) => acc = acc + el.rect.Width);

                for (int k = 0; k < gridTable.tableCount; k++)
                {

                    if (!(curDataRowIdx < printData.Rows.Count)) break;

                    for (int i = 0; i < gridTable.headCellls.Count; i++)
                    {
                        Rectangle recthead = new Rectangle(gridTable.headCellls[i].rect.Left + (tablewidth + gridTable.tableSpace) * k, gridTable.headCellls[i].rect.Top, gridTable.headCellls[i].rect.Width, gridTable.headCellls[i].rect.Height);
                        titleCell = (Cell)gridTable.headCellls[i].Clone();
                        titleCell.rect = recthead;
                        printCell(titleCell, e.Graphics, sf, true, true);
                    }
                    // 打印数据
                    int left = (tablewidth + gridTable.tableSpace) * k;
                    int top = gridTable.rowCellls[0].rect.Top;

                    while (curDataRowIdx < printData.Rows.Count)
                    {

                        // Only capacity ends a page here. Example: 35 rows per table and two
                        // tables hold 70 records, so record 71 starts page 2.
                        if (curPrintRowIdx == gridTable.tableRowCount && k == gridTable.tableCount - 1)
                        {
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount)
                        {
                            curPrintRowIdx = 0;
                            break;
                        }

                        for (int i = 0; i < gridTable.rowCellls.Count; i++)
                        {
                            Rectangle rectdate = new Rectangle(gridTable.rowCellls[i].rect.Left + left, gridTable.rowCellls[i].rect.Top + (curPrintRowIdx) * gridTable.rowCellls[i].rect.Height, gridTable.rowCellls[i].rect.Width, gridTable.rowCellls[i].rect.Height);
                            string curDataVal = "";
                            if (gridTable.rowCellls[i].fieldName != "") curDataVal = string.Format(gridTable.rowCellls[i].text, printData.Rows[curDataRowIdx][gridTable.rowCellls[i].fieldName].ToString());
                            titleCell = (Cell)gridTable.rowCellls[i].Clone();
                            titleCell.text = curDataVal;
                            titleCell.rect = rectdate;
                            printCell(titleCell, e.Graphics, sf, true);
                        }
                        curPrintRowIdx++;
                        curDataRowIdx++;


                    }

                }

            }
        }

        /// <summary>
        /// PrintPage handler for the first label style. Labels run down each side-by-side column,
        /// and a new page starts when ShiShiHao changes or the last column fills. Label text is
        /// left-aligned instead of centered.
        /// </summary>
        public void printBiaoQian(object sender, PrintPageEventArgs e)
        {

            if (bGenModal)
            {
                titleVars.Clear();
                titleVars.Add(examName);
                titleVars.Add("");
                titleVars.Add("");
                // 初始化状态变量
                curDataRowIdx = 0 ;          // 打印数据记录索引
                curPrintRowIdx = 0 ;         // 打印行索引
                pageCount  = 1 ;              // 第几页
                titleVar = "";              // 标题变量

                genModal_BiaoQian(e);
                bGenModal = false;
            }

            // 批量打印数据库记录
            if (curDataRowIdx < printData.Rows.Count)  {

                if (titleVar.Equals(string.Empty))
                {
                    titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                    titleVars[1] = titleVar;
                    titleVars[2] = printData.Rows[curDataRowIdx]["ShiShiMinChen"].ToString();
                }


                // 打印标题
                Cell titleCell = (Cell)gridTable.TitleCell.Clone();
                titleCell.text = string.Format(gridTable.TitleCell.text, titleVars.ToArray());
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                printCell(titleCell, e.Graphics, sf, false, false);

                sf.LineAlignment = StringAlignment.Center;
                // Every label line is as wide as the column, so the first cell's width is the
                // table width.
                int tablewidth =gridTable.rowCellls[0].rect.Width;

                // Labels have no header, so each column goes straight to its records.
                for (int k = 0; k < gridTable.tableCount; k++)
                {

                    if (!(curDataRowIdx < printData.Rows.Count)) break;

             
                    // 打印数据
                    int left = (tablewidth + gridTable.tableSpace) * k;
                    int top = gridTable.rowCellls[0].rect.Top;
                    // Switched to Near after the centered title, so label text starts at the
                    // cell's left edge. It stays Near for the rest of this page.
                    sf.Alignment = StringAlignment.Near;
                    // 打印当前考场
                    while (curDataRowIdx < printData.Rows.Count)
                    {

                        // A new ShiShiHao ends the page, so each page's labels share one
                        // ShiShiHao. The record is held back for the next page.
                        if (printData.Rows[curDataRowIdx]["ShiShiHao"].ToString() != titleVar)
                        {
                            titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                            titleVars[1] = titleVar;
                            titleVars[2] = printData.Rows[curDataRowIdx]["ShiShiMinChen"].ToString();
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount && k == gridTable.tableCount - 1)
                        {
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount)
                        {
                            curPrintRowIdx = 0;
                            break;
                        }

                        for (int i = 0; i < gridTable.rowCellls.Count; i++)
                        {
                            // Each label block steps down by four line heights plus rowSpace,
                            // matching the divisor used for tableRowCount. Example: lines of 22
                            // and a gap of 16 put the label at index 2 at 2 × 104 = 208 below the
                            // first.
                            Rectangle rectdate = new Rectangle(gridTable.rowCellls[i].rect.Left + left, gridTable.rowCellls[i].rect.Top + (curPrintRowIdx) * ( gridTable.rowCellls[i].rect.Height* gridTable.rowCellls.Count+ gridTable.rowSpace), gridTable.rowCellls[i].rect.Width, gridTable.rowCellls[i].rect.Height);
                            string curDataVal = "";
                            if (gridTable.rowCellls[i].fieldName != "") curDataVal = string.Format(gridTable.rowCellls[i].text, printData.Rows[curDataRowIdx][gridTable.rowCellls[i].fieldName].ToString());
                            titleCell = (Cell)gridTable.rowCellls[i].Clone();
                            titleCell.text = curDataVal;
                            titleCell.rect = rectdate;
                            printCell(titleCell, e.Graphics, sf, true);
                        }
                        curPrintRowIdx++;
                        curDataRowIdx++;


                    }

                }

            }
        }

        /// <summary>
        /// PrintPage handler for the second label style. Paging matches printBiaoQian, but each
        /// block steps by the seat cell's full height, and the seat number is centered while the
        /// other lines are left-aligned.
        /// </summary>
        public void printBiaoQian2(object sender, PrintPageEventArgs e)
        {

            if (bGenModal)
            {
                titleVars.Clear();
                titleVars.Add(examName);
                titleVars.Add("");
                titleVars.Add("");
                // 初始化状态变量
                curDataRowIdx = 0;          // 打印数据记录索引
                curPrintRowIdx = 0;         // 打印行索引
                pageCount = 1;              // 第几页
                titleVar = "";              // 标题变量

                genModal_BiaoQian2(e);
                bGenModal = false;
            }

            // 批量打印数据库记录
            if (curDataRowIdx < printData.Rows.Count)
            {

                if (titleVar.Equals(string.Empty))
                {
                    titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                    titleVars[1] = titleVar;
                    titleVars[2] = printData.Rows[curDataRowIdx]["ShiShiMinChen"].ToString();
                }


                // 打印标题
                Cell titleCell = (Cell)gridTable.TitleCell.Clone();
                titleCell.text = string.Format(gridTable.TitleCell.text, titleVars.ToArray());
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                printCell(titleCell, e.Graphics, sf, false, false);

                sf.LineAlignment = StringAlignment.Center;
                // One label is the seat column plus the right column, so the table width is the
                // sum of the first two cell widths.
                int tablewidth = gridTable.rowCellls[0].rect.Width+ gridTable.rowCellls[1].rect.Width;

                for (int k = 0; k < gridTable.tableCount; k++)
                {

                    if (!(curDataRowIdx < printData.Rows.Count)) break;


                    // 打印数据
                    int left = (tablewidth + gridTable.tableSpace) * k;
                    int top = gridTable.rowCellls[0].rect.Top;
                    sf.Alignment = StringAlignment.Near;
                    // 打印当前考场
                    while (curDataRowIdx < printData.Rows.Count)
                    {

                        if (printData.Rows[curDataRowIdx]["ShiShiHao"].ToString() != titleVar)
                        {
                            titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                            titleVars[1] = titleVar;
                            titleVars[2] = printData.Rows[curDataRowIdx]["ShiShiMinChen"].ToString();
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount && k == gridTable.tableCount - 1)
                        {
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount)
                        {
                            curPrintRowIdx = 0;
                            break;
                        }

                        for (int i = 0; i < gridTable.rowCellls.Count; i++)
                        {
                            // The step uses the first cell, whose height is the whole block.
                            // Example: a block of 66 and a gap of 16 put the label at index 2 at
                            // 164 below the first.
                            Rectangle rectdate = new Rectangle(gridTable.rowCellls[i].rect.Left + left, gridTable.rowCellls[i].rect.Top + (curPrintRowIdx) * (gridTable.rowCellls[0].rect.Height  + gridTable.rowSpace), gridTable.rowCellls[i].rect.Width, gridTable.rowCellls[i].rect.Height);
                            string curDataVal = "";
                            if (gridTable.rowCellls[i].fieldName != "") curDataVal = string.Format(gridTable.rowCellls[i].text, printData.Rows[curDataRowIdx][gridTable.rowCellls[i].fieldName].ToString());
                            titleCell = (Cell)gridTable.rowCellls[i].Clone();
                            titleCell.text = curDataVal;
                            titleCell.rect = rectdate;
                            // Alignment is reset for every cell, because the large seat number is
                            // centered and the text lines are not.
                            if (i ==0)
                                sf.Alignment = StringAlignment.Center;
                            else
                                sf.Alignment = StringAlignment.Near;
                            printCell(titleCell, e.Graphics, sf, true);
                        }
                        curPrintRowIdx++;
                        curDataRowIdx++;


                    }

                }

            }
        }
        /// <summary>
        /// PrintPage handler for the door signs. It draws examName as the title, then ZuoWeiShu
        /// under ShiShiHao with no cell borders. A new page starts at each change of ShiShiHao.
        /// </summary>
        public void printKaoChangTie(object sender, PrintPageEventArgs e)
        {

            if (bGenModal)
            {
                titleVars.Clear();
                titleVars.Add(examName);
                titleVars.Add("");

                // 初始化状态变量
                curDataRowIdx = 0;          // 打印数据记录索引
                curPrintRowIdx = 0;         // 打印行索引
                pageCount = 1;              // 第几页
                titleVar = "";              // 标题变量

                genModal_KaoChangTie(e);
                bGenModal = false;
            }

            // 批量打印数据库记录
            if (curDataRowIdx < printData.Rows.Count)
            {

                if (titleVar.Equals(string.Empty))
                {
                    titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                    // titleVars[1] is kept in step with ShiShiHao, but the sign's title template
                    // uses only index 0.
                    titleVars[1] = titleVar;
                }


                // 打印标题
                Cell titleCell = (Cell)gridTable.TitleCell.Clone();
                titleCell.text = string.Format(gridTable.TitleCell.text, titleVars.ToArray());
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                printCell(titleCell, e.Graphics, sf, false, false);

                sf.LineAlignment = StringAlignment.Center;
                // With a single table per page the table step is never applied, so the width
                // simply comes from the one cell.
                int tablewidth = gridTable.rowCellls[0].rect.Width ;

                for (int k = 0; k < gridTable.tableCount; k++)
                {

                    if (!(curDataRowIdx < printData.Rows.Count)) break;


                    // 打印数据
                    int left = (tablewidth + gridTable.tableSpace) * k;
                    int top = gridTable.rowCellls[0].rect.Top;
                    sf.Alignment = StringAlignment.Near;
                    // 打印当前考场
                    while (curDataRowIdx < printData.Rows.Count)
                    {

                        if (printData.Rows[curDataRowIdx]["ShiShiHao"].ToString() != titleVar)
                        {
                            titleVar = printData.Rows[curDataRowIdx]["ShiShiHao"].ToString();
                            titleVars[1] = titleVar;
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount && k == gridTable.tableCount - 1)
                        {
                            curPrintRowIdx = 0;
                            if (!(MainForm.bSoftActive || pageCount < 1))
                            {
                                return;
                            }
                            pageCount++;
                            e.HasMorePages = true;
                            return;
                        }

                        if (curPrintRowIdx == gridTable.tableRowCount)
                        {
                            curPrintRowIdx = 0;
                            break;
                        }

                        for (int i = 0; i < gridTable.rowCellls.Count; i++)
                        {
                            Rectangle rectdate = new Rectangle(gridTable.rowCellls[i].rect.Left + left, gridTable.rowCellls[i].rect.Top + (curPrintRowIdx) * (gridTable.rowCellls[0].rect.Height + gridTable.rowSpace), gridTable.rowCellls[i].rect.Width, gridTable.rowCellls[i].rect.Height);
                            string curDataVal = "";
                            if (gridTable.rowCellls[i].fieldName != "") curDataVal = string.Format(gridTable.rowCellls[i].text, printData.Rows[curDataRowIdx][gridTable.rowCellls[i].fieldName].ToString());
                            titleCell = (Cell)gridTable.rowCellls[i].Clone();
                            titleCell.text = curDataVal;
                            titleCell.rect = rectdate;
                            // Sign lines are drawn with no border and no background.
                            printCell(titleCell, e.Graphics, sf, false);
                        }
                        curPrintRowIdx++;
                        curDataRowIdx++;


                    }

                }

            }
        }

        #endregion


        /// <summary>
        /// Template and drawn copy of one box: its rectangle, its text or format template,
        /// fieldName for looking up data, and its drawing resources. Layouts build the templates,
        /// and the print handlers clone one for each drawing.
        /// </summary>
        private class Cell : ICloneable
        {
            public System.Drawing.Rectangle rect;
            public string text;
            /// <summary>
            /// Column of printData whose value replaces {0} in text. In a data cell, an empty value
            /// makes the cell print nothing.
            /// </summary>
            public string fieldName;
            public Pen pen;
            public Font font;
            public Brush backBrush;
            public Brush brush;
            private static readonly Font defaultFont = new Font(new FontFamily("微软雅黑"), 10);

            /// <summary>
            /// Parameter order puts brush before backBrush. The title cells pass black for the text
            /// and white for the background.
            /// </summary>
            public Cell(System.Drawing.Rectangle rect, string text, Pen pen, Font font, Brush brush, Brush backBrush, string fieldName = "")
            {
                this.rect = rect;
                this.text = text;
                this.pen = pen;
                this.font = font;
                this.brush = brush;
                this.backBrush = backBrush;
                this.fieldName = fieldName;
            }
            public Cell()
            {
                this.rect = new System.Drawing.Rectangle(0, 0, 100, 100);
                this.text = "";
                this.fieldName = "";
                this.pen = Pens.Black;
                // The default font is shared by every Cell. Layouts overwrite it with their own fonts.
                this.font = defaultFont;
                this.brush = Brushes.Black;
                this.backBrush = Brushes.White;
            }

            /// <summary>
            /// MemberwiseClone makes a shallow copy. The copy shares fonts, pens and brushes with
            /// the template, while its own rect and text can be replaced without touching the
            /// template.
            /// </summary>
            public object Clone() { return this.MemberwiseClone(); }

        }
        /// <summary>
        /// Layout for one report. It holds the title cell, the header and first-row templates for
        /// the first table, and the counts and gaps that the handlers use to repeat them across and
        /// down the page.
        /// </summary>
        private class GridTable
        {
            public Cell TitleCell;
            public List<Cell> headCellls;
            public List<Cell> rowCellls;
            /// <summary>
            /// Number of side-by-side tables per page.
            /// </summary>
            public int tableCount;
            /// <summary>
            /// Records, or label blocks, that one table holds before the handler moves on.
            /// </summary>
            public int tableRowCount;
            /// <summary>
            /// Horizontal gap between side-by-side tables, used both when splitting the width and
            /// when shifting each table.
            /// </summary>
            public int tableSpace;
            /// <summary>
            /// Vertical gap between label blocks. It stays 0 for the grid reports, whose rows
            /// touch.
            /// </summary>
            public int rowSpace;
            public GridTable()
            {
                rowSpace = 0;
                tableSpace = Utils.MM2Inch(5);
            }
        }


        #region  画表格、单元格


        /// <summary>
        /// Draws one cell in three steps: an optional background fill, the text laid out inside the
        /// rectangle with the given StringFormat, then an optional black border. Filling first
        /// keeps the text and the border visible on top.
        /// </summary>
        private void printCell(Cell cell, Graphics g, StringFormat alignment, bool bDrawRect = false, bool bFillBack = false)
        {
            // 填充单元格背景
            if (bFillBack) g.FillRectangle(cell.backBrush, new Rectangle(cell.rect.Left, cell.rect.Top, cell.rect.Width, cell.rect.Height));

            // 单元格文本
            g.DrawString(cell.text, cell.font, cell.brush, cell.rect, alignment);

            // 单元格边框颜色绘制
            if (bDrawRect) g.DrawRectangle(Pens.Black, new Rectangle(cell.rect.Left, cell.rect.Top, cell.rect.Width, cell.rect.Height));
        }
        #endregion


    }
}
