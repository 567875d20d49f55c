/*
 * Draws a right-angled triangle element with ruler ticks along its two legs and lets the user
 * move, rotate and stretch it. Geometry lives in string attributes and is mirrored into float
 * fields. FinishEleAttr loads the attributes into the fields and can rescale them by the root's
 * ratios. SvgStretch changes the fields while dragging, and SvgEnd writes width and height back to
 * the attributes and snapshots the "0" fields. DrawShape paints the triangle in a frame centred on
 * the shape. SearchPoint maps a mouse point in that same frame to a hit region.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SVGLib
{
	/// <summary>
	/// XML文档中的 SvgTriangle 元素
	/// </summary>
	public class SvgTriangle : SvgBasicShape
	{
		/// <summary>
		/// Working size in pixels; the fields ending in 0 hold the size last committed by
		/// FinishEleAttr or SvgEnd.
		/// </summary>
		public float m_nWidth;
		public float m_nHeight;
		public float m_nWidth0;
		public float m_nHeight0;

		private float m_nX1;
		private float m_nY1;
		private float m_nX2;
		private float m_nY2;

		/// <summary>
		/// Each coordinate property reads 0 when its attribute is empty and writes the value with
		/// two decimals through localFormatProvider. For example, 3.14159 is stored as "3.14", so
		/// values lose precision on a round trip.
		/// </summary>
		[Browsable(false)]
		public float CX
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, strTemp);
			}
		}

		[Browsable(false)]
		public float CY
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, strTemp);
			}
		}

		[Browsable(false)]
		public float Width
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, strTemp);
			}
		}

		[Browsable(false)]
		public float Height
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, strTemp);
			}
		}

		[Browsable(false)]
		public float X1
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X1);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X1, strTemp);
			}
		}

		[Browsable(false)]
		public float Y1
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y1);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y1, strTemp);
			}
		}

		[Browsable(false)]
		public float X2
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X2);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X2, strTemp);
			}
		}

		[Browsable(false)]
		public float Y2
		{
			get
			{
				string strAttributeValue = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y2);
				if (strAttributeValue.Length > 0)
				{
					return (SvgDoc.ParseFloat(strAttributeValue, localFormatProvider));
				}
				return (0);
			}
			set
			{
				string strTemp = value.ToString("f2", localFormatProvider);
				SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y2, strTemp);
			}
		}

		/// <summary>
		/// All eight geometry attributes start empty, so every float property reads 0 until it is
		/// assigned or loaded.
		/// </summary>
		public SvgTriangle(SvgDoc doc)
			: base(doc)
		{
			m_strElementName = "SvgTriangle";
			m_strElementFriendName = "SvgTriangle";
			m_ElementType = SvgElement.SvgElementType.typeTriangle;

			initLink();
			IsTool = true;

			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X1, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y1, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X2, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y2, "");
		}

		/// <summary>
		/// Draws the triangle inside rect with the right angle at the bottom-left: a left leg, a
		/// bottom leg and a hypotenuse from top-left to bottom-right. Both legs get ruler ticks
		/// every 4, 20 and 40 px, with a number every 40 px.
		/// </summary>
		void DrawTriangle(Graphics g, Rectangle rect)
		{
			Pen blackpen = new Pen(Color.Black,1);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.DrawLine(blackpen,rect.Left,rect.Top,rect.Left,rect.Bottom);
			g.DrawLine(blackpen,rect.Left,rect.Bottom,rect.Right,rect.Bottom);
			g.DrawLine(blackpen,rect.Left,rect.Top,rect.Right,rect.Bottom);
			Font drawFont = new Font("Arial",15);
			SolidBrush drawBrush = new SolidBrush(Color.FromArgb(255, 0, 0, 0));
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			// The tick loops stop 20 px short of the far end. With rect.Width 100, minor ticks
			// fall at 0..76, 20-px ticks at 20, 40 and 60, and only j=40 gets the label "1",
			// because 80 is not below 80.
			for (int i=0;i<rect.Width-20;i=i+4)
			{
				g.DrawLine(blackpen,new Point(rect.Left+i,rect.Bottom),new Point(rect.Left+i,rect.Bottom-10));
			}
			for (int k=20;k<rect.Width-20;k=k+20)
			{
				g.DrawLine(blackpen,new Point(rect.Left+k,rect.Bottom),new Point(rect.Left+k,rect.Bottom-15));
			}
			for (int j=40;j<rect.Width-20;j=j+40)
			{
				g.DrawLine(blackpen,new Point(rect.Left+j,rect.Bottom),new Point(rect.Left+j,rect.Bottom-20));

				// Labels count 40-px steps (j=80 gives "2") and sit 40 px above the bottom edge.
				string strLevel = (j/40).ToString();
				g.DrawString(strLevel, drawFont, drawBrush, new PointF(rect.Left+j, rect.Bottom-40), stringFormat);
			}
			// Vertical ticks run upward from the bottom and stop 20 px below the top.
			for (int l=rect.Bottom;l>rect.Top+20;l=l-4)
			{
				g.DrawLine(blackpen,new PointF(rect.Left,l),new PointF(rect.Left+10,l));
			}
			for (int m=rect.Bottom;m>rect.Top+20;m=m-20)
			{
				g.DrawLine(blackpen,new PointF(rect.Left,m),new PointF(rect.Left+15,m));
			}
			for (int n=rect.Bottom;n>rect.Top+20;n=n-40)
			{
				g.DrawLine(blackpen,new PointF(rect.Left,n),new PointF(rect.Left+20,n));
				// The bottom position is skipped so the shared corner gets only the "0" drawn
				// after the loops.
				if (n!=rect.Bottom)
				{
					string strLevel1 = ((rect.Bottom-n)/40).ToString();
					g.DrawString(strLevel1, drawFont, drawBrush, new PointF(rect.Left+30, n-15), stringFormat);
				}
			}
			g.DrawString("0", drawFont, drawBrush, new PointF(rect.Left-5, rect.Bottom-3), stringFormat);
			// Each GDI+ object created here is disposed after drawing.
			drawFont.Dispose();
			drawBrush.Dispose();
			stringFormat.Dispose();
			blackpen.Dispose();
		}
		/// <summary>
		/// 绘制三角形
		/// </summary>
		/// <param name="g">指向当前GDI+绘图对象的指针</param>
		public override void DrawShape(Graphics g)
		{
			// When rotated, the three transforms map the origin to the centre rotated about the
			// rotate centre, so the shape turns around m_nXRotateCenter/m_nYRotateCenter rather
			// than its own centre.
			if (m_bRotated)
			{
				g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
				g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
				g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
			}
			else
			{
				g.TranslateTransform(m_nXCenter, m_nYCenter);
			}
			// The rectangle is centred on the origin; the int casts truncate, so a width of 101.6
			// draws as 101.
			DrawTriangle(g, new Rectangle((int)(-m_nWidth / 2), (int)(-m_nHeight / 2), (int)m_nWidth, (int)m_nHeight));
			// A selected shape keeps the transform for DrawSelectedMark; otherwise the transform
			// is reset here.
			if (m_bSelected)
			{
				m_bIsTool2 = true;
				DrawSelectedMark(g, false);
			}
			else
				g.ResetTransform();
		}

		/// <summary>
		/// Returns true without changing any geometry.
		/// </summary>
		public override bool SvgStretch0(double dXref, double dYref)
		{
			return true;
		}
		/// <summary>
		/// 调整图形尺寸
		/// </summary>
		/// <param name="point">当前点在页面窗口坐标系中的坐标值</param>
		public override bool SvgStretch(PointF point)
		{
			if (!base.SvgStretch(point))
				return (false);
			// _point is the pointer in the shape's own centred frame. Stretching is refused unless
			// it lies at least 20 px right of and below the centre.
			PointF _point = TranslatePointToCenter(point);
			if (_point.Y < 20 || _point.X < 20)
				return false;
			// The bottom-right corner follows the pointer while the top-left corner stays put. For
			// width 100 and pointer x 60: deltaX = 10, the width becomes 110 and the centre moves
			// 5, so the left edge stays at -50.
			float deltaX = _point.X - m_nWidth / 2;
			float deltaY = _point.Y - m_nHeight / 2;

			if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
				ResetRotateCenter();

			float m_nX = 0;
			float m_nY = 0;

			// The centre moves in page coordinates, so a local delta is rotated by the shape's
			// angle. Width and height grow by the unrotated delta.
			if (m_bRotated)
			{
				double dX = deltaX * Math.Cos(m_nRotateAngle * Math.PI / 180) - deltaY * Math.Sin(m_nRotateAngle * Math.PI / 180);
				double dY = deltaY * Math.Cos(m_nRotateAngle * Math.PI / 180) + deltaX * Math.Sin(m_nRotateAngle * Math.PI / 180);
				m_nX = (float)dX;
				m_nY = (float)dY;
			}
			else
			{
				m_nX = deltaX;
				m_nY = deltaY;
			}

			m_nWidth += deltaX;
			m_nHeight += deltaY;
			m_nXCenter += m_nX / 2;
			m_nYCenter += m_nY / 2;
			m_nXRotateCenter += m_nX / 2;
			m_nYRotateCenter += m_nY / 2;
			// The bounding box is inflated by half the stroke width on each side, so hit tests
			// include the stroke.
			m_rectBounding = new RectangleF(-m_nWidth / 2, -m_nHeight / 2, m_nWidth, m_nHeight);
			m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

			float x = -m_nRotateCircleRadius;
			float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
			// The rotate handle is placed 5 px left of and 10 px above the top-left corner, the
			// triangle's upper vertex.
			m_rectMidtop = new RectangleF(-m_nWidth / 2 - (float)5, -m_nHeight / 2 - (float)10, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

			// The scale handle sits just beyond the bottom-right corner, offset by half the stroke
			// plus half the selection pen width.
			x = (m_nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
			y = (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
			m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
			x = -m_nWidth/2;
			y = m_nHeight/2;
			// The link box is a square of side m_nLinkRectangleLen inside the bottom-left corner.
			m_rectLink = new RectangleF(x,y-m_nLinkRectangleLen,m_nLinkRectangleLen,m_nLinkRectangleLen);
			return (true);
		}

		public override bool SvgEnd()
		{
			// Snapshots the current centre, rotate centre, angle and size as the base for the next
			// operation, then writes width and height back to the attributes.
			m_nXCenter0 = m_nXCenter;
			m_nYCenter0 = m_nYCenter;
			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;
			m_nRotateAngle0 = m_nRotateAngle;
			m_nWidth0 = m_nWidth;
			m_nHeight0 = m_nHeight;
			
			Width = m_nWidth;
			Height = m_nHeight;
			SetTransformData();
			base.SvgEnd();
			return (true);
		}

		/// <summary>
		/// 在绘制之前进行调整以适应新的坐标系统
		/// </summary>
		public override void FinishEleAttr()
		{
			// The base class runs first; then the attributes are copied into the working fields
			// and the transform attribute is parsed.
			base.FinishEleAttr();
			m_nXCenter = CX;
			m_nYCenter = CY;
			m_nX1 = X1;
			m_nY1 = Y1;
			m_nX2 = X2;
			m_nY2 = Y2;
			m_nWidth = Width;
			m_nHeight = Height;
			ParseTransformData(Transform);
			if (m_doc.GetSvgRoot().m_bConvert)
			{
				float m_nXRatio = m_doc.GetSvgRoot().m_nXRatio;
				float m_nYRatio = m_doc.GetSvgRoot().m_nYRatio;
				// X is shifted by m_nXDiff around the scaling: x*r + (d*r - d) = (x + d)*r - d.
				// With x 100, d 10 and r 1.5 this gives 155. Y is only multiplied by its ratio.
				m_nXCenter = m_nXCenter * m_nXRatio + (float)(m_nXDiff * m_nXRatio - m_nXDiff);
				m_nYCenter = m_nYCenter * m_nYRatio;

				m_nXRotateCenter = m_nXRotateCenter * m_nXRatio + (float)(m_nXDiff * m_nXRatio - m_nXDiff);
				m_nYRotateCenter = m_nYRotateCenter * m_nYRatio;

				m_nWidth = m_nWidth * m_nXRatio;
				m_nHeight = m_nHeight * m_nYRatio;
				// The scaled values are written back to the attributes and the transform data.
				CX = m_nXCenter;
				CY = m_nYCenter;
				Width = m_nWidth;
				Height = m_nHeight;
				SetTransformData();
			}

			m_nXCenter0 = m_nXCenter;
			m_nYCenter0 = m_nYCenter;
			m_nWidth0 = m_nWidth;
			m_nHeight0 = m_nHeight;
			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;

			// Handle rectangles are rebuilt exactly as in SvgStretch, so both paths leave the same
			// layout.
			m_rectBounding = new RectangleF(-m_nWidth / 2, -m_nHeight / 2, m_nWidth, m_nHeight);

			m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);
			float x = -m_nRotateCircleRadius;
			float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
			m_rectMidtop = new RectangleF(-m_nWidth / 2 - (float)5, -m_nHeight / 2 - (float)10, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

			x = (m_nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
			y = (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
			m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
			x = -m_nWidth/2;
			y = m_nHeight/2;
			m_rectLink = new RectangleF(x,y-m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
		}

		/// <summary>
		/// 得到新的Operation对象
		/// </summary>
		/// <param name="type">Operation对象的类型</param>
		/// <returns>返回的Operation对象</returns>
		public override SvgOperation GetOperation(SvgOperation.OperationType type)
		{
			// The base result is kept for None, Create and any unlisted type. Move, Rotate and
			// Stretch instead get an operation object holding the current centre, angle or stretch
			// point.
			SvgOperation opeRet = base.GetOperation(type);
			if (type == SvgOperation.OperationType.OperationType_None)
				return (opeRet);

			switch (type)
			{
				case SvgOperation.OperationType.OperationType_Move:
					SvgOperationMove opeMove = new SvgOperationMove(type, this);
					opeMove.m_nXCenter = m_nXCenter;
					opeMove.m_nYCenter = m_nYCenter;
					opeRet = opeMove;
					break;
				case SvgOperation.OperationType.OperationType_Rotate:
					SvgOperationRotate opeRotate = new SvgOperationRotate(type, this);
					opeRotate.m_nRotateAngle = m_nRotateAngle;
					opeRet = opeRotate;
					break;
				case SvgOperation.OperationType.OperationType_Stretch:
					SvgOperationStretch opeStretch = new SvgOperationStretch(type, this);
					opeStretch.point = m_ptStretchCurrent;
					opeRet = opeStretch;
					break;
				case SvgOperation.OperationType.OperationType_Create:
					break;
			}

			return (opeRet);
		}

		/// <summary>
		/// 在缩放状态时判断鼠标点是否在图形的相关位置上
		/// </summary>
		/// <param name="point">当前点在页面窗口坐标系中的坐标值</param>
		/// <returns>返回当前点在图形的相关位置的枚举值</returns>
		public override PointPosition SearchPoint(PointF point)
		{
			PointPosition ret = PointPosition.ppUndefined;
			// The local point is pulled 3 px toward the centre on each axis, so points just
			// outside an edge still hit.
			PointF _point = TranslatePointToCenter(point);
			_point.X = _point.X > 0 ? _point.X - 3 : _point.X + 3;
			_point.Y = _point.Y > 0 ? _point.Y - 3 : _point.Y + 3;

			RectangleF rectBounding = m_rectBounding;
			RectangleF rectBoundingLeft = new RectangleF(), rectBoundingBottom = new RectangleF();
			// The hot strips are 20 px wide left of and below the bounding box. They are only
			// tested inside the box inflated by 10, so only the 10 px nearest the edge count.
			rectBoundingLeft.X = rectBounding.Left - 20;
			rectBoundingLeft.Y = rectBounding.Top;
			rectBoundingLeft.Width = 20;
			rectBoundingLeft.Height = rectBounding.Height;
			rectBoundingBottom.X = rectBounding.Left;
			rectBoundingBottom.Y = rectBounding.Bottom;
			rectBoundingBottom.Width = rectBounding.Width;
			rectBoundingBottom.Height = 20;

			rectBounding.Inflate(10, 10);

			if (rectBounding.Contains(_point))
			{
				if (rectBoundingLeft.Contains(_point))
				{
					ret = PointPosition.ppHotOtherRegions;
				}
				else if (rectBoundingBottom.Contains(_point))
				{
					ret = PointPosition.ppHotRegions;
				}
				else
				{
					ret = PointPosition.ppSelect;
				}
			}

			// When locked, only the context-menu box and, if a link target is set, the link box
			// are tested. A link hit overrides a menu hit.
			if (m_bLockFlag)
			{
				// The context-menu box is 18x20, starting 4 px left of the scale handle, just
				// above the top edge.
				RectangleF rect1 = new RectangleF(m_rectRightbottom.Left-4, -m_rectBounding.Height/2-8, 18, 20);
				if (rect1.Contains(_point))
				{
					ret = PointPosition.ppContextMenu;
				}
				if (m_rectLink.Contains(_point) && GetLinkTarget().Length > 0)
				{
					ret = PointPosition.ppTargetLink;
				}
				return (ret);
			}
			else if (m_bSelected)
			{
				// When selected, the first matching region wins: rotate handle, scale handle, link
				// box (inflated by 10, needs a link target), context menu, then rotate centre.
				rectBounding = m_rectLink;
				RectangleF rectHot = new RectangleF(m_rectRightbottom.Left-4, 
					-m_rectBounding.Height/2-8, 18, 20);
				rectBounding.Inflate(10, 10);
				RectangleF rectMidtop = m_rectMidtop;
				RectangleF rectRightbottom = m_rectRightbottom;
				RectangleF rectRightOpen = m_rectBounding;
				RectangleF rectButtomOpen = m_rectBounding;
				RectangleF rect = m_rectBounding;
				rectMidtop.X -= 2;
				rectMidtop.Width += 4;
				rectMidtop.Height += 4;
				rectRightbottom.X -= 4;
				rectRightbottom.Y -= 4;
				rectRightbottom.Width += 8;
				rectRightbottom.Height += 8;
				rectRightOpen.X += rectRightOpen.Width - 10;
				rectRightOpen.Y += 3;
				rectRightOpen.Width = 14;
				rectRightOpen.Height -= 6;
				rectButtomOpen.X += 3;
				rectButtomOpen.Y += rectButtomOpen.Height - 10;
				rectButtomOpen.Width -= 6;
				rectButtomOpen.Height = 12;

				if (rectMidtop.Contains(_point))
				{
					ret = PointPosition.ppRotate;
				}
				else if (rectRightbottom.Contains(_point))
				{
					ret = PointPosition.ppScale;
				}
				else if (rectBounding.Contains(_point) && GetLinkTarget().Length>0)
				{
					ret = PointPosition.ppTargetLink;
				}
				else if (rectHot.Contains(_point))
				{
					ret = PointPosition.ppContextMenu;
				}
				else if (Math.Abs(point.X - m_nXRotateCenter) < 8 && Math.Abs(point.Y - m_nYRotateCenter) < 8)
				{
					ret = PointPosition.ppRotateCenter;
				}
			}

			return (ret);
		}
	}
}
