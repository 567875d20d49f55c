using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// One dictionary entry (an id and its name).
    /// </summary>
    [DataContract]
    public class KeyValue
    {
        [DataMember]
        public int Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
