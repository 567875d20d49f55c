/*
 * Hosts a WritingControl that fills the client area of a fixed-size window centred on screen, with
 * a small image panel in the top-right corner; the control is sized once in the constructor and is
 * not resized later.
 */
using System.Windows.Forms;

namespace TraceBook
{
	public class WritingForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private WritingControl wc = new WritingControl();
		private string str_path = Application.StartupPath;

		public WritingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // This must follow InitializeComponent, which sets ClientSize to 994 by 748, and the
            // fixed border keeps that size.
            this.wc.Size = this.ClientSize;
			// Added after panel1, so it sits below the panel in z-order and the panel stays
			// visible over it.
			this.Controls.Add(wc);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WritingForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Location = new System.Drawing.Point(925, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(71, 28);
			this.panel1.TabIndex = 0;
			// 
			// WritingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(994, 748);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WritingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "元素周期表";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
