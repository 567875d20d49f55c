/*
 * Static shortcuts that upload a private resource through a fresh ApiBLL that has no progress
 * listener.
 */
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Bll
{
    public static class PrivageResourceHelper
    {
        public static void Upload(User user, Resource resource, ResourceDetail resourceDetail, string filePath, string hostIP, string ftpUserName, string ftpPassword, int port)
        {
            // The returned id is dropped, so a refused upload goes unnoticed here unless it
            // throws.
            UploadAndGetID(user, resource, resourceDetail, filePath, hostIP, ftpUserName, ftpPassword, port);
        }

        /// <summary>上传并返回资源编号，失败时返回 0</summary>
        public static long UploadAndGetID(User user, Resource resource, ResourceDetail resourceDetail, string filePath, string hostIP, string ftpUserName, string ftpPassword, int port)
        {
            long id;
            new ApiBLL().UploadUserResource(user, resource, resourceDetail, filePath, hostIP, ftpUserName, ftpPassword, port, out id);
            // id is 0 when the service refused the resource. Exceptions from reading the file or
            // calling the service reach the caller.
            return id;
        }
    }
}
