/*
 * Turns presenter clicks into calls on the main form's trace panel and document. Every handler
 * first calls SuspendMove, so a running movement is halted before any step, final move or cleanup
 * follows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TraceBook
{
	/// <summary>
	/// Panel with buttons that control the movement of an object.
	/// </summary>
	public class MoveControl : System.Windows.Forms.Panel
	{
		private Button buttonPosMove;
		private Button buttonNegMove;
		private Button buttonSuspend;
		private Button buttonExit;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set once in the constructor and never null-checked; every click handler reaches the
		/// trace panel and document through it.
		/// </summary>
		private MainForm mainForm;

		public MoveControl(MainForm form)
		{
			mainForm = form;
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonExit = new System.Windows.Forms.Button();
			this.buttonPosMove = new System.Windows.Forms.Button();
			this.buttonNegMove = new System.Windows.Forms.Button();
			this.buttonSuspend = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonNegMove
			// 
			this.buttonNegMove.Location = new System.Drawing.Point(0, 0);
			this.buttonNegMove.Name = "buttonNegMove";
			this.buttonNegMove.Size = new System.Drawing.Size(72, 32);
			this.buttonNegMove.TabIndex = 0;
			this.buttonNegMove.Text = "后退";
			this.buttonNegMove.Click += new System.EventHandler(this.buttonNegMove_Click);
			// 
			// buttonPosMove
			// 
			this.buttonPosMove.Location = new System.Drawing.Point(144, 0);
			this.buttonPosMove.Name = "buttonPosMove";
			this.buttonPosMove.Size = new System.Drawing.Size(72, 32);
			this.buttonPosMove.TabIndex = 1;
			this.buttonPosMove.Text = "前进";
			this.buttonPosMove.Click += new System.EventHandler(this.buttonPosMove_Click);
			// 
			// buttonSuspend
			// 
			this.buttonSuspend.Location = new System.Drawing.Point(72, 0);
			this.buttonSuspend.Name = "buttonSuspend";
			this.buttonSuspend.Size = new System.Drawing.Size(72, 32);
			this.buttonSuspend.TabIndex = 0;
			this.buttonSuspend.Text = "暂停";
			this.buttonSuspend.Click += new System.EventHandler(this.buttonSuspend_Click);
			// 
			// buttonExit
			// 
			this.buttonExit.Location = new System.Drawing.Point(216, 0);
			this.buttonExit.Name = "buttonExit";
			this.buttonExit.Size = new System.Drawing.Size(72, 32);
			this.buttonExit.TabIndex = 0;
			this.buttonExit.Text = "退出";
			this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
			// 
			// MoveControl
			// 
			this.ClientSize = new System.Drawing.Size(286, 32);
			this.Controls.Add(this.buttonExit);
			this.Controls.Add(this.buttonSuspend);
			this.Controls.Add(this.buttonNegMove);
			this.Controls.Add(this.buttonPosMove);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Halts any running movement first, then asks the trace panel to move the object forward.
		/// </summary>
		private void buttonPosMove_Click(object sender, System.EventArgs e)
		{
			mainForm.tracePanel.SuspendMove();
			mainForm.tracePanel.PosMoveObject();
		}

		private void buttonSuspend_Click(object sender, System.EventArgs e)
		{
			mainForm.tracePanel.SuspendMove();
		}

		private void buttonNegMove_Click(object sender, System.EventArgs e)
		{
			mainForm.tracePanel.SuspendMove();
			mainForm.tracePanel.NegMoveObject();
		}

		/// <summary>
		/// The movement is halted before the jump to the final position, and the document's
		/// movement state is cleared only after that jump; Hide leaves the panel undisposed.
		/// </summary>
		private void buttonExit_Click(object sender, System.EventArgs e)
		{
			mainForm.tracePanel.SuspendMove();
			mainForm.tracePanel.MoveToEnd();
			mainForm.traceBookDoc.MoveCleanup();
			this.Hide();
		}
	}
}
