/*
 * Tree node base that keeps one error flag and raises ErrorChanged only when that flag actually
 * changes. The HasError setter compares against the stored field, stores the new value, then
 * notifies subscribers with an ExplorerNodeEventArgs wrapping this node. Handlers therefore
 * already see the updated HasError when called. Subclasses inherit both the flag and the event.
 */
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public class ExplorerNodeBase : TreeNode
    {
        #region Fields

        private bool hasError;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether has any error or not.
        /// </summary>
        public bool HasError
        {
            get
            {
                return this.hasError;
            }
            set
            {
                // Assigning the current value again does nothing, so handlers fire only on a real
                // false-to-true or true-to-false transition.
                if (this.hasError != value)
                {
                    this.hasError = value;

                    // With no subscribers the event is null, and this check skips raising rather
                    // than throwing.
                    if (this.ErrorChanged != null)
                    {
                        this.ErrorChanged(this, new ExplorerNodeEventArgs(this));
                    }
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the error state is changed.
        /// </summary>
        public event ExplorerNodeEventHandler ErrorChanged;

        #endregion
    }

    /// <summary>
    /// Represents the method that will handle the Event of the <see cref="ExplorerNodeBase"/>
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="ExplorerNodeEventArgs"/> that contains the event-data.</param>
    public delegate void ExplorerNodeEventHandler(object sender, ExplorerNodeEventArgs e);
}
