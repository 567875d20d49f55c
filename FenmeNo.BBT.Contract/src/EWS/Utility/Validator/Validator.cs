namespace EWS.Utility.Validator
{
    // Four entities import this namespace; they call nothing from it.
}
