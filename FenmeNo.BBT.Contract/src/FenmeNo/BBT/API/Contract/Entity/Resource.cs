using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// A resource file on the server; Url is where the client downloads it from.
    /// </summary>
    [DataContract]
    public class Resource
    {
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Url { get; set; }

        /// <summary>资源目录（图片素材、白板专用课件…）</summary>
        [DataMember]
        public string Directory { get; set; }

        /// <summary>知识点</summary>
        [DataMember]
        public string Point { get; set; }

        [DataMember]
        public Lesson Lesson { get; set; }

        /// <summary>资源类型（<see cref="Entity.ResourceType"/> 的值）</summary>
        [DataMember]
        public int ResourceType { get; set; }

        [DataMember]
        public int CoursewareType { get; set; }

        [DataMember]
        public long Size { get; set; }
    }
}
