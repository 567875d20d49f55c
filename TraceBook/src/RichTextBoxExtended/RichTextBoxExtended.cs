/*
 * Wraps a rich text box in a user control whose outer band, BORDER pixels wide, acts as a drag
 * frame. While no drag is active, MouseMove sorts the pointer into one of nine handle codes and
 * sets the cursor. MouseDown then starts an operation and captures the mouse, later MouseMove
 * events resize or move the control, and MouseUp resets everything. After each geometry change,
 * SetBordeRect places the inner box and recomputes the twelve frame rectangles that Paint fills.
 * Lost focus, text and selection events from the inner box, and this control's own visibility
 * change, are forwarded to host callbacks set through the Set methods; an unset callback is
 * skipped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace RichTextBoxExtended
{
    public class RichTextBoxExtended:System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.RichTextBox richTextBox1;

        public delegate void OnRichTextPosChange(int nXPos, int nYPos, int nWidth, int nHeight);
      
        public delegate void OnRichTextLostFocus(object sender);
        public delegate void OnSelectionChanged(object sender);
        public delegate void OnRichTextChanged(object sender);
        public delegate void OnRichTextVisibleChanged(bool fVisible, object sender);
		private OnRichTextPosChange OnRTPosChange;
		private OnRichTextLostFocus OnRTLostFocus;
		private OnSelectionChanged OnRTSelectionChanged;
		private OnRichTextChanged OnRTTextChanged;
        private OnRichTextVisibleChanged OnRTVisibleChanged;
		/// <summary>
		/// Each setter replaces the single callback stored for its event rather than adding to it;
		/// passing null turns forwarding for that event off.
		/// </summary>
		public void SetRichTextPosChangeDelegate(OnRichTextPosChange OnRTExPosChange)
		{
			this.OnRTPosChange = OnRTExPosChange;
		}
		public void SetRichTextLostFocusDelegate(OnRichTextLostFocus OnRTExLostFocus)
		{
			this.OnRTLostFocus = OnRTExLostFocus;
		}
        public void SetRichTextSelectionChanged(OnSelectionChanged OnRTExSelectionChanged)
		{
			this.OnRTSelectionChanged = OnRTExSelectionChanged;
		}
        public void SetRichTextChanged(OnRichTextChanged OnRTExTextChanged)
		{
			this.OnRTTextChanged = OnRTExTextChanged;
		}    
        public void SetRichTextVisibleChanged(OnRichTextVisibleChanged func)
        {
            this.OnRTVisibleChanged = func;
        }  
   
    
		// 变量定义
		private Point m_ptStart;		// 移动/缩放控件开始点
		private bool  m_bOperating;		// 移动/缩放控件
		private Brush m_FillBrush;		// 边框-填充刷子
		private Brush m_RectBrush;		// 边框-矩形刷子

		// 边角矩形 
		private Rectangle m_rectTopLeft;		
		private Rectangle m_rectTopMiddle;		
		private Rectangle m_rectTopRight;		
		private Rectangle m_rectBottomLeft;	
		private Rectangle m_rectBottomMiddle;	
		private Rectangle m_rectBottomRight;	
		private Rectangle m_rectLefMiddle;	
		private Rectangle m_rectRightMiddle;	
		// 边框矩形
		private Rectangle m_rectTop;			
		private Rectangle m_rectBottom;
		private Rectangle m_rectLeft;	
		private Rectangle m_rectRight;
		// 鼠标改变控件
		private int m_nMouseType;		// 当前位置种类
		// 限制大小
		public int MINWIDTH = 32;		// 最小宽度
		/// <summary>
		/// Only the top-middle drag checks against MINHEIGHT; the other resize drags compare
		/// against MINDISWITH and MINDISHEIGHT.
		/// </summary>
		public int MINHEIGHT = 32;		// 最小高度
		/// <summary>
		/// Load resets this to 4, so after loading, the layout and hit tests use a 4-pixel band,
		/// not 8.
		/// </summary>
		public int BORDER = 8;			// 边框宽度
		/// <summary>
		/// Load sets this to 6; a drag step is ignored until the pointer has moved at least this
		/// far from m_ptStart.
		/// </summary>
		public int DISTANCE = 8;		// 最小鼠标移动距离 
		public int MINDISWITH = 8;	// 最小调整大小距离
		public int MINDISHEIGHT = 8;	// 最小调整大小距离
        public int m_nSvgTextID;         //唯一标示svg text

        public float m_fRotataAngle;    //text旋转角度
        public bool m_bLocked;          //TRUE = text lock; FALSE = text unlock
        public string m_strLinkTarget;  //title

        public SVGLib.SvgElement m_svgTable;
        public SVGLib.SvgElement m_svgCell;

        private System.ComponentModel.Container components;
        
	    public RichTextBoxExtended()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (m_FillBrush != null)
                    m_FillBrush.Dispose();
                if (m_RectBrush != null)
                    m_RectBrush.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Most inner-box and control properties come from this type's resource set, so the layout
        /// defaults live there; the handler wiring at the end is what connects the inner box and
        /// the mouse logic to this control.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichTextBoxExtended));
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.AcceptsTab = true;
            this.richTextBox1.AccessibleDescription = resources.GetString("richTextBox1.AccessibleDescription");
            this.richTextBox1.AccessibleName = resources.GetString("richTextBox1.AccessibleName");
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("richTextBox1.Anchor")));
            this.richTextBox1.AutoSize = ((bool)(resources.GetObject("richTextBox1.AutoSize")));
            this.richTextBox1.AutoWordSelection = true;
            this.richTextBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("richTextBox1.BackgroundImage")));
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.BulletIndent = ((int)(resources.GetObject("richTextBox1.BulletIndent")));
            this.richTextBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("richTextBox1.Dock")));
            this.richTextBox1.Enabled = ((bool)(resources.GetObject("richTextBox1.Enabled")));
            this.richTextBox1.Font = ((System.Drawing.Font)(resources.GetObject("richTextBox1.Font")));
            this.richTextBox1.HideSelection = false;
            this.richTextBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("richTextBox1.ImeMode")));
            this.richTextBox1.Location = ((System.Drawing.Point)(resources.GetObject("richTextBox1.Location")));
            this.richTextBox1.MaxLength = ((int)(resources.GetObject("richTextBox1.MaxLength")));
            this.richTextBox1.Multiline = ((bool)(resources.GetObject("richTextBox1.Multiline")));
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.RightMargin = ((int)(resources.GetObject("richTextBox1.RightMargin")));
            this.richTextBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("richTextBox1.RightToLeft")));
            this.richTextBox1.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("richTextBox1.ScrollBars")));
            this.richTextBox1.Size = ((System.Drawing.Size)(resources.GetObject("richTextBox1.Size")));
            this.richTextBox1.TabIndex = ((int)(resources.GetObject("richTextBox1.TabIndex")));
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            this.richTextBox1.Visible = ((bool)(resources.GetObject("richTextBox1.Visible")));
            this.richTextBox1.WordWrap = ((bool)(resources.GetObject("richTextBox1.WordWrap")));
            this.richTextBox1.ZoomFactor = ((float)(resources.GetObject("richTextBox1.ZoomFactor")));
            this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            this.richTextBox1.LostFocus += new System.EventHandler(this.richTextBox1_LostFocus);
            this.richTextBox1.SizeChanged += new System.EventHandler(this.richTextBox1_SizeChanged);
            this.richTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.richTextBox1_KeyPress);
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            this.richTextBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyUp);
            this.richTextBox1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
            // 
            // RichTextBoxExtended
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.richTextBox1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "RichTextBoxExtended";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.VisibleChanged += new System.EventHandler(this.RichTextBoxExtended_VisibleChanged);
            this.Load += new EventHandler(RichTextBoxExtended_Load);
            this.SizeChanged += new System.EventHandler(this.RichTextBoxExtended_SizeChanged);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RichTextBoxExtended_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RichTextBoxExtended_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RichTextBoxExtended_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RichTextBoxExtended_MouseDown);
            this.ResumeLayout(false);

        }
		/// <summary>
		/// The working sizes, the brushes and the frame layout are set up here, and DrawBorder
		/// depends on the two brushes created below.
		/// </summary>
		private void RichTextBoxExtended_Load(object sender, System.EventArgs e)
		{
			this.richTextBox1.KeyDown   += new KeyEventHandler(richTextBox1_KeyDown);
			
			// 初始化数值
			MINWIDTH		= 32;
			MINHEIGHT		= 32;
			BORDER			= 4;
			DISTANCE		= 6;
            m_nSvgTextID    = -1;

			// 创建画刷
			m_FillBrush		= new System.Drawing.Drawing2D.HatchBrush(
				System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal,
                Color.White,
				Color.Gray );
			
			m_RectBrush		= new SolidBrush( Color.Black );

			// 初始化矩形
			m_rectTopLeft		= Rectangle.Empty;
			m_rectTopMiddle		= Rectangle.Empty;
			m_rectTopRight		= Rectangle.Empty;
			m_rectBottomLeft	= Rectangle.Empty;
			m_rectBottomMiddle	= Rectangle.Empty;
			m_rectBottomRight	= Rectangle.Empty;
			m_rectLefMiddle		= Rectangle.Empty;
			m_rectRightMiddle	= Rectangle.Empty;
			m_rectTop			= Rectangle.Empty;
			m_rectBottom		= Rectangle.Empty;
			m_rectLeft			= Rectangle.Empty;
			m_rectRight			= Rectangle.Empty;


			// 初始化状态
			m_nMouseType	= -1;


			// 设置控件位置和大小
			this.SetBordeRect();


			this.Refresh();

		}


		// 设置边框的位置
		public void	SetBordeRect()
		{
            // Insets the inner box by BORDER on every side, then lays out the bands and handles.
            // For example, with Width 200, Height 100 and BORDER 4, the inner box sits at (4,4)
            // with size 192x92, the top-middle handle spans x 98 to 102, and the left-middle
            // handle spans y 48 to 52.
            richTextBox1.Location = new Point( BORDER, BORDER );
			 
			richTextBox1.Size	= new Size( this.Width  - 2*BORDER, this.Height - 2*BORDER );

			m_rectTop			= Rectangle.FromLTRB(		    0,				0,	this.Width,				BORDER	);

			m_rectTopLeft		= Rectangle.FromLTRB(		    0,				0,				BORDER,	BORDER	);
			m_rectTopMiddle		= Rectangle.FromLTRB((this.Width-BORDER)/2,	0,	(this.Width+BORDER)/2,	BORDER	);
			m_rectTopRight		= Rectangle.FromLTRB(this.Width-BORDER,		0,				this.Width,	BORDER	);
			
			m_rectBottom		= Rectangle.FromLTRB(		   0	,this.Height-BORDER,				this.Width,	this.Height	);

			m_rectBottomLeft	= Rectangle.FromLTRB(			0,				this.Height-BORDER,				BORDER,	this.Height	);
			m_rectBottomMiddle	= Rectangle.FromLTRB((this.Width-BORDER)/2,	this.Height-BORDER,	(this.Width+BORDER)/2,	this.Height	);
			m_rectBottomRight	= Rectangle.FromLTRB(this.Width-BORDER, 	    this.Height-BORDER,			this.Width,	this.Height	);
			
			// The left and right bands run only between the top and bottom bands, because the
			// corners already belong to the top and bottom bands.
			m_rectLeft			= Rectangle.FromLTRB(0,										BORDER,			    BORDER,	this.Height-BORDER	);
			m_rectLefMiddle		= Rectangle.FromLTRB(0,							(this.Height-BORDER)/2,				BORDER,	(this.Height+BORDER)/2	);

			m_rectRight			= Rectangle.FromLTRB(this.Width-BORDER,							BORDER,				this.Width,	this.Height-BORDER	);
			m_rectRightMiddle	= Rectangle.FromLTRB(this.Width-BORDER,	(this.Height-BORDER)/2,				this.Width,	(this.Height+BORDER)/2	);
		}


		// 绘制边框
		private void DrawBorder( Graphics g )
		{

			// 绘制边框
			g.FillRectangle( m_FillBrush, m_rectTop );
			// Bands are hatched first and the handles are filled black afterwards, so each handle
			// is drawn on top of its band.
			g.FillRectangle( m_RectBrush, m_rectTopLeft );
			g.FillRectangle( m_RectBrush, m_rectTopMiddle );
			g.FillRectangle( m_RectBrush, m_rectTopRight );

			g.FillRectangle( m_FillBrush, m_rectBottom );
			g.FillRectangle( m_RectBrush, m_rectBottomLeft );
			g.FillRectangle( m_RectBrush, m_rectBottomMiddle );
			g.FillRectangle( m_RectBrush, m_rectBottomRight );

			g.FillRectangle( m_FillBrush, m_rectLeft );
			g.FillRectangle( m_RectBrush, m_rectLefMiddle );

			g.FillRectangle( m_FillBrush, m_rectRight );
			g.FillRectangle( m_RectBrush, m_rectRightMiddle );
		}


		// 绘制
		private void RichTextBoxExtended_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics	g	= e.Graphics;

			// 画边框
			DrawBorder( g );
		}


		// 鼠标状态处理
		private void RichTextBoxExtended_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A press inside the inner area cancels any operation and releases capture. A press on
			// the frame starts an operation only if an idle MouseMove has already stored a handle
			// code; -1 means there is no code, and then nothing starts.
			Point pos = new Point( e.X, e.Y );

			// 重置移动
			if( Rectangle.FromLTRB(BORDER,BORDER,this.Width-BORDER,this.Height-BORDER).Contains( pos ))
			{
				m_nMouseType	= -1;
				m_bOperating	= false;

				if( this.Capture == true )
					this.Capture = false;

				return;
			}
	
			// 确定是否缩放或移动
			if( m_nMouseType >= 0 )
			{
				// Both branches store the press point in control coordinates; later deltas are
				// measured from it.
				if( m_nMouseType != 8 )
					m_ptStart		= new Point( e.X, e.Y );
				else
					m_ptStart		= pos;

				m_bOperating	= true;
				this.Capture	= true;
			}
		}

		// 鼠标移动
		private void RichTextBoxExtended_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point pos = new Point(e.X, e.Y );
			Rectangle	CenterRect;


			// While idle, this method only hit-tests. A pointer over the inner area returns early
			// and leaves the previous code in place.
			if( !m_bOperating )
			{

				CenterRect = Rectangle.FromLTRB(BORDER,BORDER,this.Width-BORDER,this.Height-BORDER);
				if( CenterRect.Contains( pos ) )
					return;

				// The codes are 0 top-left, 1 top-middle, 2 top-right, 3 bottom-left, 4
				// bottom-middle, 5 bottom-right, 6 left-middle, 7 right-middle, and 8 for any
				// other frame point, including the plain bands, which means move.
				if(this.m_rectTopLeft.Contains(pos))
				{
					m_nMouseType	= 0;
					this.Cursor	= Cursors.SizeNWSE;
				}
				else  if(this.m_rectTopMiddle.Contains(pos))
				{
					m_nMouseType	= 1;
					this.Cursor	= Cursors.SizeNS;
				}
				else  if(this.m_rectTopRight.Contains(pos))
				{
					m_nMouseType	= 2;
					this.Cursor	= Cursors.SizeNESW;
				}
				else  if(this.m_rectBottomLeft.Contains(pos))
				{
					m_nMouseType	= 3;
					this.Cursor	= Cursors.SizeNESW;
				}
				else  if(this.m_rectBottomMiddle.Contains(pos))
				{
					m_nMouseType	= 4;
					this.Cursor	= Cursors.SizeNS;
				}
				else  if(this.m_rectBottomRight.Contains(pos))
				{
					m_nMouseType   = 5;
					this.Cursor	= Cursors.SizeNWSE;
				}
				else  if(this.m_rectLefMiddle.Contains(pos))
				{
					m_nMouseType	= 6;
					this.Cursor	= Cursors.SizeWE;
				}
				else   if(this.m_rectRightMiddle.Contains(pos))
				{
					m_nMouseType	= 7;
					this.Cursor	= Cursors.SizeWE;
				}
				else
				{
					m_nMouseType	= 8;
					this.Cursor	= Cursors.SizeAll;
				}
				return;
			}
		
			Point	pt = new Point();

			pt.X = e.X;
			pt.Y = e.Y;
			
			// The bottom-right corner stays fixed: the location shifts by the delta and the size
			// shrinks by it. Both axes must move at least DISTANCE, so a purely horizontal pull
			// does nothing. Example: size 200x100 with delta (-10,-8) gives 210x108, and the
			// control moves 10 left and 8 up.
			if( m_nMouseType == 0 )				// 处理从左上角进行拉动调整
			{

				int	detX	= (pt.X - m_ptStart.X);
				int	detY	= (pt.Y - m_ptStart.Y);

				if( Math.Abs( detX )  < DISTANCE)
					return;
				if( Math.Abs( detY ) < DISTANCE)
					return;

				// The start point moves forward before the size check, so a step rejected for size
				// is dropped rather than added to the next one.
				m_ptStart	= pt;
				
				Size	size	= this.Size;
				size.Width		-= detX;
				size.Height		-= detY;

				if( size.Width  <= MINDISWITH)
					return;
				if( size.Height <= MINDISHEIGHT)
					return;

				Point	ptPos	= this.Location;
				ptPos.Offset( detX, detY );

				this.Location	= ptPos;
				this.Size		= size;

				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();

			}
			else if( m_nMouseType == 1 )		// 从中上向上拉动进行调整大小
			{
				// Only the top edge moves: the height shrinks by detY and the top shifts by the
				// same amount, so the bottom edge stays in place.
				int detY	= (int)(pt.Y - m_ptStart.Y);

				if( Math.Abs(detY) < DISTANCE)
					return;

				// 调整起始点位置
				m_ptStart	= pt;

				Size	size	= this.Size;

				size.Height		-= detY;

				if( size.Height <= MINHEIGHT )
					return;

				Point	ptPos	= this.Location;
				ptPos.Offset( (int)(0), (int)detY );

				this.Location	= ptPos;
				this.Size		= size;

				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();

			}
			else if( m_nMouseType == 2 )			// 从右上角向右上角进行调整
			{
				// Width grows with detX, height shrinks with detY, and only the top moves, so the
				// bottom-left corner stays fixed.
				int	detX	= (int)(pt.X - m_ptStart.X);
				int	detY	= (int)(pt.Y - m_ptStart.Y);

				if( Math.Abs(detX) < DISTANCE)
					return;
				if( Math.Abs(detY) < DISTANCE)
					return;

				m_ptStart	= pt;

				Size	size	= this.Size;

				// 保持左上角的坐标不变
				size.Width		+= detX;
				size.Height		-= detY;

				if( size.Width <= MINDISWITH )
					return;

				if( size.Height <= MINDISHEIGHT )
					return;

				Point	ptPos	= this.Location;
				ptPos.Offset( 0, detY );

				this.Location	= ptPos;
				this.Size		= size;

				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();

			}
			else if( m_nMouseType == 3 )			// 从左下角向左下角调整大小
			{
				// Width shrinks with detX, height grows with detY, and only the left moves, so the
				// top-right corner stays fixed.
				int	detX	= pt.X - m_ptStart.X;
				int	detY	= pt.Y - m_ptStart.Y;

				if( Math.Abs(detX) < DISTANCE)
					return;
				if( Math.Abs(detY) < DISTANCE)
					return;

				m_ptStart	= pt;

				Size	size	= this.Size;

				// 保持右上角的坐标不变
				size.Width		-= detX;
				size.Height		+= detY;

				if( size.Width <= MINDISWITH )
					return;
				if( size.Height <= MINDISHEIGHT )
					return;

				Point	ptPos	= this.Location;
				ptPos.Offset( detX, 0 );

				this.Location	= ptPos;
				this.Size		= size;

				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();

			}
			else if( m_nMouseType == 4 )			// 从中下方向中下方调整大小
			{
				// Only the height changes and the location is untouched, so the top edge stays
				// fixed.
				int	detY	= (int)(pt.Y - m_ptStart.Y);

				if( Math.Abs(detY) < DISTANCE)
					return;


				m_ptStart = pt;

				Size size = this.Size;


				size.Height		+= detY;

				if( size.Height <= MINDISHEIGHT )
					return;

				this.Size	= size;


				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();	

			}
			else if( m_nMouseType == 5 )			// 从右下角向右下角调整
			{
				int	detX		= pt.X - m_ptStart.X;
				int	detY		= pt.Y - m_ptStart.Y;

				// Unlike the other corners, this one goes ahead when either axis has moved
				// DISTANCE, so a purely horizontal pull still resizes.
				if( Math.Abs(detX) < DISTANCE && Math.Abs(detY) < DISTANCE )
					return;
				
				m_ptStart = pt;

				Size size = this.Size;

				size.Width		+= detX;
				size.Height		+= detY;

				if( size.Width <= MINDISWITH )
					return;

				if( size.Height <= MINDISHEIGHT )
					return;

				// Width and Height are set one at a time, so SizeChanged can fire twice for one
				// step.
				this.Width	= size.Width;
				this.Height	= size.Height;

				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();
			}
			else if( m_nMouseType == 6 )			// 从左边向左边调整大小
			{
				// The right edge stays fixed: the width shrinks by detX and the left shifts by the
				// same amount.
				int	detX	= (int)(pt.X - m_ptStart.X);

				if( Math.Abs(detX) < DISTANCE)
					return;

				m_ptStart = pt;

				Size size = this.Size;

				size.Width		-= detX;

				if( size.Width <= MINDISWITH )
						return;

				Point ptPos = this.Location;

				ptPos.Offset( detX, 0);

				this.Location	= ptPos;
				this.Size		= size;

				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();				
			}
			else if( m_nMouseType == 7 )			// 从右边向右边调整大小
			{

				int	detX		= pt.X - m_ptStart.X;

				if( Math.Abs(detX) < DISTANCE)
					return;
				
				m_ptStart	= pt;

				Size size		= this.Size;

				size.Width		+= detX;

				if( size.Width <= MINDISWITH )
					return;

				this.Size		= size;
				// 设置边框大小和位置
				this.SetBordeRect();
				this.Refresh();
			}
			else if( m_nMouseType == 8 )
			{
				// The sum of both deltas is checked against DISTANCE. m_ptStart is not moved
				// forward: the control follows the pointer, so the pointer returns to the press
				// point in control coordinates. Example: press at (50,5) and move to (60,5); Left
				// grows by 10, and the pointer is at (50,5) again.
				if( Math.Abs( pt.X - m_ptStart.X ) + 
					Math.Abs( pt.Y - m_ptStart.Y ) < DISTANCE ) return;


				this.Left	+= pt.X - m_ptStart.X;
				this.Top	+= pt.Y - m_ptStart.Y;
				this.Refresh();

			}
	}


		// 鼠标放开, 重置状态
		private void RichTextBoxExtended_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Ends any drag, so the next idle MouseMove hit-tests again.
			m_nMouseType	= -1;
			m_ptStart		= Point.Empty;
			m_bOperating	= false;


			// 鼠标已经放开, 不再捕捉鼠标了
			if( this.Capture == true )
				this.Capture = false;
		}




		private void richTextBox1_LostFocus(object sender, System.EventArgs e)
		{
            // The sender passed on is the inner box, not this control.
            if(null != OnRTLostFocus)
            {
				OnRTLostFocus(sender);
            }
		}



		private void richTextBox1_TextChanged(object sender, System.EventArgs e)
		{
			if(null != OnRTTextChanged)
            {
				OnRTTextChanged(sender);
            }
		}


		/// <summary>
		/// Ctrl with no other modifier plus C copies the inner box's selection on key release;
		/// Ctrl+Shift+C does not match.
		/// </summary>
		private void richTextBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Modifiers == Keys.Control)
			{
                if(e.KeyCode == Keys.C)
                {
					richTextBox1.Copy();
                }
            }
		}

		private void richTextBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}

		private void richTextBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

		}
		private void RichTextBoxExtended_SizeChanged(object sender, System.EventArgs e)
		{
            SetBordeRect();
			this.Refresh();

		}

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData)
		{
			return base.ProcessCmdKey( ref msg, keyData);
		}

		private void richTextBox1_SelectionChanged(object sender, System.EventArgs e)
		{
			if(null != OnRTSelectionChanged)
            {
				OnRTSelectionChanged(sender);
            }
		}

		private void RichTextBoxExtended_VisibleChanged(object sender, System.EventArgs e)
		{
			if(null != OnRTVisibleChanged)
			{
				// Passes this control's Visible value as it stands when the event fires.
				OnRTVisibleChanged(this.Visible, sender);
			}
		}

		private void richTextBox1_SizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the outer control exactly BORDER larger than the inner box on each side, so
			// resizing the inner box directly also resizes the frame.
			this.Width = richTextBox1.Width + 2 * BORDER;
			this.Height = richTextBox1.Height + 2 * BORDER;


		}

	}
}
