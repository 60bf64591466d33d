namespace 抖音弹幕姬
{
	partial class frmMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.panelWeb = new System.Windows.Forms.Panel();
            this.timerMessage = new System.Windows.Forms.Timer(this.components);
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkLevel = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnKeyWord = new System.Windows.Forms.Button();
            this.btnBlack = new System.Windows.Forms.Button();
            this.chkAiTa = new System.Windows.Forms.CheckBox();
            this.chkNickName = new System.Windows.Forms.CheckBox();
            this.chkMess = new System.Windows.Forms.CheckBox();
            this.chkGift = new System.Windows.Forms.CheckBox();
            this.chkWelcome = new System.Windows.Forms.CheckBox();
            this.txtLevel = new System.Windows.Forms.TextBox();
            this.txtRoomNum = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbVoiceType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDone = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.numSpeed = new System.Windows.Forms.TrackBar();
            this.numVolume = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timerClear = new System.Windows.Forms.Timer(this.components);
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWeb.Location = new System.Drawing.Point(0, 0);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(828, 769);
            this.panelWeb.TabIndex = 0;
            // 
            // timerMessage
            // 
            this.timerMessage.Interval = 1000;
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
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(828, 862);
            this.panel2.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panelWeb);
            this.panel4.Controls.Add(this.richTextBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 93);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(828, 769);
            this.panel4.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chkLevel);
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Controls.Add(this.chkGift);
            this.panel3.Controls.Add(this.chkWelcome);
            this.panel3.Controls.Add(this.txtLevel);
            this.panel3.Controls.Add(this.txtRoomNum);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.cmbVoiceType);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.btnDone);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.numSpeed);
            this.panel3.Controls.Add(this.numVolume);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(828, 93);
            this.panel3.TabIndex = 1;
            // 
            // chkLevel
            // 
            this.chkLevel.AutoSize = true;
            this.chkLevel.Location = new System.Drawing.Point(12, 381);
            this.chkLevel.Name = "chkLevel";
            this.chkLevel.Size = new System.Drawing.Size(48, 16);
            this.chkLevel.TabIndex = 0;
            this.chkLevel.Text = "徽章";
            this.chkLevel.UseVisualStyleBackColor = true;
            this.chkLevel.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnKeyWord);
            this.groupBox1.Controls.Add(this.btnBlack);
            this.groupBox1.Controls.Add(this.chkAiTa);
            this.groupBox1.Controls.Add(this.chkNickName);
            this.groupBox1.Controls.Add(this.chkMess);
            this.groupBox1.Location = new System.Drawing.Point(178, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(302, 80);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "弹幕";
            // 
            // btnKeyWord
            // 
            this.btnKeyWord.ForeColor = System.Drawing.Color.Black;
            this.btnKeyWord.Location = new System.Drawing.Point(120, 51);
            this.btnKeyWord.Name = "btnKeyWord";
            this.btnKeyWord.Size = new System.Drawing.Size(93, 23);
            this.btnKeyWord.TabIndex = 1;
            this.btnKeyWord.Text = "关键字屏蔽";
            this.btnKeyWord.UseVisualStyleBackColor = true;
            this.btnKeyWord.Click += new System.EventHandler(this.btnKeyWord_Click);
            // 
            // btnBlack
            // 
            this.btnBlack.ForeColor = System.Drawing.Color.Black;
            this.btnBlack.Location = new System.Drawing.Point(6, 51);
            this.btnBlack.Name = "btnBlack";
            this.btnBlack.Size = new System.Drawing.Size(93, 23);
            this.btnBlack.TabIndex = 1;
            this.btnBlack.Text = "昵称黑名单";
            this.btnBlack.UseVisualStyleBackColor = true;
            this.btnBlack.Click += new System.EventHandler(this.btnWelcomeSet_Click);
            // 
            // chkAiTa
            // 
            this.chkAiTa.AutoSize = true;
            this.chkAiTa.Location = new System.Drawing.Point(84, 22);
            this.chkAiTa.Name = "chkAiTa";
            this.chkAiTa.Size = new System.Drawing.Size(30, 16);
            this.chkAiTa.TabIndex = 0;
            this.chkAiTa.Text = "@";
            this.chkAiTa.UseVisualStyleBackColor = true;
            // 
            // chkNickName
            // 
            this.chkNickName.AutoSize = true;
            this.chkNickName.Location = new System.Drawing.Point(120, 22);
            this.chkNickName.Name = "chkNickName";
            this.chkNickName.Size = new System.Drawing.Size(72, 16);
            this.chkNickName.TabIndex = 0;
            this.chkNickName.Text = "朗读昵称";
            this.chkNickName.UseVisualStyleBackColor = true;
            // 
            // chkMess
            // 
            this.chkMess.AutoSize = true;
            this.chkMess.Location = new System.Drawing.Point(6, 22);
            this.chkMess.Name = "chkMess";
            this.chkMess.Size = new System.Drawing.Size(72, 16);
            this.chkMess.TabIndex = 0;
            this.chkMess.Text = "普通弹幕";
            this.chkMess.UseVisualStyleBackColor = true;
            // 
            // chkGift
            // 
            this.chkGift.AutoSize = true;
            this.chkGift.Location = new System.Drawing.Point(496, 43);
            this.chkGift.Name = "chkGift";
            this.chkGift.Size = new System.Drawing.Size(48, 16);
            this.chkGift.TabIndex = 7;
            this.chkGift.Text = "礼物";
            this.chkGift.UseVisualStyleBackColor = true;
            // 
            // chkWelcome
            // 
            this.chkWelcome.AutoSize = true;
            this.chkWelcome.Location = new System.Drawing.Point(496, 21);
            this.chkWelcome.Name = "chkWelcome";
            this.chkWelcome.Size = new System.Drawing.Size(96, 16);
            this.chkWelcome.TabIndex = 8;
            this.chkWelcome.Text = "欢迎等级大于";
            this.chkWelcome.UseVisualStyleBackColor = true;
            // 
            // txtLevel
            // 
            this.txtLevel.Location = new System.Drawing.Point(590, 18);
            this.txtLevel.Name = "txtLevel";
            this.txtLevel.Size = new System.Drawing.Size(25, 21);
            this.txtLevel.TabIndex = 9;
            this.txtLevel.Text = "10";
            // 
            // txtRoomNum
            // 
            this.txtRoomNum.Location = new System.Drawing.Point(64, 354);
            this.txtRoomNum.Name = "txtRoomNum";
            this.txtRoomNum.Size = new System.Drawing.Size(107, 21);
            this.txtRoomNum.TabIndex = 9;
            this.txtRoomNum.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 356);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "房间号：";
            this.label1.Visible = false;
            // 
            // cmbVoiceType
            // 
            this.cmbVoiceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVoiceType.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbVoiceType.FormattingEnabled = true;
            this.cmbVoiceType.Items.AddRange(new object[] {
            "亲和女声",
            "成熟男声",
            "亲和男声",
            "情感男声",
            "青春女声",
            "情感女声"});
            this.cmbVoiceType.Location = new System.Drawing.Point(47, 12);
            this.cmbVoiceType.Name = "cmbVoiceType";
            this.cmbVoiceType.Size = new System.Drawing.Size(107, 25);
            this.cmbVoiceType.TabIndex = 14;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "音色：";
            // 
            // btnDone
            // 
            this.btnDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.btnDone.Location = new System.Drawing.Point(661, 22);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 43);
            this.btnDone.TabIndex = 17;
            this.btnDone.Text = "开始";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(282, 211);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "音量：";
            this.label5.Visible = false;
            // 
            // numSpeed
            // 
            this.numSpeed.Location = new System.Drawing.Point(50, 42);
            this.numSpeed.Maximum = 9;
            this.numSpeed.Name = "numSpeed";
            this.numSpeed.Size = new System.Drawing.Size(104, 45);
            this.numSpeed.TabIndex = 15;
            this.numSpeed.Value = 5;
            this.numSpeed.Visible = false;
            // 
            // numVolume
            // 
            this.numVolume.Location = new System.Drawing.Point(317, 206);
            this.numVolume.Name = "numVolume";
            this.numVolume.Size = new System.Drawing.Size(104, 45);
            this.numVolume.TabIndex = 16;
            this.numVolume.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(619, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "级";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "语速：";
            this.label6.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 862);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(828, 0);
            this.panel1.TabIndex = 2;
            // 
            // timerClear
            // 
            this.timerClear.Interval = 5000;
            this.timerClear.Tick += new System.EventHandler(this.timerClear_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(828, 862);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "抖音弹幕姬";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
        public CefSharp.WinForms.ChromiumWebBrowser webView;
        private System.Windows.Forms.Panel panelWeb;
        private System.Windows.Forms.Timer timerMessage;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkLevel;
        private System.Windows.Forms.CheckBox chkAiTa;
        private System.Windows.Forms.CheckBox chkMess;
        private System.Windows.Forms.CheckBox chkGift;
        private System.Windows.Forms.CheckBox chkWelcome;
        private System.Windows.Forms.TextBox txtRoomNum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbVoiceType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TrackBar numSpeed;
        private System.Windows.Forms.TrackBar numVolume;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLevel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkNickName;
        private System.Windows.Forms.Button btnKeyWord;
        private System.Windows.Forms.Button btnBlack;
        private System.Windows.Forms.Timer timerClear;
	}
}
