using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// One node of the resource index (level 0-4: subject, grade, edition, unit, lesson).
    /// </summary>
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
