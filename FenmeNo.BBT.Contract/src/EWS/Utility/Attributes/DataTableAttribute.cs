using System;

namespace EWS.Utility.Attributes
{
    /// <summary>
    /// Names the table an entity class is stored in.
    /// </summary>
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
