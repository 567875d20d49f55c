/*
 * Holds one shared instance that bundles the startup parameters, the user, the forms, the
 * directory and resource managers, the resource cache and the current TBT and TBK file names. The
 * instance is built on the first read of Instance. Building it creates every member except
 * ExplorerPanel and the two file-name strings, which stay null until assigned. Because the
 * constructor builds a DirectoryManager, that first read also deletes and recreates folders on
 * disk.
 */
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.Client.UI;

namespace FenmeNo.BBT.Client.Application
{
    public class ApplicationCache
    {
        private static ApplicationCache instance = null;
        private static object asyncObj = new object();
        private ApplicationCache()
        {
            StartupParameter = new ApplicationStartupParameter();
            User = new User();
            InfoForm = new InfoForm();
            DirectoryManager = new DirectoryManager();
            ResourceManager = new ResourceManager();
            ResourceCache = new ResourceCache();
            ResCouresware = new Resource();
            WaitingForm = new WaitingForm();
            UploadingConfirmForm = new UploadingConfirmForm();
        }

        public static ApplicationCache Instance
        {
            get
            {
                // Every read takes the lock, so only the first caller builds the instance and
                // every later caller gets the same object; the inner lock on the same object is
                // re-entrant and only nests.
                lock (asyncObj)
                {
                    if (instance == null)
                    {
                        lock (asyncObj)
                        {
                            instance = new ApplicationCache();
                        }
                    }

                    return instance;
                }
            }
        }

        public ApplicationStartupParameter StartupParameter { get; set; }
        public User User { get; set; }
        /// <summary>
        /// Not set by the constructor; ResourceManager.LocalFileAdded and ServiceFileAdded read
        /// through it, so it must be assigned before either is called.
        /// </summary>
        public ExplorerPanel ExplorerPanel { get; set; }
        public InfoForm InfoForm { get; set; }
        public DirectoryManager DirectoryManager { get; set; }
        public ResourceManager ResourceManager { get; set; }
        public ResourceCache ResourceCache { get; set; }
        public string CurrentTBTFile { get; set; }
        public string CurrentTBKFile { get; set; }
        public Resource ResCouresware { get; set; }
        public WaitingForm WaitingForm { get; set; }
        public UploadingConfirmForm UploadingConfirmForm { get; set; }
    }
}
