/*
 * Data contract for one lesson that is sent to and from the service. All six properties are data
 * members, so the id, the name and the four index numbers all go over the wire.
 */
using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// A lesson with its place in the subject/grade/edition/unit index.
    /// </summary>
    [DataContract]
    public class Lesson
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Subject { get; set; }

        [DataMember]
        public int Grade { get; set; }

        [DataMember]
        public int Edition { get; set; }

        [DataMember]
        public int Unit { get; set; }
    }
}
