using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// The signed-in teacher as the lesson/resource service returns it.
    /// </summary>
    [DataContract]
    public class User
    {
        /// <summary>用户名</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>学校</summary>
        [DataMember]
        public string SchoolName { get; set; }

        /// <summary>任教的学科、年级、版本</summary>
        [DataMember]
        public List<TeachClass> TeachClass { get; set; }

        public User()
        {
            TeachClass = new List<TeachClass>();
        }
    }
}
