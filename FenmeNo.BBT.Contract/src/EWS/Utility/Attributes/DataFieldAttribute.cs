using System;

namespace EWS.Utility.Attributes
{
    /// <summary>
    /// Names the column an entity property is stored in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class DataFieldAttribute : Attribute
    {
        public DataFieldAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }
}
