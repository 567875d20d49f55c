/*
 * Defines the serializable resource records that a TBT file stores: an abstract base holding ID,
 * URL, size and local path, two empty subclasses that mark a resource as local or network, and a
 * list wrapper that enumerates its inner List. The static factories return the concrete
 * subclasses, so after a binary round trip the runtime type is what tells the two kinds apart.
 */
using System.Collections.Generic;

namespace FenmeNo.BBT.Client.TBTAgent
{
    /// <summary>
    /// [Serializable] is required because TBTFileFormatProvider writes these objects with
    /// BinaryFormatter, and its binder accepts any type assignable to this class.
    /// </summary>
    [System.Serializable]
    public abstract class LinkedResource
    {
        /// <summary>自增长ID，在文件中保证唯一性</summary>
        public long ID { get; set; }
        /// <summary>资源的相对路径(本机文件:绝对路径;网络资源:网络地址)</summary>
        public string URL { get; set; }
        /// <summary>资源的占用空间，以Bytes表示</summary>
        public long Size { get; set; }
        /// <summary>资源在本机的绝对地址(网络资源：网络地址)</summary>
        public string LocalPath { get; set; }

        /// <summary>New a Local type LinkedResource instance.</summary>
        public static LocalLinkedResource NewLocalResource()
        {
            return new LocalLinkedResource();
        }

        /// <summary>New a Network type LinkedResource instance.</summary>
        public static ServiceLinkedResource NewServiceResource()
        {
            return new ServiceLinkedResource();
        }
    }

    /// <summary>代表本机连接资源</summary>
    [System.Serializable]
    public class LocalLinkedResource : LinkedResource
    {
        public LocalLinkedResource()
        {
        }
    }

    /// <summary>代表网络连接资源</summary>
    [System.Serializable]
    public class ServiceLinkedResource : LinkedResource
    {
        public ServiceLinkedResource()
        {
        }
    }

    /// <summary>代表连接资源的集合</summary>
    [System.Serializable]
    public class LinkedResourceList : IEnumerable<LinkedResource>
    {
        /// <summary>资源容器</summary>
        public List<LinkedResource> List { get; set; }

        /// <summary>初始化一个LinkedResourceList类的实例</summary>
        public LinkedResourceList()
        {
            // The list starts empty rather than null, because SaveToTBT returns without writing
            // when List is null; setting List to null through the setter turns saving into a
            // no-op.
            List = new List<LinkedResource>();
        }

        #region IEnumerable<Resource> 成员

        public IEnumerator<LinkedResource> GetEnumerator()
        {
            // Enumeration passes straight through to the inner List, so changing List while a
            // foreach is running throws as it would on the List itself.
            return List.GetEnumerator();
        }

        #endregion

        #region IEnumerable 成员

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }

        #endregion
    }
}
