using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SoltaZa.SmartClock
{
	/// <summary>
	/// Loads every skin folder inside Skins and finds a skin by its name.
	/// </summary>
	public class SkinManager
	{
		public static readonly string SkinPath = Path.Combine(Application.StartupPath, "Skins");

		private List<SkinResource> skins = new List<SkinResource>();

		public SkinManager()
		{
			string[] folders = Directory.GetDirectories(SkinPath);
			Array.Sort(folders);
			foreach (string folder in folders)
				skins.Add(new SkinResource(folder));
		}

		public IEnumerable<SkinResource> SkinList
		{
			get { return skins; }
		}

		public SkinResource GetResource(string name)
		{
			return skins.Find(delegate(SkinResource sr) { return sr.Name == name; });
		}
	}
}
