/*
 * SvgEllipse keeps an ellipse's geometry in two forms: string attributes (CX, CY, Width, Height,
 * RX, RY) that are read and written as SVG, and float working fields used for drawing and editing.
 * FinishEleAttr and the full constructor parse the strings into floats. SvgStretchInit,
 * SvgStretch, SvgStretch0 and SvgScale change the working values during creation and resizing.
 * SvgEnd commits those values into the "0" baseline fields and writes them back as strings.
 * DrawShape draws the ellipse centered on a translated origin, and the snapshot and operation
 * methods feed undo and redo.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SVGLib
{
    /// <summary>
    /// The class is used to present the ellipse
    /// This entity is same as SVG format
    /// </summary>
    public class SvgEllipse : SvgBasicShape
    {
        #region The same attribute of SVG format

        /// <summary>
        /// Each property below is a string view of an attribute registered in Init. The float
        /// working copies are refreshed from these strings only by the full constructor and
        /// FinishEleAttr, and are written back only by SvgEnd.
        /// </summary>
        [CategoryAttribute("(Specific)"), DescriptionAttribute("The x-axis coordinate of the center of the ellipse."), BrowsableAttribute(false)]
        public string CX
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value);
            }
        }

        [CategoryAttribute("(Specific)"), DescriptionAttribute("The y-axis coordinate of the center of the ellipse."), BrowsableAttribute(false)]
        public string CY
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value);
            }
        }

        [CategoryAttribute("(Specific)"), DescriptionAttribute("Width of the element. A value of zero disables rendering of the element."), BrowsableAttribute(false)]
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

        [CategoryAttribute("(Specific)"), DescriptionAttribute("Height of the element. A value of zero disables rendering of the element."), BrowsableAttribute(false)]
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
        /// SvgEnd stores the rotation center's X here, not a radius. FinishEleAttr reads it back as
        /// the rotation center, or as a radius when Width and Height are both empty.
        /// </summary>
        [CategoryAttribute("(Specific)"), DescriptionAttribute("The x-axis radius of the ellipse."), BrowsableAttribute(false)]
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

        [CategoryAttribute("(Specific)"), DescriptionAttribute("The y-axis radius of the ellipse."), BrowsableAttribute(false)]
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
        #endregion

        /// <summary>
        /// The width of the current displaying ellipse
        /// </summary>
        public float nWidth;

        /// <summary>
        /// The height of the current displaying ellipse
        /// </summary>
        public float nHeight;

        /// <summary>
        /// The width of the original displaying ellipse
        /// </summary>
        public float nWidth0;

        /// <summary>
        /// The height of the original displaying ellipse
        /// </summary>
        public float nHeight0;

        /// <summary>
        /// Constructor of SvgEllipse class
        /// </summary>
        /// <param name="doc">The SVG document</param>
        public SvgEllipse(SvgDoc doc): base (doc)
        {
            // Init has to run first, because it registers the attributes that the property setters
            // write into.
            Init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="doc">The SVG document</param>
        /// <param name="sCX">The x-axis coordinate of the center of the ellipse.</param>
        /// <param name="sCY">The y-axis coordinate of the center of the ellipse.</param>
        /// <param name="sWidth">Width of the element.</param>
        /// <param name="sHeight">Height of the element.</param>
        public SvgEllipse(SvgDoc doc, string sCX, string sCY, string sWidth, string sHeight): base(doc)
        {
            // Init runs before the setters below so that the attributes they assign already exist.
            Init();
            CX = sCX;
            CY = sCY;
            Width = sWidth;
            Height = sHeight;

            // An empty string leaves the float field at its inherited value. ParseFloat uses
            // localFormatProvider, the same provider SvgEnd uses when it formats these strings, so
            // the two round-trip.
            if (CX.Length > 0)
            {
                m_nXCenter = SvgDoc.ParseFloat(CX, SvgElement.localFormatProvider);
            }
            if (CY.Length > 0)
            {
                m_nYCenter = SvgDoc.ParseFloat(CY, SvgElement.localFormatProvider);
            }            

            if (Width.Length > 0)
            {
                this.nWidth = SvgDoc.ParseFloat(Width, SvgElement.localFormatProvider); 
            }
            if (Height.Length > 0)
            {
                this.nHeight = SvgDoc.ParseFloat(Height, SvgElement.localFormatProvider); 
            }

            // SvgStretchInit measures the creation drag from (m_nInitXPos, m_nInitYPos), so after
            // this constructor that drag starts from (0,0).
            m_nInitXPos = 0;
            m_nInitYPos = 0;

        }

        /// <summary>
        /// initialize some variable
        /// </summary>
        private void Init()
        {
            // Sets the tag name and element type, then registers the six specific attributes with
            // empty values. An empty value is what the Length > 0 checks elsewhere treat as not
            // set.
            m_strElementName = "ellipse";
            m_strElementFriendName = "椭圆";
            m_ElementType = SvgElement.SvgElementType.typeEllipse;
            initLink();
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");

        }

        /// <summary>
        /// Draw the ellipse on gragphic device
        /// </summary>
        /// <param name="g">graphic device returned by Panel control</param>
        public override void DrawShape(Graphics g)
        {
            // Every transform is appended, so the steps apply in the order written. The ellipse is
            // drawn around the local origin, shifted by its offset from the rotation center,
            // rotated, then moved to the rotation center. Example: center (100,50), rotate center
            // (80,50), angle 90. The origin goes to (20,0), rotates to (0,20), and ends at
            // (80,70).
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                // Without rotation the local origin simply moves to the ellipse center.
                g.TranslateTransform(m_nXCenter, m_nYCenter, MatrixOrder.Append);
            }
            
            // The translation is appended last, so it shifts the already placed and rotated shape
            // in device space.
            if (m_bTranslated)
            {
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
            }

            Pen pen;
            // With a transparent fill only the outline is drawn. The rectangle is inset by half
            // the stroke on each side so the stroke's outer edge stays inside nWidth by nHeight.
            // Example: width 100, stroke 4 gives x = -48 and width 96, and the stroke spans -50 to
            // 50.
            if (Fill == Color.Transparent)
            {
                // The alpha is replaced by m_nStrokeOpacity and the result is stored back into
                // Stroke, so Stroke keeps that alpha after drawing.
                Stroke = Color.FromArgb((int)m_nStrokeOpacity, Stroke);
                pen = new Pen(Stroke, this.nStrokeWidth);
                g.DrawEllipse(pen, -this.nWidth / 2.0f + this.nStrokeWidth / 2, -this.nHeight / 2.0f + this.nStrokeWidth / 2, this.nWidth - this.nStrokeWidth, this.nHeight - this.nStrokeWidth);
            pen.Dispose();
            }
            else
            {
                Brush b;
                // The fill's alpha is replaced the same way and saved back into Fill. That makes
                // Fill compare unequal to Color.Transparent from then on, which is what keeps this
                // branch selected.
                this.Fill = Color.FromArgb((int)m_nFillOpacity, this.Fill);
                b = new SolidBrush(this.Fill);
                // The fill uses the stroke-inset rectangle. The outline that follows is drawn on
                // the full rectangle, so its stroke is centered on the nominal edge.
                g.FillEllipse(b, -this.nWidth / 2.0f + this.nStrokeWidth / 2, -this.nHeight / 2.0f + this.nStrokeWidth / 2, this.nWidth - this.nStrokeWidth, this.nHeight - this.nStrokeWidth);
                b.Dispose();

                Stroke = Color.FromArgb((int)m_nStrokeOpacity, Stroke);
                pen = new Pen(Stroke, nStrokeWidth);
                g.DrawEllipse(pen, -this.nWidth / 2.0f, -this.nHeight / 2.0f, this.nWidth, this.nHeight);
                pen.Dispose();
            }

            // The local origin, which is the ellipse center, is mapped through the current world
            // transform to record where the center actually lands on screen.
            PointF[] Points = new PointF[1];
            Points[0].X = Points[0].Y = 0;
            // The Graphics.Transform getter returns a new Matrix, which is disposed here after
            // use.
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(Points);
            }
            this.m_nXRealCenter = Points[0].X;
            this.m_nYRealCenter = Points[0].Y;

            // When the ellipse is selected, the transform is kept so DrawSelectedMark draws in the
            // ellipse's local space.
            if (m_bSelected)
            {
                //Otherwise, reset the graphic's trsform.
                DrawSelectedMark(g, false);
            }
            else
            {
                // The transform is reset so the next element drawn on this Graphics starts from
                // identity, since every transform above was appended to it.
                g.ResetTransform();
            }
        }


        /// <summary>
        /// concrete the function which SvgElement class defines.
        /// To set the initial point of the ellipse
        /// </summary>
        /// <param name="point">current mouse point which can be used to determine the size of the ellipse</param>
        /// <returns>Whether successful</returns>
        public override bool SvgStretchInit(PointF point)
        {
            // The drag from (m_nInitXPos, m_nInitYPos) to point defines the bounding box. Only
            // this stored point changes when the method returns false.
            m_ptInitStretchCurrent = point;
            PointF pt = point;
            float nWidth = Math.Abs(pt.X - m_nInitXPos);
            float nHeight = Math.Abs(pt.Y - m_nInitYPos);
            // A box less than 1 unit wide or high is rejected, and width, height and center stay
            // as they were.
            if (Math.Abs(nWidth) < 1.0 || Math.Abs(nHeight) < 1.0)
            {
                return false;
            }

            // The center is the midpoint of the drag. Example: start (10,20), point (110,70) gives
            // width 100, height 50 and center (60,45).
            m_nXCenter = (pt.X + m_nInitXPos) / 2;
            m_nYCenter = (pt.Y + m_nInitYPos) / 2;

            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;

            this.nWidth = nWidth;
            this.nHeight = nHeight;

            // The bounding rectangle is in local coordinates centered on the origin, matching the
            // origin DrawShape draws around.
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            float nX, nY;
            nX = -m_nRotateCircleRadius;
            // The rotate handle is a circle of diameter 2 * m_nRotateCircleRadius, horizontally
            // centered. It sits m_nRotateCircleHeight above the top edge, where the edge is pushed
            // out by half the stroke and half the selection pen. The same handle layout is
            // recomputed in SvgStretch, SvgStretch0 and FinishEleAttr, so keep all four in step.
            nY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (this.nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            m_rectMidtop = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//midtop

            // The right-bottom handle's top-left corner sits just outside the outer bottom-right
            // corner.
            nX = (this.nWidth) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            nY = (this.nHeight) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//RightBottom

            // The link square sits inside the bottom-left corner of the stroke-inset rectangle,
            // with its bottom edge at (nHeight - nStrokeWidth) / 2.
            nX = -(this.nWidth - nStrokeWidth) / 2;
            nY = (this.nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(nX, nY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);//Link

            return true;
        }

        /// <summary>
        /// concrete the function which SvgElement class defines
        /// Change the varibale according to the current point
        /// </summary>
        /// <param name="point">current mouse point which can be used to determine the size of the ellipse</param>
        /// <returns>Whether successful</returns>
        public override bool SvgStretch(System.Drawing.PointF point)
        {
            // The base check can veto the stretch, and in that case nothing here changes.
            if (!base.SvgStretch(point))
            {
                return false;
            }

            // If the rotation center was moved away from the center, ResetRotateCenter is called
            // before resizing.
            if (this.m_nXCenter != this.m_nXRotateCenter || this.m_nYCenter != this.m_nYRotateCenter)
            {
                this.ResetRotateCenter();
            }

            PointF pt;
            // pt is measured relative to the ellipse center, with positive x and y pointing toward
            // the right-bottom handle.
            pt = TranslatePointToCenterRaw(point);

            // The new width works out to nWidth0 / 2 + pt.X, so this rejects any result under 1
            // unit in either direction.
            if ((pt.X) < -nWidth0 / 2.0f + 1 || (pt.Y) < -nHeight0 / 2.0f + 1)
            {
                return false;
            }

            // The delta is how far the point lies past the baseline bottom-right corner. Example:
            // nWidth0 100 and pt.X 70 give deltaX 20, so the new width is 120.
            float deltaX = pt.X - nWidth0 / 2;
            float deltaY = pt.Y - nHeight0 / 2;

            nWidth = nWidth0 + deltaX;
            nHeight = nHeight0 + deltaY;

            float fMidDeltaX = 0, fMidDeltaY = 0;
            // For a rotated ellipse the delta is rotated by the baseline angle, so the center
            // moves along the shape's own axes. Example: angle 90 and delta (20,0) become (0,20).
            if (this.m_bRotated)
            {
                double x, y;
                x = deltaX * System.Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) - deltaY * System.Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                y = deltaY * System.Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) + deltaX * System.Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);

                fMidDeltaX = (float)x;
                fMidDeltaY = (float)y;
            }
            else
            {
                fMidDeltaX = deltaX;
                fMidDeltaY = deltaY;
            }
            // The center moves by half the delta, which keeps the opposite top-left edge in place.
            // Working from the baseline center0 stops repeated calls during one drag from adding
            // up.
            m_nXCenter = this.m_nXCenter0 + fMidDeltaX / 2;
            m_nYCenter = this.m_nYCenter0 + fMidDeltaY / 2;

            m_nXRotateCenter = this.m_nXRotateCenter0 + fMidDeltaX / 2;
            m_nYRotateCenter = this.m_nYRotateCenter0 + fMidDeltaY / 2;

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            float nX, nY;
            nX = -m_nRotateCircleRadius;
            nY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (this.nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            m_rectMidtop = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//midtop

            nX = (this.nWidth) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            nY = (this.nHeight) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
           

            m_rectRightbottom = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//RightBottom

            nX = -(this.nWidth - nStrokeWidth) / 2;
            nY = (this.nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(nX, nY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);//Link

            return true;
        }

        /// <summary>
        /// concrete the function which SvgElement class defines
        /// Zoom the ellipse by change the size to the initial size * xref and the initial size * yref
        /// </summary>
        /// <param name="dXref">the horizontal ratio</param>
        /// <param name="dYref">the vertical ratio</param>
        /// <returns>Whether SvgStretch0 is Successful</returns>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            // The ratios apply to the baseline size. Any result over 4000 in either dimension is
            // refused and nothing changes.
            if ((nWidth0 * dXref) > 4000 || (nHeight0 * dYref) > 4000)
            {
                return false;
            }

            // The center is left alone, so the ellipse zooms about its own center.
            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);
            
            // The minimum of 2 + stroke keeps the stroke-inset rectangle in DrawShape at least 2
            // units wide. Example: stroke 3 gives a minimum of 5 and an inset width of 2.
            if (nWidth < 2 * 1 + nStrokeWidth)//要考虑线宽的情况
            {
                nWidth = 2 * 1 + nStrokeWidth;//要考虑线宽的情况
            }
            if (nHeight < 2 * 1 + nStrokeWidth)//要考虑线宽的情况
            {
                nHeight = 2 * 1 + nStrokeWidth;//要考虑线宽的情况
            }
            
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            float nX, nY;
            nX = -m_nRotateCircleRadius;
            nY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (this.nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            m_rectMidtop = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//midtop

            nX = (this.nWidth) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            nY = (this.nHeight) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//RightBottom

            nX = -(this.nWidth - nStrokeWidth) / 2;
            nY = (this.nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(nX, nY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);//Link

            return true;
        }

        /// <summary>
        /// concrete the function which SvgElement class defines
        /// Scale the ellipse according the distance between the original size and the current size
        /// </summary>
        /// <param name="scaleX">the horizontal distance</param>
        /// <param name="scaleY">the vertical distance</param>
        /// <returns>SvgScale is successful</returns>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            // The center and rotation center are scaled about the point (0,0), so position scales
            // as well as size. Example: center (100,40) with scale (2, 0.5) becomes (200,20). The
            // size is taken from the baseline, not the current value.
            m_nXCenter = m_nXCenter * scaleX;
            m_nYCenter = m_nYCenter * scaleY;
            m_nXRotateCenter = m_nXRotateCenter * scaleX;
            m_nYRotateCenter = m_nYRotateCenter * scaleY;
            nWidth = nWidth0 * scaleX;
            nHeight = nHeight0 * scaleY;

            // SvgEnd commits the scaled values at once, making them the new baseline.
            SvgEnd();

            return true;            
        }
        
        /// <summary>
        /// concrete the function which SvgElement class defines
        /// </summary>
        /// <returns>SvgEnd is successful</returns>
        public override bool SvgEnd()
        {
            // The working values become the baseline that the next stretch, zoom or scale measures
            // from.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // The strings are written with two decimals, so 33.3333 is stored as "33.33". RX and
            // RY receive the rotation center, which FinishEleAttr reads back into the same fields.
            CX = m_nXCenter.ToString("f2", SvgElement.localFormatProvider);
            CY = m_nYCenter.ToString("f2", SvgElement.localFormatProvider);
            Width = nWidth.ToString("f2", SvgElement.localFormatProvider);
            Height = nHeight.ToString("f2", SvgElement.localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", SvgElement.localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", SvgElement.localFormatProvider);;

            SetTransformData();

            base.SvgEnd();
            return true;
        }
                        
        /// <summary>
        /// concrete the function which SvgElement class defines
        /// The function is used to parse the data from the xml file and finish this instance
        /// </summary>
        public override void FinishEleAttr()
        {
            // After the base processing, each float below is overwritten only when its string is
            // non-empty.
            base.FinishEleAttr();
            if (CX.Length > 0)
            {
                m_nXCenter = SvgDoc.ParseFloat(CX, SvgElement.localFormatProvider);
            }

            if (CY.Length > 0)
            {
                m_nYCenter = SvgDoc.ParseFloat(CY, SvgElement.localFormatProvider);
            }

            if (Width.Length > 0)
            {
                this.nWidth = SvgDoc.ParseFloat(Width, SvgElement.localFormatProvider);
            }            
            
            if (Height.Length > 0)
            {
                this.nHeight = SvgDoc.ParseFloat(Height, SvgElement.localFormatProvider);
            }
            
            if (RX.Length > 0)
            {
                this.m_nXRotateCenter = SvgDoc.ParseFloat(RX, SvgElement.localFormatProvider); 
            }
            
            if (RY.Length > 0)
            {
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, SvgElement.localFormatProvider); 
            }

            // When neither Width nor Height is given, the RX and RY values just parsed are treated
            // as radii. Width and height become twice those values, and the rotation center falls
            // back to the center. Example: RX 30 and RY 20 give a 60 by 40 ellipse.
            if (Width.Length == 0 && Height.Length == 0)
            {
                nWidth = m_nXRotateCenter * 2;
                nHeight = m_nYRotateCenter * 2;

                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
            }

            ParseTransformData(Transform);

            // In conversion mode y is only scaled. x is scaled about the point -m_nXDiff. Example:
            // ratio 2, m_nXDiff 10 and x 50 give 100 + (20 - 10) = 110. SvgEnd then commits the
            // converted values and rewrites the strings.
            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float nXRatio = this.m_doc.GetSvgRoot().m_nXRatio;
                float nYRatio = this.m_doc.GetSvgRoot().m_nYRatio;

                m_nXCenter = m_nXCenter * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
                m_nYCenter = m_nYCenter * nYRatio;

                m_nXRotateCenter = m_nXRotateCenter * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * nYRatio;
                
                nWidth = nWidth * nXRatio;
                nHeight = nHeight * nYRatio;

                this.SvgEnd();
            }

            // The baseline is set here as well, so the path without conversion also starts later
            // edits from the loaded values.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            float nX, nY;
            nX = -m_nRotateCircleRadius;
            nY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (this.nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            m_rectMidtop = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//midtop

            nX = (this.nWidth) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            nY = (this.nHeight) / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;


            m_rectRightbottom = new RectangleF(nX, nY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);//RightBottom

            nX = -(this.nWidth - nStrokeWidth) / 2;
            nY = (this.nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(nX, nY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);//Link


        }

        /// <summary>
        /// concrete the function which SvgElement class defines
        /// To find which point action is on
        /// Move, stretch, rotate, selected
        /// </summary>
        /// <param name="point">the current mouse point</param>
        /// <returns>the action point</returns>
        public override SvgElement.PointPosition SearchPoint(System.Drawing.PointF point)
        {
            // A selected ellipse is hit-tested only by the base method.
            if (m_bSelected)
            {
                return base.SearchPoint(point);
            }

            PointPosition ret = base.SearchPoint(point);
            PointF pt = TranslatePointToCenter(point);
            // An unselected, unfilled ellipse that the base test did not hit can only be picked
            // near its outline. pt is relative to the center, and each value is the normalized
            // ellipse equation x²/a² + y²/b², which exceeds 1 outside an ellipse with semi-axes a
            // and b.
            if (ret == PointPosition.ppUndefined && (this.Fill == Color.Transparent))
            {//不FILL的，只有如下的情况下，点击才有作用
                
                float fHalfDis, fHalfDis2;
                const float unit = 3.0f;
                // For ellipses larger than 8 in both dimensions, the hit band runs from 3 units
                // inside the outline to 3 units outside it. Example: width 100, height 60 and
                // point (50,0) give 2500/47² ≈ 1.13 and 2500/53² ≈ 0.89, so the point is selected.
                if (nWidth > 8 && nHeight > 8)
                {
                fHalfDis = pt.X * pt.X / (float)((this.nWidth / 2.0 - unit) * (this.nWidth / 2.0 - unit)) + pt.Y * pt.Y / (float)((this.nHeight / 2.0 - unit) * (this.nHeight / 2.0 - unit));
                fHalfDis2 = pt.X * pt.X / (float)((this.nWidth / 2.0 + unit) * (this.nWidth / 2.0 + unit)) + pt.Y * pt.Y / (float)((this.nHeight / 2.0 + unit) * (this.nHeight / 2.0 + unit));
                if (fHalfDis > 1.0f && fHalfDis2 < 1.0f)
                {
                    return PointPosition.ppSelect;
                }
                return PointPosition.ppUndefined;
            }
                else
                {
                    // For small ellipses, the inner limit uses the full semi-axes with a threshold
                    // of 0.7. The band then reaches well inside the outline, since 0.7 on this
                    // scale lies at about 84% of the radius.
                    fHalfDis = (pt.X * pt.X / (float)((this.nWidth / 2.0) * (this.nWidth / 2.0))) + (pt.Y * pt.Y / (float)((this.nHeight / 2.0) * (this.nHeight / 2.0)));
                    fHalfDis2 = pt.X * pt.X / (float)((this.nWidth / 2.0 + unit) * (this.nWidth / 2.0 + unit)) + pt.Y * pt.Y / (float)((this.nHeight / 2.0 + unit) * (this.nHeight / 2.0 + unit));
                    if (fHalfDis > 0.7 && fHalfDis2 < 1.0f)
                      {
                        return PointPosition.ppSelect;
                      }
                    else
                    {
                        return PointPosition.ppUndefined;
                    }
                }
            }
            // Filled ellipses, and any point the base test already hit, return the base result.
            return ret;

        }
                
        /// <summary>
        /// concrete the function which SvgElement class defines
        /// Back up the current state of the element
        /// </summary>
        /// <returns>the string</returns>
        public override string GetMayModifyAttribute()
        {
            // The snapshot is the Transform, a colon, then space-separated CX CY Width Height RX
            // RY, the stroke as an ARGB integer, StrokeWidth and the fill. SetMayModifyAttribute
            // reads the fields back by position, so the two methods must change together.
            string str = this.Transform + ":" + CX + " " + CY + " " + Width + " " + Height + " " + RX + " " + RY + " " + 
                this.Stroke.ToArgb().ToString() + " " + this.StrokeWidth + " ";
            // A transparent fill is stored by name because a color rebuilt from its ARGB value is
            // not equal to Color.Transparent. The == Color.Transparent tests in DrawShape and
            // SearchPoint depend on that equality.
            if (this.Fill == Color.Transparent)
            {
                str += Color.Transparent.Name;
            }
            else
            {
                str += this.Fill.ToArgb().ToString();
            }
            return str;
        }

        /// <summary>
        /// concrete the function which SvgElement class defines
        /// Remove back-up state of the element
        /// </summary>
        /// <param name="attr">The modify state string</param>
        public override void SetMayModifyAttribute(string attr)
        {
            // Anything other than exactly one colon leaves the element unchanged.
            string[] str = attr.Split(new char[] { ':' });
            if (str.Length != 2)
            {
                return;
            }

            // The transform is parsed and stored before the field count is checked, so it stays
            // applied even if the early return below is taken.
            ParseTransformData(str[0]);
            this.Transform = str[0];
            
            string[] attrs = str[1].Split(new char[] { ' ' });
            if (attrs.Length < 7)
            {
                return;
            }
            this.CX = attrs[0];
            this.CY = attrs[1];
            this.Width = attrs[2];
            this.Height = attrs[3];
            this.RX = attrs[4];
            this.RY = attrs[5];

            // int.Parse throws on text that is not an integer, so the fields must be in the form
            // GetMayModifyAttribute writes.
            this.Stroke = Color.FromArgb(int.Parse(attrs[6]));
            StrokeWidth = attrs[7];

            // This matches the color name that GetMayModifyAttribute writes for a transparent
            // fill.
            if (attrs[8].StartsWith(Color.Transparent.Name))
            {
                this.Fill = Color.Transparent;
            }
            else
                this.Fill = Color.FromArgb(int.Parse(attrs[8]));

            // FinishEleAttr re-parses the restored strings into the float fields, resets the
            // baseline and rebuilds the handle rectangles.
            FinishEleAttr();
        }

        /// <summary>
        /// concrete the function which SvgElement class defines
        /// Save the current operation
        /// </summary>
        /// <param name="type">The operation type</param>
        public override SvgOperation GetOperation(SvgOperation.OperationType type)
        {
            // The base method builds the default operation, and the None type returns it
            // unchanged.
            SvgOperation op = base.GetOperation(type);
            if (type == SvgOperation.OperationType.OperationType_None)
            {
                return op;
            }
            switch (type)
            {
                // Each type records only the state its undo needs: the center for a move, the
                // angle and rotated flag for a rotate, and the current stretch point for a
                // stretch. Create keeps the base default.
                case SvgOperation.OperationType.OperationType_Move:
                    SvgOperationMove opMove = new SvgOperationMove(type, this);
                    opMove.m_nXCenter = m_nXCenter;
                    opMove.m_nYCenter = m_nYCenter;
                    op = opMove;
                    break;
                case SvgOperation.OperationType.OperationType_Rotate:
                    SvgOperationRotate opRotate = new SvgOperationRotate(type, this);
                    opRotate.m_nRotateAngle = m_nRotateAngle;
                    opRotate.m_bRotated = m_bRotated;
                    op = opRotate;
                    break;
                case SvgOperation.OperationType.OperationType_Stretch:
                    SvgOperationStretch opStretch = new SvgOperationStretch(type, this);
                    opStretch.point = m_ptStretchCurrent;
                    op = opStretch;
                    break;
                case SvgOperation.OperationType.OperationType_Create:
                    //op为缺省的SvgOperation
                    break;
            }
            return op;
        }

        /// <summary>
        /// concrete the function which SvgElement class defines
        /// Undo or redu the look
        /// </summary>
        /// <param name="panel">the panel which provide the graphic</param>
        /// <param name="oper">the SvgOperation</param>
        public override void Replay(Panel panel, SvgOperation oper)
        {
            // All operations except create are handled by the base class.
            if (oper.operationtype != SvgOperation.OperationType.OperationType_Create)
            {
                base.Replay(panel, oper);
                return;
            }

            // A create is replayed by rerunning the creation drag to the stored point and
            // committing it with SvgEnd. If SvgStretchInit refuses a box under 1 unit, SvgEnd
            // still commits the unchanged values.
            SvgOperationCreate op = (SvgOperationCreate)oper;
            this.m_ptInitStretchCurrent = op.ptInitStretch;
            this.SvgStretchInit(m_ptInitStretchCurrent);
            this.SvgEnd();
        }
        
    }
}
