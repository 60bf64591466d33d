/*
 * Reads the colour of the screen pixel under the mouse cursor. It takes the whole-screen device
 * context and divides the physical desktop resolution by the logical one to get a scaling ratio.
 * It then scales the cursor position by that ratio, reads the pixel and releases the context.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace 抖音倒计时.Comm
{
    public static class PrimaryScreen
    {
        /// <summary>
        /// Index values passed to GetDeviceCaps.
        /// </summary>
        private const int HORZRES = 8;
        private const int VERTRES = 10;
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;
        private const int DESKTOPVERTRES = 117;
        private const int DESKTOPHORZRES = 118;

        public static Color GetPixColor()
        {
            var pt = new Point(0, 0);
            var hdc = GetDC(IntPtr.Zero);
            GetCursorPos(out pt);
            // For example, a 1920-pixel physical width reported as 1536 logical gives 1.25, so
            // cursor x = 100 reads pixel 125.
            var ratW = (float)GetDeviceCaps(hdc, DESKTOPHORZRES) / (float)GetDeviceCaps(hdc, HORZRES);
            var ratH = (float)GetDeviceCaps(hdc, DESKTOPVERTRES) / (float)GetDeviceCaps(hdc, VERTRES);
            //界面显示坐标x，y乘以比率，实际显示器坐标
            var pixel = GetPixel(hdc, (int)(pt.X * ratW), (int)(pt.Y * ratH));
            ReleaseDC(IntPtr.Zero, hdc);
            // GetPixel returns 0x00BBGGRR with red in the low byte; 0x00336699 gives R 0x99, G
            // 0x66, B 0x33.
            var color = Color.FromArgb((int)(pixel & 0x000000FF), (int)(pixel & 0x0000FF00) >> 8,
                (int)(pixel & 0x00FF0000) >> 16);
            return color;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr ptr);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr ptr, int nIndex);

        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out Point pt);

        [DllImport("gdi32.dll")]
        public static extern uint GetPixel(IntPtr hDc, int nXpos, int nYpos);
    }
}
