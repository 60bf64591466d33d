using System;
using System.Windows.Forms;
using 抖音倒计时.Comm;

namespace 倒计时管理
{
    /// <summary>
    /// Adds seconds to or takes them from the running countdown.
    /// </summary>
    public class frmSetTime : Form
    {
        private TextBox txtSeconds;
        private Button btnAdd;
        private Button btnDel;

        public frmSetTime()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtSeconds = new TextBox { Location = new System.Drawing.Point(12, 14), Size = new System.Drawing.Size(100, 21), Name = "txtSeconds", Text = "60" };
            btnAdd = new Button { Location = new System.Drawing.Point(122, 12), Size = new System.Drawing.Size(60, 23), Name = "btnAdd", Text = "加时" };
            btnDel = new Button { Location = new System.Drawing.Point(190, 12), Size = new System.Drawing.Size(60, 23), Name = "btnDel", Text = "减时" };
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnDel.Click += new EventHandler(btnDel_Click);
            ClientSize = new System.Drawing.Size(264, 48);
            Controls.AddRange(new Control[] { txtSeconds, btnAdd, btnDel });
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Text = "设置时间（秒）";
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            MyVar.TimeDown += int.Parse(txtSeconds.Text);
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            MyVar.TimeDown -= int.Parse(txtSeconds.Text);
        }
    }
}
