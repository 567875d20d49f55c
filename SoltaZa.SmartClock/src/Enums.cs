namespace SoltaZa.SmartClock
{
	/// <summary>
	/// Language indexes 0-20 as stored in HKCU\SOFTWARE\Really\language, in the order the other tools use.
	/// </summary>
	public class Enums
	{
		public enum language
		{
			Chinese, ChinaT, English, Russian, German, Turkish, Arabic, Dutch, Hungarian, Korean, Italian,
			Spanish, Portugese, Japan, Polish, Sweden, Spanish_ESS, France, Greek, Spanish_LACCN, Estonia
		}
	}
}
