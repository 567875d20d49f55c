/*
 * Keeps resource details in memory, keyed by resource ID, for the life of the object.
 */
using System.Collections.Generic;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Client.Application
{
    public class ResourceCache
    {
        public void AddCache(long id, ResourceDetail detail)
        {
            // The first detail stored for an ID wins; adding the same ID again is silently ignored
            // instead of replacing it or throwing.
            if (!cacheList.ContainsKey(id))
            {
                cacheList.Add(id, detail);
            }
        }

        public ResourceDetail GetDetail(long id)
        {
            ResourceDetail res = null;
            // An unknown ID returns null.
            cacheList.TryGetValue(id,out res);
            return res;
        }

        private Dictionary<long, ResourceDetail> cacheList = new Dictionary<long, ResourceDetail>();
    }
}
