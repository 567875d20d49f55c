/*
 * Event data that carries one FileNode, fixed at construction and exposed read-only.
 */
using System;

namespace FenmeNo.BBT.Client.UI
{
    public class FileNodeEventArgs : EventArgs
    {
        #region Fields

        private FileNode node;

        #endregion

        #region Properties

        public FileNode Node
        {
            get
            {
                return this.node;
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Internal, so only code in this assembly can create these; null is stored as given.
        /// </summary>
        internal FileNodeEventArgs(FileNode node)
            : base()
        {
            this.node = node;
        }
        #endregion
    }
}
