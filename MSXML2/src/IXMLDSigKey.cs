/*
 * Declares the managed view of a COM key object whose single method returns the verifying
 * certificate as a raw IUnknown.
 */
namespace MSXML2;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport()]
[TypeLibType((short)4288)]
[Guid("7474853B-20B3-437E-83F7-8E7F3064BE90")]
public interface IXMLDSigKey
{
	#region 🔹 Methods
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(5)]
	[return: MarshalAs(UnmanagedType.IUnknown)]
	object getVerifyingCertificate();
	#endregion
}
