/*
 * A tree node for one local file.
 */
using System.IO;

namespace FenmeNo.BBT.Client.UI
{
    public class FileNode : ExplorerNodeBase
    {
        /// <summary>
        /// Gets or sets FileInfo
        /// </summary>
        public FileInfo FileInfo { get; set; }
    }
}
