// FenmeNo.BBT.API.Contract.Entity.TeachClass: one subject/grade/edition a teacher teaches.
using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    [DataContract]
    public class TeachClass
    {
        [DataMember]
        public int Subject { get; set; }

        [DataMember]
        public int Grade { get; set; }

        [DataMember]
        public int Edition { get; set; }
    }
}
