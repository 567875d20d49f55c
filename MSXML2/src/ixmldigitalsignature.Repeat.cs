/*
 * Declares a late-bound COM interface for signing, verifying and building keys: calls go through
 * IDispatch and are matched to the native object by dispatch ID. So the numbers in the DispId
 * attributes, not the order of the members, decide which native member each call reaches. Strings
 * cross as BSTRs and typed parameters as COM interface pointers.
 */
namespace MSXML2 {

using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIDispatch makes every call late-bound, so a member whose DispId is missing or
    /// wrong fails at call time rather than at compile time.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("1ED3D26D-6778-42C8-A58A-859C896558C3")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXMLDigitalSignature {
        
        /// <summary>
        /// The key goes out as a COM interface pointer and the XMLDSIG_WRITEKEYINFO value as is,
        /// and another IXMLDSigKey reference comes back; changing DispId 7 would send the call to a
        /// different native member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IXMLDSigKey sign([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.ComAliasName("MSXML2.XMLDSIG_WRITEKEYINFO")] XMLDSIG_WRITEKEYINFO wki);
        
        [System.Runtime.InteropServices.DispId(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IXMLDSigKey verify([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef);
        
        /// <summary>
        /// punk is sent as a bare IUnknown pointer, so any COM object can be passed and no
        /// interface type is checked on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        void setReferenceData([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string uri, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object punk);
        
        /// <summary>
        /// The result comes back as an IUnknown typed object, so callers must cast it to whatever
        /// interface they need before use.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object createSAXProxy();
        
        /// <summary>
        /// Both strings are sent as BSTRs, while providerType and flags pass as plain 32-bit
        /// integers; all four are in-only.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IXMLDSigKey createKeyFromCSP([System.Runtime.InteropServices.In()] int providerType, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string providerName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string keyContainerName, [System.Runtime.InteropServices.In()] int flags);
        
        /// <summary>
        /// The secret crosses as a BSTR string and lHMACOutputLength as a 32-bit integer;
        /// IXMLDigitalSignatureEx adds createKeyFromHMACSecretBinary, which takes raw bytes
        /// instead.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IXMLDSigKey createKeyFromHMACSecret([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string base64Secret, [System.Runtime.InteropServices.In()] int lHMACOutputLength);
        
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IXMLDSigKey createKeyFromNode([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDOMNode node);
    }
}
