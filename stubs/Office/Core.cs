// Stand-in for Microsoft.Office.Core (office.dll): the shared enums and command bars the callers use.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }

    public enum MsoScaleFrom
    {
        msoScaleFromTopLeft = 0,
        msoScaleFromMiddle = 1,
        msoScaleFromBottomRight = 2
    }

    public interface CommandBarControl
    {
        void Execute();
    }

    public interface CommandBarControls
    {
        CommandBarControl this[object Index] { get; }
    }

    public interface CommandBar
    {
        CommandBarControls Controls { get; }
    }

    public interface CommandBars
    {
        CommandBar this[object Index] { get; }
    }

    // The stand-in applications have no menus or toolbars: asking for a bar by name fails as for an unknown bar.
    internal class NoCommandBars : CommandBars
    {
        public CommandBar this[object Index]
        {
            get { throw new COMException("Invalid index: no command bar \"" + Index + "\".", unchecked((int)0x80070057)); }
        }
    }
}
