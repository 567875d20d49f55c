/*
 * Declares COM interop contracts for driving Word from .NET: inserting pictures into a shape
 * collection, wrap settings, window scrolling and selection, and application-level properties and
 * point/pixel conversions. Each interface is marked ComImport with a fixed Guid, so the runtime
 * treats it as the COM interface with that IID. Code reaches instances through returned COM
 * objects, for example _Application.ActiveWindow yields a Window whose Selection can then be read.
 * Without an InterfaceType attribute these are treated as dual interfaces, so member declaration
 * order sets vtable slots.
 */
using System;

namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using CultureInfo = System.Globalization.CultureInfo;
    
    /// <summary>
    /// Extends IEnumerable so a shape collection can be walked with foreach; a cast to this
    /// interface succeeds only if the COM object answers QueryInterface for this Guid.
    /// </summary>
    [Guid("0002099F-0000-0000-C000-000000000046")]
    [ComImport()]
    [DefaultMember("Item")]
    public interface Shapes : IEnumerable {
        /// <summary>
        /// Only FileName is required; each optional ref Object crosses as a VARIANT, and passing
        /// Type.Missing leaves that argument to Word's default.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(15)]
        Shape AddPicture([In()] [MarshalAs(UnmanagedType.BStr)] String FileName, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object LinkToFile, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object SaveWithDocument, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object Left, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object Top, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object Width, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object Height, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object Anchor);
    }
} 

namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Runtime.InteropServices;
    using CultureInfo = System.Globalization.CultureInfo;
    
    /// <summary>
    /// Values reach Word as 32-bit integers through WrapFormat.Type. wdWrapNone and wdWrapFront
    /// both equal 3, so a value read back cannot tell them apart, and ToString reports only one of
    /// the names.
    /// </summary>
    public enum WdWrapType {
        wdWrapSquare = 0,
        wdWrapTight = 1,
        wdWrapThrough = 2,
        wdWrapNone = 3,
        wdWrapTopBottom = 4,
        wdWrapBehind = 5,
        wdWrapFront = 3,
        wdWrapInline = 7,
    }
}

namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using CultureInfo = System.Globalization.CultureInfo;
    
    [Guid("00020962-0000-0000-C000-000000000046")]
    [ComImport()]
    [DefaultMember("Caption")]
    public interface Window {
        Selection Selection {
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// VariantBool marshals the value as a COM VARIANT_BOOL, where true is -1 and false is 0,
        /// instead of a 4-byte Win32 BOOL.
        /// </summary>
        [DispId(19)]
        Boolean DisplayVerticalScrollBar {
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }
        
        /// <summary>
        /// DispId 23 on the property and on both accessors ties get and set to the same dispatch
        /// member.
        /// </summary>
        [DispId(23)]
        Int32 HorizontalPercentScrolled {
            [DispId(23)]
            get;
            [DispId(23)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        [DispId(24)]
        Int32 VerticalPercentScrolled {
            [DispId(24)]
            get;
            [DispId(24)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
    }
}

namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Runtime.InteropServices;
    using CultureInfo = System.Globalization.CultureInfo;

    [Guid("000209C3-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface WrapFormat {
        /// <summary>
        /// The setter passes the enum as a 4-byte integer, so wdWrapSquare crosses as 0.
        /// </summary>
        [DispId(100)]
        WdWrapType Type {
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        /// <summary>
        /// Typed Int32 and marshaled as I4 rather than as a bool, so callers read and write an
        /// integer here.
        /// </summary>
        [DispId(106)]
        Int32 AllowOverlap {
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
    }
}

namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using CultureInfo = System.Globalization.CultureInfo;
    
    [Guid("00020970-0000-0000-C000-000000000046")]
    [ComImport()]
    [DefaultMember("Name")]
    public partial interface _Application {
        Document ActiveDocument {
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        Window ActiveWindow {
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        Selection Selection {
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Microsoft.Office.Core.CommandBars CommandBars {
            [DispId(57)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get; 
        }

        Microsoft.Office.Interop.Word.Options Options {
            [DispId(93)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get; 
        }
        
        [DispId(385)]
        void Activate();
        
        /// <summary>
        /// Returns a single-precision pixel count for a length in points; fVertical can be left as
        /// Type.Missing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.R4)]
        [DispId(387)]
        Single PointsToPixels([In()] [MarshalAs(UnmanagedType.R4)] Single Points, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object fVertical);
        
        /// <summary>
        /// Performs the reverse conversion of PointsToPixels, taking pixels and returning points
        /// with the same optional flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.R4)]
        [DispId(388)]
        Single PixelsToPoints([In()] [MarshalAs(UnmanagedType.R4)] Single Pixels, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref Object fVertical);
        
        [DispId(455)]
        Boolean ShowStartupDialog {
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }
    }
}
