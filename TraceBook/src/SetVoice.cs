/*
 * Runs a borderless dialog where the user picks an audio file and a start and stop time, hands the
 * file to a MediaPlayer and confirms. The caller presets strTarget and the times, directly or
 * through SetVoiceTarget, SetStartTime and SetStopTime, before showing it, and Load then opens
 * that file on the player. Browsing or editing the path reopens the player, resets the range to
 * the whole file and records its Length, which OK uses as the upper bound. After an OK close the
 * caller reads getVoice, GetStartTime and GetStopTime. Dragging a strip along the top moves the
 * window, and releasing near the top-right corner closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenmeNo.BBT.Client.UI;
using Object = System.Object;

namespace TraceBook
{
	/// <summary>
	/// Summary description for SetVoice.
	/// </summary>
	public class SetVoice : System.Windows.Forms.Form
	{
        public event TRACEPanelObjectDrawingEventHandler LinkAdded;
        public event TRACEPanelObjectDrawingEventHandler LinkRemoved;

		/// <summary>
		/// Holds the chosen path; Load reads it and OK overwrites it with the text box.
		/// </summary>
		public string strTarget="";
		public double StartTime, StopTime;
		/// <summary>
		/// Length reported by the player for the current file, set by Load, browsing or validation,
		/// and checked by OK against StopTime.
		/// </summary>
		private double Length;
		/// <summary>
		/// The path whose range the boxes hold (set by Load, browsing and validation); validating the
		/// same path again keeps the range.
		/// </summary>
		private string m_strLoadedTarget = "";

		private System.Windows.Forms.OpenFileDialog openDlg;
		private System.Windows.Forms.Button button_OK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox_LinkTarget;
		private Button button_SetVoice;
		private MainForm mainForm;
		private TextBox textBoxStartTime;
		private TextBox textBoxStopTime;
		private Label label_target;
		private Label label_start;
		private Label label_end;
		private Button button_Cancel;
		public MediaPlayer m_MultiMediaPlayer;

		private bool m_bDragging = false;
		/// <summary>
		/// Last cursor position in screen coordinates, so each MouseMove moves the form by the
		/// change since the previous event.
		/// </summary>
		private Point m_ptPrev = new Point(0,0);
		
		public SetVoice(string target, MainForm parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			strTarget = target;
			mainForm = parent;

			// One player serves the whole dialog; Setup and Cleanup are called around each file
			// change.
			m_MultiMediaPlayer = new MediaPlayer(this, null);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetVoice));
            this.label_target = new System.Windows.Forms.Label();
            this.openDlg = new System.Windows.Forms.OpenFileDialog();
            this.button_SetVoice = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.textBox_LinkTarget = new System.Windows.Forms.TextBox();
            this.label_start = new System.Windows.Forms.Label();
            this.label_end = new System.Windows.Forms.Label();
            this.textBoxStartTime = new System.Windows.Forms.TextBox();
            this.textBoxStopTime = new System.Windows.Forms.TextBox();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_target
            // 
            this.label_target.BackColor = System.Drawing.Color.Transparent;
            this.label_target.Font = new System.Drawing.Font("Arial", 9F);
            this.label_target.Location = new System.Drawing.Point(16, 40);
            this.label_target.Name = "label_target";
            this.label_target.Size = new System.Drawing.Size(344, 16);
            this.label_target.TabIndex = 1;
            this.label_target.Text = "输入链接对象或点击浏览按钮选择：";
            this.label_target.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // button_SetVoice
            // 
            this.button_SetVoice.BackColor = System.Drawing.Color.Transparent;
            this.button_SetVoice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_SetVoice.BackgroundImage")));
            this.button_SetVoice.Font = new System.Drawing.Font("Arial", 9F);
            this.button_SetVoice.ForeColor = System.Drawing.Color.White;
            this.button_SetVoice.Location = new System.Drawing.Point(336, 64);
            this.button_SetVoice.Name = "button_SetVoice";
            this.button_SetVoice.Size = new System.Drawing.Size(61, 23);
            this.button_SetVoice.TabIndex = 2;
            this.button_SetVoice.Text = "浏览...";
            this.button_SetVoice.UseVisualStyleBackColor = false;
            this.button_SetVoice.Click += new System.EventHandler(this.button_SetVoice_Click);
            // 
            // button_OK
            // 
            this.button_OK.BackColor = System.Drawing.Color.Transparent;
            this.button_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_OK.BackgroundImage")));
            this.button_OK.Font = new System.Drawing.Font("Arial", 9F);
            this.button_OK.ForeColor = System.Drawing.Color.White;
            this.button_OK.Location = new System.Drawing.Point(240, 136);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(62, 23);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = false;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // textBox_LinkTarget
            // 
            this.textBox_LinkTarget.Font = new System.Drawing.Font("Arial", 9F);
            this.textBox_LinkTarget.Location = new System.Drawing.Point(16, 64);
            this.textBox_LinkTarget.Name = "textBox_LinkTarget";
            this.textBox_LinkTarget.Size = new System.Drawing.Size(288, 21);
            this.textBox_LinkTarget.TabIndex = 0;
            this.textBox_LinkTarget.Validated += new System.EventHandler(this.textBox_LinkTarget_Validated);
            // 
            // label_start
            // 
            this.label_start.BackColor = System.Drawing.Color.Transparent;
            this.label_start.Font = new System.Drawing.Font("Arial", 9F);
            this.label_start.Location = new System.Drawing.Point(16, 96);
            this.label_start.Name = "label_start";
            this.label_start.Size = new System.Drawing.Size(72, 23);
            this.label_start.TabIndex = 6;
            this.label_start.Text = "开始:";
            this.label_start.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_end
            // 
            this.label_end.BackColor = System.Drawing.Color.Transparent;
            this.label_end.Font = new System.Drawing.Font("Arial", 9F);
            this.label_end.Location = new System.Drawing.Point(216, 96);
            this.label_end.Name = "label_end";
            this.label_end.Size = new System.Drawing.Size(80, 23);
            this.label_end.TabIndex = 7;
            this.label_end.Text = "结束:";
            this.label_end.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxStartTime
            // 
            this.textBoxStartTime.Font = new System.Drawing.Font("Arial", 9F);
            this.textBoxStartTime.Location = new System.Drawing.Point(88, 96);
            this.textBoxStartTime.Name = "textBoxStartTime";
            this.textBoxStartTime.Size = new System.Drawing.Size(112, 21);
            this.textBoxStartTime.TabIndex = 8;
            this.textBoxStartTime.Text = "0";
            // 
            // textBoxStopTime
            // 
            this.textBoxStopTime.Font = new System.Drawing.Font("Arial", 9F);
            this.textBoxStopTime.Location = new System.Drawing.Point(304, 96);
            this.textBoxStopTime.Name = "textBoxStopTime";
            this.textBoxStopTime.Size = new System.Drawing.Size(104, 21);
            this.textBoxStopTime.TabIndex = 9;
            this.textBoxStopTime.Text = "0";
            // 
            // button_Cancel
            // 
            this.button_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.button_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_Cancel.BackgroundImage")));
            this.button_Cancel.Font = new System.Drawing.Font("Arial", 9F);
            this.button_Cancel.ForeColor = System.Drawing.Color.White;
            this.button_Cancel.Location = new System.Drawing.Point(328, 136);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(62, 23);
            this.button_Cancel.TabIndex = 10;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // SetVoice
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(426, 167);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_SetVoice);
            this.Controls.Add(this.textBoxStartTime);
            this.Controls.Add(this.textBoxStopTime);
            this.Controls.Add(this.textBox_LinkTarget);
            this.Controls.Add(this.label_end);
            this.Controls.Add(this.label_start);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_target);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetVoice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置链接对象...";
            this.Load += new System.EventHandler(this.SetLinkTarget_Load);
            this.HandleCreated += new System.EventHandler(this.SetVoice_HandleCreated);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetVoice_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SetVoice_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SetVoice_MouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

		private void SetLinkTarget_Load(object sender, EventArgs e)
		{
			textBox_LinkTarget.Text = strTarget;
			m_strLoadedTarget = textBox_LinkTarget.Text;
			// Paths of five characters or fewer skip the player, so "a.mp3" is not opened here.
			if (strTarget != null && strTarget.Length > 5)
			{
				m_MultiMediaPlayer.Setup(strTarget);
				m_MultiMediaPlayer.SetStartTime(StartTime);
				m_MultiMediaPlayer.SetStopTime(StopTime);
				Length =m_MultiMediaPlayer.Length();
				// A preset stop past the end is clamped, e.g. StopTime 120 with Length 95 becomes
				// 95.
				if (StopTime > Length)
				{
					StopTime = Length;
					textBoxStopTime.Text = StopTime.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
				}
				m_MultiMediaPlayer.Command(1);
			}
		}

		private void button_SetVoice_Click(object sender, System.EventArgs e)
		{
			m_MultiMediaPlayer.Command(0);// Stop play
			// After this Cleanup, a cancelled browse leaves the player without a file.
			m_MultiMediaPlayer.Cleanup();
			openDlg.Filter = "Sound Files (*.mp3;*.wma;*.wav)|*.mp3;*.wma;*.wav";
			openDlg.FileName = "";
			openDlg.CheckFileExists = true;
			openDlg.CheckPathExists = true;
			openDlg.Multiselect = false;

			DialogResult result = openDlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				// If Setup fails, the method returns before touching the text boxes or times.
				if (!m_MultiMediaPlayer.Setup(openDlg.FileName))
					return;
				textBox_LinkTarget.Text = openDlg.FileName;
				m_strLoadedTarget = textBox_LinkTarget.Text;
				// Builds zero with the current culture's separator, e.g. "0,0" where the separator
				// is a comma, so OK can parse it with CurrentInfo.
				textBoxStartTime.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator +"0";
				textBoxStopTime.Text = m_MultiMediaPlayer.Length().ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
				StartTime = 0;
				StopTime = Length =m_MultiMediaPlayer.Length();
				m_MultiMediaPlayer.Command(1);
			}
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			strTarget = textBox_LinkTarget.Text;
			m_MultiMediaPlayer.Cleanup();
			// A path under four characters closes with OK and skips time parsing, leaving
			// StartTime and StopTime as they were.
			if (strTarget.Length < 4)
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			try
			{
				// Parsed with the current culture, matching how the boxes are filled; any
				// exception shows its message and keeps the dialog open.
				StartTime = MainForm.ParseFloat(textBoxStartTime.Text,System.Globalization.NumberFormatInfo.CurrentInfo);
				StopTime = MainForm.ParseFloat(textBoxStopTime.Text,System.Globalization.NumberFormatInfo.CurrentInfo);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}

			if (StartTime > StopTime)
			{
				// A reversed range such as 30 to 10 is rejected; StartTime becomes 10 in memory
				// only, while the box still shows 30.
				StartTime = StopTime;
				MessageBox.Show(MainForm.resource.GetString("book_voice_invalid_time"));
				return;
			}
			else if(StartTime < 0 || StopTime > Length+0.01)
			{
				// Reached when StartTime is negative or StopTime passes Length by more than 0.01;
				// with Length 95.004 a stop of 95.01 passes and 95.02 fails.
				MessageBox.Show(MainForm.resource.GetString("book_voice_invalid_time"));
				return;
			}
			
			DialogResult = DialogResult.OK;
			Close();
		}

		public void SetVoiceTarget(string name)
		{
			strTarget = name;
		}

		public void SetStartTime(string time)
		{
			try
			{
				// The input is parsed with MainForm.localFormatProvider, then redisplayed in the
				// current culture, the format OK parses with.
				StartTime = MainForm.ParseFloat(time, MainForm.localFormatProvider);
				textBoxStartTime.Text = StartTime.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
			}
			catch(Exception)
			{
				// Any parse failure falls back to zero instead of propagating.
				StartTime = 0;
				textBoxStartTime.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
			}
		}

		public void SetStopTime(string time)
		{
			try
			{
				StopTime = MainForm.ParseFloat(time, MainForm.localFormatProvider);
				textBoxStopTime.Text = StopTime.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
			}
			catch(Exception)
			{
				StopTime = 0;
				textBoxStopTime.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator +"0";
			}
		}

		public double GetStartTime()
		{
			return StartTime;
		}

		public double GetStopTime()
		{
			return StopTime;
		}
		public string getVoice()
		{
			return strTarget;
		}

		private void SetVoice_HandleCreated(object sender, System.EventArgs e)
		{
			// The handle is created before Load, so the localized texts replace the designer's
			// defaults before the form first shows.
			SwitchResource();		
		}

		private void SwitchResource()
		{
			Text = MainForm.resource.GetString("book_voice_title");
			label_target.Text = MainForm.resource.GetString("book_voice_label_target");
			button_SetVoice.Text = MainForm.resource.GetString("book_voice_button_browse");
			label_start.Text = MainForm.resource.GetString("book_voice_label_start");
			label_end.Text = MainForm.resource.GetString("book_voice_label_end");
			button_OK.Text = MainForm.resource.GetString("book_voice_button_ok");
			button_Cancel.Text = MainForm.resource.GetString("book_voice_button_cancel");
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			m_MultiMediaPlayer.Cleanup();
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void textBox_LinkTarget_Validated(object sender, System.EventArgs e)
		{
			if (textBox_LinkTarget.Text == m_strLoadedTarget)
				return;
			// An empty box is left alone, so it later takes OK's short-path branch.
			if (textBox_LinkTarget.Text.Length <= 0)
				return;
			// Closing the dialog with OK or Cancel validates every box again under Mono: the range typed stays.
			if (DialogResult != DialogResult.None)
				return;

			if (textBox_LinkTarget.Text.Length > 0 && !System.IO.File.Exists(textBox_LinkTarget.Text))
			{
				MessageBox.Show(MainForm.resource.GetString("book_voice_invalid_file"), MainForm.resource.GetString("book_name"));
				textBox_LinkTarget.Text = "";
				return;
			}
			// The file is opened only to read its length and reset the range to the whole file,
			// then released again at the end without a Command call.
			m_MultiMediaPlayer.Cleanup();
			if (!m_MultiMediaPlayer.Setup(textBox_LinkTarget.Text))
			{
				MessageBox.Show(MainForm.resource.GetString("book_voice_invalid_file"), MainForm.resource.GetString("book_name"));
				textBox_LinkTarget.Text = "";
				return;
			}
			textBoxStartTime.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator +"0";
			textBoxStopTime.Text = m_MultiMediaPlayer.Length().ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
			StartTime = 0;
			StopTime = Length =m_MultiMediaPlayer.Length();
			m_MultiMediaPlayer.Cleanup();
			m_strLoadedTarget = textBox_LinkTarget.Text;
		}


		private void SetVoice_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_ptPrev.X = Control.MousePosition.X;
			m_ptPrev.Y = Control.MousePosition.Y;

			// Only the top 30 pixels between x 100 and 400 start a drag; Capture keeps MouseMove
			// arriving while the cursor is outside the form.
			if (e.X > 100 && e.X < 400 && e.Y < 30)
			{
				m_bDragging = true;
				Capture = true;
			}
		}

		private void SetVoice_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bDragging)
			{
				Point ptCurrent = Control.MousePosition;
				// Screen coordinates are used because the form moves under the cursor, which would
				// shift client coordinates.
				int dx = ptCurrent.X - m_ptPrev.X;
				int dy = ptCurrent.Y - m_ptPrev.Y;
				m_ptPrev = ptCurrent;

				Left = Left + dx;
				Top = Top + dy;
			}
		}

		private void SetVoice_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bDragging = false;
			Capture = false;

			Point pt = new Point(e.X,e.Y);
			int w = Width;
			// Releasing 10 to 30 pixels from the right edge and 10 to 34 from the top closes the
			// form; with Width 426 that is x from 397 to 415.
			if (w - pt.X < 30 && w - pt.X > 10 && e.Y > 10 && e.Y < 34)
			{
				m_MultiMediaPlayer.Cleanup();
				Close();
			}
		}
    }
}
