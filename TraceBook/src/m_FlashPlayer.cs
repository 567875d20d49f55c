/*
 * The Flash player the canvas shows over a linked .swf: a control filled by the Flash ActiveX
 * control axShockwaveFlash1. The canvas sets the movie, places and shows the player, and replaces
 * it with a new one when the page changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook
{
	public class m_FlashPlayer : System.Windows.Forms.UserControl
	{
		public AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;

		public m_FlashPlayer()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
			this.SuspendLayout();
			this.axShockwaveFlash1.Dock = DockStyle.Fill;
			this.axShockwaveFlash1.Name = "axShockwaveFlash1";
			this.Controls.Add(this.axShockwaveFlash1);
			this.Name = "m_FlashPlayer";
			this.Size = new Size(320, 240);
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
