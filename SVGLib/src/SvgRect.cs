/*
 * Models an SVG rect element that keeps its geometry as a centre point plus a width and height. It
 * draws itself around the origin of a Graphics that has been moved and rotated to that centre, and
 * supports hit-testing, creation by dragging, edge and corner stretching, scaling and undo replay.
 * Each interactive change starts from the committed baseline fields ending in 0. SvgEnd copies the
 * current values into those baselines and writes them back as the X, Y, Width, Height, RX and RY
 * attribute strings. FinishEleAttr goes the other way, parsing those strings into the numeric
 * fields, and SetMayModifyAttribute feeds it from the text that GetMayModifyAttribute produces.
 * Every geometry change rebuilds the bounding box and the rotate, stretch and link handle
 * rectangles in centre-relative coordinates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;


namespace SVGLib
{
    public class SvgRect : SvgBasicShape
    {
        /// <summary>
        /// Browsable(false) keeps these six attribute strings out of a PropertyGrid; SvgEnd,
        /// FinishEleAttr and the modify-attribute pair read and write them instead.
        /// </summary>
        [Description("X-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified."),
        Category("(Specific)"),
        Browsable(false)]
        public String X
        { 
            get { return GetAttributeStringValue (SvgAttribute.SvgAttributeType.attrSpecific_X); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X, value); }
        }
        [Description("Y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified."),
        Category("(Specific)"),
        Browsable(false),]
        public String Y
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y, value); }
        }
        [Description("Width of the element. A value of zero disables rendering of the element."),
        Category("(Specific)"),
        Browsable(false)]
        public String Width
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
        }
        [Description("Height of the element. A value of zero disables rendering of the element."),
        Category("(Specific)"),
        Browsable(false)]
        public String Height
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
        }
        /// <summary>
        /// SvgEnd writes m_nXRotateCenter into RX and FinishEleAttr reads it back into the same
        /// field, so within this class RX carries the rotation centre's x coordinate.
        /// </summary>
        [Description("For rounded rectangles, the x-axis radius of the ellipse used to round off the corners of the rectangle."),
        Category("(Specific)"),
        Browsable(false)]
        public String RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }
        /// <summary>
        /// Paired with RX in the same way, carrying the rotation centre's y coordinate.
        /// </summary>
        [Description("For rounded rectangles, the y-axis radius of the ellipse used to round off the corners of the rectangle."),
        Category("(Specific)"),
        Browsable(false)]
        public String RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }
        /// <summary>
        /// Top-left corner in page coordinates: SvgEnd derives it as the centre minus half the
        /// size, and FinishEleAttr parses it from X and Y.
        /// </summary>
        public float xPos;
        public float yPos;
        /// <summary>
        /// Current size during an edit; the stretch methods overwrite it on every call.
        /// </summary>
        public float nWidth, nHeight;        //the real dimension of image.
        /// <summary>
        /// Size committed by the last SvgEnd or FinishEleAttr; the stretch methods measure from it,
        /// so repeated calls in one drag do not compound.
        /// </summary>
        public float nWidth0, nHeight0;        //the init dimension of image.

        /// <summary>
        /// Creates an empty rectangle whose geometry stays at its defaults until FinishEleAttr or a
        /// stretch fills it in.
        /// </summary>
        public SvgRect(SvgDoc doc)
            : base(doc)
        {
            Init();
        }

        /// <summary>
        /// Builds a rectangle from attribute strings and colours, then parses the numeric fields
        /// directly; an empty string leaves its value at 0, and the centre and baseline fields are
        /// not set here.
        /// </summary>
        public SvgRect(SvgDoc doc, string sX, string sY, string sWidth, string sHeight,
                    string sStrokeWidth, Color colFill, Color colStroke)
            : base(doc)
        {
            // Init runs first so the rect-specific attributes are registered before the property
            // setters below assign them.
            Init();
            X = sX;
            Y = sY;
            Width = sWidth;
            StrokeWidth = sStrokeWidth;
            Height = sHeight;

            Fill = colFill;
            Stroke = colStroke;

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
        /// Sets the element's tag name, display name and type, then registers the six rect-specific
        /// attributes, each with a null initial value.
        /// </summary>
        private void Init()
        {
            m_strElementName = "rect";
            m_strElementFriendName = "矩形";

            m_ElementType = SvgElement.SvgElementType.typeRect;
            initLink();

            base.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X, null);
            base.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y, null);
            base.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, null);
            base.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, null);
            base.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            base.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);

        }

        /// <summary>
        /// Draws the rectangle centred on the origin after moving the Graphics there, then records
        /// where that origin lands on the drawing surface.
        /// </summary>
        public override void DrawShape(Graphics g)
        {
            if (m_bRotated)
            {
                // With Append order these three steps move the shape so the rotation centre sits
                // at the origin, rotate by m_nRotateAngle, and then move the rotation centre back.
                // The shape therefore turns about (m_nXRotateCenter, m_nYRotateCenter) rather than
                // its own centre.
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            else
            {
                // An unrotated shape only needs its centre as the origin.
                g.TranslateTransform(m_nXCenter, m_nYCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            if (m_bTranslated)
            {
                // A pending move is appended last, so it shifts the already rotated shape in page
                // coordinates.
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, System.Drawing.Drawing2D.MatrixOrder.Append);
            }

            // Create pen.

            Pen pencil;


            // A transparent fill draws only the outline.
            if (Fill == Color.Transparent)
            {
                // Stroke is reassigned with m_nStrokeOpacity as its alpha before the pen is built,
                // here and in the filled branch.
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);

                pencil = new System.Drawing.Pen(Stroke, nStrokeWidth);
                g.DrawRectangle(pencil,
                    -nWidth / 2,
                    -nHeight / 2,
                    nWidth, nHeight);
                pencil.Dispose();
            }
            else
            {
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen penciil = new System.Drawing.Pen(Stroke, nStrokeWidth);

                g.DrawRectangle(penciil,
                    -nWidth / 2,
                    -nHeight / 2,
                    nWidth, nHeight);
                penciil.Dispose();

                Fill = Color.FromArgb(m_nFillOpacity, Fill);
                SolidBrush backpencil = new SolidBrush(Fill);

                // The fill is inset by half the stroke width on each side, so it covers only the
                // area inside the stroke, which GDI+ centres on the edge; e.g. nWidth 100 and
                // nStrokeWidth 4 fill from -48 to 48, a width of 96.
                g.FillRectangle(backpencil,
                    -nWidth / 2 + nStrokeWidth / 2, -nHeight / 2 + nStrokeWidth / 2,
                    nWidth - nStrokeWidth,
                    nHeight - nStrokeWidth);
                backpencil.Dispose();
            }

            // Maps the local origin through the current matrix to get the centre's position on the
            // drawing surface, which is stored in m_nXRealCenter and m_nYRealCenter.
            PointF[] p = new PointF[1];
            p[0].X = p[0].Y = 0;
            // g.Transform returns a copy of the matrix, which the using block disposes.
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(p);
            }
            m_nXRealCenter = p[0].X;
            m_nYRealCenter = p[0].Y;

            if (m_bSelected)
            {
                DrawSelectedMark(g, false);
            }
            else
            {
                // Every transform above is appended to whatever the Graphics already holds, so an
                // unselected shape resets it to keep them from stacking onto the next shape drawn
                // with it.
                g.ResetTransform();
            }

        }

        /// <summary>
        /// Sizes a newly created rectangle from the press point (m_nInitXPos, m_nInitYPos) to
        /// point, returning false while the drag is still too small.
        /// </summary>
        public override bool SvgStretchInit(PointF point)
        {
            m_ptInitStretchCurrent = point;

            PointF p = point;

            float fdtX = Math.Abs(p.X - m_nInitXPos);
            float fdtY = Math.Abs(p.Y - m_nInitYPos);
            // A drag of 2 or less on both axes is ignored; movement past 2 on either axis alone is
            // enough to go on, which can leave a height or width as small as 0.
            if (Math.Abs(fdtX) <= 2 && Math.Abs(fdtY) <= 2)
            {
                return false;
            }

            // The centre is the midpoint and the size is the absolute distance, so dragging in any
            // direction works; e.g. press (10,20) and point (110,70) give centre (60,45), width
            // 100 and height 50.
            m_nXCenter = (p.X + m_nInitXPos) / 2;
            m_nYCenter = (p.Y + m_nInitYPos) / 2;
            // The rotation centre starts at the shape centre.
            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;

            nWidth = fdtX;
            nHeight = fdtY;

            // The bounding box sits around the origin, grown by half the stroke width on every
            // side to include the stroke's outer half.
            m_rectBounding = new System.Drawing.RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // The rotate handle is a circle of diameter 2*m_nRotateCircleRadius centred on the x
            // axis, whose bottom sits m_nRotateCircleHeight above the top of the outline including
            // stroke and selection pen.
            float fx = -m_nRotateCircleRadius;
            float fy = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // The stretch handle is a square of the same size placed just outside the bottom-right
            // corner.
            fx = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            fy = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // The link box is a square of side m_nLinkRectangleLen inside the bottom-left corner,
            // on the inner edge of the stroke.
            fx = -(nWidth - nStrokeWidth) / 2;
            fy = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(fx, fy - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// Moves the right edge to the dragged point while the left edge stays put, working from
        /// the baselines committed by the last SvgEnd.
        /// </summary>
        public override bool SvgWEStretch(PointF point)
        {
            PointF p = TranslatePointToCenterRaw(point);
            // fdtX is p.X minus half the committed width, and the new width is nWidth0/2 + p.X;
            // e.g. nWidth0 100 and p.X 70 give fdtX 20 and width 120.
            float fdtX = p.X - nWidth0 / 2;
            float width = nWidth0 + fdtX;
            // Rejects points that would make the width negative, which happens once p.X is left of
            // -nWidth0/2.
            if (p.X < -nWidth0 / 2)
            {
                return false;
            }

            // If the rotation centre has been moved off the shape centre, ResetRotateCenter is
            // called before the centres are recomputed.
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            float fdtXx = 0, fdtXy = 0;
            if (m_bRotated)
            {
                // On a rotated shape the growth (fdtX, 0) is rotated by the committed angle into
                // page coordinates; e.g. at 90 degrees a growth of 20 moves the centre 10 down the
                // page instead of 10 right.
                double xx = fdtX * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                double xy = fdtX * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                fdtXx = (float)xx;
                fdtXy = (float)xy;
            }
            else
            {
                fdtXx = fdtX;
            }
            // The centre moves by half the growth, so the opposite edge stays fixed. Because each
            // call starts from the 0 baselines, repeated mouse moves during one drag do not
            // accumulate.
            m_nXCenter = m_nXCenter0 + fdtXx / 2;
            m_nYCenter = m_nYCenter0 + fdtXy / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + fdtXx / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + fdtXy / 2;
            nWidth = width;

            // Rebuilds the bounding box and handles exactly as SvgStretchInit does; the same block
            // appears in every geometry method and must change in all of them together.
            m_rectBounding = new System.Drawing.RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            float fx = -m_nRotateCircleRadius;
            float fy = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            fy = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = -(nWidth - nStrokeWidth) / 2;
            fy = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(fx, fy - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// Moves the bottom edge to the dragged point while the top edge stays put, mirroring
        /// SvgWEStretch on the y axis.
        /// </summary>
        public override bool SvgNSStretch(PointF point)
        {
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            PointF p = TranslatePointToCenterRaw(point);
            // The height becomes nHeight0/2 + p.Y, and points above -nHeight0/2 are rejected so it
            // never goes negative.
            float fdtY = p.Y - nHeight0 / 2;
            float height = nHeight0 + fdtY;
            if (p.Y < -nHeight0 / 2)
            {
                return false;
            }

            float fdtXx = 0, fdtXy = 0;
            if (m_bRotated)
            {
                // The growth (0, fdtY) rotated by the committed angle is (-fdtY sin, fdtY cos); at
                // 90 degrees a growth of 20 shifts the centre 10 to the left.
                double xx = -fdtY * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double xy = fdtY * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                fdtXx = (float)xx;
                fdtXy = (float)xy;
            }
            else
            {
                fdtXy = fdtY;
            }
            m_nXCenter = m_nXCenter0 + fdtXx / 2;
            m_nYCenter = m_nYCenter0 + fdtXy / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + fdtXx / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + fdtXy / 2;
            nHeight = height;

            // Same bounding box and handle rebuild as in SvgStretchInit.
            m_rectBounding = new System.Drawing.RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            float fx = -m_nRotateCircleRadius;
            float fy = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            fy = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = -(nWidth - nStrokeWidth) / 2;
            fy = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(fx, fy - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }


        /// <summary>
        /// Corner stretch: moves the bottom-right corner to the point while the top-left corner
        /// stays fixed, once the base class has accepted the point.
        /// </summary>
        public override bool SvgStretch(PointF point)
        {
            // A false result from the base class ends the stretch before any field changes.
            if (!base.SvgStretch(point))
            {
                return false;
            }

            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            PointF p = TranslatePointToCenterRaw(point);
            float fdtX = p.X - nWidth0 / 2;
            float fdtY = p.Y - nHeight0 / 2;
            float width = nWidth0 + fdtX;
            float height = nHeight0 + fdtY;

            // The + 1 rejects any point that would leave the width or height below 1; e.g. with
            // nWidth0 100, any p.X under -49.
            if (p.X < -nWidth0 / 2 + 1 || p.Y < -nHeight0 / 2 + 1)
            {
                return false;
            }

            float fdtXx = 0, fdtXy = 0;
            if (m_bRotated)
            {
                // Rotates the growth vector (fdtX, fdtY) by the committed angle with the standard
                // rotation matrix, so the centre shifts along the shape's own axes.
                double xx = fdtX * Math.Cos(m_nRotateAngle0 * Math.PI / 180) -
                            fdtY * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double xy = fdtY * Math.Cos(m_nRotateAngle0 * Math.PI / 180) +
                            fdtX * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                fdtXx = (float)xx;
                fdtXy = (float)xy;
            }
            else
            {
                fdtXx = fdtX;
                fdtXy = fdtY;
            }
            // Half of the rotated growth moves both the centre and the rotation centre, keeping
            // the opposite corner in place.
            m_nXCenter = m_nXCenter0 + fdtXx / 2;
            m_nYCenter = m_nYCenter0 + fdtXy / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + fdtXx / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + fdtXy / 2;
            nWidth = width;
            nHeight = height;

            m_rectBounding = new System.Drawing.RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            float fx = -m_nRotateCircleRadius;
            float fy = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            fy = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = -(nWidth - nStrokeWidth) / 2;
            fy = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(fx, fy - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// Scales the committed size by independent factors about the unchanged centre, without
        /// committing the result.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            // Refuses factors that would make either side exceed 4000, leaving every field
            // untouched.
            if (nWidth0 * dXref > 4000 || nHeight0 * dYref > 4000)
            {
                return false;
            }

            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);

            // Each side is kept at least 2 + nStrokeWidth; e.g. nWidth0 100 with dXref 0.01 gives
            // 1, which is raised to 3 when the stroke width is 1.
            if (nWidth < 2 + nStrokeWidth)
            {
                nWidth = 2 + nStrokeWidth;
            }
            if (nHeight < 2 + nStrokeWidth)
            {
                nHeight = 2 + nStrokeWidth;
            }

            m_rectBounding = new System.Drawing.RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            float fx = -m_nRotateCircleRadius;
            float fy = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            fy = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = -(nWidth - nStrokeWidth) / 2;
            fy = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(fx, fy - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// Scales the centre, rotation centre and size about the page origin, then commits through
        /// SvgEnd; e.g. centre (60,45) and width 100 with a scale of 2 become (120,90) and 200.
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
        /// Commits the current geometry as the baseline for the next interactive change and writes
        /// it back into the attribute strings.
        /// </summary>
        public override bool SvgEnd()
        {
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // The stored X and Y are the top-left corner, that is the centre minus half the size;
            // centre (60,45) with size 100 by 50 gives (10,20).
            xPos = m_nXCenter0 - nWidth0 / 2;
            yPos = m_nYCenter0 - nHeight0 / 2;

            // Values are written with two decimals through localFormatProvider, so 12.3456 is
            // stored as "12.35" and FinishEleAttr later reads back the rounded value.
            X = xPos.ToString("f2", localFormatProvider);
            Y = yPos.ToString("f2", localFormatProvider);
            Width = nWidth0.ToString("f2", localFormatProvider);
            Height = nHeight0.ToString("f2", localFormatProvider);
            RX = (m_nXRotateCenter).ToString("f2", localFormatProvider);
            RY = (m_nYRotateCenter).ToString("f2", localFormatProvider);
            StrokeOpacity = m_nStrokeOpacity.ToString(localFormatProvider);
            FillOpacity = m_nFillOpacity.ToString(localFormatProvider);
            SetTransformData();

            // The base class's SvgEnd runs last, after all attribute strings and the transform
            // data have been updated.
            base.SvgEnd();
            return true;
        }

        /// <summary>
        /// Rebuilds the numeric geometry from the attribute strings, optionally converts it by the
        /// document root's ratios, then commits it as the baseline and builds the handles.
        /// </summary>
        public override void FinishEleAttr()
        {
            base.FinishEleAttr();
            // An empty attribute leaves the existing field value in place.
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
                // A width of "100%", compared case-insensitively, becomes 800 and a height of
                // "100%" becomes 620; any other text is parsed as a number.
                if (String.Compare(Width, "100%", true) == 0)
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
                if (String.Compare(Height, "100%", true) == 0)
                {
                    nHeight = 620;
                }
                else
                {
                    nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
                }
            }
            // RX and RY are read back as the rotation centre that SvgEnd wrote.
            if (RX.Length > 0)
            {
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
            }
            if (RY.Length > 0)
            {
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
            }
            ParseTransformData(Transform);


            float ratioX, ratioY;
            // When the root asks for conversion, x values are scaled by m_nXRatio about the point
            // -m_nXDiff and y values by m_nYRatio about 0; e.g. ratio 2, m_nXDiff 10 and xPos 30
            // give 2*(30+10)-10 = 70.
            if (m_doc.GetSvgRoot() != null && m_doc.GetSvgRoot().m_bConvert)
            {
                ratioX = m_doc.GetSvgRoot().m_nXRatio;
                ratioY = m_doc.GetSvgRoot().m_nYRatio;

                m_nXCenter = m_nXCenter * ratioX + (m_nXDiff * ratioX - m_nXDiff);
                m_nYCenter = m_nYCenter * ratioY;
                m_nXRotateCenter = m_nXRotateCenter * ratioX + (m_nXDiff * ratioX - m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * ratioY;
                nWidth = nWidth * ratioX;
                nHeight = nHeight * ratioY;
                xPos = xPos * ratioX + (m_nXDiff * ratioX - m_nXDiff);
                yPos = yPos * ratioY;

                // Converted values are written back to the attribute strings so the strings match
                // the converted numbers.
                X = xPos.ToString("f2", localFormatProvider);
                Y = yPos.ToString("f2", localFormatProvider);
                Width = nWidth.ToString("f2", localFormatProvider);
                Height = nHeight.ToString("f2", localFormatProvider);
                RX = (m_nXRotateCenter).ToString("f2", localFormatProvider);
                RY = (m_nYRotateCenter).ToString("f2", localFormatProvider);
                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nRotateAngle0 = m_nRotateAngle;
                SetTransformData();
            }

            // The centre is always rederived here from the final top-left corner and size, and
            // both it and the size become the baselines; e.g. xPos 10 and nWidth 100 give a centre
            // x of 60.
            nWidth0 = nWidth;
            nHeight0 = nHeight;
            m_nXCenter = xPos + nWidth / 2;
            m_nYCenter = yPos + nHeight / 2;
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;

            // Only when both RX and RY are empty does the rotation centre default to the shape
            // centre, and it is then written into RX and RY.
            if (RX.Length == 0 && RY.Length == 0)
            {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
                RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
                RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            }
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;

            // Same bounding box and handle rebuild as in SvgStretchInit, now from the parsed size.
            m_rectBounding = new System.Drawing.RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            float fx = -m_nRotateCircleRadius;
            float fy = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            fy = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(fx, fy, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            fx = -(nWidth - nStrokeWidth) / 2;
            fy = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(fx, fy - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        public override PointPosition SearchPoint(PointF point)
        {
            // A selected rectangle defers hit-testing entirely to the base class.
            if (m_bSelected)
            {
                return base.SearchPoint(point);
            }

            else
            {
                PointPosition pp = base.SearchPoint(point);
                // TranslatePointToCenter maps the point for comparison against the half-width and
                // half-height below.
                PointF p = TranslatePointToCenter(point);
                if (pp == PointPosition.ppUndefined)
                {
                    // An unfilled rectangle also answers within 6 of its outline, not anywhere beyond it.
                    if (Fill == Color.Transparent && (Math.Abs(p.X) > nWidth / 2 - 6 || Math.Abs(p.Y) > nHeight / 2 - 6)
                        && Math.Abs(p.X) < nWidth / 2 + 6 && Math.Abs(p.Y) < nHeight / 2 + 6)
                    {
                        // E.g. with nWidth 100 and nHeight 60, a mapped point at x 50, y 0 is
                        // accepted, since 50 lies between 44 and 56.
                        return PointPosition.ppSelect;
                    }
                    else
                    {
                        // A filled rectangle gets no extra band, so the base result stands.
                        return PointPosition.ppUndefined;
                    }
                }

                return pp;
            }
        }

        /// <summary>
        /// 经由当前图元属性创基本属性字符串，用于属性修改
        /// </summary>
        /// <returns></returns>
        public override String GetMayModifyAttribute()
        {
            // Produces "Transform:X Y Width Height RX RY fill stroke strokeWidth", the exact
            // layout SetMayModifyAttribute reads back.
            String str = Transform;

            str += ":";

            str += X + " ";
            str += Y + " ";
            str += Width + " ";
            str += Height + " ";
            str += RX + " ";
            str += RY + " ";
            // A transparent fill is written by name so the reader can tell it apart from an ARGB
            // number; the stroke is always written as an integer.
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
        /// 将基本属性字符串分解到相应属性并初始化
        /// </summary>
        /// <param name="attr"></param>
        public override void SetMayModifyAttribute(String attr)
        {
            // Splits on ':' and gives up unless there are exactly two parts, so a transform string
            // containing ':' cannot pass through this round trip.
            String[] attrSection = attr.Split(new char[] { ':' });

            if (attrSection.Length != 2)
            {
                return;
            }

            // The transform is applied before the field count is checked, so a second part with
            // fewer than nine fields still changes Transform while leaving the rest alone.
            ParseTransformData(attrSection[0]);
            Transform = attrSection[0];

            // Splitting on single spaces keeps empty entries, so fields must be separated by
            // exactly one space to keep their positions; fields after the ninth are ignored.
            String[] eleAttrs = attrSection[1].Split(new char[] { ' ' });

            if (eleAttrs.Length < 9)
            {
                return;
            }

            X = eleAttrs[0];
            Y = eleAttrs[1];
            Width = eleAttrs[2];
            Height = eleAttrs[3];
            RX = eleAttrs[4];
            RY = eleAttrs[5];

            // Any text starting with Transparent's name means no fill; otherwise Int32.Parse reads
            // an ARGB value and throws FormatException on non-numeric text.
            if (eleAttrs[6].StartsWith(Color.Transparent.Name))
            {
                Fill = Color.Transparent;
            }
            else
            {
                Fill = Color.FromArgb(Int32.Parse(eleAttrs[6]));
            }
            Stroke = Color.FromArgb(Int32.Parse(eleAttrs[7]));
            StrokeWidth = eleAttrs[8];

            // FinishEleAttr then reparses the new strings into the numeric geometry and baselines.
            FinishEleAttr();
        }

        /// <summary>
        /// Builds an undo record: the base record is returned for None and for any type not listed,
        /// while the four listed types get a record carrying the state needed to replay them.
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
                        SvgOperationCreate oper0 = new SvgOperationCreate(type, this);
                        // Create keeps the point used by the last SvgStretchInit.
                        oper0.ptInitStretch = m_ptInitStretchCurrent;
                        oper = oper0;
                        break;
                    }

                case SvgOperation.OperationType.OperationType_Move:
                    {
                        SvgOperationMove oper0 = new SvgOperationMove(type, this);
                        oper0.m_nXCenter = m_nXCenter;
                        oper0.m_nYCenter = m_nYCenter;
                        oper = oper0;
                        break;
                    }

                case SvgOperation.OperationType.OperationType_Rotate:
                    {
                        SvgOperationRotate oper0 = new SvgOperationRotate(type, this);
                        oper0.m_nRotateAngle = m_nRotateAngle;
                        oper = oper0;
                        break;
                    }

                case SvgOperation.OperationType.OperationType_Stretch:
                    {
                        SvgOperationStretch oper0 = new SvgOperationStretch(type, this);
                        oper0.point = m_ptStretchCurrent;
                        oper = oper0;
                        break;
                    }
            }

            return oper;
        }

        /// <summary>
        /// Replays a create by rerunning SvgStretchInit with the recorded point and committing with
        /// SvgEnd; every other operation goes to the base class.
        /// </summary>
        public override void Replay(Panel panel, SvgOperation oper)
        {
            if (oper.operationtype != SvgOperation.OperationType.OperationType_Create)
            {
                base.Replay(panel, oper);
                return;
            }

            SvgOperationCreate oper0 = (SvgOperationCreate)oper;

            m_ptInitStretchCurrent = oper0.ptInitStretch;
            // SvgStretchInit measures from m_nInitXPos and m_nInitYPos, so those must still hold
            // the press point for the replay to rebuild the same size; its false result for a tiny
            // drag is ignored and SvgEnd commits anyway.
            SvgStretchInit(m_ptInitStretchCurrent);
            SvgEnd();

            return;
        }

        public override PathInfo GetPathInfo()
        {
            // The PathInfoRect snapshot holds the position and both sizes, which its SetData can
            // later copy back onto a rectangle.
            PathInfoRect pathInfo = new PathInfoRect(this);
            return pathInfo;
        }

    }
}
