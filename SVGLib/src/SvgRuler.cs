/*
 * Defines a ruler element that draws as a rectangle with graduated tick marks and numbered labels,
 * and is stored in the SVG document through eight specific attributes written as two-decimal
 * strings. FinishEleAttr reads those attributes into the working center and size fields,
 * optionally rescales them, takes the *0 snapshot and builds the bounding, rotate, scale and link
 * rectangles in center-relative coordinates. DrawShape moves the Graphics origin to the center
 * (rotating about the rotate center when rotated) and draws the ruler around that origin.
 * SvgStretch resizes from a dragged point and rebuilds the same rectangles, and SvgEnd commits the
 * working values back into the snapshot and the attributes. SearchPoint hit-tests a point against
 * these rectangles to pick the interaction.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SVGLib
{
	/// <summary>
	/// Ruler element flagged as a tool. While editing, its size lives in m_nWidth and m_nHeight,
	/// and it is copied to the Width and Height attributes only in SvgEnd or during conversion in
	/// FinishEleAttr.
	/// </summary>
	public class SvgRuler : SvgBasicShape
	{
        /// <summary>
        /// Current working width in document units; SvgStretch changes it, and DrawShape and every
        /// hit rectangle are centered on the origin with this size.
        /// </summary>
        public float m_nWidth;
        public float m_nHeight;
        /// <summary>
        /// Size snapshot, retaken after loading in FinishEleAttr and at the end of each edit in
        /// SvgEnd.
        /// </summary>
        public float m_nWidth0;
        public float m_nHeight0;

        /// <summary>
        /// Endpoint values read from the X1, Y1, X2 and Y2 attributes in FinishEleAttr.
        /// </summary>
        private float m_nX1;
        private float m_nY1;
        private float m_nX2;
        private float m_nY2;

		/// <summary>
		/// Center x kept as an attribute string. An empty attribute reads as 0, and the setter
		/// formats with "f2", so 3.14159 is stored as "3.14".
		/// </summary>
		[Browsable(false)]
        public float CX
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, attrValue);
            }
        }

		/// <summary>
		/// Same storage pattern as CX, for the center y.
		/// </summary>
		[Browsable(false)]
        public float CY
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, attrValue);
            }
        }

		/// <summary>
		/// Same storage pattern; drawing and hit tests use m_nWidth, not this property, which is
		/// written back only in SvgEnd or on conversion.
		/// </summary>
		[Browsable(false)]
        public float Width
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, attrValue);
            }
        }
		[Browsable(false)]
        public float Height
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;                
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, attrValue);
            }
        }
		/// <summary>
		/// Same storage pattern; read once into m_nX1 during FinishEleAttr.
		/// </summary>
		[Browsable(false)]
        public float X1
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X1);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X1, attrValue);
            }
        }
		[Browsable(false)]
        public float Y1
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y1);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y1, attrValue);
            }
        }
		[Browsable(false)]
        public float X2
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X2);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X2, attrValue);
            }
        }
		[Browsable(false)]
        public float Y2
        {
            get
            {
                string attrValue = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y2);
                if (attrValue.Length > 0)
                {
                    return SVGLib.SvgDoc.ParseFloat(attrValue, localFormatProvider);
                }
                return 0;
            }
            set
            {
                string attrValue = value.ToString("f2", localFormatProvider);
                this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y2, attrValue);
            }
        }

		/// <summary>
		/// Registers all eight specific attributes with empty values, so each getter returns 0
		/// until the attribute is set.
		/// </summary>
		public SvgRuler(SvgDoc doc)
			:base(doc)
		{
            m_strElementName = "SvgRuler";
            m_strElementFriendName = "SvgRuler";
			m_ElementType = SvgElementType.typeRuler;

            this.initLink();

            IsTool = true;

            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X1, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y1, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X2, "");
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y2, "");
		}

        /// <summary>
        /// Draws the outline, then short ticks (length 10) every 4 units, medium ticks (15) every
        /// 20 and long ticks (20) every 40, each with a label. For width 100: short ticks at 0, 4,
        /// …, 96, medium at 20, 40, 60, 80, and long at 40 and 80 labelled 1 and 2. Longer ticks
        /// overdraw shorter ones at the same x.
        /// </summary>
        private void DrawRuler(Graphics g, RectangleF rect)
        {
            Pen blackPen;
            blackPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0F);
            
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Draws a rectangle specified by a RectangleF structure.
            g.DrawRectangle(blackPen, rect.Left, rect.Top, rect.Width, rect.Height);
            // The loop bound truncates the width to int and stops before it, so the left edge gets
            // a tick but the right edge does not.
            for (int i = 0; i < (int)rect.Width; i += 4)
            {
                g.DrawLine(blackPen, new System.Drawing.Point((int)rect.Left + i, (int)rect.Top), new System.Drawing.Point((int)rect.Left + i, (int)rect.Top + 10));
            }
            for (int i = 20; i < (int)rect.Width; i += 20)
            {
                g.DrawLine(blackPen, new System.Drawing.Point((int)rect.Left + i, (int)rect.Top), new System.Drawing.Point((int)rect.Left + i, (int)rect.Top + 15));
            }
            for (int i = 40; i < (int)rect.Width; i += 40)
            {
                g.DrawLine(blackPen, new System.Drawing.Point((int)rect.Left + i, (int)rect.Top), new System.Drawing.Point((int)rect.Left + i, (int)rect.Top + 20));

                // A font, format and brush are created and disposed for each label.
                System.Drawing.Font drawFont;
                System.Drawing.StringFormat drawFormat = new System.Drawing.StringFormat();
                System.Drawing.Brush solid_brush;
                drawFont = new System.Drawing.Font("Arial", 15);
                drawFormat.Alignment = StringAlignment.Center;
                solid_brush = new System.Drawing.SolidBrush(Color.FromArgb(255, 0, 0, 0));
                // Label text is the long-tick index, so the tick at i = 80 shows "2", centered
                // under the tick and starting 20 units below the top.
                string show_string = (i / 40).ToString();
                g.DrawString(show_string, drawFont, solid_brush, new PointF((float)(rect.Left + i), (float)(rect.Top + 20)), drawFormat);
                drawFont.Dispose();
                drawFormat.Dispose();
                solid_brush.Dispose();
            }
            blackPen.Dispose();
        }
        /// <summary>
        /// When rotated, the three appended transforms place the center at its offset from the
        /// rotate center, rotate by m_nRotateAngle, then move to the rotate center, so the ruler
        /// turns about the rotate center. ResetTransform clears every transform on g afterwards,
        /// including any set by the caller.
        /// </summary>
        public override void DrawShape(Graphics g)
        {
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
            DrawRuler(g, new RectangleF(-m_nWidth / 2, -m_nHeight / 2, m_nWidth, m_nHeight));
            g.ResetTransform();
        }

        /// <summary>
        /// Accepts the reference point without changing any state.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            return true;
        }

        /// <summary>
        /// Resizes with the top-left edge held fixed. With width 100 and a point 70 units right of
        /// the center, dltaX is 20, the width becomes 120 and the center moves 10 (unrotated), so
        /// the left edge stays 50 units left of the old center.
        /// </summary>
        public override bool SvgStretch(PointF point)
        {
            if (!base.SvgStretch(point))
            {
                return false;
            }
            PointF CenterPoint = this.TranslatePointToCenter(point);

            // Rejects points less than 20 units right of or below the center and returns false
            // without changing anything.
            if(CenterPoint.Y <20|| CenterPoint.X <20){
                return false;
            }
            float dltaX = CenterPoint.X - m_nWidth / 2;
            float dltaY = CenterPoint.Y - m_nHeight / 2;

            // ResetRotateCenter is called only when the rotate center differs from the center.
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }
            float nX = 0;
            float nY = 0;

            // Rotates the size delta by the ruler's angle, so the center shifts along the ruler's
            // own axes in page coordinates.
            if (m_bRotated)
            {
                double dX = dltaX * Math.Cos((double)m_nRotateAngle * Math.PI / 180) - dltaY * Math.Sin((double)m_nRotateAngle * Math.PI / 180);
                double dY = dltaY * Math.Cos((double)m_nRotateAngle * Math.PI / 180) + dltaX * Math.Sin((double)m_nRotateAngle * Math.PI / 180);
                nX = (float)dX;
                nY = (float)dY;
            }
            else
            {
                nX = dltaX;
                nY = dltaY;
            }

            m_nWidth += dltaX;
            m_nHeight += dltaY;

            // The center moves by half the delta because the size grows by the full delta on one
            // side only. The rotate center moves by the same amount to stay in step.
            m_nXCenter += nX / 2;
            m_nYCenter += nY / 2;

            m_nXRotateCenter += nX / 2;
            m_nYRotateCenter += nY / 2;
            
            // Rebuilds the handle rectangles exactly as FinishEleAttr does: bounds inflated by
            // half the stroke, a rotate circle above the top edge, a scale square just past the
            // bottom-right corner and a link square inside the bottom-left corner.
            m_rectBounding = new RectangleF(-m_nWidth / 2, -m_nHeight / 2, m_nWidth, m_nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);
            float nX0 = -m_nRotateCircleRadius;
            float nY0 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(nX0, nY0, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nX0 = (m_nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            nY0 = (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(nX0, nY0, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            
            nX0 = -m_nWidth / 2;
            nY0 = m_nHeight / 2;
            m_rectLink = new RectangleF(nX0, nY0 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;

        }
        /// <summary>
        /// Copies the working center, rotate center, angle and size into the *0 snapshot fields,
        /// then writes the size attributes (as "f2" strings) and the transform before the base
        /// class finishes.
        /// </summary>
        public override bool SvgEnd()
        {
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            m_nWidth0 = m_nWidth;
            m_nHeight0 = m_nHeight;
            
            this.Width = m_nWidth;
            this.Height = m_nHeight;
            this.SetTransformData();

            base.SvgEnd();
            return true;
        }

        /// <summary>
        /// Runs after the base attributes are parsed. It loads the working fields from the
        /// attributes, then lets ParseTransformData read the Transform value.
        /// </summary>
        public override void FinishEleAttr()
        {
            base.FinishEleAttr();
            m_nXCenter = this.CX;
            m_nYCenter = this.CY;
            m_nX1 = this.X1;
            m_nY1 = this.Y1;
            m_nX2 = this.X2;
            m_nY2 = this.Y2;
            m_nWidth = this.Width;
            m_nHeight = this.Height;
            
            this.ParseTransformData(Transform);

            // On conversion, x becomes (x + m_nXDiff) * ratio - m_nXDiff while y is only
            // multiplied. With x 100, ratio 2 and diff 10: 200 + (20 - 10) = 210. The scaled
            // values are written back so the attributes match the fields.
            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float nXRatio = m_doc.GetSvgRoot().m_nXRatio;
                float nYRatio = m_doc.GetSvgRoot().m_nYRatio;
                m_nXCenter = m_nXCenter * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
                m_nYCenter = m_nYCenter * nYRatio;

                m_nXRotateCenter = m_nXRotateCenter * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * nYRatio;

                m_nWidth *= nXRatio;
                m_nHeight *= nYRatio;

                this.CX = m_nXCenter;
                this.CY = m_nYCenter;

                this.Width = m_nWidth;
                this.Height = m_nHeight;

                this.SetTransformData();
             }

            // The snapshot is taken after any conversion, so later edits start from the converted
            // values.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nWidth0 = m_nWidth;
            m_nHeight0 = m_nHeight;

            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;

            // Same rectangle layout as in SvgStretch, in center-relative coordinates.
            m_rectBounding = new RectangleF(-m_nWidth / 2, -m_nHeight / 2, m_nWidth, m_nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);
            float nX = -m_nRotateCircleRadius;
            float nY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(nX, nY , 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nX = (m_nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            nY = (m_nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nX = -m_nWidth / 2;
            nY = m_nHeight / 2;
            m_rectLink = new RectangleF(nX, nY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        /// <summary>
        /// Works in center-relative coordinates and nudges the point 3 units toward the center on
        /// each axis, so (10, -5) is tested as (7, -2). A coordinate of exactly 0 moves to +3.
        /// </summary>
        public override SvgElement.PointPosition SearchPoint(PointF point)
        {
            SvgElement.PointPosition nPos = SvgElement.PointPosition.ppUndefined;
            PointF point1 = this.TranslatePointToCenter(point);
            point1.X = (point1.X > 0) ? point1.X - 3 : point1.X + 3;
            point1.Y = (point1.Y > 0) ? point1.Y - 3 : point1.Y + 3;

            // The text band spans the full width, from 20 above to 20 below the top of the bounds.
            // Inside the bounds inflated by 10, points in this band give ppHotRegions and all
            // others give ppSelect.
            RectangleF rect = m_rectBounding;
            RectangleF rectText;
            rectText = new RectangleF();
            rectText.X = rect.Left;
            rectText.Y = rect.Top - 20;
            rectText.Width = rect.Width;
            rectText.Height = 40;

            rect.Inflate(10, 10);
            if (rect.Contains(point1))
            {
                if (rectText.Contains(point1))
                    nPos = SvgElement.PointPosition.ppHotRegions;
                else
                    nPos = SvgElement.PointPosition.ppSelect;
            }

            // While locked, only the context-menu box and the link square (when a link target is
            // set) can override the select result; rotate and scale are never reported.
            if (this.m_bLockFlag)
            {
                // An 18 by 20 box starting 4 units left of the scale handle and 8 units above the
                // top edge.
                RectangleF rectCont = new RectangleF(this.m_rectRightbottom.Left - 4, -this.m_rectBounding.Height / 2-8, 18, 20);
                if (rectCont.Contains(point1))
                    nPos = SvgElement.PointPosition.ppContextMenu;
                if (m_rectLink.Contains(point1) && this.GetLinkTarget().Length > 0)
                    nPos = SvgElement.PointPosition.ppTargetLink;

                return nPos;
            }

            // When selected, the checks run in priority order: rotate circle (widened by 2 on each
            // side), scale square (grown by 4 on each side), link square (grown by 10, only with a
            // link target), context box, then rotate center.
            if (m_bSelected)
            {
                rect = m_rectLink;
                RectangleF rectCont = new RectangleF(this.m_rectRightbottom.Left-4, -this.m_rectBounding.Height / 2 - 8, 18, 20);

                rect.Inflate(10, 10);

                RectangleF rectMidtop;
                RectangleF rectRightbottom;
                RectangleF rectLeft;
                RectangleF rectRight;

                rectMidtop = m_rectMidtop;
                rectRightbottom = m_rectRightbottom;

                rectMidtop.X -= 2;
                rectMidtop.Width += 4;
                rectMidtop.Height += 4;

                rectRightbottom.X -= 4;
                rectRightbottom.Y -= 4;
                rectRightbottom.Width += 8;
                rectRightbottom.Height += 8;

                rectLeft = this.m_rectBounding;
                rectLeft.X += rectLeft.Width - 10;
                rectLeft.Y += 3;
                rectLeft.Width = 14;
                rectLeft.Height -= 6;

                rectRight = this.m_rectBounding;
                rectRight.X += 3;
                rectRight.Y += rectRight.Height - 10;
                rectRight.Width -= 6;
                rectRight.Height = 12;

                // The rotate-center test uses the raw page point against m_nXRotateCenter and
                // m_nYRotateCenter within 8 units, not the nudged center-relative point.
                if (rectMidtop.Contains(point1))
                {
                    nPos = SvgElement.PointPosition.ppRotate;
                }
                else if (rectRightbottom.Contains(point1))
                    nPos = SvgElement.PointPosition.ppScale;
                else if (rect.Contains(point1) && this.GetLinkTarget().Length > 0)
                    nPos = SvgElement.PointPosition.ppTargetLink;
                else if (rectCont.Contains(point1))
                    nPos = SvgElement.PointPosition.ppContextMenu;
                else if (Math.Abs(point.X - m_nXRotateCenter) < 8 && Math.Abs(point.Y - m_nYRotateCenter) < 8)
                    nPos = SvgElement.PointPosition.ppRotateCenter;
            }

            return nPos;
        }
    }
}
