using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace EWS.Utility.ToolBox
{
    /// <summary>
    /// An object to a Base64 string of its binary serialization and back (entities clone through it).
    /// </summary>
    public static class SerializableHelper
    {
        public static string BinarySerialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static T BinaryDeserialize<T>(string str)
        {
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(str)))
            {
                return (T)new BinaryFormatter().Deserialize(ms);
            }
        }
    }
}
