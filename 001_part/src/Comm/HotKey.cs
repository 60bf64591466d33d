using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace 抖音倒计时.Comm
{
    /// <summary>
    /// Registers system-wide hotkeys for a window.
    /// </summary>
    public static class HotKey
    {
        [Flags]
        public enum KeyModifiers
        {
            Alt = 1
        }

        [DllImport("user32", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);
    }
}
