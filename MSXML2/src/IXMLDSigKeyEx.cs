/*
 * Extends the key interface with native handles, repeating getVerifyingCertificate with new so
 * that it keeps the first vtable slot. The added methods have no DispId, so callers reach them
 * only early-bound.
 */
namespace MSXML2;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport()]
[Guid("7474853C-20B3-437E-83F7-8E7F3064BE90")]
[TypeLibType((short)4224)]
public interface IXMLDSigKeyEx : IXMLDSigKey
{
	#region 🔹 Methods

	#region 🔸 IXMLDSigKey
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.IUnknown)]
	new object getVerifyingCertificate();
	#endregion

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: ComAliasName("MSXML2.ULONG_PTR")]
	uint getCSPHandle();

	/// <summary>
	/// Returns a raw native pointer as nint; the marshaller does not wrap it in a managed object.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	nint getVerifyingCertificateContext();

	#endregion
}
