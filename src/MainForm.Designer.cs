namespace ShiShiBianPai
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tvGU = new System.Windows.Forms.TreeView();
            this.lblInfo = new System.Windows.Forms.Label();
            this.gbBianPai = new System.Windows.Forms.GroupBox();
            this.rbShunXu = new System.Windows.Forms.RadioButton();
            this.rbShuiJi = new System.Windows.Forms.RadioButton();
            this.btnBianPai = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.gbDaYin = new System.Windows.Forms.GroupBox();
            this.lblPrintNianJi = new System.Windows.Forms.Label();
            this.cbPrintNianJi = new System.Windows.Forms.ComboBox();
            this.lblExamName = new System.Windows.Forms.Label();
            this.tbExamName = new System.Windows.Forms.TextBox();
            this.lblPageCols = new System.Windows.Forms.Label();
            this.nudPageCols = new System.Windows.Forms.NumericUpDown();
            this.cbPrintType = new System.Windows.Forms.ComboBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.gbZuoWei = new System.Windows.Forms.GroupBox();
            this.cbShiShi1 = new System.Windows.Forms.ComboBox();
            this.lbZuoWei1 = new System.Windows.Forms.ListBox();
            this.btnExchange = new System.Windows.Forms.Button();
            this.cbShiShi2 = new System.Windows.Forms.ComboBox();
            this.lbZuoWei2 = new System.Windows.Forms.ListBox();
            this.gbBianPai.SuspendLayout();
            this.gbDaYin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPageCols)).BeginInit();
            this.gbZuoWei.SuspendLayout();
            this.SuspendLayout();
            //
            // tvGU
            //
            this.tvGU.HideSelection = false;
            this.tvGU.Location = new System.Drawing.Point(12, 12);
            this.tvGU.Size = new System.Drawing.Size(150, 430);
            this.tvGU.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvGU_AfterSelect);
            //
            // lblInfo
            //
            this.lblInfo.Location = new System.Drawing.Point(12, 450);
            this.lblInfo.Size = new System.Drawing.Size(150, 90);
            //
            // gbBianPai
            //
            this.gbBianPai.Controls.Add(this.rbShunXu);
            this.gbBianPai.Controls.Add(this.rbShuiJi);
            this.gbBianPai.Controls.Add(this.btnBianPai);
            this.gbBianPai.Controls.Add(this.btnDelete);
            this.gbBianPai.Controls.Add(this.btnExport);
            this.gbBianPai.Location = new System.Drawing.Point(175, 12);
            this.gbBianPai.Size = new System.Drawing.Size(200, 190);
            this.gbBianPai.Text = "编排";
            //
            // rbShunXu
            //
            this.rbShunXu.Checked = true;
            this.rbShunXu.Location = new System.Drawing.Point(15, 22);
            this.rbShunXu.Size = new System.Drawing.Size(170, 24);
            this.rbShunXu.Text = "顺序编排";
            //
            // rbShuiJi
            //
            this.rbShuiJi.Location = new System.Drawing.Point(15, 48);
            this.rbShuiJi.Size = new System.Drawing.Size(170, 24);
            this.rbShuiJi.Text = "随机编排";
            //
            // btnBianPai
            //
            this.btnBianPai.Location = new System.Drawing.Point(15, 78);
            this.btnBianPai.Size = new System.Drawing.Size(170, 28);
            this.btnBianPai.Text = "编排";
            this.btnBianPai.Click += new System.EventHandler(this.btnBianPai_Click);
            //
            // btnDelete
            //
            this.btnDelete.Location = new System.Drawing.Point(15, 114);
            this.btnDelete.Size = new System.Drawing.Size(170, 28);
            this.btnDelete.Text = "删除编排";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            //
            // btnExport
            //
            this.btnExport.Location = new System.Drawing.Point(15, 150);
            this.btnExport.Size = new System.Drawing.Size(170, 28);
            this.btnExport.Text = "导出Excel";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            //
            // gbDaYin
            //
            this.gbDaYin.Controls.Add(this.lblPrintNianJi);
            this.gbDaYin.Controls.Add(this.cbPrintNianJi);
            this.gbDaYin.Controls.Add(this.lblExamName);
            this.gbDaYin.Controls.Add(this.tbExamName);
            this.gbDaYin.Controls.Add(this.lblPageCols);
            this.gbDaYin.Controls.Add(this.nudPageCols);
            this.gbDaYin.Controls.Add(this.cbPrintType);
            this.gbDaYin.Controls.Add(this.btnPrint);
            this.gbDaYin.Location = new System.Drawing.Point(175, 212);
            this.gbDaYin.Size = new System.Drawing.Size(200, 200);
            this.gbDaYin.Text = "打印";
            //
            // lblPrintNianJi
            //
            this.lblPrintNianJi.Location = new System.Drawing.Point(15, 25);
            this.lblPrintNianJi.Size = new System.Drawing.Size(60, 22);
            this.lblPrintNianJi.Text = "年级";
            //
            // cbPrintNianJi
            //
            this.cbPrintNianJi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrintNianJi.Location = new System.Drawing.Point(80, 22);
            this.cbPrintNianJi.Size = new System.Drawing.Size(105, 22);
            //
            // lblExamName
            //
            this.lblExamName.Location = new System.Drawing.Point(15, 57);
            this.lblExamName.Size = new System.Drawing.Size(60, 22);
            this.lblExamName.Text = "考试名称";
            //
            // tbExamName
            //
            this.tbExamName.Location = new System.Drawing.Point(80, 54);
            this.tbExamName.Size = new System.Drawing.Size(105, 22);
            this.tbExamName.Text = "期末考试";
            //
            // lblPageCols
            //
            this.lblPageCols.Location = new System.Drawing.Point(15, 89);
            this.lblPageCols.Size = new System.Drawing.Size(60, 22);
            this.lblPageCols.Text = "每页列数";
            //
            // nudPageCols
            //
            this.nudPageCols.Location = new System.Drawing.Point(80, 86);
            this.nudPageCols.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPageCols.Size = new System.Drawing.Size(105, 22);
            this.nudPageCols.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // cbPrintType
            //
            this.cbPrintType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrintType.Items.AddRange(new object[] {
            "班级座位表",
            "考场座位表",
            "座位标签",
            "座位标签（大座号）",
            "考场概况",
            "考场门贴"});
            this.cbPrintType.Location = new System.Drawing.Point(15, 120);
            this.cbPrintType.SelectedIndex = 0;
            this.cbPrintType.Size = new System.Drawing.Size(170, 22);
            //
            // btnPrint
            //
            this.btnPrint.Location = new System.Drawing.Point(15, 156);
            this.btnPrint.Size = new System.Drawing.Size(170, 28);
            this.btnPrint.Text = "打印预览";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            //
            // gbZuoWei
            //
            this.gbZuoWei.Controls.Add(this.cbShiShi1);
            this.gbZuoWei.Controls.Add(this.lbZuoWei1);
            this.gbZuoWei.Controls.Add(this.btnExchange);
            this.gbZuoWei.Controls.Add(this.cbShiShi2);
            this.gbZuoWei.Controls.Add(this.lbZuoWei2);
            this.gbZuoWei.Location = new System.Drawing.Point(390, 12);
            this.gbZuoWei.Size = new System.Drawing.Size(580, 530);
            this.gbZuoWei.Text = "座位（选两个座位后交换）";
            //
            // cbShiShi1
            //
            this.cbShiShi1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShiShi1.Location = new System.Drawing.Point(15, 22);
            this.cbShiShi1.Size = new System.Drawing.Size(240, 22);
            this.cbShiShi1.SelectedIndexChanged += new System.EventHandler(this.cbShiShi1_SelectedIndexChanged);
            //
            // lbZuoWei1
            //
            this.lbZuoWei1.Location = new System.Drawing.Point(15, 52);
            this.lbZuoWei1.Size = new System.Drawing.Size(240, 465);
            //
            // btnExchange
            //
            this.btnExchange.Location = new System.Drawing.Point(262, 250);
            this.btnExchange.Size = new System.Drawing.Size(56, 28);
            this.btnExchange.Text = "交换";
            this.btnExchange.Click += new System.EventHandler(this.btnExchange_Click);
            //
            // cbShiShi2
            //
            this.cbShiShi2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShiShi2.Location = new System.Drawing.Point(325, 22);
            this.cbShiShi2.Size = new System.Drawing.Size(240, 22);
            this.cbShiShi2.SelectedIndexChanged += new System.EventHandler(this.cbShiShi2_SelectedIndexChanged);
            //
            // lbZuoWei2
            //
            this.lbZuoWei2.Location = new System.Drawing.Point(325, 52);
            this.lbZuoWei2.Size = new System.Drawing.Size(240, 465);
            //
            // MainForm
            //
            this.ClientSize = new System.Drawing.Size(984, 552);
            this.Controls.Add(this.tvGU);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.gbBianPai);
            this.Controls.Add(this.gbDaYin);
            this.Controls.Add(this.gbZuoWei);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "考室编排";
            this.gbBianPai.ResumeLayout(false);
            this.gbDaYin.ResumeLayout(false);
            this.gbDaYin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPageCols)).EndInit();
            this.gbZuoWei.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TreeView tvGU;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.GroupBox gbBianPai;
        private System.Windows.Forms.RadioButton rbShunXu;
        private System.Windows.Forms.RadioButton rbShuiJi;
        private System.Windows.Forms.Button btnBianPai;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.GroupBox gbDaYin;
        private System.Windows.Forms.Label lblPrintNianJi;
        private System.Windows.Forms.ComboBox cbPrintNianJi;
        private System.Windows.Forms.Label lblExamName;
        private System.Windows.Forms.TextBox tbExamName;
        private System.Windows.Forms.Label lblPageCols;
        private System.Windows.Forms.NumericUpDown nudPageCols;
        private System.Windows.Forms.ComboBox cbPrintType;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.GroupBox gbZuoWei;
        private System.Windows.Forms.ComboBox cbShiShi1;
        private System.Windows.Forms.ListBox lbZuoWei1;
        private System.Windows.Forms.Button btnExchange;
        private System.Windows.Forms.ComboBox cbShiShi2;
        private System.Windows.Forms.ListBox lbZuoWei2;
    }
}
