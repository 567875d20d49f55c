/*
 * Event data holding one ResourceNode. The internal constructor sets it and it is read-only
 * afterwards, so only code in this assembly can create instances.
 */
using System;

namespace FenmeNo.BBT.Client.UI
{
    /// <summary>
    /// Represents the data of a <see cref="ResourceNode"/> event.
    /// </summary>
    public class ResourceNodeEventArgs : EventArgs
    {
        #region Fields

        private ResourceNode node;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="ResourceNode"/>.
        /// </summary>
        public ResourceNode Node
        {
            get
            {
                return this.node;
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceNodeEventArgs"/> class.
        /// </summary>
        /// <param name="node">The Node.</param>
        internal ResourceNodeEventArgs(ResourceNode node)
            : base()
        {
            // Stored as given, including null.
            this.node = node;
        }
        #endregion
    }
}
