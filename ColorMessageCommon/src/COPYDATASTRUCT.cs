using System;
using System.Runtime.InteropServices;

namespace ColorMessageCommon {
    /// <summary>
    /// The block of data a WM_COPYDATA message carries (lParam points at it): dwData is the
    /// sender's window handle, lpData the JSON text (ANSI) and cbData its length with the ending zero.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }
}
