namespace 抖音倒计时
{
    partial class frmMain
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.panelWeb = new System.Windows.Forms.Panel();
            this.timerMessage = new System.Windows.Forms.Timer(this.components);
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.txtDelTime = new HZH_Controls.Controls.TextBoxEx();
            this.txtAddTime = new HZH_Controls.Controls.TextBoxEx();
            this.panel3 = new System.Windows.Forms.Panel();
            this.timerNum = new HZH_Controls.Controls.UCLEDNums();
            this.labTian = new System.Windows.Forms.Label();
            this.labDay = new HZH_Controls.Controls.UCLEDNums();
            this.dgGiftTime = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtGift = new HZH_Controls.Controls.TextBoxTransparent();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFreshGiftList = new HZH_Controls.Controls.UCBtnExt();
            this.btnSetGiftTime = new HZH_Controls.Controls.UCBtnExt();
            this.btnStart = new HZH_Controls.Controls.UCBtnExt();
            this.btnColor = new HZH_Controls.Controls.UCBtnExt();
            this.txtSec = new HZH_Controls.Controls.TextBoxEx();
            this.txtTimer = new HZH_Controls.Controls.TextBoxEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timerClear = new System.Windows.Forms.Timer(this.components);
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgGiftTime)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWeb.Location = new System.Drawing.Point(537, 0);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(842, 862);
            this.panelWeb.TabIndex = 0;
            // 
            // timerMessage
            // 
            this.timerMessage.Interval = 500;
            this.timerMessage.Tick += new System.EventHandler(this.timerMessage_Tick);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(684, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(144, 798);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1379, 862);
            this.panel2.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panelWeb);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.richTextBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1379, 862);
            this.panel4.TabIndex = 2;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Black;
            this.panel5.Controls.Add(this.txtDelTime);
            this.panel5.Controls.Add(this.txtAddTime);
            this.panel5.Controls.Add(this.panel3);
            this.panel5.Controls.Add(this.dgGiftTime);
            this.panel5.Controls.Add(this.txtGift);
            this.panel5.Controls.Add(this.label3);
            this.panel5.Controls.Add(this.label4);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.btnFreshGiftList);
            this.panel5.Controls.Add(this.btnSetGiftTime);
            this.panel5.Controls.Add(this.btnStart);
            this.panel5.Controls.Add(this.btnColor);
            this.panel5.Controls.Add(this.txtSec);
            this.panel5.Controls.Add(this.txtTimer);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(537, 862);
            this.panel5.TabIndex = 9;
            // 
            // txtDelTime
            // 
            this.txtDelTime.DecLength = 2;
            this.txtDelTime.Font = new System.Drawing.Font("宋体", 12F);
            this.txtDelTime.ForeColor = System.Drawing.Color.Black;
            this.txtDelTime.InputType = HZH_Controls.TextInputType.NotControl;
            this.txtDelTime.Location = new System.Drawing.Point(96, 676);
            this.txtDelTime.MaxValue = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.txtDelTime.MinValue = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.txtDelTime.MyRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.txtDelTime.Name = "txtDelTime";
            this.txtDelTime.OldText = null;
            this.txtDelTime.PromptColor = System.Drawing.Color.Gray;
            this.txtDelTime.PromptFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtDelTime.PromptText = "";
            this.txtDelTime.RegexPattern = "";
            this.txtDelTime.Size = new System.Drawing.Size(412, 26);
            this.txtDelTime.TabIndex = 10;
            this.txtDelTime.Text = "感谢 [昵称] 为主播减少了[时间]秒";
            this.txtDelTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtAddTime
            // 
            this.txtAddTime.DecLength = 2;
            this.txtAddTime.Font = new System.Drawing.Font("宋体", 12F);
            this.txtAddTime.ForeColor = System.Drawing.Color.Black;
            this.txtAddTime.InputType = HZH_Controls.TextInputType.NotControl;
            this.txtAddTime.Location = new System.Drawing.Point(96, 644);
            this.txtAddTime.MaxValue = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.txtAddTime.MinValue = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.txtAddTime.MyRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.txtAddTime.Name = "txtAddTime";
            this.txtAddTime.OldText = null;
            this.txtAddTime.PromptColor = System.Drawing.Color.Gray;
            this.txtAddTime.PromptFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtAddTime.PromptText = "";
            this.txtAddTime.RegexPattern = "";
            this.txtAddTime.Size = new System.Drawing.Size(412, 26);
            this.txtAddTime.TabIndex = 10;
            this.txtAddTime.Text = "感谢 [昵称] 为主播添加了[时间]秒";
            this.txtAddTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.timerNum);
            this.panel3.Controls.Add(this.labTian);
            this.panel3.Controls.Add(this.labDay);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(10);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(10);
            this.panel3.Size = new System.Drawing.Size(537, 88);
            this.panel3.TabIndex = 0;
            // 
            // timerNum
            // 
            this.timerNum.BackColor = System.Drawing.Color.Black;
            this.timerNum.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.timerNum.LineWidth = 8;
            this.timerNum.Location = new System.Drawing.Point(197, 10);
            this.timerNum.Name = "timerNum";
            this.timerNum.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.timerNum.Size = new System.Drawing.Size(333, 68);
            this.timerNum.TabIndex = 2;
            this.timerNum.Value = "22:22:22";
            // 
            // labTian
            // 
            this.labTian.AutoSize = true;
            this.labTian.Dock = System.Windows.Forms.DockStyle.Left;
            this.labTian.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F);
            this.labTian.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.labTian.Location = new System.Drawing.Point(101, 10);
            this.labTian.Name = "labTian";
            this.labTian.Size = new System.Drawing.Size(96, 73);
            this.labTian.TabIndex = 7;
            this.labTian.Text = "天";
            // 
            // labDay
            // 
            this.labDay.BackColor = System.Drawing.Color.Black;
            this.labDay.Dock = System.Windows.Forms.DockStyle.Left;
            this.labDay.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.labDay.LineWidth = 8;
            this.labDay.Location = new System.Drawing.Point(10, 10);
            this.labDay.Name = "labDay";
            this.labDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labDay.Size = new System.Drawing.Size(91, 68);
            this.labDay.TabIndex = 2;
            this.labDay.Value = "00";
            // 
            // dgGiftTime
            // 
            this.dgGiftTime.AllowUserToAddRows = false;
            this.dgGiftTime.AllowUserToDeleteRows = false;
            this.dgGiftTime.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgGiftTime.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgGiftTime.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgGiftTime.Location = new System.Drawing.Point(0, 244);
            this.dgGiftTime.Name = "dgGiftTime";
            this.dgGiftTime.RowTemplate.Height = 23;
            this.dgGiftTime.Size = new System.Drawing.Size(530, 332);
            this.dgGiftTime.TabIndex = 9;
            this.dgGiftTime.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgGiftTime_CellEndEdit);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "礼物名";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "时间（秒）";
            this.Column2.Name = "Column2";
            // 
            // txtGift
            // 
            this.txtGift.BackAlpha = 10;
            this.txtGift.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.txtGift.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGift.DecLength = 2;
            this.txtGift.Font = new System.Drawing.Font("宋体", 19F, System.Drawing.FontStyle.Bold);
            this.txtGift.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.txtGift.InputType = HZH_Controls.TextInputType.NotControl;
            this.txtGift.Location = new System.Drawing.Point(0, 91);
            this.txtGift.MaxValue = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.txtGift.MinValue = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.txtGift.Multiline = true;
            this.txtGift.MyRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.txtGift.Name = "txtGift";
            this.txtGift.OldText = null;
            this.txtGift.PromptColor = System.Drawing.Color.Transparent;
            this.txtGift.PromptFont = new System.Drawing.Font("微软雅黑", 27F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtGift.PromptText = "";
            this.txtGift.RegexPattern = "";
            this.txtGift.Size = new System.Drawing.Size(530, 27);
            this.txtGift.TabIndex = 8;
            this.txtGift.Text = "打赏指定礼物可以增减时间";
            this.txtGift.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Font = new System.Drawing.Font("宋体", 13F);
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(12, 681);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 18);
            this.label3.TabIndex = 7;
            this.label3.Text = "减时模板";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 13F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(272, 158);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 18);
            this.label1.TabIndex = 7;
            this.label1.Text = "默认秒数";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Font = new System.Drawing.Font("宋体", 13F);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(12, 649);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.TabIndex = 7;
            this.label2.Text = "加时模板";
            // 
            // btnFreshGiftList
            // 
            this.btnFreshGiftList.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnFreshGiftList.BtnBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnFreshGiftList.BtnFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFreshGiftList.BtnForeColor = System.Drawing.Color.White;
            this.btnFreshGiftList.BtnText = "刷新";
            this.btnFreshGiftList.ConerRadius = 5;
            this.btnFreshGiftList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFreshGiftList.EnabledMouseEffect = true;
            this.btnFreshGiftList.FillColor = System.Drawing.Color.DeepSkyBlue;
            this.btnFreshGiftList.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnFreshGiftList.IsRadius = true;
            this.btnFreshGiftList.IsShowRect = true;
            this.btnFreshGiftList.IsShowTips = false;
            this.btnFreshGiftList.Location = new System.Drawing.Point(280, 583);
            this.btnFreshGiftList.Margin = new System.Windows.Forms.Padding(0);
            this.btnFreshGiftList.Name = "btnFreshGiftList";
            this.btnFreshGiftList.RectColor = System.Drawing.Color.DeepSkyBlue;
            this.btnFreshGiftList.RectWidth = 1;
            this.btnFreshGiftList.Size = new System.Drawing.Size(131, 38);
            this.btnFreshGiftList.TabIndex = 5;
            this.btnFreshGiftList.TabStop = false;
            this.btnFreshGiftList.TipsColor = System.Drawing.Color.DeepSkyBlue;
            this.btnFreshGiftList.TipsText = "";
            this.btnFreshGiftList.BtnClick += new System.EventHandler(this.btnFreshGiftList_BtnClick);
            // 
            // btnSetGiftTime
            // 
            this.btnSetGiftTime.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSetGiftTime.BtnBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSetGiftTime.BtnFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSetGiftTime.BtnForeColor = System.Drawing.Color.White;
            this.btnSetGiftTime.BtnText = "设置礼物时间表";
            this.btnSetGiftTime.ConerRadius = 5;
            this.btnSetGiftTime.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSetGiftTime.EnabledMouseEffect = true;
            this.btnSetGiftTime.FillColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSetGiftTime.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSetGiftTime.IsRadius = true;
            this.btnSetGiftTime.IsShowRect = true;
            this.btnSetGiftTime.IsShowTips = false;
            this.btnSetGiftTime.Location = new System.Drawing.Point(114, 583);
            this.btnSetGiftTime.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetGiftTime.Name = "btnSetGiftTime";
            this.btnSetGiftTime.RectColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSetGiftTime.RectWidth = 1;
            this.btnSetGiftTime.Size = new System.Drawing.Size(131, 38);
            this.btnSetGiftTime.TabIndex = 5;
            this.btnSetGiftTime.TabStop = false;
            this.btnSetGiftTime.TipsColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSetGiftTime.TipsText = "";
            this.btnSetGiftTime.BtnClick += new System.EventHandler(this.btnSetGiftTime_BtnClick);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnStart.BtnBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnStart.BtnFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnStart.BtnForeColor = System.Drawing.Color.White;
            this.btnStart.BtnText = "开始";
            this.btnStart.ConerRadius = 5;
            this.btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStart.EnabledMouseEffect = true;
            this.btnStart.FillColor = System.Drawing.Color.DeepSkyBlue;
            this.btnStart.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStart.IsRadius = true;
            this.btnStart.IsShowRect = true;
            this.btnStart.IsShowTips = false;
            this.btnStart.Location = new System.Drawing.Point(275, 203);
            this.btnStart.Margin = new System.Windows.Forms.Padding(0);
            this.btnStart.Name = "btnStart";
            this.btnStart.RectColor = System.Drawing.Color.DeepSkyBlue;
            this.btnStart.RectWidth = 1;
            this.btnStart.Size = new System.Drawing.Size(64, 38);
            this.btnStart.TabIndex = 5;
            this.btnStart.TabStop = false;
            this.btnStart.TipsColor = System.Drawing.Color.DeepSkyBlue;
            this.btnStart.TipsText = "";
            this.btnStart.BtnClick += new System.EventHandler(this.btnStart_BtnClick);
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnColor.BtnBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnColor.BtnFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnColor.BtnForeColor = System.Drawing.Color.White;
            this.btnColor.BtnText = "颜色";
            this.btnColor.ConerRadius = 5;
            this.btnColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnColor.EnabledMouseEffect = true;
            this.btnColor.FillColor = System.Drawing.Color.DeepSkyBlue;
            this.btnColor.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnColor.IsRadius = true;
            this.btnColor.IsShowRect = true;
            this.btnColor.IsShowTips = false;
            this.btnColor.Location = new System.Drawing.Point(192, 203);
            this.btnColor.Margin = new System.Windows.Forms.Padding(0);
            this.btnColor.Name = "btnColor";
            this.btnColor.RectColor = System.Drawing.Color.DeepSkyBlue;
            this.btnColor.RectWidth = 1;
            this.btnColor.Size = new System.Drawing.Size(64, 38);
            this.btnColor.TabIndex = 5;
            this.btnColor.TabStop = false;
            this.btnColor.TipsColor = System.Drawing.Color.DeepSkyBlue;
            this.btnColor.TipsText = "";
            this.btnColor.BtnClick += new System.EventHandler(this.btnColor_BtnClick);
            // 
            // txtSec
            // 
            this.txtSec.DecLength = 2;
            this.txtSec.Font = new System.Drawing.Font("宋体", 20F);
            this.txtSec.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.txtSec.InputType = HZH_Controls.TextInputType.NotControl;
            this.txtSec.Location = new System.Drawing.Point(358, 147);
            this.txtSec.MaxValue = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.txtSec.MinValue = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.txtSec.MyRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.txtSec.Name = "txtSec";
            this.txtSec.OldText = null;
            this.txtSec.PromptColor = System.Drawing.Color.Gray;
            this.txtSec.PromptFont = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtSec.PromptText = "";
            this.txtSec.RegexPattern = "";
            this.txtSec.Size = new System.Drawing.Size(127, 38);
            this.txtSec.TabIndex = 3;
            this.txtSec.Text = "60";
            this.txtSec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtSec.TextChanged += new System.EventHandler(this.txtSec_TextChanged);
            // 
            // txtTimer
            // 
            this.txtTimer.DecLength = 2;
            this.txtTimer.Font = new System.Drawing.Font("宋体", 20F);
            this.txtTimer.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.txtTimer.InputType = HZH_Controls.TextInputType.NotControl;
            this.txtTimer.Location = new System.Drawing.Point(105, 147);
            this.txtTimer.MaxValue = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.txtTimer.MinValue = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.txtTimer.MyRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.txtTimer.Name = "txtTimer";
            this.txtTimer.OldText = null;
            this.txtTimer.PromptColor = System.Drawing.Color.Gray;
            this.txtTimer.PromptFont = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTimer.PromptText = "";
            this.txtTimer.RegexPattern = "";
            this.txtTimer.Size = new System.Drawing.Size(127, 38);
            this.txtTimer.TabIndex = 3;
            this.txtTimer.Text = "03:00:00";
            this.txtTimer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 862);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1379, 0);
            this.panel1.TabIndex = 2;
            // 
            // timerClear
            // 
            this.timerClear.Interval = 5000;
            this.timerClear.Tick += new System.EventHandler(this.timerClear_Tick);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 13F);
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(19, 158);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 18);
            this.label4.TabIndex = 7;
            this.label4.Text = "初始时间";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1379, 862);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "抖音倒计时---示例作者";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgGiftTime)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelWeb;
        private System.Windows.Forms.Timer timerMessage;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer timerClear;
        private System.Windows.Forms.Panel panel5;
        private HZH_Controls.Controls.UCLEDNums timerNum;
        private HZH_Controls.Controls.TextBoxEx txtTimer;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Label label2;
        private HZH_Controls.Controls.UCBtnExt btnColor;
        private HZH_Controls.Controls.UCBtnExt btnStart;
        private System.Windows.Forms.Timer timer1;
        private HZH_Controls.Controls.UCLEDNums labDay;
        private System.Windows.Forms.Label labTian;
        private System.Windows.Forms.Label label1;
        private HZH_Controls.Controls.TextBoxEx txtSec;
        private HZH_Controls.Controls.TextBoxTransparent txtGift;
        private System.Windows.Forms.DataGridView dgGiftTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private HZH_Controls.Controls.UCBtnExt btnSetGiftTime;
        private HZH_Controls.Controls.UCBtnExt btnFreshGiftList;
        private System.Windows.Forms.Panel panel3;
        private HZH_Controls.Controls.TextBoxEx txtAddTime;
        private HZH_Controls.Controls.TextBoxEx txtDelTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
