/*
 * Tree node that holds a Resource entity and inherits the error flag and ErrorChanged event from
 * ExplorerNodeBase.
 */
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Client.UI
{
    public class ResourceNode : ExplorerNodeBase
    {
        #region Properties

        /// <summary>
        /// Resource
        /// </summary>
        public Resource Resource { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceNode"/> class.
        /// </summary>
        public ResourceNode()
        {
            // Starts with a new Resource, so Resource is not null after construction unless a
            // caller later assigns null.
            this.Resource = new Resource();
        }

        #endregion
    }
}
