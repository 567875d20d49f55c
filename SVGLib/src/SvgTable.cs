/*
 * Models a table as a container element whose direct children (cells, text, groups and so on) form
 * a linked list reached through getChild and getNext. The table's own box, size and center are
 * derived from its children by GetBoundingRect. Pan, rotate and stretch requests are pushed down
 * to every child: the absolute variants (suffix 0 and SvgStretch) work from baseline fields ending
 * in 0, and SvgEnd or FinishEleAttr snapshot those baselines, so an edit gesture should finish
 * with SvgEnd. SvgMerge builds a table from existing elements and records their ids in
 * elementsList. In merge mode, drags select cells into lstSelSvgID, and SvgUnite then consumes
 * that list.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;

namespace SVGLib
{
	/// <summary>
	/// Container element holding the merged cells; its geometry is always expressed relative to its
	/// own center, with children positioned by their own centers.
	/// </summary>
	public class SvgTable : SvgElement
	{
		#region 构造函数
		/// <summary>
		/// Sets the element name and type, then registers the Class, RX, RY, CX and CY attributes;
		/// the size fields start at zero until GetBoundingRect finds a child to measure.
		/// </summary>
		public SvgTable(SvgDoc doc) : base(doc)
		{
			m_strElementName = "Table";
			m_strElementFriendName = "表格";
			m_ElementType = SvgElementType.typeTable;

            // RX, RY, CX and CY start as empty strings, so FinishEleAttr's Length checks skip
            // parsing them until SvgEnd has written real values.
            AddAttr(SvgAttribute.SvgAttributeType.attrStyle_Class, null);
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");
			// Stays false until GetBoundingRect finds a non-empty box; DrawShape draws nothing
			// while it is false.
			m_bHasElement = false;
			m_bSameAngle = false;

			initLink();

			nWidth = 0;
			nHeight = 0;
			nWidth0 = 0;
			nHeight0 = 0;
		}
		#endregion

		#region 元素属性
        [Category("Style"), Description("This attribute assigns a (CSS) class name or set of class names to an element."), Browsable(false)]
		public string Class
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrStyle_Class); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrStyle_Class, value); }
		}
        [Category("Question"), Description("the time when this question was created")]
        public string QuestionTime
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrQuestion_time); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrQuestion_time, value); }
        }
        [Category("Question"), Description("the answer tothis question")]
        public string QuestionAnswer
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrQuestion_answer); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrQuestion_answer, value); }
        }
        [Category("Question"), Description("the ratio of this question answered correctly")]
        public string QuestionRatio
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrQuestion_ratio); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrQuestion_ratio, value); }
        }
		/// <summary>
		/// In this class CX and CY carry the table center, written by SvgEnd with two decimals;
		/// they are hidden from the property grid.
		/// </summary>
		[Category("(Specific)"), Description("The x-axis coordinate of the center of the ellipse."), Browsable(false)]
		public string CX
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value); }
		}
		[Category("(Specific)"), Description("The y-axis coordinate of the center of the ellipse."), Browsable(false)]
		public string CY
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
		}
		/// <summary>
		/// Despite the description, RX and RY carry the rotation center here: SvgEnd writes
		/// m_nXRotateCenter and m_nYRotateCenter into them, and FinishEleAttr parses them back.
		/// </summary>
		[Category("(Specific)"), Description("The x-axis radius of the ellipse."), Browsable(false)]
		public string RX
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
		}
		[Category("(Specific)"), Description("The y-axis radius of the ellipse."), Browsable(false)]
		public string RY
		{
			get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
		}
		#endregion

		#region 特有属性
		/// <summary>
		/// Internal ids (boxed ints) of the elements moved into this table by SvgMerge; SvgPan,
		/// SvgSelectCell and SvgUnite resolve them through m_doc.GetSvgElement.
		/// </summary>
		public ArrayList elementsList = new ArrayList(); 

		/// <summary>
		/// Ids of the elements whose real center lies inside the current drag rectangle; rebuilt on
		/// every SvgSelectCell call.
		/// </summary>
		public ArrayList lstSelSvgID = new ArrayList();
		public bool m_bHasElement;
		/// <summary>
		/// True only when every non-path child shares the table's baseline rotation angle; both
		/// stretch paths refuse to run when it is false.
		/// </summary>
		public bool m_bSameAngle;
		/// <summary>
		/// Current size of the table; it changes during a stretch gesture.
		/// </summary>
		public float nWidth;
		public float nHeight;

		/// <summary>
		/// Baseline size captured by GetBoundingRect, FinishEleAttr and SvgEnd; stretch ratios are
		/// always taken against these values, not against the live size.
		/// </summary>
		public float nWidth0;
		public float nHeight0;

		/// <summary>
		/// Anchor and moving corner of the cell-selection rectangle; the end point accumulates drag
		/// deltas.
		/// </summary>
		private PointF m_ptSelectStart;
		private PointF m_ptSelectEnd;
		#endregion

		#region 计算图形区域及旋转中心位置
		/// <summary>
		/// 计算矩形的最小x值
		/// </summary>
		public float GetRectMinXpos(RectangleF rect, float nDiffAngle)
		{
			// Rotates the four corners of rect about the rect's center by nDiffAngle degrees and
			// returns the smallest x. The first corner seeds the minimum, so the initial 0 never
			// leaks into the result. Example: rect (0,0,10,20) at 90°: half sizes 5 and 10, cos 0
			// and sin 1, so the corner x values are 15, 15, -5 and -5, and the method returns -5.
			float nMinXpos = 0;
			float tmpXpos = 0;

			float nHalfWidth = rect.Width / 2;
			float nHalfHeight = rect.Height / 2;

			//--左上角
			tmpXpos = rect.Left + (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinXpos = tmpXpos;
			//--右上角
			tmpXpos = rect.Right - (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinXpos = Math.Min(nMinXpos, tmpXpos);
			//--左下角
			tmpXpos = rect.Left + (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinXpos = Math.Min(nMinXpos, tmpXpos);
			//--右下角
			tmpXpos = rect.Right - (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinXpos = Math.Min(nMinXpos, tmpXpos);

			return nMinXpos;
		}
		/// <summary>
		/// 计算矩形的最小y值
		/// </summary>
		public float GetRectMinYpos(RectangleF rect, float nDiffAngle)
		{
			// Same corner rotation as GetRectMinXpos, on the y axis. Example: rect (0,0,10,20) at
			// 90° gives corner y values 5, 15, 5 and 15, so the result is 5. The rotated 10×20 box
			// then spans 10 in height.
			float nMinYpos = 0;
			float tmpYpos = 0;

            float nHalfWidth = rect.Width / 2;
            float nHalfHeight = rect.Height / 2;


			//--左上角
			tmpYpos = rect.Top + (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinYpos = tmpYpos;
			//--右上角
			tmpYpos = rect.Top + (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinYpos = Math.Min(nMinYpos, tmpYpos);
			//--左下角
			tmpYpos = rect.Bottom - (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinYpos = Math.Min(nMinYpos, tmpYpos);
			//--右下角
			tmpYpos = rect.Bottom - (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMinYpos = Math.Min(nMinYpos, tmpYpos);

			return nMinYpos;
		}
		/// <summary>
		/// 计算矩形的最大x值
		/// </summary>
		public float GetRectMaxXpos(RectangleF rect, float nDiffAngle)
		{
			// Counterpart of GetRectMinXpos that returns the largest rotated corner x; for rect
			// (0,0,10,20) at 90° it is 15, giving a width of 20 together with the minimum of -5.
			float nMaxXpos = 0;
			float tmpXpos = 0;

			float nHalfWidth = rect.Width / 2;
			float nHalfHeight = rect.Height / 2;

			
			//--左上角
			tmpXpos = rect.Left + (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxXpos = tmpXpos;
			//--右上角
			tmpXpos = rect.Right - (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxXpos = Math.Max(nMaxXpos, tmpXpos);
			//--左下角
			tmpXpos = rect.Left + (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxXpos = Math.Max(nMaxXpos, tmpXpos);
			//--右下角
			tmpXpos = rect.Right - (float)(nHalfWidth * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfHeight * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxXpos = Math.Max(nMaxXpos, tmpXpos);

			return nMaxXpos;
		}
		/// <summary>
		/// 计算矩形的最大y值
		/// </summary>
		public float GetRectMaxYpos(RectangleF rect, float nDiffAngle)
		{
			// Largest rotated corner y; for rect (0,0,10,20) at 90° it is 15.
			float nMaxYpos = 0;
			float tmpYpos = 0;

			float nHalfWidth = rect.Width / 2;
			float nHalfHeight = rect.Height / 2;

			//--左上角
			tmpYpos = rect.Top + (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxYpos = tmpYpos;
			//--右上角
			tmpYpos = rect.Top + (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxYpos = Math.Max(nMaxYpos, tmpYpos);
			//--左下角
			tmpYpos = rect.Bottom - (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxYpos = Math.Max(nMaxYpos, tmpYpos);
			//--右下角
			tmpYpos = rect.Bottom - (float)(nHalfHeight * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(nHalfWidth * Math.Sin(nDiffAngle * Math.PI / 180));
			nMaxYpos = Math.Max(nMaxYpos, tmpYpos);

			

			return nMaxYpos;
		}

		/// <summary>
		/// 得到元素包围盒
		/// </summary>
		public void GetBoundingRect()
		{
			// Assumed true and cleared as soon as any later child's baseline angle differs from
			// the table's. The first child cannot clear it, because the table copies that child's
			// angle.
			m_bSameAngle = true;
			float nMinXpos = 0;
			float nMaxXpos = 0;
			float nMinYpos = 0;
			float nMaxYpos = 0;


			//--第一个元素
			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
				if (eleSvg1.getElementType() == SvgElementType.typePath)
				{
					eleSvg1 = eleSvg1.getNext();
				}
				else
					break;
			}
			if (eleSvg1 != null)
			{
				// A group's own box must be refreshed before its m_rectBounding is read.
				if (eleSvg1.getElementType() == SvgElementType.typeGroup)
				{
					((SvgGroup)eleSvg1).GetBoundingRect();
				}
				// Child boxes are relative to the child's center, so the box is moved by that
				// center (plus any pending translation) to get table-level coordinates.
				m_rectBounding = eleSvg1.m_rectBounding;
				m_bRotated = eleSvg1.m_bRotated;
				m_nRotateAngle = eleSvg1.m_nRotateAngle;
				m_nRotateAngle0 = eleSvg1.m_nRotateAngle0;

				float nTmpXcenter1 = eleSvg1.m_nXCenter;
				float nTmpYcenter1 = eleSvg1.m_nYCenter;
				if (eleSvg1.m_bTranslated)
				{
					nTmpXcenter1 += eleSvg1.m_nXTranslateDist;
					nTmpYcenter1 += eleSvg1.m_nYTranslateDist;
				}
				nMinXpos = nTmpXcenter1;
				nMinYpos = nTmpYcenter1;
				// When rotated, the center is turned by minus the baseline angle, x' = x·cos +
				// y·sin and y' = y·cos − x·sin, so every box is merged in the table's own rotated
				// axes. The nMinXpos/nMinYpos variables are only reused here to hold that offset.
				if (m_bRotated)
				{
					nMinXpos = (float)(nTmpXcenter1 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + nTmpYcenter1 * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
					nMinYpos = (float)(nTmpYcenter1 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - nTmpXcenter1 * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
				}
				m_rectBounding.Offset(nMinXpos, nMinYpos);
			}

			//--得到元素包围盒
			while (eleSvg1 != null)
			{
				eleSvg1 = eleSvg1.getNext();
				if (eleSvg1 != null && eleSvg1.getElementType() == SvgElementType.typePath)
				{
					continue;
				}
				else if (eleSvg1 != null)
				{
					if (eleSvg1.getElementType() == SvgElementType.typeGroup)
					{
						((SvgGroup)eleSvg1).GetBoundingRect();
					}
					RectangleF rectRef = eleSvg1.m_rectBounding;

					float nTmpXcenter1 = eleSvg1.m_nXCenter;
					float nTmpYcenter1 = eleSvg1.m_nYCenter;
					if (eleSvg1.m_bTranslated)
					{
						nTmpXcenter1 += eleSvg1.m_nXTranslateDist;
						nTmpYcenter1 += eleSvg1.m_nYTranslateDist;
					}
					nMinXpos = nTmpXcenter1;
					nMinYpos = nTmpYcenter1;
					if (m_bRotated)
					{
						nMinXpos = (float)(nTmpXcenter1 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + nTmpYcenter1 * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
						nMinYpos = (float)(nTmpYcenter1 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - nTmpXcenter1 * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
					}
					rectRef.Offset(nMinXpos, nMinYpos);
					float nDiffAngle = eleSvg1.m_nRotateAngle0 - this.m_nRotateAngle0;
					if (nDiffAngle != 0)
					{
						m_bSameAngle = false;
					}
					nMinXpos = GetRectMinXpos(rectRef, nDiffAngle);
					nMinYpos = GetRectMinYpos(rectRef, nDiffAngle);
					nMaxXpos = GetRectMaxXpos(rectRef, nDiffAngle);
					nMaxYpos = GetRectMaxYpos(rectRef, nDiffAngle);

					m_rectBounding = RectangleF.FromLTRB(
						Math.Min(m_rectBounding.Left, nMinXpos),
						Math.Min(m_rectBounding.Top, nMinYpos),
						Math.Max(m_rectBounding.Right, nMaxXpos),
						Math.Max(m_rectBounding.Bottom, nMaxYpos));
				}
			}

			// RectangleF.IsEmpty is true when width or height is not positive; in that case, which
			// includes a table with no non-path children, sizes, centers and handles are left
			// unchanged.
			if (m_rectBounding.IsEmpty == false)
			{
				nWidth = m_rectBounding.Width;
				nHeight = m_rectBounding.Height;

				nWidth0 = nWidth;
				nHeight0 = nHeight;

				float nTmpXcenter = m_rectBounding.Left + m_rectBounding.Width / 2;
				float nTmpYcenter = m_rectBounding.Top + m_rectBounding.Height / 2;
				// The center is only derived when both coordinates are zero, which is why SvgEnd
				// and SetMayModifyAttribute zero them first; a nonzero center is kept as it is.
				// The rotated branch turns the box center back by +angle, undoing the step at the
				// top.
				if (m_nXCenter == 0 && m_nYCenter == 0)
				{
					m_nXCenter = nTmpXcenter;
					m_nYCenter = nTmpYcenter;
					if (m_bRotated)
					{
						m_nXCenter = (float)(nTmpXcenter * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - nTmpYcenter * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
						m_nYCenter = (float)(nTmpYcenter * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + nTmpXcenter * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
					}
					m_nXCenter0 = m_nXCenter;
					m_nYCenter0 = m_nYCenter;
				}
				// The rotate center defaults to the center only when it has not been set, so a
				// custom pivot survives re-measuring.
				if (m_nXRotateCenter == 0 && m_nYRotateCenter == 0)
				{
					m_nXRotateCenter = m_nXCenter;
					m_nYRotateCenter = m_nYCenter;
					m_nXRotateCenter0 = m_nXRotateCenter;
					m_nYRotateCenter0 = m_nYRotateCenter;
				}

				// From here on the box is stored centered on the origin, and the handles are
				// placed from it: the rotate circle above the top edge, the resize square at the
				// bottom-right corner, and the link square just inside the bottom-left corner.
				m_rectBounding = RectangleF.FromLTRB(-nWidth / 2, -nHeight / 2, nWidth / 2, nHeight / 2);

				nTmpXcenter = -(float)m_nRotateCircleRadius;
				nTmpYcenter = -(float)m_nRotateCircleHeight - m_nRotateCircleRadius * 2 - nHeight / 2;
				m_rectMidtop = new RectangleF(nTmpXcenter, nTmpYcenter, m_nRotateCircleRadius * 2, m_nRotateCircleRadius * 2);
				nTmpXcenter = nWidth / 2;
				nTmpYcenter = nHeight / 2;
				m_rectRightbottom = new RectangleF(nTmpXcenter, nTmpYcenter, m_nRotateCircleRadius * 2, m_nRotateCircleRadius * 2);

				m_bHasElement = true;

				nTmpXcenter = -(float)nWidth / 2;
				nTmpYcenter = (float)nHeight / 2;
				m_rectLink = new RectangleF(nTmpXcenter, nTmpYcenter - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
			}
		}
		#endregion

		#region 旋转零度变换
		/// <summary>
		/// Moves the table so its center lies at (d/2, d/2), where d is the diagonal of its current
		/// size; that circle of radius d/2 contains the table at any rotation, keeping it in
		/// non-negative coordinates. Example: 30×40 gives d = 50, so the center goes to (25,25).
		/// The rotate center's offset from the center is saved first and re-applied after SvgEnd.
		/// </summary>
		public override bool SvgPanZero(bool bRotated)
		{
			float nXrotCenter = m_nXRotateCenter;
			float nYrotCenter = m_nYRotateCenter;
			
			// ResetRotateCenter runs after the old pivot has been captured, so the saved offset is
			// the one that existed before the reset.
			this.ResetRotateCenter();

			nXrotCenter -= m_nXCenter;
			nYrotCenter -= m_nYCenter;

			double diameter = Math.Sqrt((double)(nWidth * nWidth + nHeight * nHeight));
			float fDiameter = (float)diameter;
			float nMx = fDiameter / 2;
			float nMy = fDiameter / 2;

			float nDiffX = nMx - this.m_nXCenter;
			float nDiffY = nMy - this.m_nYCenter;

			this.SvgPan(nDiffX, nDiffY);
			this.SvgEnd();

			// SetRotateCenter takes a Graphics, so a throwaway 2×2 bitmap supplies one and both
			// are disposed right after.
			Image image = new Bitmap(2, 2);
			Graphics g = Graphics.FromImage(image);
			SetRotateCenter(g, new PointF(m_nXCenter + nXrotCenter, m_nYCenter + nYrotCenter));
			g.Dispose();
			image.Dispose();
			return true;
		}
		#endregion

		#region 绘制元素
		#region public void DrawShape(Graphics g)
		/// <summary>
		/// 绘制元素
		/// </summary>
		/// <param name="g"></param>
		public override void DrawShape(Graphics g)
		{
			// Nothing is drawn until GetBoundingRect has measured at least one child.
			if (m_bHasElement == false)
			{
				return;
			}

            // A rotated table is drawn as a rotation about its rotate center: shift by center
            // minus pivot, rotate, then shift by the pivot. All steps are appended so they take
            // effect in that order.
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, MatrixOrder.Append);

                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter);
            }

			if (m_bTranslated)
			{
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
			}

            // Mapping the local origin through the final transform gives the on-screen center;
            // SvgSelectCell hit-tests elements by this m_nXRealCenter/m_nYRealCenter.
            // Graphics.Transform returns a matrix object, which the using block disposes.
            PointF[] pts = new PointF[1] { new PointF(0, 0) };
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(pts);
            }
            m_nXRealCenter = pts[0].X;
            m_nYRealCenter = pts[0].Y;

			// The selection mark is drawn in the table's local space; when it is not selected, the
			// transform is cleared before the children draw.
			if (m_bSelected)
			{
				DrawSelectedMark(g, false);
			}
			else
			{
				g.ResetTransform();
			}

			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
                eleSvg1.DrawShape(g);
				eleSvg1 = eleSvg1.getNext();
			}

		}
		#endregion
		#endregion

		#region 元素平移、旋转、伸缩、属性有关
		#region SvgPan0 平移
		/// <summary>
		/// Absolute pan from the baseline: the center becomes center0 + delta, so successive calls
		/// during one drag do not accumulate. Example: center0 100 with dx 5 then dx 8 ends at 108,
		/// not 113. A locked table returns false and moves nothing.
		/// </summary>
		public override bool SvgPan0(float nDx, float nDy)
		{
			if ( this.m_bLockFlag )
				return false;

			this.m_nXCenter = this.m_nXCenter0 + nDx;
			this.m_nYCenter = this.m_nYCenter0 + nDy;
			this.m_nXRotateCenter = this.m_nXRotateCenter0 + nDx;
			this.m_nYRotateCenter = this.m_nYRotateCenter0 + nDy;

			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
				eleSvg1.SvgPan0(nDx, nDy);

				eleSvg1 = eleSvg1.getNext();
			}

			return true;
		}
		#endregion
        /// <summary>
        /// Starts a cell-range selection with an empty rectangle at pt; call it before
        /// SvgSelectCell.
        /// </summary>
        public void SvgSetStartPoint(PointF pt)
        {
            this.m_ptSelectStart = pt;
            this.m_ptSelectEnd = pt;
        }
        /// <summary>
        /// Extends the selection corner by the drag delta and normalises the two points into a
        /// rectangle. Example: start (10,10) and end (4,20) give X 4, Y 10, width 6, height 10.
        /// </summary>
        public void SvgSelectCell(float nDx, float nDy)
        {
            m_ptSelectEnd.X += nDx;
            m_ptSelectEnd.Y += nDy;
            RectangleF rectSelRangle = new RectangleF(m_ptSelectStart.X, m_ptSelectStart.Y, 0, 0);
            if (m_ptSelectStart.X > m_ptSelectEnd.X)
            {
               rectSelRangle.X = m_ptSelectEnd.X;
            }
            else
            {
               rectSelRangle.X = m_ptSelectStart.X;
            }
            if (m_ptSelectStart.Y > m_ptSelectEnd.Y)
            {
               rectSelRangle.Y = m_ptSelectEnd.Y;
            }
            else
            {
                rectSelRangle.Y = m_ptSelectStart.Y;
            }
            rectSelRangle.Width = Math.Abs(m_ptSelectStart.X - m_ptSelectEnd.X);
            rectSelRangle.Height = Math.Abs(m_ptSelectStart.Y - m_ptSelectEnd.Y);

            // All listed elements are deselected first, so only elements inside the current
            // rectangle end up selected.
            for (int i = 0; i < elementsList.Count; i++)
            {
                SvgElement svgEle = m_doc.GetSvgElement((int)elementsList[i]);
                svgEle.m_bSelected = false;
            }
            lstSelSvgID.Clear();

            for (int i = 0; i < elementsList.Count; i++)
            {
                SvgElement svgEle = m_doc.GetSvgElement((int)elementsList[i]);
                // The rectangle is shifted by minus the element's pending translation before it is
                // compared with the stored real center, and each element gets its own copy.
                RectangleF _rectSelRangle = rectSelRangle;
                if (svgEle.m_bTranslated)
                {
                    _rectSelRangle.Offset(-svgEle.m_nXTranslateDist, -svgEle.m_nYTranslateDist);
                }
                if (_rectSelRangle.Contains(svgEle.m_nXRealCenter, svgEle.m_nYRealCenter))
                {
                    svgEle.m_bSelected = true;
                    lstSelSvgID.Add(svgEle.getInternalId());
                }
                else
                {
                    svgEle.m_bSelected = false;
                }
            }
        }
        /// <summary>
        /// Deletes every range-selected element from the document and removes its id from
        /// elementsList, clearing its selected flag first. The x1..y2 extents are gathered along
        /// the way.
        /// </summary>
        public void SvgUnite()
        {
            float x1 = 65536;
            float y1 = -1;
            float x2 = -1;
            float y2 = -1;
            for (int i = 0; i < lstSelSvgID.Count; i++)
            {
                SvgElement svgEle = m_doc.GetSvgElement((int)lstSelSvgID[i]);
                if (x1 > svgEle.m_nXCenter)
                    x1 = svgEle.m_nXCenter;
                if (x1 > svgEle.m_nYCenter)
                    y1 = svgEle.m_nYCenter;
                if (x2 < svgEle.m_nXCenter)
                    x2 = svgEle.m_nXCenter;
                if (y2 < svgEle.m_nYCenter)
                    y2 = svgEle.m_nYCenter;

                svgEle.m_bSelected = false;
                m_doc.DeleteElement((int)lstSelSvgID[i]);
                elementsList.Remove(lstSelSvgID[i]);
            }
        }
		#region SvgPan 平移
		public override bool SvgPan(float nDx, float nDy)
		{
			if ( this.m_bLockFlag )
				return false;
            // In merge mode (m_bMerge) a drag extends the cell selection instead of moving the
            // table.
            if (m_bMerge)
            {
                SvgSelectCell(nDx, nDy);
                return true;
            }
			// A normal pan clears the per-cell selection before moving anything.
			for (int i = 0; i < elementsList.Count; i++)
			{
				SvgElement svgEle = m_doc.GetSvgElement((int)elementsList[i]);
				svgEle.m_bSelected = false;
			}

			// Incremental pan: children move first, then the table's center and rotate center,
			// each by the same delta, so relative positions are unchanged.
			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
				eleSvg1.SvgPan(nDx, nDy);

				eleSvg1 = eleSvg1.getNext();
			}
			
			this.m_nXCenter += nDx;
			this.m_nYCenter += nDy;
			this.m_nXRotateCenter += nDx;
			this.m_nYRotateCenter += nDy;

			return true;
		}
		#endregion

		#region SvgMerge 组合编辑单元
		/// <summary>
		/// Builds a table from the given element ids and returns null for fewer than two ids or
		/// when AddTable fails. Each non-tool element is cloned under the table and the original is
		/// deleted; the clone is then re-registered in m_elements under the original id, so callers
		/// holding those ids reach the clones. Null or tool elements are skipped, so the table may
		/// hold fewer children than ids.
		/// </summary>
		public static SvgTable SvgMerge(SvgDoc svgDoc, SvgElement parent, IList lstSvgID)
		{
			int nEle = lstSvgID.Count;
			if (nEle <= 1)
			{
				return null;
			}
            SvgTable eleTable = svgDoc.AddTable(parent);
            if (eleTable == null)
			{
				return null;
			}

			eleTable.Class = "Table";

			svgDoc.SvgOrderElement(lstSvgID);
			for (int i = 0; i < lstSvgID.Count; i++)
			{
				SvgElement svgEle = svgDoc.GetSvgElement((int)lstSvgID[i]);
				if (svgEle != null && svgEle.IsTool == false && svgEle.m_bIsTool2 == false)
				{
					// The clone first gets a fresh id from CloneElement; that entry is removed and
					// replaced by the original id, so m_elements holds exactly one entry per cell.
					SvgElement svgEle2 = svgDoc.CloneElement(eleTable, svgEle);
					svgDoc.DeleteElement(svgEle);
					svgDoc.m_elements.Remove(svgEle2.getInternalId());
					svgEle2.setInternalId((int)lstSvgID[i]);
					svgDoc.m_elements.Add(lstSvgID[i], svgEle2);
					eleTable.elementsList.Add(svgEle2.getInternalId());
				}
			}
			// SvgEnd measures the new children and captures the baselines that later transforms
			// depend on.
			eleTable.SvgEnd();
			eleTable.m_bSelected = true;
			return eleTable;
		}
		#endregion
        public void SetSvgRangeSelectFlag(Rectangle rectSelRangle, ref ArrayList lstSelSvgID)
        {

        }
		#region SvgPointRotate 指针方式旋转
		/// <summary>
		/// Pointer-driven rotation: both pointer positions are taken relative to the rotate center,
		/// and the change in their Atan2 angles, in degrees, is added to the current angle. The
		/// difference is not normalised, so crossing ±180° yields a step near ±360°, which is the
		/// same orientation. Angles within ±0.1° snap to unrotated through ResetRotate.
		/// </summary>
		public override bool SvgPointRotate(PointF ptPrev, PointF ptCur)
		{
			if ( this.m_bLockFlag )
				return false;

			PointF ptPrev2 = this.TranslatePointToRotateCenter(ptPrev);
			PointF ptCur2 = this.TranslatePointToRotateCenter(ptCur);

			double a1 = 0, a2 = 0;

			a1 = Math.Atan2(ptPrev2.Y, ptPrev2.X) * 180 / Math.PI;
			a2 = Math.Atan2(ptCur2.Y, ptCur2.X) * 180 / Math.PI;

			float nDiffAngle = (float)(a2 - a1);
			this.m_nRotateAngle += nDiffAngle;
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}
			
			double ra = (m_nRotateAngle - m_nRotateAngle0) * Math.PI / 180;

			// Each child gets the total change since the baseline angle (groups through
			// SvgAngleRotate0, others through SvgRotate0). It is then moved by the displacement of
			// its baseline center rotated by ra about the table's baseline center, not the rotate
			// center.
			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
                if (eleSvg1.getElementType() == SvgElementType.typeGroup)
                {
                    eleSvg1.SvgAngleRotate0(m_nRotateAngle - m_nRotateAngle0);
                }
                else
                {
                    eleSvg1.SvgRotate0(m_nRotateAngle - m_nRotateAngle0);
                }

				double _nXdiff = eleSvg1.m_nXCenter0 + (eleSvg1.m_bTranslated ? eleSvg1.m_nXTranslateDist0 : 0) - m_nXCenter0;
				double _nYdiff = eleSvg1.m_nYCenter0 + (eleSvg1.m_bTranslated ? eleSvg1.m_nYTranslateDist0 : 0) - m_nYCenter0;

				// Displacement of rotating offset (x,y) by ra is (x·(cos−1) − y·sin, x·sin +
				// y·(cos−1)). Example: a child 10 to the right at 90° moves by (-10, +10), ending
				// 10 below the center in y-down coordinates.
				double dy = _nXdiff * Math.Sin(ra) + _nYdiff * (Math.Cos(ra) - 1);
				double dx = _nXdiff * (Math.Cos(ra) - 1) - _nYdiff * Math.Sin(ra);
				float nx2 = (float)dx;
				float ny2 = (float)dy;
				eleSvg1.SvgPan0(nx2, ny2);

				eleSvg1 = eleSvg1.getNext();
			}

			return true;
		}
		#endregion
		#region SvgAngleRotate0 角度方式旋转(相对于第一次的角度位置)
		/// <summary>
		/// Absolute rotation: the angle becomes the baseline angle plus nDiffAngle, with the same
		/// ±0.1° snap. Children are rotated about the baseline rotate center, so repeated calls
		/// within one gesture replace rather than add to each other.
		/// </summary>
		public override bool SvgAngleRotate0(float nDiffAngle)
		{
			if ( this.m_bLockFlag )
				return false;

			this.m_nRotateAngle = this.m_nRotateAngle0 + nDiffAngle;
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}

			double ra = nDiffAngle * Math.PI / 180;

			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
                if (eleSvg1.getElementType() == SvgElementType.typeGroup)
                {
                    eleSvg1.SvgAngleRotate0(m_nRotateAngle - m_nRotateAngle0);
                }
                else
                {
                    eleSvg1.SvgRotate0(m_nRotateAngle - m_nRotateAngle0);
                }

				double _nXdiff = eleSvg1.m_nXCenter0 + (eleSvg1.m_bTranslated ? eleSvg1.m_nXTranslateDist0 : 0) - m_nXRotateCenter0;
				double _nYdiff = eleSvg1.m_nYCenter0 + (eleSvg1.m_bTranslated ? eleSvg1.m_nYTranslateDist0 : 0) - m_nYRotateCenter0;

				double dy = _nXdiff * Math.Sin(ra) + _nYdiff * (Math.Cos(ra) - 1);
				double dx = _nXdiff * (Math.Cos(ra) - 1) - _nYdiff * Math.Sin(ra);
				float nx2 = (float)dx;
				float ny2 = (float)dy;
                // Groups are moved with the incremental SvgPan, other children with the
                // baseline-relative SvgPan0.
                if (eleSvg1.getElementType() == SvgElementType.typeGroup)
                {
                    eleSvg1.SvgPan(nx2, ny2);
                }
                else
                {
                    eleSvg1.SvgPan0(nx2, ny2);
                }
				eleSvg1 = eleSvg1.getNext();
			}

			return true;
		}
		#endregion

		#region SvgAngleRotate 角度方式旋转(相对于上一次的角度位置)
		/// <summary>
		/// Incremental rotation: nDiffAngle is added to the current angle, but each child's
		/// position is still derived from its baseline center and the total change since the
		/// baseline angle. The pivot used here is the current rotate center.
		/// </summary>
		public override bool SvgAngleRotate(float nDiffAngle)
		{
			if ( this.m_bLockFlag )
				return false;

			this.m_nRotateAngle += nDiffAngle;
			if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
			{
				m_bRotated = false;
				ResetRotate();
			}
			else
			{
				m_bRotated = true;
			}

			double ra = (m_nRotateAngle - m_nRotateAngle0) * Math.PI / 180;

			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
                if (eleSvg1.getElementType() == SvgElementType.typeGroup)
                {
                    eleSvg1.SvgAngleRotate0(m_nRotateAngle - m_nRotateAngle0);
                }
                else
                {
                    eleSvg1.SvgRotate0(m_nRotateAngle - m_nRotateAngle0);
                }
				double _nXdiff = eleSvg1.m_nXCenter0 + (eleSvg1.m_bTranslated ? eleSvg1.m_nXTranslateDist0 : 0) - m_nXRotateCenter;
				double _nYdiff = eleSvg1.m_nYCenter0 + (eleSvg1.m_bTranslated ? eleSvg1.m_nYTranslateDist0 : 0) - m_nYRotateCenter;

				double dy = _nXdiff * Math.Sin(ra) + _nYdiff * (Math.Cos(ra) - 1);
				double dx = _nXdiff * (Math.Cos(ra) - 1) - _nYdiff * Math.Sin(ra);
				float nx2 = (float)dx;
				float ny2 = (float)dy;
                if (eleSvg1.getElementType() == SvgElementType.typeGroup)
                {
                    eleSvg1.SvgPan(nx2, ny2);
                }
                else
                {
                    eleSvg1.SvgPan0(nx2, ny2);
                }
                // A cell whose first child is text forces the text onto the cell's center, pivot
                // and angle, and sizes it 8 smaller than the cell in each dimension, so the text
                // follows the cell.
                SvgElement child = eleSvg1.getChild();
                if (child != null && eleSvg1 is SvgCell && child is SvgText)
                {
                    child.m_nXCenter = eleSvg1.m_nXCenter;
                    child.m_nYCenter = eleSvg1.m_nYCenter;
                    child.m_nXRotateCenter = eleSvg1.m_nXRotateCenter;
                    child.m_nYRotateCenter = eleSvg1.m_nYRotateCenter;
                    child.m_nRotateAngle = eleSvg1.m_nRotateAngle;
                    child.m_bRotated = eleSvg1.m_bRotated;
                    ((SvgText)child).nWidth = ((SvgCell)eleSvg1).nWidth - 8;
                    ((SvgText)child).nHeight = ((SvgCell)eleSvg1).nHeight - 8;
                }

				eleSvg1 = eleSvg1.getNext();
			}

			return true;
		}
		#endregion
		#region SvgStretch0 伸缩变换
		/// <summary>
		/// Scales the table about its center by the given ratios, applied to the baseline size. A
		/// pivot that differs from the center is reset first, even when the stretch is then
		/// refused. The call returns false without resizing if any direct child is text or a mode
		/// polyline, or if children differ in angle.
		/// </summary>
		public override bool SvgStretch0(double dXref, double dYref)
		{
			if (m_nXCenter0 != m_nXRotateCenter0 || m_nYCenter0 != m_nYRotateCenter0)
			{
				ResetRotateCenter();
			}

			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
				if (eleSvg1.getElementType() == SvgElementType.typeText || eleSvg1.getElementType() == SvgElementType.typeModePolyline)
				{
					return false;
				}
				eleSvg1 = eleSvg1.getNext();
			}

			if (m_bSameAngle == false)
			{
				return false;
			}

			// Handles are rebuilt from the new size exactly as in GetBoundingRect.
			nWidth = (float)dXref * nWidth0;
			nHeight = (float)dYref * nHeight0;
			m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

			float nXTmp =  -(float)m_nRotateCircleRadius;
			float nYTmp = -(float)m_nRotateCircleHeight-m_nRotateCircleRadius*2 - nHeight / 2;
			m_rectMidtop = new RectangleF(nXTmp, nYTmp, m_nRotateCircleRadius * 2, m_nRotateCircleRadius * 2);
			nXTmp =  nWidth/2;
			nYTmp =  nHeight/2;
			m_rectRightbottom = new RectangleF(nXTmp, nYTmp, m_nRotateCircleRadius*2, m_nRotateCircleRadius*2);

			nXTmp =  -(float)nWidth / 2;
			nYTmp =  (float)nHeight / 2;
			m_rectLink = new RectangleF(nXTmp, nYTmp - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

			eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
                // Each child's baseline offset from the table's baseline center is scaled, and the
                // child is moved by the difference. Example: a child 20 to the right with ratio
                // 1.5 moves 10 further right. When rotated, the offset is first turned into the
                // table's axes by minus angle0, and the displacement is turned back by plus
                // angle0.
                float nMx = 0, nMy = 0;
                double _diffX = 0, _diffY = 0;
                if (m_bRotated)
                {
                    double ra = m_nRotateAngle0 * Math.PI / 180;

                    double dSelfX0 = m_nXCenter0 * Math.Cos(ra) + m_nYCenter0 * Math.Sin(ra);
                    double dSelfY0 = m_nYCenter0 * Math.Cos(ra) - m_nXCenter0 * Math.Sin(ra);
                    double dCurrentX0 = eleSvg1.m_nXCenter0 * Math.Cos(ra) + eleSvg1.m_nYCenter0 * Math.Sin(ra);
                    double dCurrentY0 = eleSvg1.m_nYCenter0 * Math.Cos(ra) - eleSvg1.m_nXCenter0 * Math.Sin(ra);

                    _diffX = (double)(dCurrentX0 - dSelfX0);
                    _diffY = (double)(dCurrentY0 - dSelfY0);

                    double mx = _diffX * dXref - _diffX;
                    double my = _diffY * dYref - _diffY;
                    double nx = mx * Math.Cos(ra) - my * Math.Sin(ra);
                    double ny = my * Math.Cos(ra) + mx * Math.Sin(ra);
                    nMx = (float)nx;
                    nMy = (float)ny;
                }
                else
                {
                    _diffX = eleSvg1.m_nXCenter0 - m_nXCenter0;
                    _diffY = eleSvg1.m_nYCenter0 - m_nYCenter0;

                    nMx = (float)(_diffX * dXref - _diffX);
                    nMy = (float)(_diffY * dYref - _diffY);
                }
				eleSvg1.SvgPan(nMx, nMy);
				eleSvg1.SvgStretch0(dXref, dYref);

				eleSvg1 = eleSvg1.getNext();
			}
			return true;
		}
		/// <summary>
		/// Same refusal rules as SvgStretch0, plus a recursive check of group children through
		/// SvgGroup.CanStretch.
		/// </summary>
		public bool CanStretch()
		{
			if (m_bSameAngle == false)
			{
				return false;
			}
			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
				if (eleSvg1.getElementType() == SvgElementType.typeText || eleSvg1.getElementType() == SvgElementType.typeModePolyline)
				{
					return false;
				}
				if (eleSvg1.getElementType() == SvgElementType.typeGroup)
				{
					if (((SvgGroup)eleSvg1).CanStretch() == false)
					{
						return false;
					}
				}
				eleSvg1 = eleSvg1.getNext();
			}
			return true;
		}
		/// <summary>
		/// Drag of the bottom-right handle: the base check and CanStretch must both pass, and the
		/// pivot is reset to the center if they differ.
		/// </summary>
		public override bool SvgStretch(PointF point)
		{
			if (!base.SvgStretch(point))
			{
				return false;
			}
			if (CanStretch() == false)
			{
				return false;
			}

			if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
			{
				ResetRotateCenter();
			}

			// Pointer offset from the baseline bottom-right corner gives the size change. Example:
			// baseline 100×60 with the pointer at (70,40) from the center gives diffs (20,10), so
			// the new size is 120×70. Sizes of 8 or less are rejected.
			PointF ptCur = this.TranslatePointToCenterRaw(point);

			float nDiff0 = ptCur.X - (nWidth0 / 2);
			float nDiff1 = ptCur.Y - (nHeight0 / 2);

			float nDiffWidth = (float)nWidth0 + nDiff0;
			float nDiffHeight = (float)nHeight0 + nDiff1;

			//如果宽度或高度小于规定的长度，则不给缩放
			if (nDiffWidth <= 8 || nDiffHeight <= 8)
			{
				return false;
			}

			float nDiff2 = 0;
			float nDiff3 = 0;
			// In a rotated table the local diff is turned into screen axes by angle0 before moving
			// the center.
			if (m_bRotated)
			{
				double axis1 = 0, axis2 = 0;
				axis1 = nDiff0 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - nDiff1 * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
				axis2 = nDiff1 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + nDiff0 * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
				nDiff2 = (float)axis1;
				nDiff3 = (float)axis2;
			}
			else
			{
				nDiff2 = nDiff0;
				nDiff3 = nDiff1;
			}

			// The center moves by half the diff, so the top-left corner stays put. In the example
			// the center shifts by (10,5).
			m_nXCenter = m_nXCenter0 + nDiff2 / 2;
			m_nYCenter = m_nYCenter0 + nDiff3 / 2;
			m_nXRotateCenter = m_nXRotateCenter0 + nDiff2 / 2;
			m_nYRotateCenter = m_nYRotateCenter0 + nDiff3 / 2;
			nWidth = nDiffWidth;
			nHeight = nDiffHeight;
			m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

			float nXTmp =  -(float)m_nRotateCircleRadius;
			float nYTmp = -(float)m_nRotateCircleHeight-m_nRotateCircleRadius*2 - nHeight / 2;
			m_rectMidtop = new RectangleF(nXTmp, nYTmp, m_nRotateCircleRadius * 2, m_nRotateCircleRadius * 2);
			nXTmp =  nWidth/2;
			nYTmp =  nHeight/2;
			m_rectRightbottom = new RectangleF(nXTmp, nYTmp, m_nRotateCircleRadius*2, m_nRotateCircleRadius*2);

			nXTmp =  -(float)nWidth / 2;
			nYTmp =  (float)nHeight / 2;
			m_rectLink = new RectangleF(nXTmp, nYTmp - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

			
			// Ratios are taken against the baseline size, e.g. 120/100 = 1.2, so every drag event
			// recomputes from the gesture's start.
			double dXref  = nWidth / (double)nWidth0;
			double dYref = nHeight / (double)nHeight0;

			// Children are scaled from the table's baseline top-left corner rather than its
			// center. Example: baseline center x 0 and width 100, with a child at x 0, give an
			// offset of 50, which moves by 50·1.2 − 50 = 10, onto the new center. SvgPan0 keeps
			// repeated drag events from accumulating.
			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
                float nMx = 0, nMy = 0;
                double _diffX = 0, _diffY = 0;
                if (m_bRotated)
                {
                    double ra = m_nRotateAngle0 * Math.PI / 180;

                    double dSelfX0 = m_nXCenter0 * Math.Cos(ra) + m_nYCenter0 * Math.Sin(ra);
                    double dSelfY0 = m_nYCenter0 * Math.Cos(ra) - m_nXCenter0 * Math.Sin(ra);
                    double dCurrentX0 = eleSvg1.m_nXCenter0 * Math.Cos(ra) + eleSvg1.m_nYCenter0 * Math.Sin(ra);
                    double dCurrentY0 = eleSvg1.m_nYCenter0 * Math.Cos(ra) - eleSvg1.m_nXCenter0 * Math.Sin(ra);

                    _diffX = (double)(dCurrentX0 -(dSelfX0 - nWidth0 / 2));
                    _diffY = (double)(dCurrentY0 - (dSelfY0 - nHeight0 / 2));

                    double mx = _diffX * dXref - _diffX;
                    double my = _diffY * dYref - _diffY;
                    double nx = mx * Math.Cos(ra) - my * Math.Sin(ra);
                    double ny = my * Math.Cos(ra) + mx * Math.Sin(ra);
                    nMx = (float)nx;
                    nMy = (float)ny;
                }
                else
                {
                    _diffX = eleSvg1.m_nXCenter0 - (m_nXCenter0 - nWidth0 / 2);
                    _diffY = eleSvg1.m_nYCenter0 - (m_nYCenter0 - nHeight0 / 2);

                    nMx = (float)(_diffX * dXref - _diffX);
                    nMy = (float)(_diffY * dYref - _diffY);
                }
				eleSvg1.SvgPan0(nMx, nMy);
				eleSvg1.SvgStretch0(dXref, dYref);

                // Cell text is kept in sync with its cell, as in SvgAngleRotate.
                SvgElement eleText = eleSvg1.getChild();
                if (eleText != null && eleSvg1 is SvgCell && eleText is SvgText)
                {
                    eleText.m_nXCenter = eleSvg1.m_nXCenter;
                    eleText.m_nYCenter = eleSvg1.m_nYCenter;
                    eleText.m_nXRotateCenter = eleSvg1.m_nXRotateCenter;
                    eleText.m_nYRotateCenter = eleSvg1.m_nYRotateCenter;
                    eleText.m_nRotateAngle = eleSvg1.m_nRotateAngle;
                    eleText.m_bRotated = eleSvg1.m_bRotated;
                    ((SvgText)eleText).nWidth = ((SvgCell)eleSvg1).nWidth - 8;
                    ((SvgText)eleText).nHeight = ((SvgCell)eleSvg1).nHeight - 8;
                }

				eleSvg1 = eleSvg1.getNext();
			}
			return true;
		}
		#endregion

		#region FinishEleAttr 处理完元素属性
		/// <summary>
		/// Runs after attributes are loaded. Children are finished first so their geometry is ready
		/// for GetBoundingRect, and then RX and RY, when present, override the derived rotate
		/// center.
		/// </summary>
		public override void FinishEleAttr()
		{
			base.FinishEleAttr ();

			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
				eleSvg1.FinishEleAttr();
				eleSvg1 = eleSvg1.getNext();
			}
			this.GetBoundingRect();
			if (RX.Length > 0)
			{
				m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
			}
			if (RY.Length > 0)
			{
				m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
			}

			// When the root converts coordinates, the pivot x becomes (x + xDiff)·ratiox − xDiff
			// and y is only scaled. Example: x 100, xDiff 10 and ratio 2 give 210.
			if (m_doc.GetSvgRoot() != null && m_doc.GetSvgRoot().m_bConvert == true)
			{
				float ratiox = m_doc.GetSvgRoot().m_nXRatio;
				float ratioy = m_doc.GetSvgRoot().m_nYRatio;
                float xDiff = SvgElement.m_nXDiff;

				m_nXRotateCenter = m_nXRotateCenter * ratiox + (xDiff * ratiox - xDiff);
                m_nYRotateCenter = m_nYRotateCenter * ratioy;
			}

			// Baselines are captured last, so later transforms start from the loaded and converted
			// state.
			m_nXCenter0 = m_nXCenter;
			m_nYCenter0 = m_nYCenter;
			m_nXTranslateDist0 = m_nXTranslateDist;
			m_nYTranslateDist0 = m_nYTranslateDist;
			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;
			m_nRotateAngle0 = m_nRotateAngle;
			nWidth0 = nWidth;
			nHeight0 = nHeight;
		}
		#endregion

		#region SvgEnd 结束对svg文档的编辑处理
		/// <summary>
		/// Commits an edit: children are finished first, the table is re-measured, baselines are
		/// snapshotted, and the center and pivot are written back to CX, CY, RX and RY before the
		/// base class finishes.
		/// </summary>
		public override bool SvgEnd()
		{
			SvgElement eleSvg1 = this.getChild();
			while (eleSvg1 != null)
			{
				eleSvg1.SvgEnd();
				eleSvg1 = eleSvg1.getNext();
			}

			// For a table not directly under the top group, the center and pivot are zeroed so
			// GetBoundingRect rederives them from the children. A table directly under the top
			// group keeps its current center.
			if (this.getParent() != m_doc.getSvgTopGroup())
			{
				this.m_nXCenter = this.m_nXRotateCenter = 0;
				this.m_nYCenter = this.m_nYRotateCenter = 0;
			}
			this.GetBoundingRect();

			m_nXCenter0 = m_nXCenter;
			m_nYCenter0 = m_nYCenter;
			m_nXTranslateDist0 = m_nXTranslateDist;
			m_nYTranslateDist0 = m_nYTranslateDist;
			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;
			m_nRotateAngle0 = m_nRotateAngle;
			nWidth0 = nWidth;
			nHeight0 = nHeight;

			CX = m_nXCenter.ToString("f2", localFormatProvider);
			CY = m_nYCenter.ToString("f2", localFormatProvider);
			RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
			RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

			base.SvgEnd();

			return true;
		}
		#endregion

		#region 返回可修改属性集，仅适用于SvgTable
		/// <summary>
		/// Joins the children's modifiable-attribute strings with '?' in child order, e.g. "a?b?c"
		/// for three children, or an empty string when there are none. The inner loop consumes the
		/// whole list, so the outer loop body runs once.
		/// </summary>
		public override string GetMayModifyAttribute()
		{
			SvgElement eleSvg1 = this.getChild();
			string tmpStr = "";
			while (eleSvg1 != null)
			{
				tmpStr = eleSvg1.GetMayModifyAttribute();
				eleSvg1 = eleSvg1.getNext();
				while (eleSvg1 != null)
				{
					tmpStr = tmpStr + "?" + eleSvg1.GetMayModifyAttribute();
					eleSvg1 = eleSvg1.getNext();
				}
			}
			return tmpStr;
		}

		/// <summary>
		/// Counts leaf descendants, recursing into nested groups. Example: a rect plus a group of
		/// two texts gives 3.
		/// </summary>
		private int GetNumberGroupChilds(SvgElement svgGroup)
		{
			int nChilds = 0;
			SvgElement eleSvg1 = svgGroup.getChild();
			while (eleSvg1 != null)
			{
				if (eleSvg1.getElementType() == SvgElementType.typeGroup)
				{
					nChilds += GetNumberGroupChilds(eleSvg1);
				}
				else
				{
					nChilds ++;
				}
				eleSvg1 = eleSvg1.getNext();
			}
			return nChilds;
		}

		#endregion

		#region 设置可修改属性集，仅适用于SvgTable
		/// <summary>
		/// Inverse of GetMayModifyAttribute: the string is split on '?' and walked in child order.
		/// A group child receives its leaf count's worth of consecutive segments rejoined with '?',
		/// and any other child receives one segment. Extra segments are ignored, and children
		/// beyond the last segment keep their values.
		/// </summary>
		public override void SetMayModifyAttribute(string attr)
		{
			string[] aryStr = attr.Split('?');
			if (aryStr != null && aryStr.Length >= 1)
			{
				int nStrIndex = 0;
				SvgElement eleSvg1 = this.getChild();

				while (eleSvg1 != null)
				{
					if (nStrIndex >= aryStr.Length)
					{
						break;
					}
					
					if (eleSvg1.getElementType() == SvgElementType.typeGroup)
					{
						string tmpStr = aryStr[nStrIndex];
						int nChilds = GetNumberGroupChilds(eleSvg1);
						for (int i = 0; i < nChilds - 1; i++)
						{
							tmpStr += "?" + aryStr[nStrIndex + i + 1];
						}

						eleSvg1.SetMayModifyAttribute(tmpStr);
						nStrIndex += nChilds;
						eleSvg1 = eleSvg1.getNext();
					}
					else
					{
						eleSvg1.SetMayModifyAttribute(aryStr[nStrIndex]);
						eleSvg1 = eleSvg1.getNext();
						nStrIndex++;
					}
				}
			}
			// Zeroing the center and pivot makes SvgEnd rederive both from the updated children.
			this.m_nXCenter = this.m_nXRotateCenter = 0;
			this.m_nYCenter = this.m_nYRotateCenter = 0;

			SvgEnd();
		}
		#endregion
		#endregion
        /// <summary>
        /// For each child, builds the same transform DrawShape uses and maps the local origin
        /// through it. That on-screen point then becomes the child's center, pivot and their
        /// baselines. The transform on g is cleared after each child, so g is left with no
        /// transform.
        /// </summary>
        public void ResetChildRotateCenter(Graphics g)
        {
            SvgElement eleSvg1 = this.getChild();
            while (eleSvg1 != null)
            {
                if (eleSvg1.m_bRotated)
                {
                    g.TranslateTransform(eleSvg1.m_nXCenter - eleSvg1.m_nXRotateCenter, eleSvg1.m_nYCenter - eleSvg1.m_nYRotateCenter);
                    g.RotateTransform(eleSvg1.m_nRotateAngle, MatrixOrder.Append);
                    g.TranslateTransform(eleSvg1.m_nXRotateCenter, eleSvg1.m_nYRotateCenter, MatrixOrder.Append);
                }
                else
                {
                    g.TranslateTransform(eleSvg1.m_nXCenter, eleSvg1.m_nYCenter);
                }

                if (eleSvg1.m_bTranslated)
                {
                    g.TranslateTransform(eleSvg1.m_nXTranslateDist, eleSvg1.m_nYTranslateDist, MatrixOrder.Append);
                }

                PointF[] pts = new PointF[1] { new PointF(0, 0) };
                g.Transform.TransformPoints(pts);
                g.ResetTransform();
                eleSvg1.m_nXCenter  = eleSvg1.m_nXCenter0 = pts[0].X;
                eleSvg1.m_nYCenter  = eleSvg1.m_nYCenter0 = pts[0].Y;
                eleSvg1.m_nXRotateCenter = eleSvg1.m_nXRotateCenter0 = pts[0].X;
                eleSvg1.m_nYRotateCenter = eleSvg1.m_nYRotateCenter0 = pts[0].Y;

                eleSvg1 = eleSvg1.getNext();
            }
        }
        /// <summary>
        /// Clears IsLocked on each direct child only; nested children keep their flags.
        /// </summary>
        public void ResetChildLockFlag()
        {
            SvgElement child = this.getChild();
            while (child != null)
            {
                child.IsLocked = false;
                child = child.getNext();
            }
        }
	}
}
