/*
 * Declares an early-bound COM interface that extends IXMLDigitalSignature with signature and store
 * properties, key creation from a certificate context or binary secret, store-handle access and a
 * debug stream. Because it is IUnknown-based, calls go through vtable slots assigned in
 * declaration order after IUnknown's three methods. .NET interop does not carry base-interface
 * members into those slots, so every IXMLDigitalSignature member is declared again here with new.
 * Moving, adding or removing a member, or swapping a get and set, shifts every later slot and
 * sends calls to the wrong native method.
 */
namespace MSXML2 {

using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIUnknown means calls are bound by slot position, so no DispId values appear on
    /// these members.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("4F217EC9-B0DF-41F6-97AE-B850F5EB3005")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXMLDigitalSignatureEx : IXMLDigitalSignature {
        
        /// <summary>
        /// Each accessor takes its own slot, getter first, so this property fills the first two
        /// slots after IUnknown's methods.
        /// </summary>
        IXMLDOMNode signature {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// store is exchanged as a bare IUnknown, so the managed side sees only object and any COM
        /// object can be assigned.
        /// </summary>
        object store {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            set;
        }
        
        /// <summary>
        /// The new keyword hides the base declaration so that sign gets a slot of its own in this
        /// interface's vtable.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IXMLDSigKey sign([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.ComAliasName("MSXML2.XMLDSIG_WRITEKEYINFO")] XMLDSIG_WRITEKEYINFO wki);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IXMLDSigKey verify([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef);
        
        new void setReferenceData([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string uri, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object punk);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        new object createSAXProxy();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IXMLDSigKey createKeyFromCSP([System.Runtime.InteropServices.In()] int providerType, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string providerName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string keyContainerName, [System.Runtime.InteropServices.In()] int flags);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IXMLDSigKey createKeyFromHMACSecret([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string base64Secret, [System.Runtime.InteropServices.In()] int lHMACOutputLength);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IXMLDSigKey createKeyFromNode([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDOMNode node);
        
        /// <summary>
        /// pCertContext crosses as a raw pointer with no marshaling, so the runtime neither copies
        /// nor tracks what it points to; the result is the richer IXMLDSigKeyEx.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IXMLDSigKeyEx createKeyFromCertContext([System.Runtime.InteropServices.In()] System.IntPtr pCertContext);
        
        /// <summary>
        /// Only the address of one byte is passed, so the length travels in nSecretLen; pass ref to
        /// the first element of an array holding at least that many bytes.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IXMLDSigKeyEx createKeyFromHMACSecretBinary([System.Runtime.InteropServices.In()] ref byte pSecret, [System.Runtime.InteropServices.In()] int nSecretLen, [System.Runtime.InteropServices.In()] int lHMACOutputLength);
        
        /// <summary>
        /// The store handle goes in as a plain IntPtr, and getStoreHandle returns the same kind of
        /// raw value; nothing in the runtime tracks or releases it.
        /// </summary>
        void setStoreHandle([System.Runtime.InteropServices.In()] System.IntPtr hCertStore);
        
        System.IntPtr getStoreHandle();
        
        /// <summary>
        /// debugOutput is passed as a COM interface pointer to a stream.
        /// </summary>
        void setDebugOutput([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IStream debugOutput);
    }
}
