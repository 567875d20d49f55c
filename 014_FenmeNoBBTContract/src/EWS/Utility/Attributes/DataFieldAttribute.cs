// EWS.Utility.Attributes.DataFieldAttribute: names the column an entity property is stored in.
using System;

namespace EWS.Utility.Attributes
{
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
