// FenmeNo.BBT.API.Contract.Entity.KeyValue: one dictionary entry (an id and its name).
using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    [DataContract]
    public class KeyValue
    {
        [DataMember]
        public int Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
