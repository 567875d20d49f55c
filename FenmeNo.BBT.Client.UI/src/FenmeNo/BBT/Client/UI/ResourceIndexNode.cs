/*
 * A tree node for one resource index (subject, grade, edition, unit or lesson).
 */
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Client.UI
{
    public class ResourceIndexNode : ExplorerNodeBase
    {
        /// <summary>
        /// ResourceIndex
        /// </summary>
        public ResourceIndex ResourceIndex { get; set; }

        public ResourceIndexNode()
        {
            this.ResourceIndex = new ResourceIndex();
        }
    }
}
