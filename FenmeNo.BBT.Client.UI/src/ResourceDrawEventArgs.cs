/*
 * Event data for drawing a resource: the node to draw plus where and how large to draw it. All
 * three values are fixed in the internal constructor and exposed only through getters, so a
 * handler reads one unchanging snapshot. Node is typed as ExplorerNodeBase, so any explorer node,
 * not only a ResourceNode, can be passed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    /// <summary>
    /// Represents the data for drawing a <see cref="ResourceNode"/>.
    /// </summary>
    public class ResourceDrawEventArgs : EventArgs
    {
        #region Field

        private ExplorerNodeBase node;
        
        /// <summary>
        /// Point and Size are structs, so these fields hold their own copies, and later changes to
        /// the caller's variables do not reach them.
        /// </summary>
        private Point location;
        private Size size;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="ExplorerNodeBase"/> to draw.
        /// </summary>
        public ExplorerNodeBase Node
        {
            get
            {
                return this.node;
            }
        }

        /// <summary>
        /// Gets the <see cref="Point"/> to draw the <see cref="ResourceNode"/> at.
        /// </summary>
        public Point Location
        {
            get
            {
                return this.location;
            }
        }

        /// <summary>
        /// Gets the <see cref="Size"/> of the <see cref="ResourceNode"/>.
        /// </summary>
        public Size Size
        {
            get
            {
                return this.size;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceDrawEventArgs"/> class.
        /// </summary>
        /// <param name="node">The <see cref="ExplorerNodeBase"/>.</param>
        /// <param name="location">The Location.</param>
        /// <param name="size">The Size.</param>
        internal ResourceDrawEventArgs(ExplorerNodeBase node, Point location, Size size)
            : base()
        {
            this.node = node;

            // Stored without checks; a zero or negative size passes through unchanged.
            this.location = location;
            this.size = size;
        }
        #endregion
    }
}
