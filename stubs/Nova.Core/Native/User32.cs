// Stand-in for the two user32.dll calls of the colour-message library (ColorMessageCommon),
// FindWindow and SendMessage, which exist only on Windows. Windows messages between programs do not
// exist under Mono, so these reach the windows of the running program itself: FindWindow finds an
// open form by its title, and SendMessage copies the data block into memory, as Windows does for
// WM_COPYDATA, and runs the window's own message handling on the window's thread, returning its
// result.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Nova.Windows.Native
{
    public static class User32
    {
        private static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>The handle of the open form titled lpWindowName; zero when there is none.</summary>
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Text == lpWindowName)
                {
                    return form.Handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>Hands the window the message with lParam pointing at a copy of the structure; 0 when no such window.</summary>
        public static int SendMessage<T>(IntPtr hWnd, int msg, int wParam, ref T lParam) where T : struct
        {
            Control window = Control.FromHandle(hWnd);
            if (window == null)
            {
                return 0;
            }
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            try
            {
                Marshal.StructureToPtr(lParam, data, false);
                object[] args = { System.Windows.Forms.Message.Create(hWnd, msg, (IntPtr)wParam, data) };
                if (window.InvokeRequired)
                {
                    window.Invoke(new MethodInvoker(() => WndProc.Invoke(window, args)));
                }
                else
                {
                    WndProc.Invoke(window, args);
                }
                return (int)((System.Windows.Forms.Message)args[0]).Result;
            }
            finally
            {
                Marshal.DestroyStructure(data, typeof(T));
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
