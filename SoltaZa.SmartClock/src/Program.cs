/*
 * Runs the clock form, built with a SkinManager, as the main window.
 */
using System;
using System.Windows.Forms;

namespace SoltaZa.SmartClock
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new ClockForm(new SkinManager()));
		}
	}
}
