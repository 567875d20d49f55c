/*
 * Models an SVG line element as a shape that can be drawn, hit-tested, created by dragging and
 * resized, plus a class that saves and restores its numeric geometry. SvgLine keeps each
 * coordinate twice: as string attributes that are persisted, and as float fields used for drawing
 * and hit testing. FinishEleAttr and SvgEnd move values between the two forms. Drawing, hit
 * testing and handle rectangles all work in a local frame centered on m_nXCenter/m_nYCenter, where
 * the line is one diagonal of a width-by-height box. During a drag the stretch methods change the
 * live fields relative to the "0"-suffixed baselines, and SvgEnd then commits them and rebuilds
 * the endpoints, which PathInfoLine copies out of a line and back in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Schema;

namespace SVGLib
{
    /// <summary>
    /// A line element whose geometry is a center point plus an unsigned width and height; the
    /// direction of the line lives only in the signs of the baseline endpoint differences.
    /// </summary>
    public class SvgLine : SvgBasicShape
    {
        /// <summary>
        /// Endpoint coordinates in document units, parsed from X1..Y2 or set while dragging; SvgEnd
        /// rebuilds them from the center and the size.
        /// </summary>
        public float nX1;
        public float nY1;
        public float nX2;
        public float nY2;


        /// <summary>
        /// Absolute extents of the endpoints' box; the line is drawn as one diagonal of a box this
        /// size centered at the local origin, so these fields carry no sign.
        /// </summary>
        public float nWidth;
        public float nHeight;




        /// <summary>
        /// Baselines taken when geometry is committed. The stretch methods compute new sizes from
        /// nWidth0/nHeight0, and the signs of nX20-nX10 and nY20-nY10 choose which diagonal is
        /// drawn and which end counts as the start.
        /// </summary>
        public float nX10;
        public float nY10;
        public float nX20;
        public float nY20;
        public float nWidth0;
        public float nHeight0;





        /// <summary>
        /// The four endpoint properties only read and write string attributes; the float fields
        /// follow them only when FinishEleAttr runs, so setting a property alone does not move the
        /// drawn line.
        /// </summary>
        [Category("(Specific)"), Browsable(false), Description("The x-axis coordinate of the start point of the line.")]
        public string X1
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X1);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X1, value);
            }
        }

        [Category("(Specific)"), Browsable(false), Description("The y-axis coordinate of the start point of the line.")]
        public string Y1
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y1);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y1, value);
            }
        }

        [Category("(Specific)"), Browsable(false), Description("The x-axis coordinate of the end point of the line.")]
        public string X2
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X2);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X2, value);
            }
        }

        [Category("(Specific)"), Browsable(false), Description("The y-axis coordinate of the end point of the line.")]
        public string Y2
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y2);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y2, value);
            }
        }

        /// <summary>
        /// Selects the branch in DrawShape: solid and dot honour the arrow properties, arrow puts a
        /// single arrowhead on the line, and any other value draws a widened hatched band.
        /// </summary>
        [DisplayName("线类型"), Category("绘制"), Description("线类型")]
        public SvgAttribute.SvgLineStyle  LineStyle
        {
            get
            {
                return (SvgAttribute.SvgLineStyle)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_LineStyle);
            }
            set 
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_LineStyle, value);
            }
        }

        /// <summary>
        /// The arrow settings take effect only when equal to normal and only for the solid and dot
        /// styles; DrawShape maps them to pen caps according to the line's stored direction.
        /// </summary>
        [Category("(Specific)"), Browsable(false), Description("The y-axis coordinate of the end point of the line.")]
        public SvgAttribute.SvgLineArrowType  StartArrow
        {
            get
            {
                return (SvgAttribute.SvgLineArrowType )GetAttributeValue(SvgAttribute.SvgAttributeType.attrLine_StartArrow);
            }
            set 
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrLine_StartArrow, value);
            }
        }

        [Category("(Specific)"), Browsable(false), Description("The y-axis coordinate of the end point of the line.")]
        public SvgAttribute.SvgLineArrowType EndArrow
        {
            get
            {
                return (SvgAttribute.SvgLineArrowType)GetAttributeValue(SvgAttribute.SvgAttributeType.attrLine_EndArrow);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrLine_EndArrow, value);
            }
        }






        /// <summary>
        /// Stored center; when it is empty or parses to (0,0), FinishEleAttr replaces it with the
        /// endpoint midpoint.
        /// </summary>
        [Category("(Specific)"), Browsable(false), Description(" Center  X.")]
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

        [Category("(Specific)"), Browsable(false), Description("Center-Y.")]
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

        /// <summary>
        /// Stored rotation center; DrawShape turns the line around this point when m_bRotated is
        /// set.
        /// </summary>
        [Category("(Specific)"), Browsable(false), Description(" RotateCenter  X.")]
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

        [Category("(Specific)"), Browsable(false), Description("RotateCenter-Y.")]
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


        /// <summary>
        /// Creates a line whose attributes are all blank; every coordinate stays zero until the
        /// attributes are set and FinishEleAttr runs.
        /// </summary>
        public SvgLine(SvgDoc doc)
            : base(doc)
        {
            Init();
        }
        /// <summary>
        /// Builds a line from string coordinates, and an empty string leaves its coordinate at
        /// zero. The color goes to Fill, and SearchPoint treats any non-transparent Fill as making
        /// the whole box clickable. The size and center are not computed here, so until
        /// FinishEleAttr or SvgEnd runs, DrawShape works with a zero-size box.
        /// </summary>
        public SvgLine(SvgDoc doc, string sX1, string sY1, string sX2, string sY2, Color col)
            : base(doc)
        {
            Init();
            X1 = sX1;
            Y1 = sY1;
            X2 = sX2;
            Y2 = sY2;
            Fill = col;
            if (X1.Length > 0) nX1 = SvgDoc.ParseFloat(X1, localFormatProvider);
            if (Y1.Length > 0) nY1 = SvgDoc.ParseFloat(Y1, localFormatProvider);
            if (X2.Length > 0) nX2 = SvgDoc.ParseFloat(X2, localFormatProvider);
            if (Y2.Length > 0) nY2 = SvgDoc.ParseFloat(Y2, localFormatProvider);


            // The baselines match the parsed endpoints so that the direction tests in DrawShape
            // and SvgEnd see the given orientation.
            nX10 = nX1;
            nY10 = nY1;
            nX20 = nX2;
            nY20 = nY2;
        }


        /// <summary>
        /// Registers every attribute the properties read, because they all go through
        /// GetAttributeStringValue/GetAttributeValue. Line style defaults to solid and both arrows
        /// to attribute_not_set, which DrawShape draws without an arrowhead.
        /// </summary>
        void Init()
        {
            m_strElementName = "line";
            m_strElementFriendName = "直线";
            m_ElementType = SvgElementType.typeLine;
            nX1 = 0; nY1 = 0; nX2 = 0; nY2 = 0;
            nX10 = nX1; nY10 = nY1; nX20 = nX2; nY20 = nY2;
            m_nInitXPos = 0;
            m_nInitYPos = 0;
            initLink();
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X1, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y1, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X2, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y2, "");

            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrLine_StartArrow, SvgAttribute.SvgLineArrowType.attribute_not_set );
            AddAttr(SvgAttribute.SvgAttributeType.attrLine_EndArrow, SvgAttribute.SvgLineArrowType.attribute_not_set);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_LineStyle, SvgAttribute.SvgLineStyle.solid);
        }


        /// <summary>
        /// Rebuilds the float geometry from the string attributes, both after loading and from
        /// SetMayModifyAttribute. The order matters: parse the values, parse the transform, rescale
        /// if needed, snapshot the baselines, derive the center, and only then compute the size and
        /// handle rectangles from the final values.
        /// </summary>
        public override void FinishEleAttr()
        {
            base.FinishEleAttr();
            if (X1.Length > 0) nX1 = SvgDoc.ParseFloat(X1, localFormatProvider);
            if (Y1.Length > 0) nY1 = SvgDoc.ParseFloat(Y1, localFormatProvider);
            if (X2.Length > 0) nX2 = SvgDoc.ParseFloat(X2, localFormatProvider);
            if (Y2.Length > 0) nY2 = SvgDoc.ParseFloat(Y2, localFormatProvider);
            if (CX.Length > 0) m_nXCenter = SvgDoc.ParseFloat(CX, localFormatProvider);
            if (CY.Length > 0) m_nYCenter = SvgDoc.ParseFloat(CY, localFormatProvider);
            if (RX.Length > 0) m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
            if (RY.Length > 0) m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);


            ParseTransformData(Transform);

            // When the root requests conversion, X values are scaled around the shared m_nXDiff
            // offset and Y values around zero, so x' = (x + diff) * ratX - diff. For example x=10,
            // diff=5, ratX=2 gives 25. The results are written back to the attributes with two
            // decimals, so a save keeps the converted geometry, and the rotation baselines are
            // refreshed before SetTransformData.
            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float ratX = m_doc.GetSvgRoot().m_nXRatio;
                float ratY = m_doc.GetSvgRoot().m_nYRatio;
                m_nXCenter = m_nXCenter * ratX + (SvgElement.m_nXDiff * ratX - SvgElement.m_nXDiff);
                m_nYCenter *= ratY;
                m_nXRotateCenter = m_nXRotateCenter * ratX + (SvgElement.m_nXDiff * ratX - SvgElement.m_nXDiff);
                m_nYRotateCenter *= ratY;
                nX1 = nX1 * ratX + (SvgElement.m_nXDiff * ratX - SvgElement.m_nXDiff);
                nY1 *= ratY;
                nX2 = nX2 * ratX + (SvgElement.m_nXDiff * ratX - SvgElement.m_nXDiff);
                nY2 *= ratY;

                X1 = nX1.ToString("f2", localFormatProvider);
                Y1 = nY1.ToString("f2", localFormatProvider);
                X2 = nX2.ToString("f2", localFormatProvider);
                Y2 = nY2.ToString("f2", localFormatProvider);

                CX = m_nXCenter.ToString("f2", localFormatProvider);
                CY = m_nYCenter.ToString("f2", localFormatProvider);
                RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
                RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nRotateAngle0 = m_nRotateAngle;
                SetTransformData();
            }



            // The baselines are taken after any conversion, so later stretches and SvgEnd start
            // from the converted endpoints.
            nX10 = nX1;
            nY10 = nY1;
            nX20 = nX2;
            nY20 = nY2;
            // A (0,0) center is treated as unset and replaced by the midpoint. For example,
            // endpoints (10,20) and (30,60) give (20,40). The rotation center is reset to match
            // it.
            if (m_nXCenter == 0 && m_nYCenter == 0)
            {
                m_nXCenter = (nX1 + nX2) / 2;
                m_nYCenter = (nY1 + nY2) / 2;
                m_nXCenter0 = m_nXCenter;
                m_nYCenter0 = m_nYCenter;
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;

            }
            else
            {
                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nXCenter0 = m_nXCenter;
                m_nYCenter0 = m_nYCenter;
            }




            // The size comes from the endpoints alone, so nothing here checks that the stored
            // center is their midpoint.
            nWidth = (float)Math.Abs(nX2 - nX1);
            nHeight = (float)Math.Abs(nY2 - nY1);

            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // Bounding box in the local frame, centered on the origin; a 40x20 line gives
            // (-20,-10,40,20).
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);



            // The rotation handle is a square of side 2*m_nRotateCircleRadius. It is centered
            // horizontally and sits m_nRotateCircleHeight above the top edge of the box.
            float x = -m_nRotateCircleRadius;
            float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
            m_rectMidtop.X = x;
            m_rectMidtop.Y = y;
            m_rectMidtop.Width = 2 * m_nRotateCircleRadius;
            m_rectMidtop.Height = 2 * m_nRotateCircleRadius;
            // The resize handle's top-left corner sits on the box's bottom-right corner, the same
            // corner SvgStretch measures drag distance from.
            x = nWidth / 2;
            y = nHeight / 2;
            m_rectRightbottom.X = x;
            m_rectRightbottom.Y = y;
            m_rectRightbottom.Width = 2 * m_nRotateCircleRadius;
            m_rectRightbottom.Height = 2 * m_nRotateCircleRadius;




            // The link square of side m_nLinkRectangleLen sits just inside the bottom-left corner
            // of the box.
            x = -nWidth / 2;
            y = nHeight / 2;
            m_rectLink.X = x;
            m_rectLink.Y = y - m_nLinkRectangleLen;
            m_rectLink.Width = m_nLinkRectangleLen;
            m_rectLink.Height = m_nLinkRectangleLen;





        }
        /// <summary>
        /// Draws the line in the local frame and records where the frame's origin lands on screen
        /// in m_nXRealCenter/m_nYRealCenter. When the line is selected, the transform is left in
        /// place so that DrawSelectedMark draws in the same frame. Otherwise the transform is
        /// reset.
        /// </summary>
        public override void DrawShape(System.Drawing.Graphics g)
        {
            // With Append order a local point p maps to R(p + c - r) + r, where c is the center
            // and r the rotation center, so the line's center swings around the rotation center by
            // m_nRotateAngle degrees.
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
                g.RotateTransform(m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter);
            }
            // Transforming the local origin gives the on-screen center after rotation;
            // Graphics.Transform returns a copy of the matrix, so disposing it here leaves g
            // unchanged.
            PointF[] otherPointF = new PointF[1];
            otherPointF[0].X = otherPointF[0].Y = 0;
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(otherPointF);
            }

            m_nXRealCenter = otherPointF[0].X;
            m_nYRealCenter = otherPointF[0].Y;


            // Opacity is written into the Stroke property's alpha on every draw, so Stroke read
            // afterwards carries m_nStrokeOpacity.
            Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);

            // StrokeWidth is a string and is parsed on every draw.
            Pen psel = new Pen(Stroke, SvgDoc.ParseFloat(StrokeWidth, localFormatProvider));
            



            // The sign of the product of the baseline differences picks the diagonal, with y
            // growing downward. A value of 0 or more means top-left to bottom-right, and a
            // negative value means bottom-left to top-right. Zero means horizontal or vertical.
            // The line is always drawn from its left end, so the caps are swapped whenever the
            // stored start point is the other end.
            float jiaodu =(nX20-nX10)*(nY20-nY10);
            if (LineStyle == SvgAttribute.SvgLineStyle.solid || LineStyle == SvgAttribute.SvgLineStyle.dot)
            {
                if (LineStyle == SvgAttribute.SvgLineStyle.dot)
                {
                    psel.DashStyle = DashStyle.Dot;
                }

                AdjustableArrowCap newCap = new AdjustableArrowCap(2, 4, true);
                newCap.WidthScale = 1.5f;
                newCap.Filled = true;

                // For start (50,50) and end (10,10) the product is 1600. Since nX20 < nX10 the
                // stored start is the right-hand end, and the start arrow becomes the pen's end
                // cap.
                if (jiaodu >=0)
                {
                    // For a vertical line (equal x) the stored start is drawn first only when it
                    // is above or level with the end.
                    if (nX20 > nX10 || (nX20 == nX10 && nY20 >= nY10))
                    {
                        if (StartArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomStartCap = newCap;
                        if (EndArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomEndCap = newCap;
                    }
                    else 
                    {
                        if (StartArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomEndCap = newCap;
                        if (EndArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomStartCap = newCap;
                    }


                    g.DrawLine(psel, -nWidth / 2, -nHeight / 2, nWidth / 2, nHeight / 2);
                }
                else
                {
                    // A negative product cannot have equal x values, so comparing x alone settles
                    // which end is drawn first.
                    if (nX20 > nX10)
                    {
                        if (StartArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomStartCap = newCap;
                        if (EndArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomEndCap = newCap;
                    }
                    else
                    {
                        if (StartArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomEndCap = newCap;
                        if (EndArrow == SvgAttribute.SvgLineArrowType.normal) psel.CustomStartCap = newCap;
                    }



                    g.DrawLine(psel, -nWidth / 2, nHeight / 2, nWidth / 2, -nHeight / 2);
                }
                newCap.Dispose();
            }
            else if (LineStyle == SvgAttribute.SvgLineStyle.arrow)
            {
                AdjustableArrowCap newCap = new AdjustableArrowCap(2, 4, true);
                newCap.WidthScale = 1.5f;
                newCap.Filled = true;

                // This style ignores StartArrow and EndArrow and puts one arrowhead on the end
                // point's side: the right-hand end when nX2 > nX1, otherwise the first-drawn left
                // end. It compares the live nX1/nX2 rather than the baselines.
                if (nX2 > nX1 )
                {
                    psel.CustomEndCap = newCap;
                }
                else
                {
                    psel.CustomStartCap = newCap;
                }
                // The test here is strict, so a product of zero draws from (-w/2, h/2) to (w/2,
                // -h/2), which for a vertical line runs bottom to top.
                if (jiaodu > 0)
                {
                    g.DrawLine(psel, -nWidth / 2, -nHeight / 2, nWidth / 2, nHeight / 2);
                }
                else
                {
                    g.DrawLine(psel, -nWidth / 2, nHeight / 2, nWidth / 2, -nHeight / 2);
                }
                newCap.Dispose();
            }
            else
            {
                // Any other style draws the line as an outline. The path is widened by the pen's
                // width and filled with a small two-colour checkerboard, so only the stroke width
                // is used from the pen.
                GraphicsPath gp = new GraphicsPath();
                if (jiaodu >= 0)
                {
                    gp.AddLine(-nWidth / 2, -nHeight / 2, nWidth / 2, nHeight / 2);
                }
                else
                {
                    gp.AddLine(-nWidth / 2, nHeight / 2, nWidth / 2, -nHeight / 2);
                }
                gp.Widen(psel);
                HatchBrush hb1 = new HatchBrush(HatchStyle.SmallCheckerBoard, Color.FromArgb(255, 255, 0, 0), Color.FromArgb(255, 0, 0, 255));
                g.FillPath(hb1, gp);
                hb1.Dispose();
                gp.Dispose();
            }


            psel.Dispose();

            // While selected, the rotated, centered transform is still active for
            // DrawSelectedMark; only the unselected path resets it here.
            if (m_bSelected)
            {
                DrawSelectedMark(g, false);
            }
            else
            {
                g.ResetTransform();
            }
        }
        /// <summary>
        /// Starts a drag-to-create from the press position (m_nInitXPos, m_nInitYPos) to point. If
        /// the pointer moved less than one unit on both axes it returns false and changes nothing.
        /// Otherwise point becomes the end point and the center, baselines, size and handle
        /// rectangles are rebuilt, so the line can be drawn while dragging.
        /// </summary>
        public override bool SvgStretchInit(PointF point)
        {


            PointF pt = point;
            float dx = Math.Abs(pt.X - m_nInitXPos);
            float dy = Math.Abs(pt.Y - m_nInitYPos);
            if (Math.Abs(dx) < 1.00 && Math.Abs(dy) < 1.00)
            {
                return false;
            }
            nX1 = m_nInitXPos;
            nY1 = m_nInitYPos;
            nX2 = pt.X;
            nY2 = pt.Y;

            nX10 = nX1;
            nY10 = nY1;
            nX20 = nX2;
            nY20 = nY2;

            // The rotation center is set to the new midpoint, so any earlier rotation center is
            // dropped; its baseline is not updated here.
            m_nXCenter = (nX1 + nX2) / 2;
            m_nYCenter = (nY1 + nY2) / 2;
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;

            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;


            nWidth = (float)Math.Abs(nX2 - nX1);
            nHeight = (float)Math.Abs(nY2 - nY1);

            nWidth0 = nWidth;
            nHeight0 = nHeight;
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);




            float x = -m_nRotateCircleRadius;
            float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
            m_rectMidtop.X = x;
            m_rectMidtop.Y = y;
            m_rectMidtop.Width = 2 * m_nRotateCircleRadius;
            m_rectMidtop.Height = 2 * m_nRotateCircleRadius;
            x = nWidth / 2;
            y = nHeight / 2;
            m_rectRightbottom.X = x;
            m_rectRightbottom.Y = y;
            m_rectRightbottom.Width = 2 * m_nRotateCircleRadius;
            m_rectRightbottom.Height = 2 * m_nRotateCircleRadius;




            x = -nWidth / 2;
            y = nHeight / 2;
            m_rectLink.X = x;
            m_rectLink.Y = y - m_nLinkRectangleLen;
            m_rectLink.Width = m_nLinkRectangleLen;
            m_rectLink.Height = m_nLinkRectangleLen;




            return true;

        }
        /// <summary>
        /// Resizes by dragging the bottom-right handle while the box's top-left corner, in its
        /// rotated frame, stays fixed. Every value comes from the baselines, so repeated calls
        /// during one drag do not add up. The endpoints are only rebuilt when SvgEnd commits.
        /// </summary>
        public override bool SvgStretch(PointF point)
        {

            if (!base.SvgStretch(point))
            {
                return false;
            }
            // A rotation center away from the center is reset first, so stretching a line that was
            // rotated around an off-center pivot moves that pivot.
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            // pt0 is the pointer in the local unrotated frame, and dx, dy are its offset from the
            // baseline bottom-right corner. With nWidth0 100 and pt0.X 70, dx is 20 and the new
            // width is 120.
            PointF pt0 = TranslatePointToCenter(point);
            float dx = pt0.X - nWidth0 / 2;
            float dy = pt0.Y - nHeight0 / 2;

            float w = nWidth0 + dx;
            float h = nHeight0 + dy;
            // Because w works out to pt0.X + nWidth0/2, refusing pointers left of the left edge
            // plus one unit keeps the width at least 1; the same holds for the height against the
            // top edge.
            if (pt0.X < -nWidth0 / 2 + 1 || pt0.Y < -nHeight0 / 2 + 1) return false;
            float trfX = 0;
            float trfY = 0;

            // The local offset is rotated by the baseline angle into document axes. The center
            // then moves by half of it, because the far corner moves by the whole offset while the
            // near corner stays. With dx=20 and no rotation, the center moves 10 and the left edge
            // stays where it was.
            if (m_bRotated)
            {
                double tempx = dx * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - dy * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double tempy = dy * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + dx * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                trfX = (float)tempx;
                trfY = (float)tempy;
            }
            else
            {
                trfX = dx;
                trfY = dy;
            }
            m_nXCenter = m_nXCenter0 + trfX / 2;
            m_nYCenter = m_nYCenter0 + trfY / 2;

            m_nXRotateCenter = m_nXRotateCenter0 + trfX / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + trfY / 2;
            nWidth = w;
            nHeight = h;




            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            float x = -m_nRotateCircleRadius;
            float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
            m_rectMidtop.X = x;
            m_rectMidtop.Y = y;
            m_rectMidtop.Width = 2 * m_nRotateCircleRadius;
            m_rectMidtop.Height = 2 * m_nRotateCircleRadius;
            x = nWidth / 2;
            y = nHeight / 2;
            m_rectRightbottom.X = x;
            m_rectRightbottom.Y = y;
            m_rectRightbottom.Width = 2 * m_nRotateCircleRadius;
            m_rectRightbottom.Height = 2 * m_nRotateCircleRadius;
            x = -nWidth / 2;
            y = nHeight / 2;
            m_rectLink.X = x;
            m_rectLink.Y = y - m_nLinkRectangleLen;
            m_rectLink.Width = m_nLinkRectangleLen;
            m_rectLink.Height = m_nLinkRectangleLen;

            return true;
        }

        /// <summary>
        /// Sets the size to the baseline size times the given factors, without moving the center or
        /// the endpoints, and rebuilds the bounding and handle rectangles. If either result would
        /// exceed 4000 units it returns false and leaves the geometry unchanged.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            if (this.nWidth0 * dXref > 4000 || this.nHeight0 * dYref > 4000) return false;
            this.nWidth = (float)(this.nWidth0 * dXref);
            this.nHeight = (float)(this.nHeight0 * dYref);

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            float x = -m_nRotateCircleRadius;
            float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
            m_rectMidtop.X = x;
            m_rectMidtop.Y = y;
            m_rectMidtop.Width = 2 * m_nRotateCircleRadius;
            m_rectMidtop.Height = 2 * m_nRotateCircleRadius;
            x = nWidth / 2;
            y = nHeight / 2;
            m_rectRightbottom.X = x;
            m_rectRightbottom.Y = y;
            m_rectRightbottom.Width = 2 * m_nRotateCircleRadius;
            m_rectRightbottom.Height = 2 * m_nRotateCircleRadius;
            x = -nWidth / 2;
            y = nHeight / 2;
            m_rectLink.X = x;
            m_rectLink.Y = y - m_nLinkRectangleLen;
            m_rectLink.Width = m_nLinkRectangleLen;
            m_rectLink.Height = m_nLinkRectangleLen;
            return true;


        }



        /// <summary>
        /// Scales the center, rotation center and size around the document origin. For example,
        /// center (100,50) with factors 2 and 1 becomes (200,50) and the width doubles. SvgEnd then
        /// commits the result and rebuilds the endpoints and attributes.
        /// </summary>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            m_nXRotateCenter *= scaleX;
            m_nYRotateCenter *= scaleY;
            this.nWidth *= scaleX;
            this.nHeight *= scaleY;
            this.SvgEnd();
            return true;
        }

        /// <summary>
        /// Commits the live geometry as the new baselines and turns center plus size back into
        /// endpoints and attribute strings. The drag and scale methods rely on this to make their
        /// changes permanent.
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

            // The direction comes from the previous baselines, so the line keeps its orientation.
            // For example, center (50,40), size 20x10 and an end point left of the start (sx = -1)
            // give nX1 = 60 and nX2 = 40.
            float sx = nX20 >= nX10 ? 1 : -1;
            float sy = nY20 >= nY10 ? 1 : -1;
            nX1 = m_nXCenter - sx * nWidth / 2;
            nX2 = m_nXCenter + sx * nWidth / 2;
            nY1 = m_nYCenter - sy * nHeight / 2;
            nY2 = m_nYCenter + sy * nHeight / 2;

            nX10 = nX1;
            nY10 = nY1;
            nX20 = nX2;
            nY20 = nY2;

            // The attributes are written with two decimals, so values saved and reloaded are
            // rounded to 0.01.
            this.X1 = nX1.ToString("f2", localFormatProvider);
            this.Y1 = nY1.ToString("f2", localFormatProvider);
            this.X2 = nX2.ToString("f2", localFormatProvider);
            this.Y2 = nY2.ToString("f2", localFormatProvider);
            CX = m_nXCenter.ToString("f2", localFormatProvider);
            CY = m_nYCenter.ToString("f2", localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            SetTransformData();
            base.SvgEnd();
            return true;
        }



        /// <summary>
        /// Hit test. A selected line defers to the base class, which covers the handles. Otherwise
        /// the point is moved into the local frame and must fall inside the bounding box grown by 5
        /// units on each side.
        /// </summary>
        public override SvgElement.PointPosition SearchPoint(PointF point)
        {

            if (m_bSelected)
            {
                return base.SearchPoint(point);
            }

            PointF point0 = TranslatePointToCenter(point);
            RectangleF rect = new RectangleF(m_rectBounding.X - 5, m_rectBounding.Y - 5, m_rectBounding.Width + 10, m_rectBounding.Height + 10);
            if (rect.Contains(point0))
            {

                // A non-transparent Fill makes the whole grown box selectable, not just the
                // stroke.
                if (Fill != Color.Transparent) return SvgElement.PointPosition.ppSelect;
                float jiaodu = (nX20 - nX10) * (nY20 - nY10);
                // Horizontal and vertical lines hit within 5 units of the matching axis. Two equal
                // endpoints pass the first test and count as vertical.
                if (jiaodu == 0)
                {
                    if (nX20 == nX10)
                    {
                        if (Math.Abs(point0.X) < 5)
                        {
                            return SvgElement.PointPosition.ppSelect;
                        }
                        else
                        {
                            return SvgElement.PointPosition.ppUndefined;
                        }
                    }
                    else if (nY20 == nY10)
                    {
                        if (Math.Abs(point0.Y) < 5)
                        {
                            return SvgElement.PointPosition.ppSelect;
                        }
                        else
                        {
                            return SvgElement.PointPosition.ppUndefined;
                        }
                    }
                    return SvgElement.PointPosition.ppUndefined;
                }
                // Any point within 5 units of either local axis is a hit, so a diagonal line is
                // also selectable along a cross through its center.
                if (Math.Abs(point0.X) < 5 || Math.Abs(point0.Y) < 5)
                {
                    return SvgElement.PointPosition.ppSelect;
                }
                if (jiaodu > 0)
                {
                    // dd is the perpendicular distance from the diagonal y = x*h/w, because
                    // sin(atan(h/w)) = h/sqrt(w²+h²) gives (x*h - y*w)/sqrt(w²+h²). For w=30, h=40
                    // and the point (15,25), (15 - 18.75) * 0.8 = -3, which is inside the 4-unit
                    // tolerance.
                    double dd = (point0.X - point0.Y * nWidth / nHeight) * Math.Sin(Math.Atan(nHeight / nWidth));
                    if (Math.Abs(dd) < 4)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                    else
                    {
                        return SvgElement.PointPosition.ppUndefined;
                    }
                }
                else
                {
                    // The same distance for the mirrored diagonal y = -x*h/w, hence the plus sign.
                    double dd = (point0.X + point0.Y * nWidth / nHeight) * Math.Sin(Math.Atan(nHeight / nWidth));
                    if (Math.Abs(dd) < 4)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                    else
                    {
                        return SvgElement.PointPosition.ppUndefined;
                    }
                }

            }
            else
            {
                return SvgElement.PointPosition.ppUndefined;
            }

        }
        /// <summary>
        /// Packs the editable state as "Transform:X1 Y1 X2 Y2 CX CY RX RY ARGB StrokeWidth", the
        /// format SetMayModifyAttribute reads back.
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            string ret = Transform;
            ret += ":";
            ret = ret + X1 + " ";
            ret = ret + Y1 + " ";
            ret = ret + X2 + " ";
            ret = ret + Y2 + " ";
            ret = ret + CX + " ";
            ret = ret + CY + " ";
            ret = ret + RX + " ";
            ret = ret + RY + " ";
            ret = ret + Stroke.ToArgb().ToString() + " ";
            ret = ret + StrokeWidth;
            return ret;
        }
        /// <summary>
        /// Restores from that format. With no colon or more than one it returns with no change. The
        /// transform is applied before the field count is checked, so a string with fewer than 10
        /// space-separated fields changes only the transform. Split keeps empty entries, so a blank
        /// attribute still holds its place. int.Parse throws on a non-integer colour field.
        /// FinishEleAttr then rebuilds the floats, center and handles from the restored strings.
        /// </summary>
        public override void SetMayModifyAttribute(string attr)
        {
            string[] sz1 = attr.Split(new char[] { ':' });
            if (sz1.Length != 2) return;
            ParseTransformData(sz1[0]);
            Transform = sz1[0];
            string[] sz2 = sz1[1].Split(new char[] { ' ' });
            if (sz2.Length < 10) return;
            X1 = sz2[0];
            Y1 = sz2[1];
            X2 = sz2[2];
            Y2 = sz2[3];
            CX = sz2[4];
            CY = sz2[5];
            RX = sz2[6];
            RY = sz2[7];
            Stroke = Color.FromArgb(int.Parse(sz2[8]));
            StrokeWidth = sz2[9];
            this.FinishEleAttr();
        }
    }

    /// <summary>
    /// Snapshot of a line's float endpoints, size and their baselines. The constructor copies them
    /// out of an SvgLine, and SetData writes them back before handing off to the base class. Both
    /// cast the element to SvgLine, so any other element type throws InvalidCastException. The
    /// center and the string attributes are not handled in this class.
    /// </summary>
    public class PathInfoLine : PathInfo
    {

        
        public float nX1;
        public float nY1;
        public float nX2;
        public float nY2;


        public float nWidth;
        public float nHeight;




        public float nX10;
        public float nY10;
        public float nX20;
        public float nY20;
        public float nWidth0;
        public float nHeight0;


        /// <summary>
        /// Copies the live and baseline geometry fields from the given line, as they are at the
        /// time of the call.
        /// </summary>
        public PathInfoLine(SvgElement s) : base(s)
        {
            SvgLine svgLine = (SvgLine)s;

            nWidth = svgLine.nWidth;
            nHeight = svgLine.nHeight;

            nX1 = svgLine.nX1;
            nX2 = svgLine.nX2;

            nY1 = svgLine.nY1;
            nY2 = svgLine.nY2;

            nWidth0 = svgLine.nWidth0;
            nHeight0 = svgLine.nHeight0;

            nX10 = svgLine.nX10;
            nX20 = svgLine.nX20;

            nY10 = svgLine.nY10;
            nY20 = svgLine.nY20;
            

        }
        /// <summary>
        /// Writes the saved fields back onto the line but does not rebuild its bounding or handle
        /// rectangles or its attribute strings, then returns whatever the base SetData returns.
        /// </summary>
        public override SvgElement SetData(SvgElement s)
        {
            SvgLine svgLine = (SvgLine)s;
            svgLine.nWidth = this.nWidth;
            svgLine.nHeight = this.nHeight;
            svgLine.nX1 = this.nX1;
            svgLine.nY1 = this.nY1;
            svgLine.nX2 = this.nX2;
            svgLine.nY2 = this.nY2;
            svgLine.nWidth0 = this.nWidth0;
            svgLine.nHeight0 = this.nHeight0;
            svgLine.nX10 = nX10;
            svgLine.nY10 = nY10;

            svgLine.nX20 = nX20;
            svgLine.nY20 = nY20;

            return base.SetData(s);
        }

    }
}
