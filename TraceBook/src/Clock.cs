/*
 * Draws a resize frame on a user control: a hatched band BORDER pixels wide along each edge, with
 * eight solid handles at the corners and edge midpoints. Paint rebuilds the twelve rectangles from
 * the current size and draws them. While no drag is active, MouseMove hit-tests the pointer to
 * pick an operation code and cursor. MouseDown starts that operation and captures the mouse, later
 * MouseMove events resize or move the control, and MouseUp clears the state. Load must run before
 * painting, because it sets the sizes and creates the brushes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TraceBook
{
	public class Clock : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Anchor of the current drag. It holds screen coordinates for handle resizes (modes 0–7)
		/// and client coordinates for a move (mode 8), and is advanced each time a resize step is
		/// applied.
		/// </summary>
		private Point m_ptStart;
		/// <summary>
		/// True from a MouseDown on the frame until MouseUp or a click in the inner area; it
		/// switches MouseMove from hit-testing to resizing or moving.
		/// </summary>
		private bool m_bOperating;

		//最小的封闭矩形的宽度和高度
		public int MINWIDTH;
		/// <summary>
		/// Set to 32 in Load; a resize step that would leave the width or height at or below these
		/// is dropped.
		/// </summary>
		public int MINHEIGHT;
		/// <summary>
		/// DISTANCE is the pointer travel, in pixels, needed before a step is applied; BORDER is
		/// both the band thickness and the side of each handle.
		/// </summary>
		public int DISTANCE;
		public int BORDER;
		//最小封闭矩形的填充笔刷
		private Brush m_FillBrush;
		/// <summary>
		/// Both brushes are created in Load and disposed in Dispose; Paint depends on them
		/// existing.
		/// </summary>
		private Brush m_RectBrush;

		//8个小矩形
		private Rectangle m_rectTopLeft;
		private Rectangle m_rectTopMiddle;
		private Rectangle m_rectTopRight;
		private Rectangle m_rectBottomLeft;
		private Rectangle m_rectBottomMiddle;
		private Rectangle m_rectBottomRight;
		private Rectangle m_rectLefMiddle;
		private Rectangle m_rectRightMiddle;

		//小矩形中间的边框
		private Rectangle m_rectTop;
		private Rectangle m_rectBottom;
		private Rectangle m_rectLeft;
		private Rectangle m_rectRight;

		// 操作类型
		//-1：不处理，刷新
		//0~7：左上角框，上边框中点，右上角框，左下角框，下边框中点，右下角框，左边框中点，右边框中点
		//8：在可视窗口内拖动
		private int m_nMouseType; 

		/// <summary>
		/// Set to -1 in Load.
		/// </summary>
		public int  m_nSvgTextID;

		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components;

		public delegate void OnClockLostFocus();
		/// <summary>
		/// Null until SetClockLostFocusDelegate is called; the handler checks for null before
		/// invoking it.
		/// </summary>
		OnClockLostFocus OnLostFocus = null;
		public void SetClockLostFocusDelegate(OnClockLostFocus OnLostFocusEx)
		{
			OnLostFocus = OnLostFocusEx;
		}

		public Clock()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Brushes are disposed only on the disposing path and then set to null, so a second
			// Dispose skips them.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(m_FillBrush != null)
				{
					m_FillBrush.Dispose();
					m_FillBrush = null;
				}
				if(m_RectBrush != null)
				{
					m_RectBrush.Dispose();
					m_RectBrush = null;
				}
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Clock));
			this.SuspendLayout();
			// 
			// Clock
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Name = "Clock";
			this.Size = new System.Drawing.Size(272, 168);
			this.Load += new System.EventHandler(this.Clock_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Clock_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Clock_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Clock_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Clock_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion

		private void Clock_Load(object sender, System.EventArgs e)
		{
			MINWIDTH=32;
			MINHEIGHT=32;
			BORDER=8;
			DISTANCE=8;
			m_nSvgTextID = -1;

			m_FillBrush=new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DottedDiamond,System.Drawing.Color.WhiteSmoke,System.Drawing.Color.Gray);
			m_RectBrush=new System.Drawing.SolidBrush(System.Drawing.Color.Black);

			m_rectTopLeft=Rectangle.Empty;
			m_rectTopMiddle=Rectangle.Empty;
			m_rectTopRight=Rectangle.Empty;
			m_rectBottomLeft=Rectangle.Empty;
			m_rectBottomMiddle=Rectangle.Empty;
			m_rectBottomRight=Rectangle.Empty;
			m_rectLefMiddle=Rectangle.Empty;
			m_rectRightMiddle=Rectangle.Empty;

			m_rectTop=Rectangle.Empty;
			m_rectBottom=Rectangle.Empty;
			m_rectLeft=Rectangle.Empty;
			m_rectRight=Rectangle.Empty;

			m_nMouseType=-1;
		}

		/// <summary>
		/// Example with Width 272, Height 168 and BORDER 8: the top band is (0,0)-(272,8), the top
		/// middle handle spans x 132 to 140, and the right middle handle spans y 80 to 88. Handles
		/// lie on top of the bands, and each corner handle overlaps two bands.
		/// </summary>
		public void SetBordeRect()
		{
			m_rectTop=Rectangle.FromLTRB(0,0,this.Width,BORDER);
			m_rectTopLeft=Rectangle.FromLTRB(0,0,BORDER,BORDER);
			m_rectTopMiddle=Rectangle.FromLTRB((this.Width-BORDER)/2,0,(this.Width+BORDER)/2,BORDER);
			m_rectTopRight=Rectangle.FromLTRB(this.Width-BORDER,0,this.Width,BORDER);

			m_rectBottom=Rectangle.FromLTRB(0,this.Height-BORDER,this.Width,this.Height);
			m_rectBottomLeft=Rectangle.FromLTRB(0,this.Height-BORDER,BORDER,this.Height);
			m_rectBottomMiddle=Rectangle.FromLTRB((this.Width-BORDER)/2,this.Height-BORDER,(this.Width+BORDER)/2,this.Height);
			m_rectBottomRight=Rectangle.FromLTRB(this.Width-BORDER,this.Height-BORDER,this.Width,this.Height);

			m_rectLeft=Rectangle.FromLTRB(0,BORDER,BORDER,this.Height-BORDER);
			m_rectLefMiddle=Rectangle.FromLTRB(0,(this.Height-BORDER)/2,BORDER,(this.Height+BORDER)/2);

			m_rectRight=Rectangle.FromLTRB(this.Width-BORDER,BORDER,this.Width,this.Height-BORDER);
			m_rectRightMiddle=Rectangle.FromLTRB(this.Width-BORDER,(this.Height-BORDER)/2,this.Width,(this.Height+BORDER)/2);

		}

		/// <summary>
		/// Bands are filled before the handles on their edge, so the handles stay visible on top.
		/// </summary>
		private void DrawBorder(Graphics g)
		{
			g.FillRectangle(m_FillBrush,m_rectTop);
			g.FillRectangle(m_RectBrush,m_rectTopLeft);
			g.FillRectangle(m_RectBrush,m_rectTopMiddle);
			g.FillRectangle(m_RectBrush,m_rectTopRight);


			g.FillRectangle(m_FillBrush,m_rectBottom);
			g.FillRectangle(m_RectBrush,m_rectBottomLeft);
			g.FillRectangle(m_RectBrush,m_rectBottomMiddle);
			g.FillRectangle(m_RectBrush,m_rectBottomRight);

			g.FillRectangle(m_FillBrush,m_rectLeft);
			g.FillRectangle(m_RectBrush,m_rectLefMiddle);

			g.FillRectangle(m_FillBrush,m_rectRight);
			g.FillRectangle(m_RectBrush,m_rectRightMiddle);
		}

		private void Clock_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Recomputed on every paint, so the rectangles follow the size changes made while
			// dragging.
			SetBordeRect();
			Graphics g=e.Graphics;
			DrawBorder(g);
		}

		private void Clock_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point pt=new Point(e.X,e.Y);

			// A press in the inner area cancels any pending operation and releases the capture.
			if(Rectangle.FromLTRB(BORDER,BORDER,this.Width-BORDER,this.Height-BORDER).Contains(pt))
			{
				m_nMouseType=-1;
				m_bOperating=false;
				if(this.Capture)
					this.Capture=false;
				return;
			}

			// The mode comes from the last hover in MouseMove; -1 means the pointer has not yet
			// been over the frame, so nothing starts.
			if(m_nMouseType>=0)
			{
				if(m_nMouseType!=8)
				{
					// Handle resizes change Location, which shifts client coordinates under the
					// pointer, so screen coordinates are stored instead.
					m_ptStart=new Point( Control.MousePosition.X,Control.MousePosition.Y);
				}
				else
					//控件内拖动操作时不需要转换坐标
					m_ptStart=pt;
				m_bOperating=true;
				// Capture keeps MouseMove and MouseUp arriving after the pointer leaves the
				// control.
				this.Capture=true;
			}
		}

		private void Clock_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point pt=new Point(e.X,e.Y);

			//刚开始调用拖动时测试鼠标所在的边框并且转换光标
			if(!m_bOperating)
			{

				// 位于内矩形内部时不处理
				Rectangle rectInter=Rectangle.FromLTRB(BORDER,BORDER,this.Width-BORDER,this.Height-BORDER);
				// Tests run in order: inner area first, then handles 0 to 7. Any other point in
				// the band falls through to mode 8.
				if(rectInter.Contains(pt))
				{
					return;	
				}

				// 位于左上角
				if(m_rectTopLeft.Contains(pt))
				{
					m_nMouseType=0;
					this.Cursor=Cursors.SizeNWSE;
					return;
				}

				// 位于上边框中点
				if(m_rectTopMiddle.Contains(pt))
				{
					m_nMouseType=1;
					this.Cursor=Cursors.SizeNS;
					return;
				}

				// 位于右上角
				if(m_rectTopRight.Contains(pt))
				{
					m_nMouseType=2;
					this.Cursor=Cursors.SizeNESW;
					return;
				}

				// 位于左下角
				if(m_rectBottomLeft.Contains(pt))
				{
					m_nMouseType=3;
					this.Cursor=Cursors.SizeNESW;
					return;
				}

				// 位于下边框中点
				if(m_rectBottomMiddle.Contains(pt))
				{
					m_nMouseType=4;
					this.Cursor=Cursors.SizeNS;
					return;
				}

				// 位于右下角
				if(m_rectBottomRight.Contains(pt))
				{
					m_nMouseType=5;
					this.Cursor=Cursors.SizeNWSE;
					return;
				}

				// 位于左边框中点
				if(m_rectLefMiddle.Contains(pt))
				{
					m_nMouseType=6;
					this.Cursor=Cursors.SizeWE;
					return;
				}
				// 位于右边框中点
				if(m_rectRightMiddle.Contains(pt))
				{
					m_nMouseType=7;
					this.Cursor=Cursors.SizeWE;

					return;
				}

				// 位于矩形边框内时光标可拖动控件位置
				m_nMouseType=8;
				this.Cursor=Cursors.SizeAll;
			}
			else    
			{    // 在矩形模式下各种类型下拖动鼠标

				// Screen coordinates, matching the anchor stored for modes 0–7.
				Point ptMouse=Control.MousePosition;
				if(m_nMouseType==0)
				{	
					// Example for the top-left handle: anchor (500,300) and pointer (488,290) give
					// cx=-12 and cy=-10. The size grows by 12×10 and Location shifts by (-12,-10),
					// so the bottom-right corner stays put.
					int cx=ptMouse.X-m_ptStart.X;
					int cy=ptMouse.Y-m_ptStart.Y;

					// Both axes must move at least DISTANCE, so a corner drag along mostly one
					// axis has no effect until the other catches up.
					if(Math.Abs(cx)<DISTANCE || Math.Abs(cy)<DISTANCE)
						return;

					m_ptStart=ptMouse;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Width-=cx;
					s.Height-=cy;
					// The anchor has already been advanced, so a rejected step is discarded rather
					// than carried into the next move.
					if(s.Width<=MINWIDTH || s.Height<=MINHEIGHT)
						return;
					Point p=this.Location;
					p.Offset(cx,cy);
					this.Location=p;
					this.Size=s;
					this.Refresh ();
				}

				else if(m_nMouseType==1)
				{

					// Top edge only: the height shrinks by cy and the top moves by cy, keeping the
					// bottom edge fixed.
					int cy=ptMouse.Y-m_ptStart.Y;
					if(Math.Abs(cy)<DISTANCE )
						return;

					m_ptStart=ptMouse;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Height-=cy;
					if(s.Height<=MINHEIGHT)
						return;
					Point p=this.Location;
					p.Offset(0,cy);
					this.Location=p;
					this.Size=s;
					this.Refresh ();
				}

				else if(m_nMouseType==2)
				{	
					// Top-right: the width follows cx and only the top moves, keeping the left and
					// bottom edges fixed.
					int cx=ptMouse.X-m_ptStart.X;
					int cy=ptMouse.Y-m_ptStart.Y;
					if(Math.Abs(cx)<DISTANCE || Math.Abs(cy)<DISTANCE)
						return;
					m_ptStart=ptMouse;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Width+=cx;
					s.Height-=cy;
					if(s.Width<=MINWIDTH || s.Height<=MINHEIGHT)
						return;
					Point p=this.Location;
					p.Offset(0,cy);
					this.Location=p;
					this.Size=s;
					this.Refresh ();
				}

				else if(m_nMouseType==3)
				{	
					// Bottom-left: the left edge moves by cx and the height grows by cy, keeping
					// the right and top edges fixed.
					int cx=ptMouse.X-m_ptStart.X;
					int cy=ptMouse.Y-m_ptStart.Y;
					if(Math.Abs(cx)<DISTANCE || Math.Abs(cy)<DISTANCE)
						return;
					m_ptStart=ptMouse;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Width-=cx;
					s.Height+=cy;
					if(s.Width<=MINWIDTH || s.Height<=MINHEIGHT)
						return;
					Point p=this.Location;
					p.Offset(cx,0);
					this.Location=p;
					this.Size=s;
					this.Refresh ();
				}

				else if(m_nMouseType==4)
				{

					int cy=ptMouse.Y-m_ptStart.Y;
					if(Math.Abs(cy)<DISTANCE )
						return;

					// Bottom edge only: Location is untouched because the top stays where it is.
					m_ptStart = Control.MousePosition;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Height+=cy;
					if(s.Height<=MINHEIGHT)
						return;
					this.Size=s;
					this.Refresh ();
				}

				else if(m_nMouseType==5)
				{	
					// Bottom-right: only the size changes, because the top-left corner is the
					// fixed point.
					int cx=ptMouse.X-m_ptStart.X;
					int cy=ptMouse.Y-m_ptStart.Y;

					if(Math.Abs(cx)<DISTANCE || Math.Abs(cy)<DISTANCE)
						return;

					m_ptStart=ptMouse;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Width+=cx;
					s.Height+=cy;
					if(s.Width<=MINWIDTH || s.Height<=MINHEIGHT)
						return;
					this.Size=s;
					this.Refresh();
				}

				else if(m_nMouseType==6)
				{

					// Left edge: the width shrinks by cx and the control shifts right by cx,
					// keeping the right edge fixed.
					int cx=ptMouse.X-m_ptStart.X;

					if(Math.Abs(cx)<DISTANCE )
						return;

					m_ptStart=ptMouse;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Width-=cx;
					if(s.Width<=MINWIDTH)
						return;
					Point p=this.Location;
					p.Offset(cx,0);
					this.Location=p;
					this.Size=s;
					this.Refresh ();
				}

				else if(m_nMouseType==7)
				{

					// Right edge: only the width changes.
					int cx=ptMouse.X-m_ptStart.X;

					if(Math.Abs(cx)<DISTANCE )
						return;

					m_ptStart=ptMouse;               //保存 m_ptStart 为新位置（在长度大于一个单位时才保存）
					Size s=this.Size;
					s.Width+=cx;
					if(s.Width<=MINWIDTH)
						return;
					this.Size=s;
					this.Refresh ();	
				}

				else if(m_nMouseType==8)
				{
					// 拖动控件位置

					if( Math.Abs(pt.X-m_ptStart.X)+Math.Abs(pt.Y-m_ptStart.Y)<DISTANCE)
						return;

					// The anchor is not updated here. Moving the control by the offset brings the
					// pointer's client position back near the anchor, so the offset measured on
					// the next move is again only the new travel.
					this.Left += pt.X-m_ptStart.X;
					this.Top +=pt.Y-m_ptStart.Y;;
					this.Refresh();
				}
			}
			return;
		}

		private void Clock_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// After release, the next MouseMove hit-tests the pointer again.
			m_nMouseType=-1;
			m_ptStart=Point.Empty;
			m_bOperating=false;
			if(this.Capture)
				this.Capture=false;
		}


		private void axShockwaveFlash1_LostFocus(object sender, System.EventArgs e)
		{
			// Forwards the event to the registered callback, if there is one.
			if(OnLostFocus != null)
				OnLostFocus();
		}
	}
}
