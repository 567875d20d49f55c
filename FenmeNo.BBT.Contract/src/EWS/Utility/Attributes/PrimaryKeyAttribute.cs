using System;

namespace EWS.Utility.Attributes
{
    /// <summary>
    /// Marks the key property of an entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class PrimaryKeyAttribute : Attribute
    {
    }
}
