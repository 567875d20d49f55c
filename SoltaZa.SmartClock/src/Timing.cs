/*
 * Shows a stop-watch: a Stopwatch holds the elapsed time and a 200 ms Timer only repaints the
 * label from it, so counting goes on between ticks and the display lags by at most about a fifth
 * of a second. Start/Stop toggles the Stopwatch, Reset stops and zeroes it, and each click
 * repaints at once. Closing the form stops the timer and exits the application.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SoltaZa.SmartClock
{
	/// <summary>
	/// The stop-watch view: Start/Stop runs and halts the count, Reset sets it back to zero. Closing the
	/// view ends the program, as the analog clock is hidden.
	/// </summary>
	public class Timing : Form
	{
		private Button buttonStart = new Button();
		private Button buttonReset = new Button();
		private Label labelElapsed = new Label();
		private Timer timer = new Timer();
		private Stopwatch watch = new Stopwatch();

		public Timing()
		{
			this.Text = "Timing";
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(200, 90);
			buttonStart.SetBounds(10, 10, 85, 24);
			buttonStart.Text = "Start/Stop";
			buttonStart.Click += delegate { if (watch.IsRunning) watch.Stop(); else watch.Start(); ShowElapsed(); };
			buttonReset.SetBounds(105, 10, 85, 24);
			buttonReset.Text = "Reset";
			buttonReset.Click += delegate { watch.Reset(); ShowElapsed(); };
			labelElapsed.SetBounds(10, 40, 180, 45);
			labelElapsed.TextAlign = ContentAlignment.MiddleCenter;
			labelElapsed.Font = new Font("Arial", 24F, FontStyle.Bold);
			this.Controls.AddRange(new Control[] { buttonStart, buttonReset, labelElapsed });
			ShowElapsed();
			timer.Interval = 200;
			timer.Tick += delegate { ShowElapsed(); };
			timer.Start();
			this.FormClosed += delegate { timer.Stop(); Application.Exit(); };
		}

		private void ShowElapsed()
		{
			TimeSpan t = watch.Elapsed;
			// Hours come from TotalHours so they do not wrap at 24; minutes and seconds are
			// components, truncated: 1 h 2 min 3.7 s shows "01:02:03".
			labelElapsed.Text = string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
		}
	}
}
