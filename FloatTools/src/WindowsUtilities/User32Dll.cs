/*
 * Declares the Win32 RECT layout and a P/Invoke to user32 GetWindowRect, which fills it with a
 * window's screen bounds.
 */
using System;
using System.Runtime.InteropServices;

namespace WindowsUtilities
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public class User32Dll
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);
    }
}
