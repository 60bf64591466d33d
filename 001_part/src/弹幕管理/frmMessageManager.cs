using System;
using System.Windows.Forms;
using 抖音倒计时.Comm;

namespace 弹幕管理
{
    /// <summary>
    /// Shows the message log kept in the MessageLog table.
    /// </summary>
    public class frmMessageManager : Form
    {
        private DataGridView dgMessage;

        public frmMessageManager()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            dgMessage = new DataGridView { Dock = DockStyle.Fill, Name = "dgMessage", ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            ClientSize = new System.Drawing.Size(600, 400);
            Controls.Add(dgMessage);
            Text = "弹幕管理";
            Load += new EventHandler(frmMessageManager_Load);
        }

        private void frmMessageManager_Load(object sender, EventArgs e)
        {
            dgMessage.DataSource = DataBase.Query("select * from MessageLog order by MessTime desc");
        }
    }
}
