/*
 * Treats an SVG group element as one editable shape built from its child list. GetBoundingRect
 * merges the children's boxes into a group-local box centred on the origin, sets the group's size
 * and center, and places the selection handles around that box. Panning, rotating and stretching
 * push derived pans, angles and scale factors down to every child. The baseline fields ending in 0
 * are the reference state: methods ending in 0 recompute from them, the others accumulate, and
 * FinishEleAttr and SvgEnd refresh the baselines after GetBoundingRect has run. CX, CY, RX and RY
 * keep the center and rotate center as text between sessions.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace SVGLib
{
    /// <summary>
    /// The group keeps no child collection of its own: it walks the linked list from getChild
    /// through getNext, and most overrides recurse through that list.
    /// </summary>
    public class SvgGroup : SvgElement
    {
        /// <summary>
        /// Set to true only by GetBoundingRect, once the children have produced a non-empty box.
        /// DrawShape draws neither the group's marks nor its children while it is false.
        /// </summary>
        public bool m_bHasElement;

        /// <summary>
        /// True when every measured child had the same baseline rotation angle as the first
        /// non-path child in the last GetBoundingRect pass. SvgStretch0 and CanStretch refuse to
        /// stretch when it is false.
        /// </summary>
        public bool m_bSameAngle;

        /// <summary>
        /// Current width of the group box in group-local units. The stretch methods rescale it, and
        /// it sizes the handle rectangles.
        /// </summary>
        public float nWidth;

        public float nHeight;

        /// <summary>
        /// Baseline width that stretch factors are applied to, for example 1.5 times 40 gives 60.
        /// It is refreshed by GetBoundingRect, FinishEleAttr and SvgEnd.
        /// </summary>
        public float nWidth0;

        public float nHeight0;

        ///////////////////////////////////////////////////////////////////////
        // SVG element attributes

        // Style
        [DescriptionAttribute("This attribute assigns a (CSS) class name or set of class names to an element.")]
        [CategoryAttribute("Style")]
        [BrowsableAttribute(false)]
        public string Class
        {
            // Reads and writes go through the element's attribute table by attribute type, so the
            // value is kept only as a string.
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrStyle_Class); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrStyle_Class, value); }
        }

        // Question
        [DescriptionAttribute("the time when this question was created")]
        [CategoryAttribute("Question")]
        [BrowsableAttribute(false)]
        public string QuestionTime
        {
            // Like the other Question properties, this is a plain string attribute that no code
            // here reads. The constructor does not register it with AddAttr.
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrQuestion_time); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrQuestion_time, value); }
        }

        /// <summary>
        /// Stored and read back as text only, with no parsing by the group.
        /// </summary>
        [DescriptionAttribute("the answer tothis question")]
        [CategoryAttribute("Question")]
        [BrowsableAttribute(false)]
        public string QuestionAnswer
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrQuestion_answer); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrQuestion_answer, value); }
        }

        /// <summary>
        /// Kept as a string. No arithmetic is done on it here.
        /// </summary>
        [DescriptionAttribute("the ratio of this question answered correctly")]
        [CategoryAttribute("Question")]
        [BrowsableAttribute(false)]
        public string QuestionRatio
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrQuestion_ratio); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrQuestion_ratio, value); }
        }

        // Specific
        [DescriptionAttribute("The x-axis coordinate of the center of the ellipse.")]
        [CategoryAttribute("(Specific)")]
        [BrowsableAttribute(false)]
        public string CX
        {
            // For a group, SvgEnd writes the group's X center here with two decimals. No code here
            // reads it back.
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value); }
        }

        /// <summary>
        /// Written by SvgEnd from the group's Y center with two decimals, for example 12.5 becomes
        /// "12.50".
        /// </summary>
        [DescriptionAttribute("The y-axis coordinate of the center of the ellipse.")]
        [CategoryAttribute("(Specific)")]
        [BrowsableAttribute(false)]
        public string CY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
        }

        /// <summary>
        /// Holds the group's X rotate center. SvgEnd writes it, and FinishEleAttr parses it back
        /// when it is non-empty, overriding the center that GetBoundingRect derived.
        /// </summary>
        [DescriptionAttribute("The x-axis radius of the ellipse.")]
        [CategoryAttribute("(Specific)")]
        [BrowsableAttribute(false)]
        public string RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }

        /// <summary>
        /// The Y counterpart of RX, saved by SvgEnd and restored by FinishEleAttr.
        /// </summary>
        [DescriptionAttribute("The y-axis radius of the ellipse.")]
        [CategoryAttribute("(Specific)")]
        [BrowsableAttribute(false)]
        public string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }
        /////////////////////////////////////////////////////////////////////
        public SvgGroup(SvgDoc doc) : base(doc)
        {
            // Element name and type identify this element as a group to the rest of the document
            // code.
            m_strElementName = "g";
            m_strElementFriendName = "组";
            m_ElementType = SvgElement.SvgElementType.typeGroup;

            //设置属性
            AddAttr(SvgAttribute.SvgAttributeType.attrStyle_Class, null);
            // These four start as empty strings, so FinishEleAttr's Length > 0 checks skip the
            // rotate-center override until SvgEnd has stored a value.
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");

            // Stays false until GetBoundingRect finds children with a non-empty box, so a freshly
            // built group draws nothing.
            m_bHasElement = false;

            m_bSameAngle = false;
            initLink();
            // All four sizes start at zero. GetBoundingRect fills them from the children's bounds.
            nWidth = 0;
            nHeight = 0;
            nWidth0 = 0;
            nHeight0 = 0;
        }

        /// <summary>
        /// Takes a box that is rotated by nDiffAngle degrees about its own center and returns the
        /// smallest X among its four corners. Each candidate starts from the left or right edge,
        /// shifts inward by the half width times (1 - cos), and adds or subtracts the half height
        /// times sin. Worked case: Left 0, width 10, height 4, angle 90 gives candidates 7, 7, 3
        /// and 3, so the result is 3, which is the left side of the turned box centred at x 5.
        /// </summary>
        public float GetRectMinXpos(RectangleF rect, float nDiffAngle)
        {
            float result = 0;
            float minx = 0;

            // Half sizes act as offsets from the box's own center, which is the pivot of the
            // rotation.
            float centerx = rect.Width / 2;
            float centery = rect.Height / 2;
            float LBx = rect.Left;
            // The first candidate seeds the result, so negative coordinates are handled without a
            // sentinel value.
            minx = LBx + (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = minx;

            // Right-edge corners move inward by the same (1 - cos) amount, which is why the sign
            // flips here.
            LBx = rect.Right;
            minx = LBx - (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Min(result, minx);

            // The last two candidates subtract the sin term, covering the corners on the other
            // side of the center.
            LBx = rect.Left;
            minx = LBx + (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Min(result, minx);

            LBx = rect.Right;
            minx = LBx - (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Min(result, minx);

            return result;
        }

        /// <summary>
        /// Same corner scheme as GetRectMinXpos on the Y axis, with the roles of half width and
        /// half height swapped and the sin sign mirrored. Worked case: Top 0, width 10, height 4,
        /// angle 90 gives candidates -3, 7, -3 and 7, so the result is -3.
        /// </summary>
        public float GetRectMinYpos(RectangleF rect, float nDiffAngle)
        {
            float result = 0;
            float miny = 0;

            float centerx = rect.Width / 2;
            float centery = rect.Height / 2;
            float LBy = rect.Top;
            // Top-edge corners move down by the half height times (1 - cos) and sideways by the
            // half width times sin.
            miny = LBy + (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = miny;

            LBy = rect.Top;
            miny = LBy + (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Min(result, miny);

            // Bottom-edge corners move up by the same (1 - cos) amount.
            LBy = rect.Bottom;
            miny = LBy - (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Min(result, miny);

            LBy = rect.Bottom;
            miny = LBy - (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Min(result, miny);

            return result;
        }

        /// <summary>
        /// Maximum X over the same four corner candidates used by GetRectMinXpos. For the 10 by 4
        /// box at 90 degrees the result is 7, so the rotated box spans 3 to 7.
        /// </summary>
        public float GetRectMaxXpos(RectangleF rect, float nDiffAngle)
        {
            float result = 0;
            float maxx = 0;

            float centerx = rect.Width / 2;
            float centery = rect.Height / 2;
            float LBx = rect.Left;
            maxx = LBx + (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = maxx;

            LBx = rect.Right;
            maxx = LBx - (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Max(result, maxx);

            LBx = rect.Left;
            maxx = LBx + (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Max(result, maxx);

            LBx = rect.Right;
            maxx = LBx - (float)(centerx * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centery * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Max(result, maxx);

            return result;
        }

        /// <summary>
        /// Maximum Y over the same four candidates as GetRectMinYpos. For the 10 by 4 box at 90
        /// degrees the result is 7, so the height becomes 10, from -3 to 7.
        /// </summary>
        public float GetRectMaxYpos(RectangleF rect, float nDiffAngle)
        {
            float result = 0;
            float maxy = 0;

            float centerx = rect.Width / 2;
            float centery = rect.Height / 2;
            float LBy = rect.Top;
            maxy = LBy + (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = maxy;

            LBy = rect.Top;
            maxy = LBy + (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Max(result, maxy);

            LBy = rect.Bottom;
            maxy = LBy - (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) - (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Max(result, maxy);

            LBy = rect.Bottom;
            maxy = LBy - (float)(centery * (1 - Math.Cos(nDiffAngle * Math.PI / 180))) + (float)(centerx * Math.Sin(nDiffAngle * Math.PI / 180));
            result = Math.Max(result, maxy);

            return result;
        }

        /// <summary>
        /// Builds the group box from its children. The first non-path child's box seeds the union
        /// and its rotation state becomes the group's own. Each later non-path child's box is
        /// rotated by its angle difference from the group and merged in. When the result is
        /// non-empty, the method sets the size and, where they are zero, the center and rotate
        /// center. It then re-expresses the box around the origin and rebuilds the handles.
        /// </summary>
        public void GetBoundingRect()
        {
            // Assumed true until a child with a different baseline angle is seen below.
            m_bSameAngle = true;
            float maxx = 0, maxy = 0, minx = 0, miny = 0;
            // Path children are skipped everywhere in this method, so they never widen the group
            // box.
            SvgElement pCurrent = getChild();
            while (pCurrent != null && pCurrent.getElementType() == SvgElement.SvgElementType.typePath)
                pCurrent = pCurrent.getNext();
            if (pCurrent != null)
            {
                // A nested group first recomputes its own box, so its m_rectBounding and center
                // are current before they are copied.
                if (pCurrent.getElementType() == SvgElement.SvgElementType.typeGroup)
                    ((SvgGroup)pCurrent).GetBoundingRect();
                // The group inherits the first child's rotation. Later children are measured
                // relative to this angle.
                m_rectBounding = pCurrent.m_rectBounding;
                m_bRotated = pCurrent.m_bRotated;
                m_nRotateAngle = pCurrent.m_nRotateAngle;
                m_nRotateAngle0 = pCurrent.m_nRotateAngle0;
                // The child's box is local to the child's center, so the center plus any
                // translation gives the offset that places it in the parent's space.
                maxx = pCurrent.m_nXCenter;
                maxy = pCurrent.m_nYCenter;
                if (pCurrent.m_bTranslated)
                {
                    maxx += pCurrent.m_nXTranslateDist;
                    maxy += pCurrent.m_nYTranslateDist;
                }
                minx = maxx;
                miny = maxy;
                // When rotated, the position is turned by minus the baseline angle, so the union
                // is built in the group's unrotated axes.
                if (m_bRotated)
                {
                    minx = (float)(maxx * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + maxy * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                    miny = (float)(maxy * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - maxx * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                }
                m_rectBounding.Offset(minx, miny);
            }
            // Walks the remaining siblings. It ends only when getNext returns null, so every later
            // sibling is visited.
            while (pCurrent != null)
            {
                pCurrent = pCurrent.getNext();
                // Path siblings are skipped here as well, matching the first-child search above.
                if (pCurrent != null && pCurrent.getElementType() == SvgElement.SvgElementType.typePath)
                    continue;
                else
                {
                    if (pCurrent != null)
                    {
                        if (pCurrent.getElementType() == SvgElement.SvgElementType.typeGroup)
                            ((SvgGroup)pCurrent).GetBoundingRect();
                        // Works on a copy, so the child's own box is not offset.
                        RectangleF tempRect = pCurrent.m_rectBounding;
                        maxx = pCurrent.m_nXCenter;
                        maxy = pCurrent.m_nYCenter;
                        if (pCurrent.m_bTranslated)
                        {
                            maxx += pCurrent.m_nXTranslateDist;
                            maxy += pCurrent.m_nYTranslateDist;
                        }
                        minx = maxx;
                        miny = maxy;
                        if (m_bRotated)
                        {
                            minx = (float)(maxx * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + maxy * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                            miny = (float)(maxy * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - maxx * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                        }
                        tempRect.Offset(minx, miny);

                        //rotate
                        float tAngle = pCurrent.m_nRotateAngle0 - m_nRotateAngle0;
                        // Any child whose baseline angle differs from the group's marks the group
                        // as not stretchable.
                        if (tAngle != 0)
                            m_bSameAngle = false;

                        // The child's box is enlarged to the extents it covers after turning by
                        // its relative angle. At zero angle the four helpers simply return the
                        // box's own edges.
                        float temp1 = GetRectMinXpos(tempRect, tAngle);
                        float temp2 = GetRectMinYpos(tempRect, tAngle);
                        float temp3 = GetRectMaxXpos(tempRect, tAngle);
                        float temp4 = GetRectMaxYpos(tempRect, tAngle);

                        // The union only grows, because each side takes the outer value of the
                        // group box and the child extents.
                        m_rectBounding = RectangleF.FromLTRB(Math.Min(this.m_rectBounding.Left, temp1),
                            Math.Min(this.m_rectBounding.Top, temp2),
                            Math.Max(this.m_rectBounding.Right, temp3),
                            Math.Max(this.m_rectBounding.Bottom, temp4));
                    }
                }
            }
            if (pCurrent == null)      //Upper are for members, lower is for group
            {
                // An empty union (no measurable child) leaves the size, center, handles and
                // m_bHasElement untouched.
                if (!m_rectBounding.IsEmpty)
                {
                    nWidth = m_rectBounding.Width;
                    nHeight = m_rectBounding.Height;
                    nWidth0 = nWidth;
                    nHeight0 = nHeight;
                    // xx and yy are the box midpoint in the group's unrotated axes.
                    float xx = m_rectBounding.Left + m_rectBounding.Width / 2;
                    float yy = m_rectBounding.Top + m_rectBounding.Height / 2;
                    // A zero center counts as unset. FinishEleAttr, SvgEnd and
                    // SetMayModifyAttribute zero it before calling this method so that it is
                    // recomputed here.
                    if (m_nXCenter == 0 && m_nYCenter == 0)
                    {
                        m_nXCenter = xx;
                        m_nYCenter = yy;
                        // Turns the midpoint by plus the baseline angle, which undoes the
                        // minus-angle mapping used when placing the children.
                        if (m_bRotated)
                        {
                            m_nXCenter = (float)(xx * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - yy * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                            m_nYCenter = (float)(yy * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + xx * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                        }
                        m_nXCenter0 = m_nXCenter;
                        m_nYCenter0 = m_nYCenter;
                    }
                    // An unset rotate center defaults to the group center, so the group rotates
                    // about its middle.
                    if (m_nXRotateCenter == 0 && m_nYRotateCenter == 0)
                    {
                        m_nXRotateCenter = m_nXCenter;
                        m_nYRotateCenter = m_nYCenter;
                        m_nXRotateCenter0 = m_nXRotateCenter;
                        m_nYRotateCenter0 = m_nYRotateCenter;
                    }
                    // From here the box is local to the center. For example, a 40 by 20 union
                    // becomes -20,-10 to 20,10.
                    m_rectBounding = RectangleF.FromLTRB(-nWidth / 2,
                        -nHeight / 2, nWidth / 2, nHeight / 2);

                    // The rotate handle sits above the top edge, lifted by the handle height plus
                    // its diameter.
                    float tLeft = -m_nRotateCircleRadius;
                    float tTop = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
                    m_rectMidtop = new RectangleF(tLeft,
                        tTop, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
                    // The stretch handle is anchored at the bottom-right corner of the local box.
                    tLeft = nWidth / 2;
                    tTop = nHeight / 2;
                    m_rectRightbottom = new RectangleF(tLeft,
                        tTop, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
                    // Enables drawing now that a real box exists.
                    m_bHasElement = true;

                    // The link square sits inside the box at its bottom-left corner, for example
                    // -20, 10-L, with side L.
                    tLeft = -nWidth / 2;
                    tTop = nHeight / 2;
                    m_rectLink = new RectangleF(tLeft, tTop - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
                }
            }
        }

        /// <summary>
        /// Moves the group so that its center lies at (len, len), where len is half the box
        /// diagonal. A box of that half diagonal then stays at non-negative coordinates at any
        /// rotation angle. The rotate center is restored at its previous offset from the center.
        /// </summary>
        public override bool SvgPanZero(bool bRotated)
        {
            // Saves the rotate center before ResetRotateCenter, so its offset from the center can
            // be reapplied afterwards.
            float tDx = m_nXRotateCenter, tDy = m_nYRotateCenter;
            ResetRotateCenter();
            tDx -= m_nXCenter;      //new coordinate
            tDy -= m_nYCenter;
            // Half the diagonal is the radius that the box's corners can sweep around the center.
            // For a 30 by 40 box, len is 25.
            float len = (float)Math.Sqrt(nWidth * nWidth + nHeight * nHeight);
            len /= 2;
            float nDx = len - m_nXCenter;
            float nDy = len - m_nYCenter;
            // SvgPan is incremental, so this delta brings the center from its current value to
            // (len, len). SvgEnd then recomputes the bounds and stores the moved state as the new
            // baseline.
            SvgPan(nDx, nDy);
            SvgEnd();

            // SetRotateCenter needs a Graphics, so a throwaway 2 by 2 bitmap supplies one, and
            // both are disposed immediately.
            System.Drawing.Image img = new Bitmap(2, 2);
            Graphics g = Graphics.FromImage(img);
            SetRotateCenter(g, new PointF(m_nXCenter + tDx, m_nYCenter + tDy));
            g.Dispose();
            img.Dispose();
            return true;
        }

        /// <summary>
        /// Sets up the group's transform only to find its on-screen center and draw the selection
        /// marks. The children then draw themselves, each applying its own transform.
        /// </summary>
        public override void DrawShape(Graphics g)
        {
            // Nothing is drawn, not even the children, until GetBoundingRect has found a box.
            if (!m_bHasElement)
                return;
            // The appended sequence maps a point p to R(p + center - rotateCenter) + rotateCenter,
            // which rotates the group's local frame about its rotate center.
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            else
                g.TranslateTransform(m_nXCenter, m_nYCenter);
            // An extra translation is appended after the rotation, so it moves the group along
            // screen axes rather than rotated axes.
            if (m_bTranslated)
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, System.Drawing.Drawing2D.MatrixOrder.Append);
            // Transforming the local origin gives the screen position of the group center, which
            // is cached in the m_n…RealCenter fields.
            PointF[] tempP = new PointF[1];
            tempP[0].X = tempP[0].Y = 0;
            using (System.Drawing.Drawing2D.Matrix mtx = g.Transform)
                mtx.TransformPoints(tempP);
            m_nXRealCenter = tempP[0].X;
            m_nYRealCenter = tempP[0].Y;
            // When the group is not selected, the transform is cleared here so that it does not
            // leak into the children's drawing.
            if (m_bSelected)
                DrawSelectedMark(g, false);
            else
                g.ResetTransform();
            // Children are drawn after the group's marks, in list order, so later siblings paint
            // over earlier ones.
            SvgElement pCurrent = getChild();
            while (pCurrent != null)
            {
                pCurrent.DrawShape(g);
                pCurrent = pCurrent.getNext();
            }
        }

        /// <summary>
        /// Absolute pan: the center and rotate center are set to their baselines plus the delta, so
        /// calling it twice with 5 still leaves them 5 from the baseline. A locked group returns
        /// false and moves no child.
        /// </summary>
        public override bool SvgPan0(float nDx, float nDy)
        {
            if (m_bLockFlag)
                return false;

            m_nXCenter = m_nXCenter0 + nDx;
            m_nYCenter = m_nYCenter0 + nDy;
            m_nXRotateCenter = m_nXRotateCenter0 + nDx;
            m_nYRotateCenter = m_nYRotateCenter0 + nDy;

            // Each child receives the same delta and is likewise placed relative to its own
            // baseline. Each child's return value is ignored.
            SvgElement pCurrent = getChild();
            while (pCurrent != null)
            {
                pCurrent.SvgPan0(nDx, nDy);
                pCurrent = pCurrent.getNext();
            }
            return true;
        }

        /// <summary>
        /// Incremental pan: the deltas add to the current centers, so two calls with 5 move the
        /// group by 10. Children are moved first, then the group's own centers.
        /// </summary>
        public override bool SvgPan(float nDx, float nDy)
        {
            if (m_bLockFlag)
                return false;

            SvgElement pCurrent = getChild();
            while (pCurrent != null)
            {
                pCurrent.SvgPan(nDx, nDy);
                pCurrent = pCurrent.getNext();
            }
            m_nXCenter += nDx;
            m_nYCenter += nDy;
            m_nXRotateCenter += nDx;
            m_nYRotateCenter += nDy;
            return true;
        }

        /// <summary>
        /// Rotates by the angle the pointer sweeps around the rotate center, then lays out the
        /// children from their baselines. The drag points are first made relative to the rotate
        /// center by TranslatePointToRotateCenter.
        /// </summary>
        public override bool SvgPointRotate(PointF ptPrev, PointF ptCur)
        {
            if (m_bLockFlag)
                return false;

            PointF tPrev = TranslatePointToRotateCenter(ptPrev);
            PointF tCur = TranslatePointToRotateCenter(ptCur);
            double theta1 = 0;
            double theta2 = 0;
            // Atan2 returns radians, converted to degrees here. For example, prev (10,0) gives 0
            // and cur (0,10) gives 90, so the group turns 90 degrees.
            theta1 = Math.Atan2(tPrev.Y, tPrev.X) * 180 / (double)Math.PI;
            theta2 = Math.Atan2(tCur.Y, tCur.X) * 180 / (double)Math.PI;
            float diffAngle = (float)(theta2 - theta1);

            m_nRotateAngle += diffAngle;
            // Angles within 0.1 degrees of zero snap to unrotated, and ResetRotate is called.
            if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
            {
                m_bRotated = false;
                ResetRotate();

            }
            else
                m_bRotated = true;

            // The relative angle from the baseline is used, so each call lays the children out
            // afresh from their stored state rather than compounding.
            double tempa = (m_nRotateAngle - m_nRotateAngle0) * Math.PI / 180;
            SvgElement child = getChild();
            while (child != null)
            {
                // Nested groups take the angle through SvgAngleRotate0 so that their own children
                // are rearranged too. Leaf elements use SvgRotate0.
                if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                    child.SvgAngleRotate0(m_nRotateAngle - m_nRotateAngle0);
                else
                    child.SvgRotate0(m_nRotateAngle - m_nRotateAngle0);
                // The child's baseline position, including its baseline translation, is measured
                // from the group's baseline center, which is the pivot used in this method.
                double tempx0 = child.m_nXCenter0 + (child.m_bTranslated ? child.m_nXTranslateDist0 : 0) - m_nXCenter0;  //translate coordinate into the group's coordinate
                double tempy0 = child.m_nYCenter0 + (child.m_bTranslated ? child.m_nYTranslateDist0 : 0) - m_nYCenter0;
                // These two values are swapped into X and Y below and together give the rotated
                // position minus the original. For example, a child 10 to the right at 90 degrees
                // gets a pan of (-10, 10), ending at (0, 10).
                double tempx1 = tempx0 * Math.Sin(tempa) + tempy0 * (Math.Cos(tempa) - 1);   //according to group's coordinate,calculate the pan
                double tempy1 = tempx0 * (Math.Cos(tempa) - 1) - tempy0 * Math.Sin(tempa);
                float tempx = (float)tempy1;
                float tempy = (float)tempx1;
                // SvgPan0 applies the pan from the child's baseline, so repeated drags do not
                // accumulate error.
                child.SvgPan0(tempx, tempy);
                child = child.getNext();
            }
            return true;
        }

        /// <summary>
        /// Sets the angle to the baseline angle plus nDiffAngle and places the children around the
        /// baseline rotate center. Nested groups call this on their children, passing the parent's
        /// relative angle.
        /// </summary>
        public override bool SvgAngleRotate0(float nDiffAngle)
        {
            if (m_bLockFlag)
                return false;

            m_nRotateAngle = m_nRotateAngle0 + nDiffAngle;
            if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
            {
                m_bRotated = false;
                ResetRotate();
            }
            else
                m_bRotated = true;

            // tempa comes from nDiffAngle itself, while the children are passed the difference of
            // the stored angles.
            double tempa = nDiffAngle * Math.PI / 180;
            SvgElement child = getChild();
            while (child != null)
            {
                if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                    child.SvgAngleRotate0(m_nRotateAngle - m_nRotateAngle0);
                else
                    child.SvgRotate0(m_nRotateAngle - m_nRotateAngle0);
                // The pivot is the baseline rotate center, unlike SvgPointRotate, which pivots on
                // the baseline group center.
                double tempx0 = child.m_nXCenter0 + (child.m_bTranslated ? child.m_nXTranslateDist0 : 0) - m_nXRotateCenter0;
                double tempy0 = child.m_nYCenter0 + (child.m_bTranslated ? child.m_nYTranslateDist0 : 0) - m_nYRotateCenter0;
                double tempx1 = tempx0 * Math.Sin(tempa) + tempy0 * (Math.Cos(tempa) - 1);
                double tempy1 = tempx0 * (Math.Cos(tempa) - 1) - tempy0 * Math.Sin(tempa);
                float tempx = (float)tempy1;
                float tempy = (float)tempx1;
                // Nested groups are panned incrementally from their current position, while other
                // children are panned absolutely from their baseline.
                if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                    child.SvgPan(tempx, tempy);
                else
                    child.SvgPan0(tempx, tempy);
                child = child.getNext();
            }
            return true;
        }

        /// <summary>
        /// Incremental rotation: nDiffAngle adds to the current angle. The children are still laid
        /// out from their baselines, using the total relative angle around the current rotate
        /// center.
        /// </summary>
        public override bool SvgAngleRotate(float nDiffAngle)
        {
            if (m_bLockFlag)
                return false;

            m_nRotateAngle += nDiffAngle;
            if (m_nRotateAngle < 0.1 && m_nRotateAngle > -0.1)
            {
                m_bRotated = false;
                ResetRotate();
            }
            else
                m_bRotated = true;

            double tempa = (m_nRotateAngle - m_nRotateAngle0) * Math.PI / 180;
            SvgElement child = getChild();
            while (child != null)
            {
                if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                    child.SvgAngleRotate0(m_nRotateAngle - m_nRotateAngle0);
                else
                    child.SvgRotate0(m_nRotateAngle - m_nRotateAngle0);
                // The pivot here is the current rotate center, not its baseline.
                double tempx0 = child.m_nXCenter0 + (child.m_bTranslated ? child.m_nXTranslateDist0 : 0) - m_nXRotateCenter;
                double tempy0 = child.m_nYCenter0 + (child.m_bTranslated ? child.m_nYTranslateDist0 : 0) - m_nYRotateCenter;
                double tempx1 = tempx0 * Math.Sin(tempa) + tempy0 * (Math.Cos(tempa) - 1);
                double tempy1 = tempx0 * (Math.Cos(tempa) - 1) - tempy0 * Math.Sin(tempa);
                float tempx = (float)tempy1;
                float tempy = (float)tempx1;
                if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                    child.SvgPan(tempx, tempy);
                else
                    child.SvgPan0(tempx, tempy);
                child = child.getNext();
            }
            return true;
        }
        /// <summary>
        /// Scales the group by dXref and dYref about its baseline center, measured from baseline
        /// size, then passes the same factors to every child. It returns false, with nothing
        /// scaled, when a direct child is text or a mode polyline or when the children's angles
        /// differ.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            // The rotate center is reset before any check when it has drifted from the center, so
            // this can happen even when the stretch is then refused.
            if (m_nXCenter0 != m_nXRotateCenter0 || m_nYCenter0 != m_nYRotateCenter0)
                ResetRotateCenter();
            SvgElement child = getChild();
            while (child != null)
            {
                if (child.getElementType() == SvgElement.SvgElementType.typeText || child.getElementType() == SvgElement.SvgElementType.typeModePolyline)//also unstretchable
                    return false;
                child = child.getNext();
            }
            if (!m_bSameAngle)
                return false;
            // For example, nWidth0 40 with dXref 1.5 gives nWidth 60.
            nWidth = (float)dXref * nWidth0;
            nHeight = (float)dYref * nHeight0;

            //change related variables
            m_rectBounding = new RectangleF(-nWidth / 2,   //legal itself, with no rotation
               -nHeight / 2, nWidth, nHeight);
            float tLeft = -m_nRotateCircleRadius;
            float tTop = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
            m_rectMidtop = new RectangleF(tLeft,
                tTop, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            tLeft = nWidth / 2;
            tTop = nHeight / 2;
            m_rectRightbottom = new RectangleF(tLeft,
                tTop, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            tLeft = -nWidth / 2;
            tTop = nHeight / 2;
            m_rectLink = new RectangleF(tLeft, tTop - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            //change children related variables
            child = getChild();
            // Each child's offset from the group center grows by the scale factor minus one. For
            // example, 10 units right at 1.5 gives a pan of 5, leaving the child 15 away.
            while (child != null)
            {
                float tempx = 0; float tempy = 0; double tempx1, tempy1;
                // For a rotated group, the offset is scaled along the group's own axes: both
                // centers are turned by minus the baseline angle, scaled, and the extra offset is
                // turned back by plus the angle.
                if (m_bRotated) //calculate inkscape coordinates through non-inkscape coordiantes
                {
                    double inkx = this.m_nXCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) + this.m_nYCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double inky = this.m_nYCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) - this.m_nXCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double childinkx = child.m_nXCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) + child.m_nYCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double childinky = child.m_nYCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) - child.m_nXCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double pandeltax = childinkx - inkx;
                    double pandeltay = childinky - inky;
                    double pandeltax_ = pandeltax * dXref - pandeltax;
                    double pandeltay_ = pandeltay * dYref - pandeltay;
                    double tempx_ = pandeltax_ * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) - pandeltay_ * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double tempy_ = pandeltay_ * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) + pandeltax_ * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    tempx = (float)tempx_;
                    tempy = (float)tempy_;
                }
                else
                {
                    tempx1 = child.m_nXCenter0 - this.m_nXCenter0;
                    tempy1 = child.m_nYCenter0 - this.m_nYCenter0;
                    tempx = (float)(tempx1 * dXref - tempx1);
                    tempy = (float)(tempy1 * dYref - tempy1);
                }
                // SvgPan is incremental here, and each child is then scaled by the same factors.
                child.SvgPan(tempx, tempy);
                child.SvgStretch0(dXref, dYref);
                child = child.getNext();
            }
            return true;
        }

        /// <summary>
        /// Recursive form of the stretch checks: it fails on differing angles, on a text or mode
        /// polyline child at any depth, or when any nested group cannot stretch.
        /// </summary>
        public bool CanStretch()
        {
            if (!m_bSameAngle) return false;
            SvgElement child = getChild();
            while (child != null)
            {
                if (child.getElementType() == SvgElement.SvgElementType.typeText || child.getElementType() == SvgElement.SvgElementType.typeModePolyline)//also unstretchable
                    return false;
                if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                {
                    SvgGroup group = (SvgGroup)child;
                    if (!group.CanStretch())
                        return false;
                }
                child = child.getNext();
            }
            return true;
        }
        /// <summary>
        /// Stretches by dragging the bottom-right handle: the top-left corner stays fixed while the
        /// size follows the pointer. Children are rescaled from their baselines, so repeated drag
        /// events do not compound.
        /// </summary>
        public override bool SvgStretch(PointF point)
        {
            if (!base.SvgStretch(point))
                return false;
            if (!CanStretch())
                return false;
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
                ResetRotateCenter();
            // The pointer is made relative to the group center in unrotated axes, so X minus half
            // the baseline width is how far the pointer lies past the original right edge.
            PointF tempP = TranslatePointToCenterRaw(point);   //get non-inkscape coordinate
            float tempX = tempP.X - nWidth0 / 2;
            float tempY = tempP.Y - nHeight0 / 2;
            // For example, nWidth0 40 with the pointer at x 30 from the center gives tempX 10 and
            // a new width of 50.
            float tempW = nWidth0 + tempX;
            float tempH = nHeight0 + tempY;

            // A stretch that would leave the width or height at 8 or below is refused, and nothing
            // changes.
            if (tempW <= 8 || tempH <= 8)
                return false;

            float diffx = 0, diffy = 0;
            // The growth is measured in the group's rotated axes, so it is turned by the baseline
            // angle into screen axes before moving the center.
            if (m_bRotated)  //translate coordinate into rotated coordinate
            {
                double x = tempX * Math.Cos((double)(m_nRotateAngle0 * Math.PI / 180)) - tempY * Math.Sin((double)(m_nRotateAngle0 * Math.PI / 180));
                double y = tempY * Math.Cos((double)(m_nRotateAngle0 * Math.PI / 180)) + tempX * Math.Sin((double)(m_nRotateAngle0 * Math.PI / 180));
                diffx = (float)x;
                diffy = (float)y;
            }
            else
            {
                diffx = tempX;
                diffy = tempY;
            }
            // The center moves by half the growth, keeping the opposite edge fixed. With width 40
            // growing to 50, the center moves 5, and the left edge stays at center0 - 20.
            m_nXCenter = m_nXCenter0 + diffx / 2;
            m_nYCenter = m_nYCenter0 + diffy / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + diffx / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + diffy / 2;
            nWidth = tempW;
            nHeight = tempH;
            m_rectBounding = new RectangleF(-nWidth / 2,     //legal itself, with no rotation
                -nHeight / 2, nWidth, nHeight);
            float tLeft = -m_nRotateCircleRadius;
            float tTop = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
            m_rectMidtop = new RectangleF(tLeft,
                tTop, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            tLeft = nWidth / 2;
            tTop = nHeight / 2;
            m_rectRightbottom = new RectangleF(tLeft,
                tTop, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            tLeft = -nWidth / 2;
            tTop = nHeight / 2;
            m_rectLink = new RectangleF(tLeft, tTop - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            // Scale factors relative to the baseline size. For example, 50 / 40 gives 1.25.
            double temp1 = nWidth / (double)nWidth0;
            double temp2 = nHeight / (double)nHeight0;
            for (SvgElement child = getChild(); child != null; child = child.getNext())
            {
                float tempx = 0; float tempy = 0; double tempx1, tempy1;
                if (m_bRotated) //calculate inkscape coordinates through non-inkscape coordiantes
                {
                    double inkx = this.m_nXCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) + this.m_nYCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double inky = this.m_nYCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) - this.m_nXCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double childinkx = child.m_nXCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) + child.m_nYCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double childinky = child.m_nYCenter0 * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) - child.m_nXCenter0 * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    // For a rotated group, offsets are measured from the baseline top-left corner
                    // in rotated axes, so the scaling is anchored there.
                    double pandeltax = childinkx - (inkx - nWidth0 / 2);
                    double pandeltay = childinky - (inky - nHeight0 / 2);
                    double pandeltax_ = pandeltax * temp1 - pandeltax;
                    double pandeltay_ = pandeltay * temp2 - pandeltay;
                    double tempx_ = pandeltax_ * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) - pandeltay_ * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    double tempy_ = pandeltay_ * Math.Cos(this.m_nRotateAngle0 * Math.PI / 180) + pandeltax_ * Math.Sin(this.m_nRotateAngle0 * Math.PI / 180);
                    tempx = (float)tempx_;
                    tempy = (float)tempy_;
                }
                else
                {
                    // For an unrotated group, offsets are taken from the group's baseline top-left
                    // corner. For example, a child 30 from that corner at 1.25 is panned by 7.5.
                    tempx1 = child.m_nXCenter0 - (this.m_nXCenter0 - nWidth0 / 2);
                    tempy1 = child.m_nYCenter0 - (this.m_nYCenter0 - nHeight0 / 2);
                    tempx = (float)(tempx1 * temp1 - tempx1);
                    tempy = (float)(tempy1 * temp2 - tempy1);
                }
                // SvgPan0 places each child absolutely from its baseline, then SvgStretch0 scales
                // it by the total ratio.
                child.SvgPan0(tempx, tempy);
                child.SvgStretch0(temp1, temp2);
            }
            return true;
        }

        /// <summary>
        /// Finishes loading: all children finish first, so their bounds are final before
        /// GetBoundingRect runs, and the resulting state becomes the baseline.
        /// </summary>
        public override void FinishEleAttr()
        {
            base.FinishEleAttr();
            SvgElement child = getChild();
            while (child != null)
            {
                child.FinishEleAttr();
                child = child.getNext();
            }
            // Zeroing the center makes GetBoundingRect recompute it from the children's bounds.
            m_nXCenter = 0;
            m_nYCenter = 0;
            GetBoundingRect();
            // A stored RX or RY overrides the rotate center derived from the bounds.
            if (RX.Length > 0)
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
            if (RY.Length > 0)
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
            // When the root converts coordinates, the rotate center is scaled by the root ratios,
            // and X gains m_nXDiff * ratio - m_nXDiff. For example, ratio 2, m_nXDiff 10 and rx 5
            // give 20.
            if (m_doc.GetSvgRoot() != null && m_doc.GetSvgRoot().m_bConvert)// if coor system is inkscape coordinate
            {
                float tempXRatio = m_doc.GetSvgRoot().m_nXRatio;
                float tempYRatio = m_doc.GetSvgRoot().m_nYRatio;
                m_nXRotateCenter = m_nXRotateCenter * tempXRatio + (m_nXDiff * tempXRatio - m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * tempYRatio;
            }
            // Every baseline is taken after the center, rotate center and size are final, so later
            // operations ending in 0 start from this loaded state.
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

        /// <summary>
        /// Commits an edit: children commit first, the group box and centers are recomputed, the
        /// baselines are refreshed and the results are written to CX, CY, RX and RY.
        /// </summary>
        public override bool SvgEnd()
        {
            SvgElement pCurrent = getChild();
            while (pCurrent != null)
            {
                pCurrent.SvgEnd();
                pCurrent = pCurrent.getNext();
            }
            // Only a group directly under the top group keeps its center and rotate center. Any
            // other group zeroes them so that GetBoundingRect rebuilds them from the children.
            if (getParent() != m_doc.getSvgTopGroup())
            {
                m_nXCenter = m_nXRotateCenter = 0;
                m_nYCenter = m_nYRotateCenter = 0;
            }
            GetBoundingRect();

            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXTranslateDist0 = m_nXTranslateDist;
            m_nYTranslateDist0 = m_nYTranslateDist;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;


            // Saved with two decimals through the element's format provider. FinishEleAttr parses
            // RX and RY back.
            CX = m_nXCenter.ToString("f2", localFormatProvider);
            CY = m_nYCenter.ToString("f2", localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            base.SvgEnd();
            return true;
        }

        /// <summary>
        /// Joins the children's strings with '?' in child order. For example, children returning a,
        /// b and c give "a?b?c", and a childless group gives an empty string.
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            SvgElement child = getChild();
            string attr = "";
            // The first child is written without a separator, so '?' appears only between entries.
            if (child != null)
            {
                attr += child.GetMayModifyAttribute();
                child = child.getNext();
            }
            while (child != null)
            {
                attr += "?";
                attr += child.GetMayModifyAttribute();
                child = child.getNext();
            }
            return attr;
        }

        /// <summary>
        /// Counts the leaf elements under a group, descending into nested groups. A nested group
        /// itself adds nothing, so an empty nested group counts as 0.
        /// </summary>
        private int GetNumberGroupChilds(SvgElement svgGroup)
        {
            int nresult = 0;
            SvgElement child = svgGroup.getChild();
            while (child != null)
            {
                if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                {
                    nresult += GetNumberGroupChilds(child);
                }
                else
                {
                    nresult++;
                }
                child = child.getNext();
            }
            return nresult;
        }

        /// <summary>
        /// Splits the string on '?' and hands each child its share in order. A leaf takes one
        /// segment, and a nested group takes as many segments as it has leaf descendants, rejoined
        /// with '?'. For example, for children A, group(B,C) and D with "a?b?c?d", A gets a, the
        /// group gets "b?c", and D gets d.
        /// </summary>
        public override void SetMayModifyAttribute(string attr)
        {
            string[] attrs = attr.Split('?');
            if ((attrs != null) && (attrs.Length >= 1))
            {
                int nIndex = 0;
                SvgElement child = getChild();
                while (child != null)
                {
                    // Children left over once the segments run out are not updated.
                    if (nIndex >= attrs.Length) break;
                    if (child.getElementType() == SvgElement.SvgElementType.typeGroup)
                    {
                        string strAttribute = attrs[nIndex];
                        int nNum = GetNumberGroupChilds(child);
                        for (int i = 0; i < nNum - 1; i++)
                        {
                            strAttribute += ("?" + attrs[nIndex + i + 1]);
                        }
                        child.SetMayModifyAttribute(strAttribute);
                        // Skips past all of the segments consumed by the nested group.
                        nIndex += nNum;
                        child = child.getNext();
                    }
                    else
                    {
                        child.SetMayModifyAttribute(attrs[nIndex]);
                        child = child.getNext();
                        nIndex++;
                    }
                }
            }
            // The centers are cleared so that SvgEnd recomputes them from the updated children and
            // saves a fresh baseline.
            m_nXCenter = m_nXRotateCenter = 0;
            m_nYCenter = m_nYRotateCenter = 0;
            SvgEnd();
        }
        /// <summary>
        /// Collapses each direct child's center and rotate center into one point: the screen
        /// position of the child's origin under its rotation and translation. Current and baseline
        /// values are both set to it, while the angle and translation flags are left alone.
        /// </summary>
        public void ResetChildRotateCenter(System.Drawing.Graphics g)
        {
            SvgElement pCurrent = getChild();
            PointF[] tempP = new PointF[1];
            while (pCurrent != null)
            {
                if (pCurrent.m_bRotated)
                {
                    // The rotate-about-pivot sequence matches DrawShape, so the point found equals
                    // where the child's origin appears on screen.
                    g.TranslateTransform(pCurrent.m_nXCenter - pCurrent.m_nXRotateCenter, pCurrent.m_nYCenter - pCurrent.m_nYRotateCenter);
                    g.RotateTransform(pCurrent.m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                    g.TranslateTransform(pCurrent.m_nXRotateCenter, pCurrent.m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
                }
                else
                    g.TranslateTransform(pCurrent.m_nXCenter, pCurrent.m_nYCenter);
                if (pCurrent.m_bTranslated)
                    g.TranslateTransform(pCurrent.m_nXTranslateDist, pCurrent.m_nYTranslateDist, System.Drawing.Drawing2D.MatrixOrder.Append);
                tempP[0].X = tempP[0].Y = 0;
                using (System.Drawing.Drawing2D.Matrix mtx = g.Transform)
                    mtx.TransformPoints(tempP);
                // The transform is cleared after each child, so the next child's transform starts
                // from identity, and g is left cleared on return.
                g.ResetTransform();
                pCurrent.m_nXCenter = pCurrent.m_nXCenter0 = tempP[0].X;
                pCurrent.m_nYCenter = pCurrent.m_nYCenter0 = tempP[0].Y;

                pCurrent.m_nXRotateCenter = pCurrent.m_nXRotateCenter0 = tempP[0].X;
                pCurrent.m_nYRotateCenter = pCurrent.m_nYRotateCenter0 = tempP[0].Y;
                pCurrent = pCurrent.getNext();
            }
            return;
        }

        /// <summary>
        /// Unlocks only the direct children. Nested groups' own children keep their lock flags.
        /// </summary>
        public void ResetChildLockFlag()
        {
            SvgElement pCurrent = getChild();
            while (pCurrent != null)
            {
                pCurrent.IsLocked = false;
                pCurrent = pCurrent.getNext();
            }
            return;
        }
    }
}
