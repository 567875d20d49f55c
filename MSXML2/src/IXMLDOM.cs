namespace MSXML2;

using System.Runtime.InteropServices;

// The DOM types the signature and text interfaces name. Nothing outside this part calls a member of them,
// so they are declared as the types alone.

[ComImport]
[Guid("2933BF80-7B36-11D2-B20E-00C04F983E60")]
[TypeLibType((short)4160)]
public interface IXMLDOMNode
{
}

[ComImport]
[Guid("2933BF82-7B36-11D2-B20E-00C04F983E60")]
[TypeLibType((short)4160)]
public interface IXMLDOMNodeList
{
}

[ComImport]
[Guid("2933BF83-7B36-11D2-B20E-00C04F983E60")]
[TypeLibType((short)4160)]
public interface IXMLDOMNamedNodeMap
{
}

[ComImport]
[Guid("2933BF81-7B36-11D2-B20E-00C04F983E60")]
[TypeLibType((short)4160)]
public interface IXMLDOMDocument : IXMLDOMNode
{
}

[ComImport]
[Guid("2933BF84-7B36-11D2-B20E-00C04F983E60")]
[TypeLibType((short)4160)]
public interface IXMLDOMCharacterData : IXMLDOMNode
{
}

public enum DOMNodeType
{
}

public enum XMLDSIG_WRITEKEYINFO
{
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct _xml_error
{
}
