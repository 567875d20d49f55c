using System.Runtime.Serialization;

namespace FenmeNo.BBT.API.Contract.Entity
{
    /// <summary>
    /// Who made a resource, when, and its preview image (Base64).
    /// </summary>
    [DataContract]
    public class ResourceDetail
    {
        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public string CreateTime { get; set; }

        [DataMember]
        public string School { get; set; }

        /// <summary>预览图（Base64 编码的图像）</summary>
        [DataMember]
        public string Preview { get; set; }
    }
}
