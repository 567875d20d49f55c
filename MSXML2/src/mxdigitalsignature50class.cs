/*
 * Defines the creatable COM class behind the digital-signature interfaces: constructing it makes
 * the runtime create the native object from the class GUID. Every member is an extern stub with no
 * managed body, so each call is forwarded to that object. Public methods serve calls made on the
 * class and through IXMLDigitalSignature. The explicit implementations take calls made through
 * IXMLDigitalSignatureEx or MXDigitalSignature50, which inherits from it. Members that only
 * IXMLDigitalSignatureEx adds are public, so they serve both the class and that interface.
 */
namespace MSXML2 {

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so the object
    /// is reached only through the listed interfaces. FCanCreate marks it creatable, and its GUID
    /// matches MXDigitalSignature50, whose CoClass attribute points here.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("88D969F5-F192-11D4-A65F-0040963251E5")]
    public class MXDigitalSignature50Class : IXMLDigitalSignature, MXDigitalSignature50, IXMLDigitalSignatureEx {
        
        /// <summary>
        /// Because IXMLDigitalSignatureEx.sign has its own explicit implementation below, this
        /// public method implements only IXMLDigitalSignature.sign and keeps DispId 7 for that
        /// late-bound interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IXMLDSigKey sign([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("MSXML2.XMLDSIG_WRITEKEYINFO")] XMLDSIG_WRITEKEYINFO wki);
        
        /// <summary>
        /// InternalCall with extern leaves the call path to the runtime; there is no managed code
        /// to step into, and a failure reported by the native object is raised as an exception
        /// rather than returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IXMLDSigKey verify([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef);
        
        /// <summary>
        /// punk is passed as an IUnknown pointer, so a managed object given here is wrapped for COM
        /// before it crosses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        public virtual extern void setReferenceData([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string uri, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object punk);
        
        /// <summary>
        /// The object returned is a runtime wrapper around a COM IUnknown and has to be cast to a
        /// specific interface before its members can be called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object createSAXProxy();
        
        /// <summary>
        /// The parameter order and DispId 1 match the interface declaration; reordering parameters
        /// here would no longer implement that member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IXMLDSigKey createKeyFromCSP([System.Runtime.InteropServices.In()] int providerType, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string providerName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string keyContainerName, [System.Runtime.InteropServices.In()] int flags);
        
        /// <summary>
        /// base64Secret is converted to a BSTR for the call; lHMACOutputLength goes through as a
        /// plain integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IXMLDSigKey createKeyFromHMACSecret([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string base64Secret, [System.Runtime.InteropServices.In()] int lHMACOutputLength);
        
        /// <summary>
        /// node is handed over as a DOM interface pointer, so it must be a COM-backed node such as
        /// one from an MSXML document.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IXMLDSigKey createKeyFromNode([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDOMNode node);
        
        /// <summary>
        /// This property is implemented only explicitly, so it is reachable solely through an
        /// IXMLDigitalSignatureEx or MXDigitalSignature50 reference, for example
        /// ((IXMLDigitalSignatureEx)obj).signature.
        /// </summary>
        extern IXMLDOMNode IXMLDigitalSignatureEx.signature {
            // InternalCall sits on each accessor because the attribute applies to methods, and the
            // property itself has no body.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The assigned node is marshaled in as an interface pointer; the class keeps no
            // managed copy of it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Like signature, store is explicit-only, and its value crosses as a bare IUnknown in both
        /// directions.
        /// </summary>
        extern object IXMLDigitalSignatureEx.store {
            // The getter yields object, so callers cast the result to the interface they expect.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
            // Any COM object can be assigned, since only IUnknown is required by the marshaling.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            set;
        }
        
        /// <summary>
        /// Explicit implementation for the slot of IXMLDigitalSignatureEx.sign; without it the
        /// public sign above would implement both interfaces' members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IXMLDSigKey IXMLDigitalSignatureEx.sign([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("MSXML2.XMLDSIG_WRITEKEYINFO")] XMLDSIG_WRITEKEYINFO wki);
        
        /// <summary>
        /// These explicit members pair one for one with the redeclared IXMLDigitalSignatureEx
        /// members and carry no DispId because that interface is bound by slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IXMLDSigKey IXMLDigitalSignatureEx.verify([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDSigKey keyRef);
        
        /// <summary>
        /// Same marshaling as the public setReferenceData: uri as BSTR and punk as IUnknown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IXMLDigitalSignatureEx.setReferenceData([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string uri, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object punk);
        
        /// <summary>
        /// Returns the same kind of IUnknown wrapper as the public createSAXProxy, only through the
        /// other interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        extern object IXMLDigitalSignatureEx.createSAXProxy();
        
        /// <summary>
        /// Reached when a caller holds an IXMLDigitalSignatureEx reference; the public
        /// createKeyFromCSP serves the dispatch interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IXMLDSigKey IXMLDigitalSignatureEx.createKeyFromCSP([System.Runtime.InteropServices.In()] int providerType, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string providerName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string keyContainerName, [System.Runtime.InteropServices.In()] int flags);
        
        /// <summary>
        /// The text form of the HMAC secret; the byte form is createKeyFromHMACSecretBinary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IXMLDSigKey IXMLDigitalSignatureEx.createKeyFromHMACSecret([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string base64Secret, [System.Runtime.InteropServices.In()] int lHMACOutputLength);
        
        /// <summary>
        /// Separate explicit body so that the IXMLDigitalSignatureEx slot for createKeyFromNode has
        /// its own implementation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IXMLDSigKey IXMLDigitalSignatureEx.createKeyFromNode([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IXMLDOMNode node);
        
        /// <summary>
        /// Public and virtual, so it implicitly implements
        /// IXMLDigitalSignatureEx.createKeyFromCertContext and can also be called on the class
        /// directly; it returns IXMLDSigKeyEx.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IXMLDSigKeyEx createKeyFromCertContext([System.Runtime.InteropServices.In()] System.IntPtr pCertContext);
        
        /// <summary>
        /// Call as createKeyFromHMACSecretBinary(ref secret[0], secret.Length, outputLength); an
        /// empty array has no element 0, so it cannot be passed this way and throws before the
        /// call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IXMLDSigKeyEx createKeyFromHMACSecretBinary([System.Runtime.InteropServices.In()] ref byte pSecret, [System.Runtime.InteropServices.In()] int nSecretLen, [System.Runtime.InteropServices.In()] int lHMACOutputLength);
        
        /// <summary>
        /// The raw handle is handed over as is; the runtime neither duplicates nor closes it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void setStoreHandle([System.Runtime.InteropServices.In()] System.IntPtr hCertStore);
        
        /// <summary>
        /// Returns a raw handle that the runtime does not wrap, so keeping it valid or closing it
        /// is outside the interop layer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern System.IntPtr getStoreHandle();
        
        /// <summary>
        /// debugOutput crosses as an interface pointer, so a managed object passed here must
        /// implement the IStream interface to be marshaled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void setDebugOutput([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IStream debugOutput);
    }
}
