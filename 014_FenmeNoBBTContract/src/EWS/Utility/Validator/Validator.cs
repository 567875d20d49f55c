// EWS.Utility.Validator: the namespace four entities import; they call nothing from it.
namespace EWS.Utility.Validator
{
}
