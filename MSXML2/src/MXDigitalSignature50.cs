/*
 * Declares the COM interface that C# code can instantiate with new, which creates an
 * MXDigitalSignature50Class object.
 */
namespace MSXML2 {

using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.CoClass(typeof(MXDigitalSignature50Class))]
    [System.Runtime.InteropServices.Guid("88D969F5-F192-11D4-A65F-0040963251E5")]
    public interface MXDigitalSignature50 : IXMLDigitalSignatureEx {
    }
}
