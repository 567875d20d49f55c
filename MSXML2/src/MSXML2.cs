/*
 * Declares managed views of native MSXML2 COM interfaces so that .NET code can drive XML digital
 * signatures, the older XML document and element object model, and HTTP requests. No member has a
 * body: ComImport makes the runtime forward each call to the native object. Each call converts its
 * arguments as its MarshalAs settings say, and a failing HRESULT comes back as a managed
 * exception. A typical path through the object model starts at IXMLDocument.root, walks an
 * IXMLElement's children collection, and casts each item back to IXMLElement. Every one of those
 * casts is a QueryInterface against the GUID declared on the target interface.
 */
namespace MSXML2 {
using System.Runtime.InteropServices.ComTypes;
    /// <summary>
    /// Extended signature interface, reached by casting a native signature object, which succeeds
    /// only if it answers QueryInterface for this GUID. Its key factory methods produce the
    /// IXMLDSigKey or IXMLDSigKeyEx values that sign and verify consume. Because calls reach native
    /// slots in declaration order, reordering or inserting members here changes which native
    /// function each call lands in.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("7474853E-20B3-437E-83F7-8E7F3064BE90")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4224)))]
    public interface IXMLDigitalSignatureEx : IXMLDigitalSignature {
        /// <summary>
        /// Dispatch ID 9 follows on from this ID; late-bound callers (for example through dynamic)
        /// find the member by these numbers, so they must stay equal to the native type library's
        /// values.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        IXMLDOMNode signature {
            // The returned pointer is wrapped as a managed IXMLDOMNode, so the caller gets a
            // runtime-callable wrapper and not a copy of the node.
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The node goes in as an interface pointer, with no conversion of the XML content. A
            // null node is passed as a null pointer, and how the native side handles that is its
            // own concern.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Typed as plain object because the native side exchanges a bare IUnknown. Any COM object
        /// can be assigned, and the caller must cast the value read back to a concrete interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        object store {
            // IUnknown marshaling hands back a generic wrapper whose interface is not known to
            // .NET; casting it triggers QueryInterface and throws InvalidCastException if the
            // object does not support the interface.
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            set;
        }
        
        /// <summary>
        /// Takes a key obtained from one of the createKey methods below and returns a key reference
        /// from the native side. The XMLDSIG_WRITEKEYINFO value goes through as an ordinary enum
        /// integer; ComAliasName only records the native type name and changes no marshaling.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLDSigKey sign([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("MSXML2.XMLDSIG_WRITEKEYINFO")] XMLDSIG_WRITEKEYINFO wki) ;
        
        /// <summary>
        /// Mirrors sign without the key-info option. It returns an IXMLDSigKey, so a caller that
        /// needs the outcome must inspect the returned value or catch the exception raised from a
        /// failing HRESULT.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLDSigKey verify([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef) ;
        
        /// <summary>
        /// The URI string is copied into a BSTR that lasts only for the call, while the data object
        /// travels as an IUnknown pointer. A null URI becomes a null BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void setReferenceData([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string uri, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object punk) ;
        
        /// <summary>
        /// Returns an untyped IUnknown wrapper; callers must cast it to whatever SAX interface they
        /// need before use.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object createSAXProxy() ;
        
        /// <summary>
        /// The provider type and flags are plain 32-bit integers passed by value with no validation
        /// on the managed side. The two names are converted to BSTRs, and a null name arrives
        /// natively as a null BSTR.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLDSigKey createKeyFromCSP([global::System.Runtime.InteropServices.InAttribute()] int providerType, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string providerName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string keyContainerName, [global::System.Runtime.InteropServices.InAttribute()] int flags) ;
        
        /// <summary>
        /// Unlike the binary variant below, the secret arrives as one string, converted to a BSTR
        /// for the call. Both the string and the output length are handed straight through, so any
        /// format or range error surfaces only as an exception from the native result.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLDSigKey createKeyFromHMACSecret([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string base64Secret, [global::System.Runtime.InteropServices.InAttribute()] int lHMACOutputLength) ;
        
        /// <summary>
        /// Builds a key from an existing DOM node, passed as its interface pointer; the node is not
        /// serialized or copied on the managed side.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLDSigKey createKeyFromNode([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDOMNode node) ;
        
        /// <summary>
        /// The certificate context is a raw native pointer passed unchanged as a pointer-sized
        /// integer. The marshaler cannot check it, so the caller must supply a live context that
        /// stays valid for the whole call; IntPtr.Zero goes through as a null pointer.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLDSigKeyEx createKeyFromCertContext([global::System.Runtime.InteropServices.InAttribute()] System.IntPtr pCertContext) ;
        
        /// <summary>
        /// The secret goes in as ref to a single byte, which in practice means the address of the
        /// first array element: with byte[] s of 32 bytes, pass ref s[0] and 32. The native side
        /// reads nSecretLen bytes from that address, so nSecretLen must not exceed the array
        /// length. An empty array cannot be passed this way, because s[0] throws
        /// IndexOutOfRangeException before the call.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLDSigKeyEx createKeyFromHMACSecretBinary([global::System.Runtime.InteropServices.InAttribute()] ref byte pSecret, [global::System.Runtime.InteropServices.InAttribute()] int nSecretLen, [global::System.Runtime.InteropServices.InAttribute()] int lHMACOutputLength) ;
        
        /// <summary>
        /// Hands over a native certificate store handle as a bare pointer-sized value; the managed
        /// side neither opens, duplicates nor closes the handle.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void setStoreHandle([global::System.Runtime.InteropServices.InAttribute()] System.IntPtr hCertStore) ;
        
        /// <summary>
        /// Returns the handle as a raw IntPtr with no SafeHandle wrapping, so nothing on the
        /// managed side releases it automatically.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        System.IntPtr getStoreHandle() ;
        
        /// <summary>
        /// IStream here comes from System.Runtime.InteropServices.ComTypes, which is why the using
        /// directive sits inside the namespace. The stream is passed as its COM interface, so a
        /// managed object must implement that interface to be accepted.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void setDebugOutput([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IStream debugOutput) ;
    }
    
    /// <summary>
    /// Entry point of the older document model. Properties read document metadata, root opens the
    /// element tree, and createElement makes new nodes that are attached later through
    /// IXMLElement.addChild.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("F52E2B61-18A1-11D1-B105-00805F49916B")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IXMLDocument {
        /// <summary>
        /// Read-only. The element returned is the top of the tree that children and parent navigate
        /// from.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65637)]
        IXMLElement root {
            [global::System.Runtime.InteropServices.DispIdAttribute(65637)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Exposed as a BSTR string rather than a number, so callers must parse it themselves if
        /// they need arithmetic.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65638)]
        string fileSize {
            [global::System.Runtime.InteropServices.DispIdAttribute(65638)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(65)))]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Exposed as a string, like fileUpdatedDate below, with no managed date conversion;
        /// parsing and culture handling are left to the caller.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65639)]
        string fileModifiedDate {
            [global::System.Runtime.InteropServices.DispIdAttribute(65639)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(65)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65640)]
        string fileUpdatedDate {
            [global::System.Runtime.InteropServices.DispIdAttribute(65640)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(65)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The only document property besides charset with a setter. Assigning the string sends it
        /// to the native object as a BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65641)]
        string url {
            [global::System.Runtime.InteropServices.DispIdAttribute(65641)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(65641)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-only string; the native object decides its content.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65642)]
        string mimeType {
            [global::System.Runtime.InteropServices.DispIdAttribute(65642)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(65)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A raw int with no managed enum attached, so callers compare against the numeric values
        /// the native object reports.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65643)]
        int readyState {
            [global::System.Runtime.InteropServices.DispIdAttribute(65643)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Readable and writable; the setter converts the managed string to a BSTR for the native
        /// call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65645)]
        string charset {
            [global::System.Runtime.InteropServices.DispIdAttribute(65645)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(65645)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Like doctype and dtdURL below, a read-only string reported by the native parser.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65646)]
        string version {
            [global::System.Runtime.InteropServices.DispIdAttribute(65646)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65647)]
        string doctype {
            [global::System.Runtime.InteropServices.DispIdAttribute(65647)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65648)]
        string dtdURL {
            [global::System.Runtime.InteropServices.DispIdAttribute(65648)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(65)))]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Both arguments are marshaled as VARIANTs, so any boxed value can be passed. When var1 is
        /// omitted in C#, the compiler supplies System.Reflection.Missing.Value, which COM receives
        /// as a "parameter not found" VARIANT rather than an empty one. The new element is not
        /// placed in any tree until it is passed to addChild.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.InteropServices.DispIdAttribute(65644)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLElement createElement([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object vType, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object var1) ;
    }
    
    /// <summary>
    /// Holds only a createElement that yields IXMLElement2. A document must be cast to this GUID to
    /// reach it, and the cast fails if the native object lacks the interface.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("2B8DE2FE-8D2D-11D1-B2FC-00C04FD915A9")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    public interface IXMLDocument2 {
        /// <summary>
        /// Same VARIANT and optional-argument handling as IXMLDocument.createElement, differing
        /// only in the element interface it returns.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IXMLElement2 createElement([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object vType, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object var1) ;
    }
    
    /// <summary>
    /// Node interface of the older model. tagName, text and attributes are read and written through
    /// BSTR and VARIANT conversions, and the tree is changed by addChild and removeChild on the
    /// parent element.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [global::System.Runtime.InteropServices.GuidAttribute("3F7F31AC-E15F-11D0-9C25-00C04FC99C8E")]
    public interface IXMLElement {
        /// <summary>
        /// Setting the tag name sends a BSTR, and reading it returns a fresh managed string each
        /// time.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65737)]
        string tagName {
            [global::System.Runtime.InteropServices.DispIdAttribute(65737)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(65737)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-only; the root element's parent is whatever the native object returns, which may be
        /// null.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65738)]
        IXMLElement parent {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.InteropServices.DispIdAttribute(65738)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The value is boxed into a VARIANT, so strings, numbers and booleans each arrive with
        /// their own variant type. The name is converted to a BSTR for the call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65739)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void setAttribute([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strPropertyName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object PropertyValue) ;
        
        /// <summary>
        /// Returns the attribute value unboxed from a VARIANT as object; callers must check its
        /// runtime type, since a missing attribute may come back as null or another variant kind
        /// chosen by the native code.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.InteropServices.DispIdAttribute(65740)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object getAttribute([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strPropertyName) ;
        
        /// <summary>
        /// Only the name crosses the boundary; this method receives no value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65741)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void removeAttribute([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strPropertyName) ;
        
        /// <summary>
        /// The returned collection is enumerable, so foreach works over it, with each item needing
        /// a cast to IXMLElement.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65742)]
        IXMLElementCollection children {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.InteropServices.DispIdAttribute(65742)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A plain int with no enum; its values are defined by the native object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65743)]
        int type {
            [global::System.Runtime.InteropServices.DispIdAttribute(65743)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The setter sends the managed string as a BSTR; a null string becomes a null BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65744)]
        string text {
            [global::System.Runtime.InteropServices.DispIdAttribute(65744)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(65744)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The child is passed as its interface pointer, so it must be a native element, normally
        /// made by createElement. The two integers carry no In or MarshalAs settings and simply go
        /// by value as 32-bit ints.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65745)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void addChild([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLElement pChildElem, int lIndex, int lReserved) ;
        
        /// <summary>
        /// Takes the child's interface pointer; passing an element that is not a child is reported
        /// only through a failing HRESULT turned into an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65746)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void removeChild([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLElement pChildElem) ;
    }
    
    /// <summary>
    /// Same members and dispatch IDs as IXMLElement, but typed with IXMLElement2 so navigation
    /// stays in this interface, plus an attributes collection. It is reached by casting an element,
    /// which is a QueryInterface for this GUID.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [global::System.Runtime.InteropServices.GuidAttribute("2B8DE2FF-8D2D-11D1-B2FC-00C04FD915A9")]
    public interface IXMLElement2 {
        [global::System.Runtime.InteropServices.DispIdAttribute(65737)]
        string tagName {
            [global::System.Runtime.InteropServices.DispIdAttribute(65737)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(65737)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Returns IXMLElement2 so chained navigation needs no further casts.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65738)]
        IXMLElement2 parent {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.InteropServices.DispIdAttribute(65738)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65739)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void setAttribute([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strPropertyName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object PropertyValue) ;
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.InteropServices.DispIdAttribute(65740)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object getAttribute([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strPropertyName) ;
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65741)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void removeAttribute([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strPropertyName) ;
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65742)]
        IXMLElementCollection children {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.InteropServices.DispIdAttribute(65742)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65743)]
        int type {
            [global::System.Runtime.InteropServices.DispIdAttribute(65743)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65744)]
        string text {
            [global::System.Runtime.InteropServices.DispIdAttribute(65744)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(65744)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Accepts only IXMLElement2 children; an element held as IXMLElement must be cast first.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65745)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void addChild([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLElement2 pChildElem, int lIndex, int lReserved) ;
        
        [global::System.Runtime.InteropServices.DispIdAttribute(65746)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void removeChild([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLElement2 pChildElem) ;
        
        /// <summary>
        /// Reuses the element collection type, so attributes are enumerated and indexed the same
        /// way as children, and each item still needs a cast to a suitable interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65747)]
        IXMLElementCollection attributes {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.InteropServices.DispIdAttribute(65747)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// Wraps a native collection. IEnumerable support comes from GetEnumerator at the standard
    /// new-enum dispatch ID, and single lookups go through item.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("65725580-9B5D-11D0-9BFE-00C04FC99C8E")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IXMLElementCollection : System.Collections.IEnumerable {
        /// <summary>
        /// Read access gives the count used to bound indexed calls to item.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(65537)]
        int length {
            [global::System.Runtime.InteropServices.DispIdAttribute(65537)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter carries the same TypeLibFunc flag value as GetEnumerator and takes the
            // int by value; what a write does is left to the native object.
            [global::System.Runtime.InteropServices.DispIdAttribute(65537)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(65)))]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Dispatch ID -4 is the standard COM new-enum slot. The custom marshaler turns the
        /// returned native enumerator into a managed IEnumerator, which is what lets foreach run
        /// over the collection. The new modifier hides IEnumerable.GetEnumerator so this marshaled
        /// version is used.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cus" +
            "tomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        [global::System.Runtime.InteropServices.DispIdAttribute(-4)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(65)))]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator() ;
        
        /// <summary>
        /// Both arguments are optional VARIANTs, and an omitted one arrives as "parameter not
        /// found". The result comes back as an IDispatch-based object, so callers cast it to
        /// IXMLElement or IXMLElement2, and that cast fails if the object lacks the interface.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.InteropServices.DispIdAttribute(65539)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object item([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object var1, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object var2) ;
    }
    
    /// <summary>
    /// Unlike the interfaces above, this one is declared IUnknown-based, so it is called only
    /// through its native slot and carries no dispatch IDs; late binding cannot reach it.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(1)))]
    [global::System.Runtime.InteropServices.GuidAttribute("948C5AD3-C58D-11D0-9C0B-00C04FC99C8E")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(16)))]
    public interface IXMLError {
        /// <summary>
        /// The caller passes a _xml_error value by reference, and the native side writes the error
        /// details into it; the struct's layout must match the native one exactly for the fields to
        /// land correctly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetErrorInfo(ref _xml_error pErrorReturn) ;
    }
    
    /// <summary>
    /// Request interface with six members. The usual sequence is open, then any setRequestHeader
    /// calls, then send, after which response headers are read; abort cancels a request in
    /// progress.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("ED8C108D-4349-11D2-91A4-00C04F7969E8")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IXMLHTTPRequest {
        /// <summary>
        /// Method and URL are BSTRs. The async flag, user and password are optional VARIANTs, so a
        /// password string is boxed as a string variant, and an omitted one arrives as "parameter
        /// not found" rather than an empty string.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void open([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMethod, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrUrl, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varAsync, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object bstrUser, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object bstrPassword) ;
        
        /// <summary>
        /// Name and value are each converted to BSTRs; calling this before open or after send is
        /// refused natively and surfaces as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void setRequestHeader([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrHeader, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrValue) ;
        
        /// <summary>
        /// Returns the header value as a managed string converted from the returned BSTR.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string getResponseHeader([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrHeader) ;
        
        /// <summary>
        /// Returns all headers as one string; splitting it into lines and name/value pairs is left
        /// to the caller.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string getAllResponseHeaders() ;
        
        /// <summary>
        /// The body is a VARIANT: a string arrives as a string variant, and a byte[] is marshaled
        /// as a SAFEARRAY of bytes. Omitting it sends "parameter not found".
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void send([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varBody) ;
        
        /// <summary>
        /// Takes no arguments; any failure comes back only as an exception from its HRESULT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void abort() ;
    }
}
