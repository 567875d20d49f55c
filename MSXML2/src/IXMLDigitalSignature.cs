/*
 * Declares the managed view of a COM signing object. Keys made by the create methods are passed to
 * sign or verify, each of which returns an IXMLDSigKey, and setReferenceData supplies content for
 * a reference URI.
 */
namespace MSXML2;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport()]
[Guid("7474853D-20B3-437E-83F7-8E7F3064BE90")]
[TypeLibType((short)4288)]
public interface IXMLDigitalSignature
{
	#region 🔹 Methods

	#region 🔸 Sign XML
	/// <summary>
	/// The regions group members by purpose only, because vtable slots follow declaration position,
	/// so the DispIds 7, 10, 6, 4, 1, 2, 3 must stay in the order declared.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(7)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IXMLDSigKey sign([In, MarshalAs(UnmanagedType.Interface)] IXMLDSigKey keyRef, [In, ComAliasName("MSXML2.XMLDSIG_WRITEKEYINFO")] XMLDSIG_WRITEKEYINFO wki);
	#endregion

	#region 🔸 Verify XML
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(10)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IXMLDSigKey verify([In, MarshalAs(UnmanagedType.Interface)] IXMLDSigKey keyRef);

	/// <summary>
	/// punk is marshalled as a raw IUnknown, so any COM object can be supplied as the data for the
	/// given uri.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(6)]
	void setReferenceData([In, MarshalAs(UnmanagedType.BStr)] string uri, [In, MarshalAs(UnmanagedType.IUnknown)] object punk);
	#endregion

	/// <summary>
	/// The proxy comes back as a plain IUnknown, so callers must cast it to the interface they
	/// need.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(4)]
	[return: MarshalAs(UnmanagedType.IUnknown)]
	object createSAXProxy();

	#region 🔸 Create IXMLDSigKey
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(1)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IXMLDSigKey createKeyFromCSP([In] int providerType, [In, MarshalAs(UnmanagedType.BStr)] string providerName, [In, MarshalAs(UnmanagedType.BStr)] string keyContainerName, [In] int flags);

	/// <summary>
	/// The secret travels as a Base64 string in a BSTR, and the output length is passed through as
	/// a plain int.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(2)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IXMLDSigKey createKeyFromHMACSecret([In, MarshalAs(UnmanagedType.BStr)] string base64Secret, [In] int lHMACOutputLength);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(3)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IXMLDSigKey createKeyFromNode([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode node);
	#endregion

	#endregion
}
