using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoltaZa.SmartClock
{
	/// <summary>
	/// The count-down view: the user sets minutes and starts; the rest is shown every second and the
	/// count stops at 00:00. Closing the view ends the program, as the analog clock is hidden.
	/// </summary>
	public class CountTime : Form
	{
		private NumericUpDown numericMinutes = new NumericUpDown();
		private Button buttonStart = new Button();
		private Label labelLeft = new Label();
		private Timer timer = new Timer();
		private DateTime end;

		public CountTime()
		{
			this.Text = "Count Time";
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(200, 90);
			numericMinutes.SetBounds(10, 10, 60, 24);
			numericMinutes.Maximum = 999;
			numericMinutes.Value = 5;
			buttonStart.SetBounds(80, 10, 110, 24);
			buttonStart.Text = "Start";
			buttonStart.Click += new EventHandler(buttonStart_Click);
			labelLeft.SetBounds(10, 40, 180, 45);
			labelLeft.TextAlign = ContentAlignment.MiddleCenter;
			labelLeft.Font = new Font("Arial", 24F, FontStyle.Bold);
			labelLeft.Text = "00:00";
			this.Controls.AddRange(new Control[] { numericMinutes, buttonStart, labelLeft });
			timer.Interval = 1000;
			timer.Tick += delegate { ShowLeft(DateTime.Now); };
			this.FormClosed += delegate { timer.Stop(); Application.Exit(); };
		}

		private void buttonStart_Click(object sender, EventArgs e)
		{
			end = DateTime.Now.AddMinutes((double)numericMinutes.Value);
			ShowLeft(DateTime.Now);
			timer.Start();
		}

		private void ShowLeft(DateTime now)
		{
			TimeSpan left = end - now;
			if (left <= TimeSpan.Zero)
			{
				left = TimeSpan.Zero;
				timer.Stop();
			}
			labelLeft.Text = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
		}
	}
}
