/*
 * Clears tray icons left behind by ended processes: it finds a notification-area toolbar window
 * and sweeps simulated mouse moves across it. RefreshTrayIcon walks Shell_TrayWnd, TrayNotifyWnd,
 * SysPager and ToolbarWindow32, while RefreshNotifyIcon uses the toolbar inside
 * NotifyIconOverflowWindow. Both run only on Win32NT platforms and do nothing when a window in the
 * chain is not found.
 */
using System;
using System.Runtime.InteropServices;

namespace Nova.GigabitController
{
    /// <summary>
    /// 结束进程后刷新任务栏通知区域，去掉已结束进程留下的图标：
    /// 鼠标划过图标时，系统会移除进程已不存在的图标
    /// </summary>
    public static class KillProcessHelper
    {
        private const uint WM_MOUSEMOVE = 0x0200;

        /// <summary>
        /// Sequential layout keeps the four ints in Win32 RECT order so that GetClientRect can fill
        /// the struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 任务栏上的通知区域
        /// </summary>
        public static void RefreshTrayIcon()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                RefreshToolbar(FindChild(FindWindow("Shell_TrayWnd", null), "TrayNotifyWnd", "SysPager", "ToolbarWindow32"));
            }
        }

        /// <summary>
        /// 溢出的通知区域（隐藏图标窗口）
        /// </summary>
        public static void RefreshNotifyIcon()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                RefreshToolbar(FindChild(FindWindow("NotifyIconOverflowWindow", null), "ToolbarWindow32"));
            }
        }

        /// <summary>
        /// Each class name is looked up as the first matching child of the window found for the
        /// previous name. Once a lookup gives zero, the loop stops and zero is returned.
        /// </summary>
        private static IntPtr FindChild(IntPtr parent, params string[] classNames)
        {
            foreach (string className in classNames)
            {
                if (parent == IntPtr.Zero)
                {
                    break;
                }
                parent = FindWindowEx(parent, IntPtr.Zero, className, null);
            }
            return parent;
        }

        private static void RefreshToolbar(IntPtr toolbar)
        {
            RECT rect;
            if (toolbar == IntPtr.Zero || !GetClientRect(toolbar, out rect))
            {
                return;
            }
            // A client rect starts at 0,0, so Right and Bottom are the width and height. A 100 by
            // 30 toolbar gets 20 by 6 points, which is 120 messages.
            for (int x = 0; x < rect.Right; x += 5)
            {
                for (int y = 0; y < rect.Bottom; y += 5)
                {
                    // lParam packs y in the high word and x in the low word, so x 10 and y 20 give
                    // 20*65536+10 = 1310730.
                    SendMessage(toolbar, WM_MOUSEMOVE, IntPtr.Zero, (IntPtr)((y << 16) + x));
                }
            }
        }
    }
}
