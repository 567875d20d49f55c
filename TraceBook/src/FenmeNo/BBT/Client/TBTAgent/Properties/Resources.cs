/*
 * Loads the embedded pen picture on demand through one ResourceManager shared by the whole class.
 */
namespace TraceAgent.Properties
{
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// The pen picture embedded as TraceAgent.Properties.Resources.resources.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan = new ResourceManager("TraceAgent.Properties.Resources", typeof(Resources).Assembly);

		internal static Bitmap _5700yellow
		{
			get { return (Bitmap)resourceMan.GetObject("5700yellow"); }
		}
	}
}
