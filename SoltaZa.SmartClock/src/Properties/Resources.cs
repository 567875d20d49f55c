/*
 * Gives typed access to two menu bitmaps; each getter asks the shared ResourceManager by name and
 * casts, so a name it cannot find yields a null Bitmap.
 */
namespace SoltaZa.SmartClock.Properties
{
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// The menu pictures embedded as SoltaZa.SmartClock.Properties.Resources.resources.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan = new ResourceManager("SoltaZa.SmartClock.Properties.Resources", typeof(Resources).Assembly);

		internal static Bitmap clock_small
		{
			get { return (Bitmap)resourceMan.GetObject("clock_small"); }
		}

		internal static Bitmap draw_small
		{
			get { return (Bitmap)resourceMan.GetObject("draw_small"); }
		}
	}
}
