using System;
using System.Drawing;
using System.IO;

namespace SoltaZa.SmartClock
{
	/// <summary>
	/// The five pictures of one clock skin. A skin is a folder holding Background.png, Hour.png, Minute.png,
	/// Second.png and Dot.png; the folder Skins beside the program holds the default skin, and each folder
	/// inside it another skin named after the folder.
	/// </summary>
	public class SkinResource
	{
		public string Name;
		public Image BackgroundImage;
		public Image HourPointerImage;
		public Image MinutePointerImage;
		public Image SecondPointerImage;
		public Image DotImage;

		public SkinResource(string folder)
		{
			Name = Path.GetFileName(folder);
			BackgroundImage = Image.FromFile(Path.Combine(folder, "Background.png"));
			HourPointerImage = Image.FromFile(Path.Combine(folder, "Hour.png"));
			MinutePointerImage = Image.FromFile(Path.Combine(folder, "Minute.png"));
			SecondPointerImage = Image.FromFile(Path.Combine(folder, "Second.png"));
			DotImage = Image.FromFile(Path.Combine(folder, "Dot.png"));
		}

		public static SkinResource GetDefault()
		{
			return new SkinResource(SkinManager.SkinPath);
		}
	}
}
