/*
 * Data contract for one subject, grade and edition a teacher teaches. User keeps a list of these,
 * and the three fields line up with the arguments LoadLesson takes.
 */
using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// One subject/grade/edition a teacher teaches.
    /// </summary>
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
