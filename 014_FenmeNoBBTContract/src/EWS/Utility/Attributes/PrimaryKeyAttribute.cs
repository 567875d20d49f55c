// EWS.Utility.Attributes.PrimaryKeyAttribute: marks the key property of an entity.
using System;

namespace EWS.Utility.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class PrimaryKeyAttribute : Attribute
    {
    }
}
