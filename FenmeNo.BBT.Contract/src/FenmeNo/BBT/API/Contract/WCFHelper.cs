/*
 * Builds one channel to the lesson/resource service per process, lazily, the first time Instance
 * is read. Every read of Instance takes the lock. The first caller creates the channel from the
 * APIServiceUrl app setting, and every later caller shares that same channel.
 */
using System.Configuration;
using FenmeNo.BBT.Contract.Factory;

namespace FenmeNo.BBT.API.Contract
{
    /// <summary>
    /// The one channel to the lesson/resource service, at the address in the program's config (APIServiceUrl).
    /// </summary>
    public sealed class WCFHelper
    {
        private static readonly object asyncObj = new object();
        private static WCFHelper instance = null;

        /// <summary>服务地址的配置项</summary>
        public const string UrlKey = "APIServiceUrl";

        public static WCFHelper Instance
        {
            get
            {
                // The check and the creation sit under one lock, so two threads cannot each build
                // a channel. The cost is a lock on every read, even after creation.
                lock (asyncObj)
                {
                    if (instance == null)
                    {
                        instance = new WCFHelper();
                    }
                    return instance;
                }
            }
        }

        public IAPIService APIService { get; private set; }

        private WCFHelper()
        {
            // The address is read only once, when the singleton is built, so a later change to the
            // config has no effect. AppSettings returns null for an absent key, and that null is
            // what reaches CreatePortalService.
            APIService = WCFFactory.CreatePortalService<IAPIService>(ConfigurationManager.AppSettings[UrlKey]);
        }
    }
}
