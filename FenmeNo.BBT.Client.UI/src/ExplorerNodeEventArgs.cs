/*
 * Event data for ExplorerNodeBase events such as ErrorChanged, holding the node whose state
 * changed. The node is set once in the internal constructor and has no setter, so handlers cannot
 * replace it.
 */
using System;

namespace FenmeNo.BBT.Client.UI
{
    /// <summary>
    /// Represents the data of an <see cref="ExplorerNodeBase"/> event.
    /// </summary>
    public class ExplorerNodeEventArgs : EventArgs
    {
        #region Fields

        private ExplorerNodeBase node;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="ExplorerNodeBase"/>.
        /// </summary>
        public ExplorerNodeBase Node
        {
            get
            {
                return this.node;
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorerNodeEventArgs"/> class.
        /// </summary>
        /// <param name="node">The <see cref="ExplorerNodeBase"/>.</param>
        internal ExplorerNodeEventArgs(ExplorerNodeBase node)
            : base()
        {
            // No null check here; a null argument yields args whose Node is null.
            this.node = node;
        }
        #endregion
    }
}
