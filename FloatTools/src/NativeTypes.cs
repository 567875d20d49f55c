/*
 * Declares the Win32 flag values, the show-command values and the Wintab context layout that the
 * FloatTools native declarations use.
 */
using System;
using System.Runtime.InteropServices;

namespace FloatTools
{
    /// <summary>
    /// Modifier flags of RegisterHotKey (MOD_ALT, MOD_CONTROL, MOD_SHIFT, MOD_WIN).
    /// </summary>
    [Flags]
    public enum KeyModifiers
    {
        None = 0,
        /// <summary>
        /// The values are single bits, so Control | Alt gives 3 and Control | Shift gives 6.
        /// </summary>
        Alt = 1,
        Control = 2,
        Shift = 4,
        Windows = 8
    }

    /// <summary>
    /// nCmdShow values of ShowWindow.
    /// </summary>
    public enum SW
    {
        /// <summary>
        /// ShowWindow takes an int, so these values are cast when passed.
        /// </summary>
        HIDE = 0,
        SHOW = 5
    }

    /// <summary>
    /// nShowCmd values of ShellExecute.
    /// </summary>
    public enum EnumShellExecuteShowCommands : uint
    {
        SW_HIDE = 0,
        SW_SHOWNORMAL = 1,
        SW_SHOW = 5,
        /// <summary>
        /// SW_SHOWNA shows the window without activating it, whereas SW_SHOWNORMAL activates and
        /// restores it.
        /// </summary>
        SW_SHOWNA = 8
    }

    /// <summary>
    /// Wintab logical context (WTInfo/WTOpen).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct LOGCONTEXT
    {
        /// <summary>
        /// Marshaled inline as a fixed buffer of 40 characters; longer names are truncated, keeping
        /// room for the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string lcName;
        public uint lcOptions;
        public uint lcStatus;
        public uint lcLocks;
        public uint lcMsgBase;
        public uint lcDevice;
        public uint lcPktRate;
        public uint lcPktData;
        public uint lcPktMode;
        public uint lcMoveMask;
        public uint lcBtnDnMask;
        public uint lcBtnUpMask;
        public int lcInOrgX;
        public int lcInOrgY;
        public int lcInOrgZ;
        public int lcInExtX;
        public int lcInExtY;
        public int lcInExtZ;
        public int lcOutOrgX;
        public int lcOutOrgY;
        public int lcOutOrgZ;
        public int lcOutExtX;
        public int lcOutExtY;
        public int lcOutExtZ;
        public uint lcSensX;
        public uint lcSensY;
        public uint lcSensZ;
        /// <summary>
        /// A bool in a struct marshals as a 4-byte Win32 BOOL by default, which keeps the later
        /// fields at their native offsets.
        /// </summary>
        public bool lcSysMode;
        public int lcSysOrgX;
        public int lcSysOrgY;
        public int lcSysExtX;
        public int lcSysExtY;
        public uint lcSysSensX;
        public uint lcSysSensY;
    }
}
