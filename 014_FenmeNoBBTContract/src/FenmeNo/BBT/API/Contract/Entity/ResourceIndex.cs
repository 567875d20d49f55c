// FenmeNo.BBT.API.Contract.Entity.ResourceIndex: one node of the resource index (level 0-4: subject, grade, edition, unit, lesson).
using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    [DataContract]
    public class ResourceIndex
    {
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Level { get; set; }
    }
}
