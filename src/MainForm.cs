/*
 * Runs the window where a grade is picked in the tree, its counts, rooms and seats are shown, and
 * buttons arrange, delete or export that grade's seating through BianPaiUtils and DaoChuUtils.
 * After each change refreshNianJi rebuilds the tree and the printable-grade list, then showNianJi
 * refills both room combo boxes. Their SelectedIndexChanged handlers call fillSeats to list the
 * seats. Printing loads a DaYinUtils once through preparePrint and hands its page handler to a
 * preview. The bRefreshing flag keeps AfterSelect quiet while the tree is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ShiShiBianPai
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 软件是否已激活；未激活时每个打印任务只打印第一页
        /// </summary>
        public static bool bSoftActive = false;

        /// <summary>
        /// 重新填充年级列表时不响应中间的选中变化
        /// </summary>
        private bool bRefreshing = false;

        public MainForm()
        {
            InitializeComponent();
            refreshNianJi();
        }

        /// <summary>
        /// The node's Name is the grade key used by every query. It is null with no selection,
        /// which the arrange, delete and export handlers check first.
        /// </summary>
        private string selectedNianJi
        {
            get { return tvGU.SelectedNode == null ? null : tvGU.SelectedNode.Name; }
        }

        /// <summary>
        /// 重新填充年级列表和可打印的年级，保留当前选中的年级
        /// </summary>
        private void refreshNianJi()
        {
            string nianji = selectedNianJi;
            // Refilling and reselecting would otherwise raise AfterSelect on a half-built tree;
            // showNianJi runs once at the end instead.
            bRefreshing = true;
            BianPaiUtils.fillTreeView(tvGU, null);
            // Nodes[key] gives null when the grade is gone, leaving no selection, and showNianJi
            // then returns early.
            if (nianji != null) tvGU.SelectedNode = tvGU.Nodes[nianji];
            bRefreshing = false;
            cbPrintNianJi.Items.Clear();
            cbPrintNianJi.Items.AddRange(BianPaiUtils.getBianPaiNianJi().ToArray());
            // With an empty list nothing is selected, so btnPrint_Click sees empty text and does
            // nothing.
            if (cbPrintNianJi.Items.Count > 0) cbPrintNianJi.SelectedIndex = 0;
            showNianJi();
        }

        /// <summary>
        /// 显示选中年级的统计数字和考室列表
        /// </summary>
        private void showNianJi()
        {
            string nianji = selectedNianJi;
            if (nianji == null) return;
            lblInfo.Text = string.Format("学生数：{0}\n考室数：{1}\n座位数：{2}\n已编排：{3}",
                BianPaiUtils.getStudentCount(nianji), BianPaiUtils.getRoomCount(nianji),
                BianPaiUtils.getSeatCount(nianji), BianPaiUtils.getBianPaiCount(nianji));
            List<string> rooms = BianPaiUtils.getShiShiHaoList(nianji);
            foreach (ComboBox cb in new ComboBox[] { cbShiShi1, cbShiShi2 })
            {
                // The shown room is remembered so it stays selected after the refill. If it is
                // gone, IndexOf gives -1 and Max picks 0, or keeps -1 when the grade has no rooms;
                // e.g. rooms 01,02 with 02 shown selects index 1.
                string room = cb.Text;
                cb.Items.Clear();
                cb.Items.AddRange(rooms.ToArray());
                // 选中考室时列出其座位
                cb.SelectedIndex = Math.Max(rooms.IndexOf(room), rooms.Count > 0 ? 0 : -1);
            }
        }

        /// <summary>
        /// 列出考室的全部座位及其考生，空座位不显示考生
        /// </summary>
        private void fillSeats(ComboBox cb, ListBox lb)
        {
            lb.Items.Clear();
            if (cb.SelectedIndex < 0) return;
            int zuoweishu = BianPaiUtils.getZuoWeiShu(cb.Text);
            // List position i-1 holds seat i, which btnExchange_Click relies on when it adds 1 to
            // SelectedIndex.
            for (int i = 1; i <= zuoweishu; i++)
            {
                lb.Items.Add(string.Format("{0}号  {1}", i, BianPaiUtils.getStudentInfo(cb.Text, i.ToString())));
            }
        }

        private void tvGU_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!bRefreshing) showNianJi();
        }

        private void cbShiShi1_SelectedIndexChanged(object sender, EventArgs e)
        {
            fillSeats(cbShiShi1, lbZuoWei1);
        }

        private void cbShiShi2_SelectedIndexChanged(object sender, EventArgs e)
        {
            fillSeats(cbShiShi2, lbZuoWei2);
        }

        private void btnBianPai_Click(object sender, EventArgs e)
        {
            if (selectedNianJi == null) return;
            // The strategy lives in a static field of BianPaiUtils, so it is set before BianPai
            // runs.
            BianPaiUtils.celue = rbShunXu.Checked ? BianPaiUtils.CeLue.ShunXu : BianPaiUtils.CeLue.ShuiJi;
            BianPaiUtils.BianPai(selectedNianJi);
            refreshNianJi();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (selectedNianJi == null) return;
            int count = BianPaiUtils.DeleteBianPai(selectedNianJi);
            MessageBox.Show(string.Format("已删除{0}条编排记录。", count));
            refreshNianJi();
        }

        private void btnExchange_Click(object sender, EventArgs e)
        {
            if (lbZuoWei1.SelectedIndex < 0 || lbZuoWei2.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择两个座位！");
                return;
            }
            // Each list index is shifted by one to get the seat number. A result of 0 means
            // nothing was swapped, which the tests show happens when either seat is empty.
            if (BianPaiUtils.exchangeZuoWei(cbShiShi1.Text, (lbZuoWei1.SelectedIndex + 1).ToString(),
                cbShiShi2.Text, (lbZuoWei2.SelectedIndex + 1).ToString()) == 0)
            {
                MessageBox.Show("有座位没有考生，未交换！");
            }
            refreshNianJi();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            string nianji = cbPrintNianJi.Text;
            if (nianji == "") return;
            DaYinUtils dayin = new DaYinUtils();
            dayin.examName = tbExamName.Text;
            dayin.pageCols = (int)nudPageCols.Value;
            dayin.selectedGrade = nianji;
            dayin.titleFont = new Font("黑体", 16, FontStyle.Bold);
            dayin.headFont = new Font("宋体", 11, FontStyle.Bold);
            dayin.dataFont = new Font("宋体", 10);
            PrintDocument doc = new PrintDocument();
            // BeginPrint fires at the start of each job, both the preview render and a print from
            // it. Setting bGenModal there makes each job start from the first data row again.
            doc.BeginPrint += (s, a) => dayin.bGenModal = true;
            // Data is loaded here, once, before the preview opens; the handler only reads it.
            doc.PrintPage += preparePrint(dayin, cbPrintType.SelectedIndex, nianji);
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = doc;
                preview.ClientSize = new Size(900, 760);
                preview.ShowDialog(this);
            }
        }

        /// <summary>
        /// 按打印内容（顺序同 cbPrintType）取数并设置版式类型（大座号标签在枚举中没有），返回打印方法
        /// </summary>
        internal static PrintPageEventHandler preparePrint(DaYinUtils dayin, int layout, string nianji)
        {
            // All three arrays are indexed by cbPrintType.SelectedIndex and must keep its item
            // order. For example, layout 4 selects getGaiKuangData, PrintType.GaiKuang and
            // printGaiKuang, while 2 and 3 differ only in their print method.
            Action<string>[] getData = { dayin.getBianPaiBanData, dayin.getShiShiData, dayin.getBiaoQianData,
                dayin.getBiaoQianData, dayin.getGaiKuangData, dayin.getKaoChangTieData };
            DaYinUtils.PrintType[] printTypes = { DaYinUtils.PrintType.BanJi, DaYinUtils.PrintType.ShiShi, DaYinUtils.PrintType.BiaoQian,
                DaYinUtils.PrintType.None, DaYinUtils.PrintType.GaiKuang, DaYinUtils.PrintType.KaoChangTie };
            PrintPageEventHandler[] printPage = { dayin.printBanJi, dayin.printShiShi, dayin.printBiaoQian,
                dayin.printBiaoQian2, dayin.printGaiKuang, dayin.printKaoChangTie };
            // A layout outside 0 to 5 throws IndexOutOfRangeException before any printing.
            getData[layout](nianji);
            dayin.printType = printTypes[layout];
            return printPage[layout];
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (selectedNianJi == null) return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel文件(*.xls)|*.xls";
                dialog.FileName = selectedNianJi + "考场编排.xls";
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                DaoChuUtils daochu = new DaoChuUtils();
                daochu.genDataBianPai(selectedNianJi);
                // The false branch reports that no file was exported because the grade has no
                // arrangement.
                if (daochu.DataTableToExcel(dialog.FileName))
                    MessageBox.Show("导出成功：" + dialog.FileName);
                else
                    MessageBox.Show("该年级没有编排数据，未导出文件！");
            }
        }
    }
}
