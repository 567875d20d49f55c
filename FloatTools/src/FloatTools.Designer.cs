namespace FloatTools
{
    public partial class FloatTools
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatTools));
            this.m_tbTop = new System.Windows.Forms.ToolBar();
            this.m_imgToolBar = new System.Windows.Forms.ImageList(this.components);
            this.notifyIcon_TraceTool = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip_tracetools = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_TraceBook = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_ScreenKeyboard = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_FloatTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_VideoPlayer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Recorder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Tablet_BlackScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Tablet_SwfToExe = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Tablet_Setting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_MouseRightButton = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_ControlPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.zaiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_SetPos = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_FenmeNoSetPos = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_WinTabSetPos = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_timerDeviceState = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.button_Close = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.m_imgToolBar1 = new System.Windows.Forms.ImageList(this.components);
            this.m_tbTop1 = new System.Windows.Forms.ToolStrip();
            this.contextMenuStrip_tracetools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tbTop
            // 
            this.m_tbTop.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.m_tbTop.ButtonSize = new System.Drawing.Size(20, 20);
            this.m_tbTop.Dock = System.Windows.Forms.DockStyle.None;
            this.m_tbTop.DropDownArrows = true;
            this.m_tbTop.ImageList = this.m_imgToolBar;
            this.m_tbTop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_tbTop.Location = new System.Drawing.Point(164, 78);
            this.m_tbTop.Name = "m_tbTop";
            this.m_tbTop.ShowToolTips = true;
            this.m_tbTop.Size = new System.Drawing.Size(100, 26);
            this.m_tbTop.TabIndex = 0;
            this.m_tbTop.Visible = false;
            this.m_tbTop.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolTop_ButtonClick);
            // 
            // m_imgToolBar
            // 
            this.m_imgToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imgToolBar.ImageStream")));
            this.m_imgToolBar.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imgToolBar.Images.SetKeyName(0, "");
            this.m_imgToolBar.Images.SetKeyName(1, "");
            this.m_imgToolBar.Images.SetKeyName(2, "");
            this.m_imgToolBar.Images.SetKeyName(3, "");
            this.m_imgToolBar.Images.SetKeyName(4, "");
            this.m_imgToolBar.Images.SetKeyName(5, "");
            this.m_imgToolBar.Images.SetKeyName(6, "");
            this.m_imgToolBar.Images.SetKeyName(7, "");
            this.m_imgToolBar.Images.SetKeyName(8, "");
            this.m_imgToolBar.Images.SetKeyName(9, "");
            this.m_imgToolBar.Images.SetKeyName(10, "");
            this.m_imgToolBar.Images.SetKeyName(11, "");
            this.m_imgToolBar.Images.SetKeyName(12, "");
            this.m_imgToolBar.Images.SetKeyName(13, "");
            this.m_imgToolBar.Images.SetKeyName(14, "");
            this.m_imgToolBar.Images.SetKeyName(15, "");
            // 
            // notifyIcon_TraceTool
            // 
            this.notifyIcon_TraceTool.ContextMenuStrip = this.contextMenuStrip_tracetools;
            this.notifyIcon_TraceTool.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon_TraceTool.Icon")));
            this.notifyIcon_TraceTool.Visible = true;
            this.notifyIcon_TraceTool.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_TraceTool_MouseDown);
            // 
            // contextMenuStrip_tracetools
            // 
            this.contextMenuStrip_tracetools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_TraceBook,
            this.menuItem_ScreenKeyboard,
            this.menuItem_FloatTools,
            this.menuItem_VideoPlayer,
            this.menuItem_Recorder,
            this.toolStripSeparator1,
            this.menuItem_Tablet_BlackScreen,
            this.menuItem_Tablet_SwfToExe,
            this.menuItem_Tablet_Setting,
            this.toolStripSeparator2,
            this.menuItem_MouseRightButton,
            this.menuItem_ControlPanel,
            this.zaiToolStripMenuItem,
            this.menuItem_SetPos,
            this.menuItem_Exit});
            this.contextMenuStrip_tracetools.Name = "contextMenuStrip1";
            this.contextMenuStrip_tracetools.Size = new System.Drawing.Size(125, 302);
            // 
            // menuItem_TraceBook
            // 
            this.menuItem_TraceBook.Enabled = false;
            this.menuItem_TraceBook.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_TraceBook.Image")));
            this.menuItem_TraceBook.Name = "menuItem_TraceBook";
            this.menuItem_TraceBook.Size = new System.Drawing.Size(124, 22);
            this.menuItem_TraceBook.Text = "1";
            this.menuItem_TraceBook.Click += new System.EventHandler(this.menuItem_TraceBook_Click);
            // 
            // menuItem_ScreenKeyboard
            // 
            this.menuItem_ScreenKeyboard.Enabled = false;
            this.menuItem_ScreenKeyboard.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_ScreenKeyboard.Image")));
            this.menuItem_ScreenKeyboard.Name = "menuItem_ScreenKeyboard";
            this.menuItem_ScreenKeyboard.Size = new System.Drawing.Size(124, 22);
            this.menuItem_ScreenKeyboard.Text = "2";
            this.menuItem_ScreenKeyboard.Click += new System.EventHandler(this.menuItem_ScreenKeyboard_Click);
            // 
            // menuItem_FloatTools
            // 
            this.menuItem_FloatTools.Enabled = false;
            this.menuItem_FloatTools.Name = "menuItem_FloatTools";
            this.menuItem_FloatTools.Size = new System.Drawing.Size(124, 22);
            this.menuItem_FloatTools.Text = "3";
            this.menuItem_FloatTools.Click += new System.EventHandler(this.menuItem_FloatTools_Click);
            // 
            // menuItem_VideoPlayer
            // 
            this.menuItem_VideoPlayer.Enabled = false;
            this.menuItem_VideoPlayer.Name = "menuItem_VideoPlayer";
            this.menuItem_VideoPlayer.Size = new System.Drawing.Size(124, 22);
            this.menuItem_VideoPlayer.Text = "4";
            this.menuItem_VideoPlayer.Click += new System.EventHandler(this.menuItem_VideoPlayer_Click);
            // 
            // menuItem_Recorder
            // 
            this.menuItem_Recorder.Enabled = false;
            this.menuItem_Recorder.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Recorder.Image")));
            this.menuItem_Recorder.Name = "menuItem_Recorder";
            this.menuItem_Recorder.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Recorder.Text = "5";
            this.menuItem_Recorder.Click += new System.EventHandler(this.menuItem_Recorder_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // menuItem_Tablet_BlackScreen
            // 
            this.menuItem_Tablet_BlackScreen.Enabled = false;
            this.menuItem_Tablet_BlackScreen.Name = "menuItem_Tablet_BlackScreen";
            this.menuItem_Tablet_BlackScreen.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Tablet_BlackScreen.Text = "14";
            this.menuItem_Tablet_BlackScreen.Click += new System.EventHandler(this.menuItem_Tablet_BlackScreen_Click);
            // 
            // menuItem_Tablet_SwfToExe
            // 
            this.menuItem_Tablet_SwfToExe.Enabled = false;
            this.menuItem_Tablet_SwfToExe.Name = "menuItem_Tablet_SwfToExe";
            this.menuItem_Tablet_SwfToExe.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Tablet_SwfToExe.Text = "13";
            this.menuItem_Tablet_SwfToExe.Click += new System.EventHandler(this.menuItem_Tablet_SwfToExe_Click);
            // 
            // menuItem_Tablet_Setting
            // 
            this.menuItem_Tablet_Setting.Enabled = false;
            this.menuItem_Tablet_Setting.Name = "menuItem_Tablet_Setting";
            this.menuItem_Tablet_Setting.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Tablet_Setting.Text = "6";
            this.menuItem_Tablet_Setting.Click += new System.EventHandler(this.menuItem_Update_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(121, 6);
            // 
            // menuItem_MouseRightButton
            // 
            this.menuItem_MouseRightButton.Enabled = false;
            this.menuItem_MouseRightButton.Name = "menuItem_MouseRightButton";
            this.menuItem_MouseRightButton.Size = new System.Drawing.Size(124, 22);
            this.menuItem_MouseRightButton.Text = "7";
            this.menuItem_MouseRightButton.Click += new System.EventHandler(this.menuItem_MouseRightButton_Click);
            // 
            // menuItem_ControlPanel
            // 
            this.menuItem_ControlPanel.Enabled = false;
            this.menuItem_ControlPanel.Name = "menuItem_ControlPanel";
            this.menuItem_ControlPanel.Size = new System.Drawing.Size(124, 22);
            this.menuItem_ControlPanel.Text = "8";
            this.menuItem_ControlPanel.Click += new System.EventHandler(this.menuItem_ControlPanel_Click);
            // 
            // zaiToolStripMenuItem
            // 
            this.zaiToolStripMenuItem.Enabled = false;
            this.zaiToolStripMenuItem.Name = "zaiToolStripMenuItem";
            this.zaiToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.zaiToolStripMenuItem.Text = "在线更新";
            this.zaiToolStripMenuItem.Visible = false;
            this.zaiToolStripMenuItem.Click += new System.EventHandler(this.zaiToolStripMenuItem_Click);
            // 
            // menuItem_SetPos
            // 
            this.menuItem_SetPos.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_FenmeNoSetPos,
            this.menuItem_WinTabSetPos});
            this.menuItem_SetPos.Enabled = false;
            this.menuItem_SetPos.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_SetPos.Image")));
            this.menuItem_SetPos.Name = "menuItem_SetPos";
            this.menuItem_SetPos.Size = new System.Drawing.Size(124, 22);
            this.menuItem_SetPos.Text = "9";
            // 
            // menuItem_FenmeNoSetPos
            // 
            this.menuItem_FenmeNoSetPos.Name = "menuItem_FenmeNoSetPos";
            this.menuItem_FenmeNoSetPos.Size = new System.Drawing.Size(90, 22);
            this.menuItem_FenmeNoSetPos.Text = "10";
            this.menuItem_FenmeNoSetPos.Click += new System.EventHandler(this.menuItem_FenmeNoSetPos_Click);
            // 
            // menuItem_WinTabSetPos
            // 
            this.menuItem_WinTabSetPos.Name = "menuItem_WinTabSetPos";
            this.menuItem_WinTabSetPos.Size = new System.Drawing.Size(90, 22);
            this.menuItem_WinTabSetPos.Text = "11";
            this.menuItem_WinTabSetPos.Click += new System.EventHandler(this.menuItem_WinTabSetPos_Click);
            // 
            // menuItem_Exit
            // 
            this.menuItem_Exit.Name = "menuItem_Exit";
            this.menuItem_Exit.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Exit.Text = "12";
            this.menuItem_Exit.Click += new System.EventHandler(this.menuItem_Exit_Click);
            // 
            // m_timerDeviceState
            // 
            this.m_timerDeviceState.Interval = 5000;
            this.m_timerDeviceState.Tick += new System.EventHandler(this.timer_DeviceState_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Location = new System.Drawing.Point(64, 162);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(368, 1);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox2.Location = new System.Drawing.Point(64, 207);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(368, 1);
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseDown);
            this.pictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseMove);
            this.pictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseUp);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(756, 72);
            this.panel1.TabIndex = 4;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.pictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox4.Location = new System.Drawing.Point(49, 121);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(368, 1);
            this.pictureBox4.TabIndex = 6;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox4_MouseDown);
            this.pictureBox4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox4_MouseMove);
            this.pictureBox4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox4_MouseUp);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox3.Location = new System.Drawing.Point(49, 140);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(368, 1);
            this.pictureBox3.TabIndex = 5;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseDown);
            this.pictureBox3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseMove);
            this.pictureBox3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseUp);
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.BackColor = System.Drawing.Color.Transparent;
            this.button_Close.ForeColor = System.Drawing.Color.Transparent;
            this.button_Close.ImageIndex = 0;
            this.button_Close.ImageList = this.imageList2;
            this.button_Close.Location = new System.Drawing.Point(832, 1);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(14, 14);
            this.button_Close.TabIndex = 7;
            this.button_Close.TabStop = false;
            this.button_Close.UseVisualStyleBackColor = false;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            this.button_Close.GotFocus += new System.EventHandler(this.button_Close_GotFocus);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "关闭.png");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // m_imgToolBar1
            // 
            this.m_imgToolBar1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imgToolBar1.ImageStream")));
            this.m_imgToolBar1.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imgToolBar1.Images.SetKeyName(0, "0板擦.png");
            this.m_imgToolBar1.Images.SetKeyName(1, "1绿笔.png");
            this.m_imgToolBar1.Images.SetKeyName(2, "2蓝笔.png");
            this.m_imgToolBar1.Images.SetKeyName(3, "3红笔.png");
            this.m_imgToolBar1.Images.SetKeyName(4, "4黑笔.png");
            this.m_imgToolBar1.Images.SetKeyName(5, "5mouse.png");
            this.m_imgToolBar1.Images.SetKeyName(6, "6聚光灯.png");
            this.m_imgToolBar1.Images.SetKeyName(7, "7拉幕.png");
            this.m_imgToolBar1.Images.SetKeyName(8, "8捕获.ico");
            this.m_imgToolBar1.Images.SetKeyName(9, "9定位.png");
            this.m_imgToolBar1.Images.SetKeyName(10, "10放大镜.png");
            this.m_imgToolBar1.Images.SetKeyName(11, "11右键.png");
            this.m_imgToolBar1.Images.SetKeyName(12, "12荧光笔.png");
            this.m_imgToolBar1.Images.SetKeyName(13, "13视频记录.png");
            this.m_imgToolBar1.Images.SetKeyName(14, "14键盘.ico");
            this.m_imgToolBar1.Images.SetKeyName(15, "7.png");
            this.m_imgToolBar1.Images.SetKeyName(16, "MutiPen24.png");
            // 
            // m_tbTop1
            // 
            this.m_tbTop1.Dock = System.Windows.Forms.DockStyle.None;
            this.m_tbTop1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_tbTop1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.m_tbTop1.Location = new System.Drawing.Point(265, 137);
            this.m_tbTop1.Name = "m_tbTop1";
            this.m_tbTop1.Size = new System.Drawing.Size(1, 0);
            this.m_tbTop1.TabIndex = 10;
            this.m_tbTop1.Visible = false;
            // 
            // FloatTools
            // 
            this.ClientSize = new System.Drawing.Size(756, 274);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_tbTop);
            this.Controls.Add(this.m_tbTop1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(32, 50);
            this.Name = "FloatTools";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FloatTools_Load);
            this.SizeChanged += new System.EventHandler(this.FloatTools_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.FloatTools_VisibleChanged);
            this.HandleCreated += new System.EventHandler(this.FloatTools_HandleCreated);
            this.HandleDestroyed += new System.EventHandler(this.FloatTools_HandleDestroyed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FloatTools_Paint);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FloatTools_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FloatTools_MouseDown);
            this.MouseEnter += new System.EventHandler(this.FloatTools_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FloatTools_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FloatTools_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FloatTools_MouseUp);
            this.Resize += new System.EventHandler(this.FloatTools_Resize);
            this.contextMenuStrip_tracetools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
