/*
 * Sends a local file to the service in blocks and then registers it, either as a new private
 * resource or over an existing one. Both public methods go through upload, which passes the stored
 * name returned by each UploadBlock call into the next call and raises OnTransferProgress after
 * every block. The last stored name is what AddUserResource or CoverResource receive.
 */
using System;
using System.Diagnostics;
using System.IO;
using FenmeNo.BBT.API.Contract;
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.Net.Ftp;

namespace FenmeNo.BBT.Bll
{
    public class ApiBLL
    {
        private const int BlockSize = 1048576;

        public delegate void ftp_TransferProgress(object sender, TransferProgressEventArgs e);

        /// <summary>每传完一块时发生</summary>
        public event ftp_TransferProgress OnTransferProgress;

        /// <summary>上传私有资源；host、用户、密码、端口为空时传到服务本身</summary>
        public bool UploadUserResource(User user, Resource resource, ResourceDetail resourceDetail, string filePath, string hostIP, string ftpUserName, string ftpPassword, int port, out long id)
        {
            string storedName = upload(filePath);
            id = WCFHelper.Instance.APIService.AddUserResource(user, resource, resourceDetail, storedName);
            // The id also serves as the result: 0 means the service refused, and any other value
            // is the new resource's id.
            return id != 0;
        }

        /// <summary>上传文件并覆盖已有的资源</summary>
        public bool UploadResourceAanCoverFile(long resourceID, User user, Resource resource, ResourceDetail resourceDetail, string filePath, string hostIP, string ftpUserName, string ftpPassword, int port)
        {
            string storedName = upload(filePath);
            return WCFHelper.Instance.APIService.CoverResource(resourceID, user, resource, resourceDetail, storedName);
        }

        private string upload(string filePath)
        {
            string storedName = null;
            Stopwatch watch = Stopwatch.StartNew();
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                byte[] buffer = new byte[BlockSize];
                do
                {
                    // Example: a 2.5 MiB file makes three calls, of 1048576, 1048576 and 524288
                    // bytes. An empty file still makes one call with a zero-length block, because
                    // the loop tests its condition at the end.
                    int read = fs.Read(buffer, 0, buffer.Length);
                    byte[] block = new byte[read];
                    Array.Copy(buffer, block, read);
                    // The first call passes a null stored name. The exact-length copy keeps stale
                    // buffer bytes out of the last block.
                    storedName = WCFHelper.Instance.APIService.UploadBlock(storedName, Path.GetFileName(filePath.Replace('\\', '/')), block);
                    if (OnTransferProgress != null)
                        OnTransferProgress(this, new TransferProgressEventArgs(read, watch.Elapsed));
                }
                while (fs.Position < fs.Length);
            }
            return storedName;
        }
    }
}
