/*
 * Tree node that adds a DirectoryInfo to the shared error-tracking base; it stays null until
 * assigned.
 */
namespace FenmeNo.BBT.Client.UI
{
    using System.IO;

    public class DirectoryNode : ExplorerNodeBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets DirectoryInfo
        /// </summary>
        public DirectoryInfo DirectoryInfo { get; set; }

        #endregion
    }
}
