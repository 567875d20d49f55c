/*
 * The event data for index and directory nodes, and the handler delegates of the explorer's events.
 */
using System;

namespace FenmeNo.BBT.Client.UI
{
    /// <summary>
    /// Represents the data of a <see cref="ResourceIndexNode"/> event.
    /// </summary>
    public class ResourceIndexNodeEventArgs : EventArgs
    {
        private ResourceIndexNode node;

        public ResourceIndexNode Node
        {
            get { return this.node; }
        }

        internal ResourceIndexNodeEventArgs(ResourceIndexNode node)
        {
            this.node = node;
        }
    }

    /// <summary>
    /// Represents the data of a <see cref="DirectoryNode"/> event.
    /// </summary>
    public class DirectoryNodeEventArgs : EventArgs
    {
        private DirectoryNode node;

        public DirectoryNode Node
        {
            get { return this.node; }
        }

        internal DirectoryNodeEventArgs(DirectoryNode node)
        {
            this.node = node;
        }
    }

    public delegate void ResourceIndexNodeEventHandler(object sender, ResourceIndexNodeEventArgs e);

    public delegate void DirectoryNodeEventHandler(object sender, DirectoryNodeEventArgs e);

    public delegate void DriverNodeEventHandler(object sender, DriverNodeEventArgs e);

    public delegate void ResourceNodeEventHandler(object sender, ResourceNodeEventArgs e);

    public delegate void FileNodeEventHandler(object sender, FileNodeEventArgs e);

    public delegate void ResourceDrawEventHandler(object sender, ResourceDrawEventArgs e);
}
