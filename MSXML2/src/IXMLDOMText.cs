/*
 * Declares the managed view of a native COM text-node interface so that .NET code can call it
 * through a runtime-callable wrapper. It repeats with new the members inherited from the node and
 * character-data interfaces, because a ComImport interface gets vtable slots only from the members
 * it declares itself, in declaration order. Strings cross as BSTRs, object values as VARIANTs and
 * nodes as COM interface pointers. splitText is the only member added on top of the inherited
 * ones.
 */
namespace MSXML2;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The Guid is the IID the runtime passes to QueryInterface when a COM object is cast to this
/// interface, so it must match the native interface exactly.
/// </summary>
[ComImport()]
[Guid("2933BF87-7B36-11D2-B20E-00C04F983E60")]
[TypeLibType((short)4288)]
public interface IXMLDOMText : IXMLDOMCharacterData
{
	#region 🔹 Properties and Indexers

	#region 🔸 IXMLDOMNode
	/// <summary>
	/// DispId is the member number used for late-bound IDispatch calls, while early-bound calls use
	/// the vtable slot given by declaration position, so moving any member, even between regions,
	/// shifts every slot after it.
	/// </summary>
	[DispId(2)]
	new string nodeName
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(2)]
		get;
	}
	/// <summary>
	/// UnmanagedType.Struct marshals the value as a VARIANT, so the getter can yield null or a
	/// boxed value and the setter accepts any object the marshaller can convert.
	/// </summary>
	[DispId(3)]
	new object nodeValue
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(3)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		[param: In]
		[param: MarshalAs(UnmanagedType.Struct)]
		set;
	}
	/// <summary>
	/// ComAliasName only records the type-library name of the enum and does not change how the
	/// value is marshalled.
	/// </summary>
	[ComAliasName("MSXML2.DOMNodeType")]
	[DispId(4)]
	new DOMNodeType nodeType
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: ComAliasName("MSXML2.DOMNodeType")]
		[DispId(4)]
		get;
	}
	[DispId(6)]
	new IXMLDOMNode parentNode
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(6)]
		get;
	}
	[DispId(7)]
	new IXMLDOMNodeList childNodes
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(7)]
		get;
	}
	[DispId(8)]
	new IXMLDOMNode firstChild
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(8)]
		get;
	}
	[DispId(9)]
	new IXMLDOMNode lastChild
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(9)]
		get;
	}
	[DispId(10)]
	new IXMLDOMNode previousSibling
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(10)]
		get;
	}
	[DispId(11)]
	new IXMLDOMNode nextSibling
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(11)]
		get;
	}
	[DispId(12)]
	new IXMLDOMNamedNodeMap attributes
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(12)]
		get;
	}
	#endregion

	#region 🔸 IXMLDOMNode
	[DispId(18)]
	new IXMLDOMDocument ownerDocument
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(18)]
		get;
	}
	#endregion

	#region 🔸 IXMLDOMNode
	[DispId(21)]
	new string nodeTypeString
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(21)]
		get;
	}
	[DispId(24)]
	new string text
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(24)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}
	/// <summary>
	/// A bool without MarshalAs on a COM interface member uses the default VARIANT_BOOL, where true
	/// is -1. Slots follow declaration position, so text (24) sitting ahead of specified (22) has
	/// nothing to do with the DispId values.
	/// </summary>
	[DispId(22)]
	new bool specified
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(22)]
		get;
	}
	[DispId(23)]
	new IXMLDOMNode definition
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(23)]
		get;
	}
	[DispId(25)]
	new object nodeTypedValue
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(25)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(25)]
		[param: In]
		[param: MarshalAs(UnmanagedType.Struct)]
		set;
	}
	[DispId(27)]
	new string xml
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(27)]
		get;
	}
	[DispId(31)]
	new bool parsed
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(31)]
		get;
	}
	[DispId(32)]
	new string namespaceURI
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(32)]
		get;
	}
	[DispId(33)]
	new string prefix
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(33)]
		get;
	}
	[DispId(34)]
	new string baseName
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(34)]
		get;
	}
	#endregion

	#region 🔸 IXMLDOMCharacterData
	/// <summary>
	/// Under the DOM CharacterData model, setting data replaces the whole content and length
	/// follows it, so "Hello" gives a length of 5.
	/// </summary>
	[DispId(109)]
	new string data
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(109)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(109)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}
	/// <summary>
	/// Counts UTF-16 code units, the same units every offset and count below uses.
	/// </summary>
	[DispId(110)]
	new int length
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(110)]
		get;
	}
	#endregion

	#endregion

	#region 🔹 Methods

	#region 🔸 IXMLDOMNode
	/// <summary>
	/// refChild is marshalled as a VARIANT rather than an interface pointer, so callers pass it as
	/// object.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(13)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new IXMLDOMNode insertBefore([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newChild, [In, MarshalAs(UnmanagedType.Struct)] object refChild);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(14)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new IXMLDOMNode replaceChild([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newChild, [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode oldChild);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(15)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new IXMLDOMNode removeChild([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode childNode);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(16)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new IXMLDOMNode appendChild([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newChild);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(17)]
	new bool hasChildNodes();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(19)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new IXMLDOMNode cloneNode([In] bool deep);
	#endregion

	#region 🔸 IXMLDOMNode
	/// <summary>
	/// dataType is exposed as two SpecialName methods sharing DispId 26 rather than as a C#
	/// property, because the getter returns a VARIANT while the setter takes a BSTR, and one
	/// property cannot have both types.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(26)]
	[return: MarshalAs(UnmanagedType.Struct)]
	new object get_dataType();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(26)]
	new void set_dataType([In, MarshalAs(UnmanagedType.BStr)] string dataTypeName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(28)]
	[return: MarshalAs(UnmanagedType.BStr)]
	new string transformNode([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode stylesheet);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(29)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new IXMLDOMNodeList selectNodes([In, MarshalAs(UnmanagedType.BStr)] string queryString);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(30)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new IXMLDOMNode selectSingleNode([In, MarshalAs(UnmanagedType.BStr)] string queryString);

	/// <summary>
	/// outputObject goes across as a VARIANT, so any COM-compatible object can be passed to receive
	/// the transform output.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(35)]
	new void transformNodeToObject([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode stylesheet, [In, MarshalAs(UnmanagedType.Struct)] object outputObject);
	#endregion

	#region 🔸 IXMLDOMCharacterData
	/// <summary>
	/// With data "Hello", substringData(1, 3) returns "ell" and leaves the node unchanged.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(111)]
	[return: MarshalAs(UnmanagedType.BStr)]
	new string substringData([In] int offset, [In] int count);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(112)]
	new void appendData([In, MarshalAs(UnmanagedType.BStr)] string data);

	/// <summary>
	/// With data "Hello", insertData(5, " world") appends at the end and gives "Hello world".
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(113)]
	new void insertData([In] int offset, [In, MarshalAs(UnmanagedType.BStr)] string data);

	/// <summary>
	/// With data "Hello", deleteData(0, 1) leaves "ello".
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(114)]
	new void deleteData([In] int offset, [In] int count);

	/// <summary>
	/// Works as a delete followed by an insert at the same offset: with "Hello", replaceData(1, 3,
	/// "ipp") removes "ell" to give "Ho", then inserts to give "Hippo".
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(115)]
	new void replaceData([In] int offset, [In] int count, [In, MarshalAs(UnmanagedType.BStr)] string data);
	#endregion

	/// <summary>
	/// As in the DOM, this node keeps the text before offset and the returned new node holds the
	/// rest, so "Hello" split at 2 leaves "He" and returns a node with "llo".
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(123)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IXMLDOMText splitText([In] int offset);

	#endregion
}
