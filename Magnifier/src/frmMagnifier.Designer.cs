namespace Magnifier
{
    partial class frmMagnifier
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMagnifier));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsShape = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRound = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRectangle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMagnifier = new System.Windows.Forms.ToolStripMenuItem();
            this.tsManifyOne = new System.Windows.Forms.ToolStripMenuItem();
            this.tsManifyTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMagnifyThree = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMagnifyFour = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSize = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSizeOne = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSizeTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSizeThree = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsShape,
            this.tsMagnifier,
            this.tsSize,
            this.toolStripSeparator1,
            this.tsExit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 120);
            // 
            // tsShape
            // 
            this.tsShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRound,
            this.tsRectangle});
            this.tsShape.Name = "tsShape";
            this.tsShape.Size = new System.Drawing.Size(152, 22);
            this.tsShape.Text = "形状";
            this.tsShape.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsShape_DropDownItemClicked);
            // 
            // tsRound
            // 
            this.tsRound.Checked = true;
            this.tsRound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsRound.Name = "tsRound";
            this.tsRound.Size = new System.Drawing.Size(94, 22);
            this.tsRound.Text = "圆形";
            // 
            // tsRectangle
            // 
            this.tsRectangle.Name = "tsRectangle";
            this.tsRectangle.Size = new System.Drawing.Size(94, 22);
            this.tsRectangle.Text = "方形";
            // 
            // tsMagnifier
            // 
            this.tsMagnifier.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsManifyOne,
            this.tsManifyTwo,
            this.tsMagnifyThree,
            this.tsMagnifyFour});
            this.tsMagnifier.Name = "tsMagnifier";
            this.tsMagnifier.Size = new System.Drawing.Size(152, 22);
            this.tsMagnifier.Text = "放大倍数";
            this.tsMagnifier.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsMagnifier_DropDownItemClicked);
            // 
            // tsManifyOne
            // 
            this.tsManifyOne.Name = "tsManifyOne";
            this.tsManifyOne.Size = new System.Drawing.Size(94, 22);
            this.tsManifyOne.Text = "100%";
            // 
            // tsManifyTwo
            // 
            this.tsManifyTwo.Checked = true;
            this.tsManifyTwo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsManifyTwo.Name = "tsManifyTwo";
            this.tsManifyTwo.Size = new System.Drawing.Size(94, 22);
            this.tsManifyTwo.Text = "200%";
            // 
            // tsMagnifyThree
            // 
            this.tsMagnifyThree.Name = "tsMagnifyThree";
            this.tsMagnifyThree.Size = new System.Drawing.Size(94, 22);
            this.tsMagnifyThree.Text = "300%";
            // 
            // tsMagnifyFour
            // 
            this.tsMagnifyFour.Name = "tsMagnifyFour";
            this.tsMagnifyFour.Size = new System.Drawing.Size(94, 22);
            this.tsMagnifyFour.Text = "400%";
            // 
            // tsSize
            // 
            this.tsSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSizeOne,
            this.tsSizeTwo,
            this.tsSizeThree});
            this.tsSize.Name = "tsSize";
            this.tsSize.Size = new System.Drawing.Size(152, 22);
            this.tsSize.Text = "窗口大小";
            this.tsSize.Visible = false;
            this.tsSize.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsSize_DropDownItemClicked);
            // 
            // tsSizeOne
            // 
            this.tsSizeOne.Checked = true;
            this.tsSizeOne.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsSizeOne.Name = "tsSizeOne";
            this.tsSizeOne.Size = new System.Drawing.Size(152, 22);
            this.tsSizeOne.Text = "100%";
            // 
            // tsSizeTwo
            // 
            this.tsSizeTwo.Name = "tsSizeTwo";
            this.tsSizeTwo.Size = new System.Drawing.Size(152, 22);
            this.tsSizeTwo.Text = "200%";
            // 
            // tsSizeThree
            // 
            this.tsSizeThree.Name = "tsSizeThree";
            this.tsSizeThree.Size = new System.Drawing.Size(152, 22);
            this.tsSizeThree.Text = "300%";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // tsExit
            // 
            this.tsExit.Name = "tsExit";
            this.tsExit.Size = new System.Drawing.Size(152, 22);
            this.tsExit.Text = "退出";
            this.tsExit.Click += new System.EventHandler(this.tsExit_Click);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Enabled = true;
            this.timerUpdate.Interval = 10;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // frmMagnifier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 309);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMagnifier";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.White;
            this.Load += new System.EventHandler(this.frmMagnifier_Load);
            this.HandleCreated += new System.EventHandler(this.frmMagnifier_HandleCreated);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmMagnifier_MouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.frmMagnifier_MouseDoubleClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMagnifier_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMagnifier_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMagnifier_MouseMove);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsShape;
        private System.Windows.Forms.ToolStripMenuItem tsRound;
        private System.Windows.Forms.ToolStripMenuItem tsRectangle;
        private System.Windows.Forms.ToolStripMenuItem tsMagnifier;
        private System.Windows.Forms.ToolStripMenuItem tsManifyOne;
        private System.Windows.Forms.ToolStripMenuItem tsManifyTwo;
        private System.Windows.Forms.ToolStripMenuItem tsMagnifyThree;
        private System.Windows.Forms.ToolStripMenuItem tsMagnifyFour;
        private System.Windows.Forms.ToolStripMenuItem tsSize;
        private System.Windows.Forms.ToolStripMenuItem tsSizeOne;
        private System.Windows.Forms.ToolStripMenuItem tsSizeTwo;
        private System.Windows.Forms.ToolStripMenuItem tsSizeThree;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsExit;
        private System.Windows.Forms.Timer timerUpdate;
    }
}
