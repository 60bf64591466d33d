// Stand-in for the HZH_Controls WinForms control library, which is not served here: plain working
// controls with only the members that the designers and forms of this project use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HZH_Controls
{
    public enum TextInputType { NotControl }
}

namespace HZH_Controls.Controls
{
    /// <summary>LED-style digits: paints Value in ForeColor, filling the control's height.</summary>
    public class UCLEDNums : Control
    {
        private string value = "";

        public int LineWidth { get; set; }

        public string Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        public UCLEDNums()
        {
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font font = new Font(FontFamily.GenericMonospace, Math.Max(1, Height * 0.7f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(value, font, brush, ClientRectangle, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
            }
        }
    }

    /// <summary>A button that paints its text on its fill colour and raises BtnClick when clicked.</summary>
    public class UCBtnExt : Control
    {
        private string btnText = "";
        private Color fillColor = Color.DeepSkyBlue;

        public event EventHandler BtnClick;

        public string BtnText { get { return btnText; } set { btnText = value; Invalidate(); } }
        public Font BtnFont { get; set; } = SystemFonts.DefaultFont;
        public Color BtnForeColor { get; set; } = Color.White;
        public Color BtnBackColor { get; set; }
        public Color FillColor { get { return fillColor; } set { fillColor = value; Invalidate(); } }
        public Color RectColor { get; set; }
        public int RectWidth { get; set; }
        public int ConerRadius { get; set; }
        public bool IsRadius { get; set; }
        public bool IsShowRect { get; set; }
        public bool IsShowTips { get; set; }
        public Color TipsColor { get; set; }
        public string TipsText { get; set; }
        public bool EnabledMouseEffect { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush fill = new SolidBrush(fillColor))
            using (Brush text = new SolidBrush(BtnForeColor))
            {
                e.Graphics.FillRectangle(fill, ClientRectangle);
                if (IsShowRect)
                {
                    using (Pen pen = new Pen(RectColor, Math.Max(1, RectWidth)))
                    {
                        e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                    }
                }
                e.Graphics.DrawString(btnText, BtnFont, text, ClientRectangle, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            BtnClick?.Invoke(this, e);
        }
    }

    public class TextBoxEx : TextBox
    {
        public int DecLength { get; set; }
        public TextInputType InputType { get; set; }
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        public Rectangle MyRectangle { get; set; }
        public string OldText { get; set; }
        public Color PromptColor { get; set; }
        public Font PromptFont { get; set; }
        public string PromptText { get; set; }
        public string RegexPattern { get; set; }
    }

    public class TextBoxTransparent : TextBoxEx
    {
        public int BackAlpha { get; set; }
    }
}
