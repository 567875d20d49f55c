/*
 * Directory node that also carries a DriveInfo, null until assigned, next to the inherited
 * DirectoryInfo.
 */
namespace FenmeNo.BBT.Client.UI
{
    using System.IO;

    public class DriverNode : DirectoryNode
    {
        #region Properties

        /// <summary>
        /// Gets or sets DriveInfo
        /// </summary>
        public DriveInfo DriveInfo { get; set; }

        #endregion
    }
}
