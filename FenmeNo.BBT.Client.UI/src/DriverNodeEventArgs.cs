/*
 * Event data carrying one DriverNode, assigned once by the internal constructor and readable only
 * through Node.
 */
using System;

namespace FenmeNo.BBT.Client.UI
{
    /// <summary>
    /// Represents the data of a <see cref="DriverNode"/> event.
    /// </summary>
    public class DriverNodeEventArgs : EventArgs
    {
        #region Fields

        private DriverNode node;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="DriverNode"/>.
        /// </summary>
        public DriverNode Node
        {
            get
            {
                return this.node;
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverNodeEventArgs"/> class.
        /// </summary>
        /// <param name="node">The <see cref="DriverNode"/>.</param>
        internal DriverNodeEventArgs(DriverNode node)
            : base()
        {
            // Null is accepted and stored without a check.
            this.node = node;
        }
        #endregion
    }
}
