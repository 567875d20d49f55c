/*
 * Models a rectangular table cell that lives in the drawing document as string attributes (X, Y,
 * Width, Height, RX, RY) mirrored in float fields. FinishEleAttr and SvgEnd keep the two in step:
 * the first parses the attributes into centre, size and rotation centre, and the second writes the
 * floats back and snapshots them into the baseline fields ending in 0. The stretch methods run
 * repeatedly during a drag and always compute from that baseline, so SvgEnd must run when a
 * gesture ends and before the next one starts. DrawShape renders around a centred origin, and
 * child elements are drawn and panned with the cell. GetMayModifyAttribute and
 * SetMayModifyAttribute pack and restore the editable state as one string, while GetOperation and
 * Replay record and replay edits.
 */
using System;
using System.Xml.Schema;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SVGLib
{
    /// <summary>
    /// All live geometry is held relative to the cell centre (m_nXCenter, m_nYCenter); in local
    /// coordinates the rectangle spans -nWidth/2 to +nWidth/2 and -nHeight/2 to +nHeight/2.
    /// </summary>
    public class SvgCell : SvgBasicShape
    {
        /// <summary>
        /// Top-left corner of the cell. FinishEleAttr reads it from X and Y and derives the centre
        /// as xPos + nWidth/2; SvgEnd writes it back as the centre minus half the size.
        /// </summary>
        public float xPos;
        public float yPos;
        /// <summary>
        /// Current size, changed live by the stretch and scale methods while a gesture is in
        /// progress.
        /// </summary>
        public float nWidth;
        public float nHeight;
        /// <summary>
        /// Size as of the last SvgEnd or FinishEleAttr. Every stretch call measures from this
        /// baseline rather than from the live size, so repeated calls during one drag replace each
        /// other instead of accumulating.
        /// </summary>
        public float nWidth0;
        public float nHeight0;


        [Category("(Specific)")]
        [Browsable(false)]
        [Description("X-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
        public string X
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X, value);
            }
        }

        [Category("(Specific)")]
        [Browsable(false)]
        [Description("Y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
        public string Y
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y, value);
            }
        }

        [Category("(Specific)")]
        [Browsable(false)]
        [Description("Width of the element. A value of zero disables rendering of the element.")]
        public string Width
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value);
            }
        }

        [Category("(Specific)")]
        [Browsable(false)]
        [Description("Height of the element. A value of zero disables rendering of the element.")]
        public string Height
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value);
            }
        }

        /// <summary>
        /// SvgEnd and FinishEleAttr store the rotation centre's x coordinate in this attribute
        /// rather than a corner radius, and DrawShape never rounds the corners.
        /// </summary>
        [Category("(Specific)")]
        [Browsable(false)]
        [Description("For rounded rectangles, the x-axis radius of the ellipse used to round off the corners of the rectangle.")]
        public string RX
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value);
            }
        }

        [Category("(Specific)")]
        [Browsable(false)]
        [Description("For rounded rectangles, the y-axis radius of the ellipse used to round off the corners of the rectangle.")]
        public string RY
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value);
            }
        }


        public SvgCell(SvgDoc doc)
            : base(doc)
        {
            Init();
        }

        /// <summary>
        /// Sets the attribute strings, then parses each non-empty one into its float field; an
        /// empty string leaves the field at 0. The centre and the baseline size are not derived
        /// here; FinishEleAttr or SvgEnd does that.
        /// </summary>
        public SvgCell(SvgDoc doc, string sX, string sY, string sWidth, string sHeight, string sStrokeWidth, Color colFill, Color colStroke)
            : base(doc)
        {
            Init();

            X = sX;
            Y = sY;
            Width = sWidth;
            StrokeWidth = sStrokeWidth;
            Height = sHeight;
            Fill = colFill;
            Stroke = colStroke;

            // The creation anchor starts at the origin; SvgStretchInit measures the initial drag
            // from it.
            m_nInitXPos = 0;
            m_nInitYPos = 0;
            xPos = 0;
            yPos = 0;
            nWidth = 0;
            nHeight = 0;
            if (X.Length > 0)
            {
                xPos = SvgDoc.ParseFloat(X, localFormatProvider);
            }
            if (Y.Length > 0)
            {
                yPos = SvgDoc.ParseFloat(Y, localFormatProvider);
            }
            if (Width.Length > 0)
            {
                nWidth = SvgDoc.ParseFloat(Width, localFormatProvider);
            }
            if (Height.Length > 0)
            {
                nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
            }
            if (StrokeWidth.Length > 0)
            {
                nStrokeWidth = SvgDoc.ParseFloat(StrokeWidth, localFormatProvider);
            }

        }

        /// <summary>
        /// Shared by both constructors: sets the element name, friendly name and type, then
        /// registers the six geometry attributes on this element before any value is assigned.
        /// </summary>
        private void Init()
        {
            m_strElementName = "Cell";
            m_strElementFriendName = "表格单元";
            m_ElementType = SvgElement.SvgElementType.typeCell;
            initLink();

            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);
        }

        /// <summary>
        /// Appends to whatever transform g already holds and then draws a rectangle centred on the
        /// local origin, so the rectangle's placement comes entirely from the transform.
        /// </summary>
        public override void DrawShape(System.Drawing.Graphics g)
        {
            // With rotation, the origin first moves by the centre's offset from the rotation
            // centre, is rotated there, and is then shifted onto the rotation centre, so the cell
            // turns about (m_nXRotateCenter, m_nYRotateCenter). When both centres are equal, this
            // reduces to rotating in place.
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter, MatrixOrder.Append);
            }

            // A pending move is appended after the rotation, so its distance is applied in screen
            // axes, not in the rotated axes.
            if (m_bTranslated)
            {
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
            }

            // A transparent fill draws only the border.
            if (Fill == Color.Transparent)
            {
                // On every draw, the stroke colour is overwritten with alpha m_nStrokeOpacity, so
                // afterwards Stroke itself carries that opacity.
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen pen = new Pen(Stroke, nStrokeWidth);
                g.DrawRectangle(pen, -nWidth / 2, -nHeight / 2, nWidth, nHeight);
                pen.Dispose();
            }
            else
            {
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen pen = new Pen(Stroke, nStrokeWidth);
                g.DrawRectangle(pen, -nWidth / 2, -nHeight / 2, nWidth, nHeight);
                pen.Dispose();

                Fill = Color.FromArgb(m_nFillOpacity, Fill);
                Brush brush = new SolidBrush(Fill);
                // The fill is inset by half the stroke width on each side so it stops at the inner
                // edge of the border. For nWidth 40 and stroke 2 the pen covers -21 to -19, and
                // the fill starts at -19 with width 38.
                g.FillRectangle(brush, -nWidth / 2 + nStrokeWidth / 2, -nHeight / 2 + nStrokeWidth / 2, nWidth - nStrokeWidth, nHeight - nStrokeWidth);
                brush.Dispose();
            }

            //save the middle point in LogicalToDevice
            PointF[] points = new PointF[1];
            points[0].X = points[0].Y = 0;
            // This must happen before the transform is reset below; otherwise the origin would
            // simply map to itself.
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(points);
            }
            m_nXRealCenter = points[0].X;
            m_nYRealCenter = points[0].Y;

            if (m_bSelected)
            {
                // The selection highlight is a half-transparent blue (alpha 125) laid over the
                // same inset area as the fill.
                Brush brush = new SolidBrush(Color.FromArgb(125, Color.Blue));
                g.FillRectangle(brush, -nWidth / 2 + nStrokeWidth / 2, -nHeight / 2 + nStrokeWidth / 2, nWidth - nStrokeWidth, nHeight - nStrokeWidth);
                brush.Dispose();

                // Both branches reset the transform, so each child starts from identity and
                // applies only its own placement.
                g.ResetTransform();
            }
            else
            {
                g.ResetTransform();
            }

            // Children are drawn after the cell so they appear on top of it; the list is walked
            // from the first child through getNext.
            SvgElement child;
            child = getChild();
            while (child != null)
            {
                child.DrawShape(g);
                child = child.getNext();
            }
        }

        /// <summary>
        /// Moves the cell through the base implementation, then applies the same delta to every
        /// child so that contents keep their position relative to the cell. Always returns true.
        /// </summary>
        public override bool SvgPan(float nDx, float nDy)
        {
            base.SvgPan(nDx, nDy);

            SvgElement child;
            child = getChild();
            while (child != null)
            {
                child.SvgPan(nDx, nDy);
                child = child.getNext();
            }
            return true;
        }

        /// <summary>
        /// Sizes a new cell from a drag: the rectangle spans from the anchor (m_nInitXPos,
        /// m_nInitYPos) to point in whichever direction the drag went. Example: anchor (10, 20) and
        /// point (50, 80) give centre (30, 50), width 40 and height 60. Returns false, with the
        /// geometry unchanged, when the drag is 2 units or less on both axes.
        /// </summary>
        public override bool SvgStretchInit(System.Drawing.PointF point)
        {
            // The point is stored before the size check so that GetOperation can record it and
            // Replay can feed it back in.
            m_ptInitStretchCurrent = point;
            PointF ptCurrent = point;
            float dx = ptCurrent.X;
            float dy = ptCurrent.Y;
            dx = Math.Abs(dx - m_nInitXPos);
            dy = Math.Abs(dy - m_nInitYPos);

            if (Math.Abs(dx) <= 2 && Math.Abs(dy) <= 2)
            {
                //no move at all
                return false;
            }

            m_nXCenter = (ptCurrent.X + m_nInitXPos) / 2;
            m_nYCenter = (ptCurrent.Y + m_nInitYPos) / 2;
            // A freshly dragged cell has no rotation offset, so the rotation centre is placed on
            // the cell centre.
            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;
            nWidth = dx;
            nHeight = dy;

            //rebounding
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            // The bounding box is in local coordinates around the centre and grows by half the
            // stroke width per side, so the outer half of the border counts as part of the shape.
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            {
                float x, y;
                // The handle boxes are also local. A box of side 2 × m_nRotateCircleRadius sits
                // m_nRotateCircleHeight above the top edge, with half the stroke and selection pen
                // included. Another lies just outside the bottom-right corner, and a square of
                // side m_nLinkRectangleLen lies inside the bottom-left corner. Two more straddle
                // the right and left edges, starting at the vertical middle and extending
                // downward. Every method that changes the size repeats this block so the handles
                // follow the new size.
                x = -m_nRotateCircleRadius;
                y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectMidtop = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
                y = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth - nStrokeWidth) / 2;
                y = (nHeight - nStrokeWidth) / 2;
                m_rectLink = new RectangleF(x, y - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

                x = (nWidth - 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectRightMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth + 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectLeftMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            }
            return true;
        }

        /// <summary>
        /// Drags the right edge while the left edge stays fixed. dx is the translated pointer x
        /// minus half the baseline width. Example: with nWidth0 100 and ptCurrent.X 70, dx is 20
        /// and the width becomes 120; the centre moves by 10, so the left edge remains where it
        /// was.
        /// </summary>
        public override bool SvgWEStretch(System.Drawing.PointF point)
        {


            PointF ptCurrent = TranslatePointToCenterRaw(point);

            float dx = ptCurrent.X - nWidth0 / 2;
            float cx = nWidth0 + dx;

            // cx equals ptCurrent.X + nWidth0/2, so a pointer left of -nWidth0/2 would give a
            // negative width; the call is rejected and nothing changes.
            if (ptCurrent.X < 0 - nWidth0 / 2)
            {
                return false;
            }

            // If the rotation centre has been moved off the cell centre, it is reset first,
            // because the code below shifts both centres by the same amount.
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            float nDxShift = 0;
            float nDyShift = 0;
            // When the cell is rotated, growth runs along the cell's own x axis, so dx is turned
            // by the baseline angle. At 90 degrees, a dx of 20 becomes a shift of (0, 20).
            if (m_bRotated)
            {
                //will move one size half every time
                double shiftX = dx * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                double shiftY = dx * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                nDxShift = (float)shiftX;
                nDyShift = (float)shiftY;
            }
            else
            {
                //will move one size half every time
                nDxShift = dx;
            }

            // The centres move by half the shift because the width grows on one side only. They
            // start from the baseline values, so each drag event replaces the previous one rather
            // than adding to it.
            m_nXCenter = m_nXCenter0 + nDxShift / 2;
            m_nYCenter = m_nYCenter0 + nDyShift / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + nDxShift / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + nDyShift / 2;
            nWidth = cx;

            //rebounding
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            {
                float x, y;
                x = -m_nRotateCircleRadius;
                y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectMidtop = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
                y = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth - nStrokeWidth) / 2;
                y = (nHeight - nStrokeWidth) / 2;
                m_rectLink = new RectangleF(x, y - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

                x = (nWidth - 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectRightMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth + 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectLeftMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            }


            return true;
        }

        /// <summary>
        /// Applies the same scheme as SvgWEStretch to the bottom edge: the top edge stays fixed and
        /// the height becomes nHeight0 plus dy.
        /// </summary>
        public override bool SvgNSStretch(System.Drawing.PointF point)
        {

            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }


            PointF ptCurrent = TranslatePointToCenterRaw(point);

            float dy = ptCurrent.Y - nHeight0 / 2;
            float cy = nHeight0 + dy;

            // Rejected when the height would go negative, that is, when the pointer is above the
            // baseline top edge.
            if (ptCurrent.Y < 0 - nHeight0 / 2)
            {
                return false;
            }

            float nDxShift = 0;
            float nDyShift = 0;
            // The cell's y axis turned by the angle is (-sin, cos), so dy moves the centre along
            // that axis. At 90 degrees, a dy of 20 becomes a shift of (-20, 0).
            if (m_bRotated)
            {
                //will move one size half every time
                double shiftX = -dy * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double shiftY = dy * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                nDxShift = (float)shiftX;
                nDyShift = (float)shiftY;
            }
            else
            {
                //will move one size half every time
                nDyShift = dy;
            }

            m_nXCenter = m_nXCenter0 + nDxShift / 2;
            m_nYCenter = m_nYCenter0 + nDyShift / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + nDxShift / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + nDyShift / 2;
            nHeight = cy;

            //rebounding
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            {
                float x, y;
                x = -m_nRotateCircleRadius;
                y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectMidtop = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
                y = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth - nStrokeWidth) / 2;
                y = (nHeight - nStrokeWidth) / 2;
                m_rectLink = new RectangleF(x, y - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

                x = (nWidth - 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectRightMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth + 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectLeftMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            }


            return true;
        }

        /// <summary>
        /// Drags the bottom-right corner, applying dx and dy together while the top-left corner
        /// stays fixed. Nothing happens unless the base stretch check passes first.
        /// </summary>
        public override bool SvgStretch(System.Drawing.PointF point)
        {
            if (!base.SvgStretch(point))
            {
                return false;
            }

            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }
            PointF ptCurrent = TranslatePointToCenterRaw(point);

            float dx = ptCurrent.X - nWidth0 / 2;
            float dy = ptCurrent.Y - nHeight0 / 2;
            float cx = nWidth0 + dx;
            float cy = nHeight0 + dy;

            // The +1 keeps cx and cy at 1 or more. Since cx equals ptCurrent.X + nWidth0/2, any
            // width under 1 is rejected; with nWidth0 100, a pointer x below -49 fails.
            if (ptCurrent.X < 0 - nWidth0 / 2 + 1 || ptCurrent.Y < 0 - nHeight0 / 2 + 1)
            {
                return false;
            }

            float nDxShift = 0;
            float nDyShift = 0;
            // The offset (dx, dy) is rotated as a whole by the baseline angle; without rotation it
            // is used as is.
            if (m_bRotated)
            {
                //will move one size half every time
                double shiftX = (dx * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - dy * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                double shiftY = (dy * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + dx * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                nDxShift = (float)shiftX;
                nDyShift = (float)shiftY;
            }
            else
            {
                //will move one size half every time
                nDxShift = dx;
                nDyShift = dy;
            }

            m_nXCenter = m_nXCenter0 + nDxShift / 2;
            m_nYCenter = m_nYCenter0 + nDyShift / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + nDxShift / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + nDyShift / 2;
            nWidth = cx;
            nHeight = cy;

            //rebounding
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            {
                float x, y;
                x = -m_nRotateCircleRadius;
                y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectMidtop = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
                y = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth - nStrokeWidth) / 2;
                y = (nHeight - nStrokeWidth) / 2;
                m_rectLink = new RectangleF(x, y - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

                x = (nWidth - 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectRightMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth + 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectLeftMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            }
            return true;
        }

        /// <summary>
        /// Sets the size as factors of the baseline size without moving the centre, so the cell
        /// grows or shrinks about its middle. Factors that would make either side exceed 4000 are
        /// refused outright, and the size is left untouched.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            if (nWidth0 * dXref > 4000 || nHeight0 * dYref > 4000)
            {
                return false;
            }

            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);

            // The lower clamp keeps each side at least 2 units more than the stroke width. With
            // stroke 1, nWidth0 100 and a factor of 0.01, the width becomes 3 instead of 1.
            if (nWidth < 2 + nStrokeWidth)
            {
                nWidth = 2 + nStrokeWidth;
            }
            if (nHeight < 2 + nStrokeWidth)
            {
                nHeight = 2 + nStrokeWidth;
            }

            //rebounding
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            {
                float x, y;
                x = -m_nRotateCircleRadius;
                y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectMidtop = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
                y = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth - nStrokeWidth) / 2;
                y = (nHeight - nStrokeWidth) / 2;
                m_rectLink = new RectangleF(x, y - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

                x = (nWidth - 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectRightMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth + 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectLeftMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            }
            return true;
        }

        /// <summary>
        /// Scales the centre and size about the coordinate origin, then commits at once through
        /// SvgEnd, so the new values also become the baseline and the attributes. Example: centre
        /// (30, 50) and size 40 by 60 with factors 2 and 0.5 give centre (60, 25) and size 80 by
        /// 30.
        /// </summary>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            m_nXRotateCenter *= scaleX;
            m_nYRotateCenter *= scaleY;

            nWidth *= scaleX;
            nHeight *= scaleY;
            SvgEnd();
            return true;
        }

        /// <summary>
        /// Commits the live geometry: it copies the geometry into the baseline fields that the
        /// stretch methods start from, then writes the attribute strings with two decimals. This
        /// must run at the end of each gesture; otherwise the next drag would measure from stale
        /// baselines and the document would keep the old attribute values.
        /// </summary>
        public override bool SvgEnd()
        {
            SvgElement child;
            child = getChild();
            while (child != null)
            {
                child.SvgEnd();
                child = child.getNext();
            }

            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;

            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // The attributes store the top-left corner: centre (30, 50) with size 40 by 60 gives X
            // 10.00 and Y 20.00.
            xPos = m_nXCenter0 - nWidth0 / 2;
            yPos = m_nYCenter0 - nHeight0 / 2;
            X = xPos.ToString("f2", localFormatProvider);
            Y = yPos.ToString("f2", localFormatProvider);
            Width = nWidth0.ToString("f2", localFormatProvider);
            Height = nHeight0.ToString("f2", localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            StrokeOpacity = m_nStrokeOpacity.ToString(localFormatProvider);
            FillOpacity = m_nFillOpacity.ToString(localFormatProvider);

            // The transform string is rebuilt from the current state before the base commit runs.
            SetTransformData();
            base.SvgEnd();
            return true;
        }

        /// <summary>
        /// Rebuilds the float state from the attribute strings, for example after loading or after
        /// SetMayModifyAttribute. An empty attribute leaves its field unchanged. The centre is then
        /// derived from the corner and size, and the baseline fields are set so that stretches
        /// start from the loaded shape.
        /// </summary>
        public override void FinishEleAttr()
        {
            base.FinishEleAttr();

            if (X.Length > 0)
            {
                xPos = SvgDoc.ParseFloat(X, localFormatProvider);
            }
            if (Y.Length > 0)
            {
                yPos = SvgDoc.ParseFloat(Y, localFormatProvider);
            }
            if (Width.Length > 0)
            {
                // A width of exactly "100%", ignoring case, becomes the fixed value 800 instead of
                // being parsed; any other text goes to ParseFloat.
                if (string.Compare(Width, "100%", true) == 0)
                {
                    nWidth = 800;
                }
                else
                {
                    nWidth = SvgDoc.ParseFloat(Width, localFormatProvider);
                }
            }
            if (Height.Length > 0)
            {
                if (string.Compare(Height, "100%", true) == 0)
                {
                    nHeight = 620;
                }
                else
                {
                    nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
                }
            }
            if (RX.Length > 0)
            {
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
            }
            if (RY.Length > 0)
            {
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
            }

            // The transform attribute is parsed before the conversion block, which copies
            // m_nRotateAngle into the baseline.
            ParseTransformData(Transform);

            // When the root requests conversion, x values are scaled by m_nXRatio and shifted by
            // m_nXDiff × (ratio − 1), y values are only scaled, and the converted values are
            // written back to the attributes. Example: ratio 2 and m_nXDiff 5 turn X 10 into 25.
            if (m_doc.GetSvgRoot() != null && m_doc.GetSvgRoot().m_bConvert)
            {
                float nRatio = m_doc.GetSvgRoot().m_nXRatio;
                float nYRatio = m_doc.GetSvgRoot().m_nYRatio;

                m_nXCenter = m_nXCenter * nRatio + (m_nXDiff * nRatio - m_nXDiff);
                m_nYCenter = m_nYCenter * nYRatio;
                m_nXRotateCenter = m_nXRotateCenter * nRatio + (m_nXDiff * nRatio - m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * nYRatio;
                nWidth = nWidth * nRatio;
                nHeight = nHeight * nYRatio;
                xPos = xPos * nRatio + (m_nXDiff * nRatio - m_nXDiff);
                yPos = yPos * nYRatio;

                X = xPos.ToString("f2", localFormatProvider);
                Y = yPos.ToString("f2", localFormatProvider);
                Width = nWidth.ToString("f2", localFormatProvider);
                Height = nHeight.ToString("f2", localFormatProvider);
                RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
                RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nRotateAngle0 = m_nRotateAngle;

                SetTransformData();
            }


            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // The centre comes from the corner and the size: X 10, Y 20 and size 40 by 60 give
            // (30, 50).
            m_nXCenter = xPos + nWidth / 2;
            m_nYCenter = yPos + nHeight / 2;
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            // With no stored RX and RY, the cell rotates about its own centre; those values are
            // written back so that later loads find them.
            if (RX.Length == 0 && RY.Length == 0)
            {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
                RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
                RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            }
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;

            //rebounding
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            {
                float x, y;
                x = -m_nRotateCircleRadius;
                y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectMidtop = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
                y = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
                m_rectRightbottom = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth - nStrokeWidth) / 2;
                y = (nHeight - nStrokeWidth) / 2;
                m_rectLink = new RectangleF(x, y - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

                x = (nWidth - 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectRightMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

                x = -(nWidth + 2 * m_nRotateCircleRadius) / 2;
                y = 0;
                m_rectLeftMid = new RectangleF(x, y, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            }

            return;
        }

        /// <summary>
        /// A selected cell uses the base hit test alone. An unselected cell with a transparent fill
        /// is hit only within 6 units inside its border: for width 100, a point counts when |x|
        /// exceeds 44, or when |y| exceeds half the height minus 6; otherwise the result is
        /// undefined.
        /// </summary>
        public override SvgElement.PointPosition SearchPoint(System.Drawing.PointF point)
        {
            if (m_bSelected == true)
            {
                return base.SearchPoint(point);
            }

            PointPosition pos = base.SearchPoint(point);
            PointF ptCurrent = TranslatePointToCenter(point);
            if (pos == PointPosition.ppSelect && Fill == Color.Transparent)
            {
                //limit the search area
                if (Math.Abs(ptCurrent.X) > (nWidth / 2 - 6) ||
                    Math.Abs(ptCurrent.Y) > (nHeight / 2 - 6))
                {
                    return PointPosition.ppSelect;
                }
                else
                {
                    return PointPosition.ppUndefined;
                }
            }
            return pos;
        }

        /// <summary>
        /// Packs the editable state into one string: the transform, a colon, then X, Y, Width,
        /// Height, RX, RY, fill, stroke and stroke width separated by spaces. A transparent fill is
        /// written by its colour name and other colours as their ARGB integer.
        /// SetMayModifyAttribute reads this exact layout, so the two methods must change together.
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            string str;
            str = Transform;
            str += ":";
            str += X + " ";
            str += Y + " ";
            str += Width + " ";
            str += Height + " ";
            str += RX + " ";
            str += RY + " ";
            if (Fill == Color.Transparent)
            {
                str += Color.Transparent.Name + " ";
            }
            else
            {
                str += Fill.ToArgb().ToString() + " ";
            }
            str += Stroke.ToArgb().ToString() + " ";
            str += StrokeWidth;
            return str;
        }

        /// <summary>
        /// Restores state written by GetMayModifyAttribute, and ignores input that does not split
        /// into exactly two parts at a colon. The space-separated part fills the attributes in
        /// order, then FinishEleAttr rebuilds the floats, centre and baseline from them.
        /// </summary>
        public override void SetMayModifyAttribute(string attr)
        {
            string str;
            str = attr;
            string[] substr;
            char[] charSeparators = new char[] { ':' };
            substr = str.Split(charSeparators);
            if (substr.Length != 2)
            {
                return;
            }
            // The transform is applied both as parsed state and as the Transform string before the
            // geometry is set, so FinishEleAttr sees the new transform.
            ParseTransformData(substr[0]);
            Transform = substr[0];
            str = substr[1];
            charSeparators = new char[] { ' ' };
            substr = str.Split(charSeparators);
            if (substr.Length >= 8)
            {
                X = substr[0];
                Y = substr[1];
                Width = substr[2];
                Height = substr[3];
                RX = substr[4];
                RY = substr[5];
                // Matches the name that GetMayModifyAttribute writes for a transparent fill;
                // anything else is read back as an ARGB integer, and int.Parse throws on malformed
                // text.
                if (substr[6].StartsWith(Color.Transparent.Name))
                {
                    Fill = Color.Transparent;
                }
                else
                {
                    Fill = Color.FromArgb(int.Parse(substr[6]));
                }
                Stroke = Color.FromArgb(int.Parse(substr[7]));
                StrokeWidth = substr[8];
                FinishEleAttr();
            }
        }

        /// <summary>
        /// Builds an undo and replay record for an edit type, holding only the state that type
        /// needs: the creation point, the centre for a move, the angle for a rotation, or the
        /// stretch point. The null type, and any type not listed, keeps whatever the base returned.
        /// </summary>
        public override SvgOperation GetOperation(SvgOperation.OperationType type)
        {
            SvgOperation oper = base.GetOperation(type);
            if (type == SvgOperation.OperationType.OperationType_None)
            {
                return oper;
            }
            switch (type)
            {
                case SvgOperation.OperationType.OperationType_Create:
                    {
                        SvgOperationCreate operCreate = new SvgOperationCreate(type, this);
                        operCreate.ptInitStretch = m_ptInitStretchCurrent;
                        oper = operCreate;
                        break;
                    }
                case SvgOperation.OperationType.OperationType_Move:
                    {
                        SvgOperationMove operMove = new SvgOperationMove(type, this);
                        operMove.m_nXCenter = m_nXCenter;
                        operMove.m_nYCenter = m_nYCenter;
                        oper = operMove;
                        break;
                    }
                case SvgOperation.OperationType.OperationType_Rotate:
                    {
                        SvgOperationRotate operRotate = new SvgOperationRotate(type, this);
                        operRotate.m_nRotateAngle = m_nRotateAngle;
                        oper = operRotate;
                        break;
                    }
                case SvgOperation.OperationType.OperationType_Stretch:
                    {
                        SvgOperationStretch operStretch = new SvgOperationStretch(type, this);
                        operStretch.point = m_ptStretchCurrent;
                        oper = operStretch;
                        break;
                    }
            }
            return oper;
        }

        /// <summary>
        /// Only creation is handled here: the stored point is pushed back through SvgStretchInit
        /// and committed with SvgEnd, reproducing the drag that created the cell. Every other
        /// operation goes to the base.
        /// </summary>
        public override void Replay(Panel panel, SvgOperation oper)
        {
            if (oper.operationtype != SvgOperation.OperationType.OperationType_Create)
            {
                base.Replay(panel, oper);
                return;
            }
            SvgOperationCreate operCreate = (SvgOperationCreate)oper;
            m_ptInitStretchCurrent = operCreate.ptInitStretch;

            SvgStretchInit(m_ptInitStretchCurrent);
            SvgEnd();
        }

        /// <summary>
        /// Returns a rectangle path description built from this cell.
        /// </summary>
        public override PathInfo GetPathInfo()
        {
            PathInfoRect pinfo = new PathInfoRect(this);
            return pinfo;
        }

    }
}
