using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoltaZa.SmartClock
{
	/// <summary>
	/// The digital view: the time of day, refreshed every second. The analog clock hides itself when it
	/// shows this view, so closing the view ends the program.
	/// </summary>
	public class DigitalClock : Form
	{
		private Label labelTime = new Label();
		private Timer timer = new Timer();

		public DigitalClock()
		{
			this.Text = "Digital Clock";
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(200, 60);
			labelTime.Dock = DockStyle.Fill;
			labelTime.TextAlign = ContentAlignment.MiddleCenter;
			labelTime.Font = new Font("Arial", 24F, FontStyle.Bold);
			labelTime.Text = DateTime.Now.ToString("HH:mm:ss");
			this.Controls.Add(labelTime);
			timer.Interval = 1000;
			timer.Tick += delegate { labelTime.Text = DateTime.Now.ToString("HH:mm:ss"); };
			timer.Start();
			this.FormClosed += delegate { timer.Stop(); Application.Exit(); };
		}
	}
}
