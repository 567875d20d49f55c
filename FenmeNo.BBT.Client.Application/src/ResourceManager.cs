/*
 * Tracks the resources linked to the current document in ResourceList. Local entries are files not
 * yet uploaded; service entries carry a server ID and URL. The add methods accept only files that
 * exist on disk and that the explorer's TRACEPanel reports. They skip any file whose name and size
 * match an entry already listed. FileUploaded turns a local entry into a service entry, and the
 * two list properties work out what still has to be downloaded or uploaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenmeNo.BBT.Client.TBTAgent;

namespace FenmeNo.BBT.Client.Application
{
    public class ResourceManager
    {
        public TBTAgent.LinkedResourceList ResourceList { get; set; }
        /// <summary>
        /// Lists service entries whose local file is missing or whose length differs from the
        /// recorded Size. For example, an entry with Size 1024 and a 1000-byte file on disk is
        /// listed. Returns null, not an empty array, when nothing needs downloading.
        /// </summary>
        public TBTAgent.LinkedResource[] DownloadingList
        {
            get
            {
                List<TBTAgent.LinkedResource> result = new List<TBTAgent.LinkedResource>();
                foreach (TBTAgent.ServiceLinkedResource file in ResourceList.OfType<TBTAgent.ServiceLinkedResource>())
                {
                    if (!isFileExist(file.LocalPath, file.Size))
                    {
                        result.Add(file);
                    }
                }
                if (result.Count > 0)
                {
                    return result.ToArray();
                }
                else return null;
            }
        }


        /// <summary>
        /// Lists every local entry, since none has been uploaded yet; it also returns null when
        /// there are none.
        /// </summary>
        public TBTAgent.LinkedResource[] UploadingList
        {
            get
            {
                List<TBTAgent.LinkedResource> result = new List<TBTAgent.LinkedResource>();
                foreach (TBTAgent.LinkedResource res in ResourceList)
                {
                    if (res is LocalLinkedResource)
                    {
                        result.Add(res as LocalLinkedResource);
                    }
                }

                if (result.Count > 0)
                {
                    return result.ToArray();
                }
                else return null;
            }
        }

        /// <summary>
        /// Only code in this assembly can create one; ApplicationCache does so once.
        /// </summary>
        internal ResourceManager()
        {
            ResourceList = new LinkedResourceList();
        }


        /// <summary>
        /// Replaces the local entry for filePath with a service entry holding the server id and
        /// url. Nothing happens when no local entry matches that path.
        /// </summary>
        public void FileUploaded(string filePath, string url, long id)
        {
            LocalLinkedResource localres = getLocalResource(filePath);
            if (localres != null)
            {
                ServiceLinkedResource res = TBTAgent.LinkedResource.NewServiceResource();
                res.ID = id;
                res.LocalPath = filePath;
                res.URL = url;

                // If the file has vanished, Size keeps its default of 0, so DownloadingList will
                // later report this entry.
                FileInfo file = new FileInfo(filePath);
                if (file.Exists)
                {
                    res.Size = file.Length;
                }

                // Remove then Add moves the entry to the end of the list.
                ResourceList.List.Remove(localres);
                ResourceList.List.Add(res);
            }
        }

        public void LocalFileAdded(string filePath)
        {
            FileInfo file = new FileInfo(filePath);
            if (!file.Exists)
            {
                return;
            }

            // The explorer check needs ApplicationCache.Instance.ExplorerPanel to be assigned
            // before this is called.
            if (ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.Exists(filePath))
            {
                // The path check only looks at local entries; resAlreadyLinked below also catches
                // service entries and same-named files from other folders.
                LocalLinkedResource res = getLocalResource(filePath);
                if (res == null)
                {
                    //不能包含已经关联过的资源
                    if (!resAlreadyLinked(filePath))
                    {
                        TBTAgent.LocalLinkedResource linkedRes = TBTAgent.LinkedResource.NewLocalResource();
                        linkedRes.LocalPath = filePath;
                        linkedRes.Size = file.Length;

                        ResourceList.List.Add(linkedRes);
                    }
                }
            }
        }

        /// <summary>
        /// Only a local entry is removed; a service entry with the same path is left in place.
        /// </summary>
        public void LocalFileRemoved(string filePath)
        {
            LocalLinkedResource res = getLocalResource(filePath);
            if (res != null)
            {
                ResourceList.List.Remove(res);
            }
        }

        public void ServiceFileAdded(string filePath, long id, string url)
        {
            FileInfo file = new FileInfo(filePath);
            if (!file.Exists)
            {
                return;
            }

            // Uses the same existence, explorer and duplicate checks as LocalFileAdded, but for
            // service entries.
            if (ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.Exists(filePath))
            {
                ServiceLinkedResource res = getServiceResource(filePath);
                if (res == null)
                {
                    //不能包含已经关联过的资源
                    if (!resAlreadyLinked(filePath))
                    {
                        ServiceLinkedResource linkedRes = new ServiceLinkedResource();
                        linkedRes.ID = id;
                        linkedRes.LocalPath = filePath;
                        linkedRes.Size = file.Length;
                        linkedRes.URL = url;

                        ResourceList.List.Add(linkedRes);
                    }
                }
            }
        }

        /// <summary>
        /// Only a service entry is removed; a local entry with the same path is left in place.
        /// </summary>
        public void ServiceFileRemoved(string filePath)
        {
            ServiceLinkedResource res = getServiceResource(filePath);
            if (res != null)
            {
                ResourceList.List.Remove(res);
            }
        }

        /// <summary>
        /// True only when the file exists and its length equals the expected size.
        /// </summary>
        private bool isFileExist(string file, long size)
        {
            FileInfo info = new FileInfo(file);
            if (info.Exists)
            {
                return info.Length == size;
            }
            else return false;
        }

        private LocalLinkedResource getLocalResource(string filePath)
        {
            LocalLinkedResource result = null;
            foreach (TBTAgent.LinkedResource res in ResourceList)
            {
                if (res is LocalLinkedResource)
                {
                    // Paths are compared without regard to letter case, and the first matching
                    // local entry is returned.
                    if (res.LocalPath.ToLower() == filePath.ToLower())
                    {
                        result = res as LocalLinkedResource;
                        break;
                    }
                }
            }
            return result;
        }

        private ServiceLinkedResource getServiceResource(string filePath)
        {
            ServiceLinkedResource result = null;
            foreach (TBTAgent.LinkedResource res in ResourceList)
            {
                if (res is ServiceLinkedResource)
                {
                    // Compared case-insensitively like getLocalResource, and the first matching
                    // service entry is returned.
                    if (res.LocalPath.ToLower() == filePath.ToLower())
                    {
                        result = res as ServiceLinkedResource;
                        break;
                    }
                }
            }
            return result;
        }

        //不能包含已经关联过的资源，只判断名称和大小，避免相同的资源出现在列表中
        private bool resAlreadyLinked(string file)
        {
            // Matches any entry, local or service, by file name and size only, ignoring the
            // folder.
            FileInfo info = new FileInfo(file);
            bool flag = false;
            foreach (TBTAgent.LinkedResource res in ResourceList)
            {
                // The name is the text after the last backslash. For example, an entry
                // "C:\a\x.png" of 500 bytes matches a new file "D:\b\x.png" of 500 bytes. The loop
                // keeps scanning after a match, but the result stays true.
                if (res.LocalPath.Substring(res.LocalPath.LastIndexOf("\\") + 1) == info.Name && res.Size == info.Length)
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
