// EWS.Utility.Attributes.DataTableAttribute: names the table an entity class is stored in.
using System;

namespace EWS.Utility.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class DataTableAttribute : Attribute
    {
        public DataTableAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }
    }
}
