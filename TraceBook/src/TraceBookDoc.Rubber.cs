/*
 * Handles editing work on the document's SVG elements: finishing a pen or mouse operation,
 * drawing, finding what lies under the cursor, panning, and erasing. Drawing and hit-testing check
 * that an SVG exists, then hand off to XunHuanSvgDraw and XunHuanSvgSearch. Panning moves an
 * element, and when that element is attached to the multimedia player it moves the video rectangle
 * as well. Both erasers walk the children of m_parentSvgEle, going one level into groups. They
 * replace each polyline point the eraser hits with Point.Empty and set bRubber on that polyline
 * and the document's dirty flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using AxShockwaveFlashObjects;



using SVGLib;

namespace TraceBook
{
    /// <summary>
    /// 文档类：封装Svg对象，包括了媒体对象的操作切换等
    /// </summary>
    public partial class TraceBookDoc
    {
        #region 处理SVG的鼠标画笔以及相关事件
        /// <summary>
        /// 处理鼠标画笔事件结束，调用该函数,更新SvgElement的包围盒，并调用相应的事件
        /// </summary>
        public bool ProcessSvgOperEnd(int nSvgId)
        {
            // The dirty flag is set before the checks, so the document is marked modified even
            // when there is no SVG or no element and false is returned.
            m_bIsDirty = true;

            if (null == m_svg)
            {
                return false;
            }

            SvgElement ele = m_svg.GetSvgElement(nSvgId);

            if (null == ele)
            {
                return false;
            }

            // The element's operation is finished first and its event raised after, so listeners
            // run on the finished element.
            ele.SvgEnd();
            ele.raiseEvent();


            return true;
        }

        /**
         * 绘制Svg元素，传入参数是绘图的graphics对象以及是否绘制选中标志
         * g:画笔
         * fDrawSelectedMark:是否绘制标志选中
         */
        public void DrawSvgEles(Graphics g, bool fDrawSelectedMark, Rectangle rectClip)
        {
            // With no SVG loaded nothing is drawn. The clip rectangle is passed on unchanged.
            if (m_svg == null)
            {
                return;
            }

            //SVG循环绘制，参数是图形院序列，绘图画笔，是否绘制选中标志，裁剪区域
            XunHuanSvgDraw(g, fDrawSelectedMark, rectClip);

        }
        /// <summary>
        /// Same as the overload above but without a clip rectangle; the same null check on m_svg
        /// applies.
        /// </summary>
        public void DrawSvgEles(Graphics g, bool fDrawSelectedMark)
        {
            if (m_svg == null)
            {
                return;
            }
            //SVG循环绘制，参数是图形院序列，绘图画笔，是否绘制选中标志，裁剪区域
            XunHuanSvgDraw(g, fDrawSelectedMark);

        }
        /// <summary>
        /// Draws the m_SvgList entry at nSvgIndex. Only an index above the last entry is rejected,
        /// and m_svg is not checked here.
        /// </summary>
        public void DrawSvgEles(Graphics g, int nSvgIndex, bool fDrawSelectedMark)
        {
            if (nSvgIndex > m_SvgList.Count - 1)
            {
                return;
            }
            //SVG循环绘制，参数是图形院序列，绘图画笔，是否绘制选中标志，裁剪区域
            XunHuanSvgDraw(g, nSvgIndex, fDrawSelectedMark);

        }
        #region 响应鼠标在某点击在SVG画布上的动作以及动作的类型并最终返回响应的动作类型和元素Id
        //给定点击的点，判断在点击的位置的光标类型以及SVG的Id
        public SvgElement.PointPosition SearchCursorPos(Point point, ref int nSvgId)
        {
            // Without an SVG, nSvgId is set to -1 and ppUndefined is returned, which reports that
            // no element is under the point.
            if (m_svg == null)
            {
                nSvgId = -1;
                return SvgElement.PointPosition.ppUndefined;
            }

            // The position kind is the return value, and the element id comes back through the ref
            // parameter.
            return XunHuanSvgSearch(point, ref nSvgId);
        }
        #endregion


        /// <summary>
        /// Moves element nSvgId by the relative offset (nDx, nDy). Returns false when there is no
        /// SVG or no such element.
        /// </summary>
        public bool ProcessSvgPan(int nSvgId, int nDx, int nDy)
        {
            if (null == m_svg)
            {
                return false;
            }

            SvgElement ele = m_svg.GetSvgElement(nSvgId);

            if (null == ele)
            {
                return false;
            }

            ele.SvgPan(nDx, nDy);
            // The video rectangle follows the element only when the player is attached to it. The
            // left edge is translation plus center minus half the bounding width. For example, a
            // translation of 10, a center of 100 and a width of 80 give x = 10 + 100 - 40 = 70.
            // The top edge is found the same way, and each value is cast to int.
            if (m_mainForm.tracePanel.m_MultiMediaPlayer.GetAttachedElement() == ele)
            {
                m_mainForm.tracePanel.m_MultiMediaPlayer.UpdateVideoPlayRect((int)(ele.m_nXTranslateDist0 + ele.m_nXCenter - ele.m_rectBounding.Width / 2), (int)(ele.m_nYTranslateDist0 + ele.m_nYCenter - ele.m_rectBounding.Height / 2), (int)ele.m_rectBounding.Width, (int)ele.m_rectBounding.Height);
            }
            // The move event is raised last, after the player rectangle has been updated.
            ele.raiseMoveEvent();

            return true;
        }
        #endregion

        #region 橡皮檫 擦除SvgElement使用。
        /// <summary>擦除SvgElement的画线,并将其设置脏标志
        /// rect为橡皮檫的区域
        /// </summary>
        public bool ProcessRubber(Rectangle rect)
        {
            // The eraser is a circle centered in rect, with a radius of half its width using
            // integer division. The height only moves the vertical center.
            Rectangle rectRubber;
            // Only the direct children of m_parentSvgEle are visited, plus one level of children
            // inside each group.
            SvgElement ele = m_parentSvgEle.getChild();
            SvgElement.SvgElementType eleType;

            while (ele != null)
            {
                eleType = ele.getElementType();
                // Each polyline type has its own branch because pointArray and bRubber are reached
                // through the concrete type. The branches before the mode polyline differ only in
                // the cast.
                if (eleType == SvgElement.SvgElementType.typePolygline)
                {
                    rectRubber = rect;

                    // The eraser center is mapped into the element's coordinates with
                    // TranslatePointToCenter, and the rectangle is rebuilt around it. It can then
                    // be compared with m_rectBounding and the stored points. For example, rect
                    // (100,100,20,20) has its center at (110,110); if that maps to (30,40),
                    // rectRubber becomes (20,30,20,20).
                    PointF pf = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                    pf = ele.TranslatePointToCenter(pf);
                    rectRubber.X = (int)pf.X - rect.Width / 2;
                    rectRubber.Y = (int)pf.Y - rect.Height / 2;

                    // The bounding-box test skips elements far from the eraser before any point is
                    // tested.
                    if (ele.m_rectBounding.IntersectsWith(rectRubber))
                    {
                        PointF[] arrPointf = ((SvgPolyline)ele).pointArray;
                        int count = arrPointf.Length;

                        for (int i = 0; i < count; i++)
                        {
                            // Measures the distance from the point to the mapped eraser center,
                            // since Left plus half the width gives that center back. For example,
                            // point (25,44) against center (30,40) gives sqrt(25+16) ≈ 6.4. That
                            // is within a radius of 10, so the point is erased.
                            float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                            float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                            if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                            {
                                // An erased point becomes Point.Empty, which is (0,0), written in
                                // place into the polyline's own array. bRubber marks that the
                                // polyline now holds such points.
                                arrPointf[i] = Point.Empty;

                                ((SvgPolyline)ele).bRubber = true;
                                m_bIsDirty = true;
                            }
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeSolidPolyline)
                {
                    // The solid polyline gets the same mapping, bounding test and circle test as
                    // the plain polyline.
                    rectRubber = rect;

                    PointF pf = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                    pf = ele.TranslatePointToCenter(pf);
                    rectRubber.X = (int)pf.X - rect.Width / 2;
                    rectRubber.Y = (int)pf.Y - rect.Height / 2;

                    if (ele.m_rectBounding.IntersectsWith(rectRubber))
                    {
                        // The array is changed in place through the SvgSolidPolyline cast.
                        PointF[] arrPointf = ((SvgSolidPolyline)ele).pointArray;
                        int count = arrPointf.Length;

                        for (int i = 0; i < count; i++)
                        {
                            float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                            float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                            if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                            {
                                arrPointf[i] = Point.Empty;

                                ((SvgSolidPolyline)ele).bRubber = true;
                                m_bIsDirty = true;
                            }
                        }
                    }

                }
                else if (eleType == SvgElement.SvgElementType.typeLinearGradientPolyline)
                {
                    // The gradient polyline is handled like the plain polyline.
                    rectRubber = rect;

                    PointF pf = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                    pf = ele.TranslatePointToCenter(pf);
                    rectRubber.X = (int)pf.X - rect.Width / 2;
                    rectRubber.Y = (int)pf.Y - rect.Height / 2;

                    if (ele.m_rectBounding.IntersectsWith(rectRubber))
                    {
                        PointF[] arrPointf = ((SvgLinearGradientPolyline)ele).pointArray;
                        int count = arrPointf.Length;

                        for (int i = 0; i < count; i++)
                        {
                            float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                            float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                            // Points exactly on the circle's edge count as hit, because the test
                            // uses <=.
                            if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                            {
                                arrPointf[i] = Point.Empty;

                                ((SvgLinearGradientPolyline)ele).bRubber = true;
                                m_bIsDirty = true;
                            }
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeTextureColorPolyline)
                {
                    // The texture polyline is handled like the plain polyline.
                    rectRubber = rect;

                    PointF pf = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                    pf = ele.TranslatePointToCenter(pf);
                    rectRubber.X = (int)pf.X - rect.Width / 2;
                    rectRubber.Y = (int)pf.Y - rect.Height / 2;

                    if (ele.m_rectBounding.IntersectsWith(rectRubber))
                    {
                        PointF[] arrPointf = ((SvgTextureColorPolyline)ele).pointArray;
                        int count = arrPointf.Length;

                        for (int i = 0; i < count; i++)
                        {
                            float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                            float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                            if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                            {
                                arrPointf[i] = Point.Empty;

                                ((SvgTextureColorPolyline)ele).bRubber = true;
                                m_bIsDirty = true;
                            }
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeRedYellowBluePolyline)
                {
                    // The red-yellow-blue polyline is handled like the plain polyline.
                    rectRubber = rect;

                    PointF pf = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                    pf = ele.TranslatePointToCenter(pf);
                    rectRubber.X = (int)pf.X - rect.Width / 2;
                    rectRubber.Y = (int)pf.Y - rect.Height / 2;

                    if (ele.m_rectBounding.IntersectsWith(rectRubber))
                    {
                        PointF[] arrPointf = ((SvgRedYellowBluePolyline)ele).pointArray;
                        int count = arrPointf.Length;

                        for (int i = 0; i < count; i++)
                        {
                            float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                            float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                            if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                            {
                                // More than one point of the same polyline can be erased in one
                                // call, and each hit writes the flags again.
                                arrPointf[i] = Point.Empty;

                                ((SvgRedYellowBluePolyline)ele).bRubber = true;
                                m_bIsDirty = true;
                            }
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeModePolyline)
                {
                    // The mode polyline uses the same mapping and bounding test, but its array
                    // mixes points with marker entries.
                    rectRubber = rect;

                    PointF pf = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                    pf = ele.TranslatePointToCenter(pf);
                    rectRubber.X = (int)pf.X - rect.Width / 2;
                    rectRubber.Y = (int)pf.Y - rect.Height / 2;

                    if (ele.m_rectBounding.IntersectsWith(rectRubber))
                    {
                        PointF[] arrPointf = ((SvgModePolyline)ele).pointArray;
                        int count = arrPointf.Length;

                        for (int i = 0; i < count; i++)
                        {
                            // An entry whose X is above SvgModePolyline.NodeMark is not tested.
                            // The inner i++ together with the loop's own increment skips that
                            // entry and the one after it. For example, if index 3 holds such an
                            // entry, the next point tested is index 5.
                            if (arrPointf[i].X > SvgModePolyline.NodeMark)
                            {
                                i++;
                                continue;
                            }

                            float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                            float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                            if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                            {
                                arrPointf[i] = Point.Empty;

                                ((SvgModePolyline)ele).bRubber = true;
                                m_bIsDirty = true;
                            }
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeGroup)
                {
                    // A group's children are tested one by one, each with its own bounding box and
                    // points.
                    SvgElement pSt = ele.getChild();
                    while (pSt != null)
                    {
                        SvgElement.SvgElementType type = pSt.getElementType();
                        if (type == SvgElement.SvgElementType.typePolygline)
                        {
                            rectRubber = rect;
                            // Group children are not mapped with TranslatePointToCenter; the
                            // child's center is subtracted from the rect's position. For example,
                            // rect (100,100,20,20) with a child center of (60,50) gives
                            // (40,50,20,20).
                            rectRubber.Offset((int)(-pSt.m_nXCenter), (int)(-pSt.m_nYCenter));
                            if (pSt.m_rectBounding.IntersectsWith(rectRubber))
                            {
                                PointF[] arrPointf = ((SvgPolyline)pSt).pointArray;
                                int count = arrPointf.Length;

                                for (int i = 0; i < count; i++)
                                {
                                    float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                                    float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                                    // The circle test is the same as for top-level polylines,
                                    // using the shifted rectangle.
                                    if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                                    {
                                        arrPointf[i] = Point.Empty;

                                        ((SvgPolyline)pSt).bRubber = true;
                                        m_bIsDirty = true;
                                    }
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeSolidPolyline)
                        {
                            // The solid polyline inside a group uses the same center offset.
                            rectRubber = rect;
                            rectRubber.Offset((int)(-pSt.m_nXCenter), (int)(-pSt.m_nYCenter));
                            if (pSt.m_rectBounding.IntersectsWith(rectRubber))
                            {
                                PointF[] arrPointf = ((SvgSolidPolyline)pSt).pointArray;
                                int count = arrPointf.Length;

                                for (int i = 0; i < count; i++)
                                {
                                    float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                                    float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                                    if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                                    {
                                        arrPointf[i] = Point.Empty;

                                        ((SvgSolidPolyline)pSt).bRubber = true;
                                        m_bIsDirty = true;
                                    }
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeLinearGradientPolyline)
                        {
                            // The gradient polyline inside a group uses the same center offset.
                            rectRubber = rect;
                            rectRubber.Offset((int)(-pSt.m_nXCenter), (int)(-pSt.m_nYCenter));
                            if (pSt.m_rectBounding.IntersectsWith(rectRubber))
                            {
                                PointF[] arrPointf = ((SvgLinearGradientPolyline)pSt).pointArray;
                                int count = arrPointf.Length;

                                for (int i = 0; i < count; i++)
                                {
                                    float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                                    float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                                    if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                                    {
                                        arrPointf[i] = Point.Empty;

                                        ((SvgLinearGradientPolyline)pSt).bRubber = true;
                                        m_bIsDirty = true;
                                    }
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeTextureColorPolyline)
                        {
                            // The texture polyline inside a group uses the same center offset.
                            rectRubber = rect;
                            rectRubber.Offset((int)(-pSt.m_nXCenter), (int)(-pSt.m_nYCenter));
                            if (pSt.m_rectBounding.IntersectsWith(rectRubber))
                            {
                                PointF[] arrPointf = ((SvgTextureColorPolyline)pSt).pointArray;
                                int count = arrPointf.Length;

                                for (int i = 0; i < count; i++)
                                {
                                    float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                                    float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                                    if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                                    {
                                        arrPointf[i] = Point.Empty;

                                        ((SvgTextureColorPolyline)pSt).bRubber = true;
                                        m_bIsDirty = true;
                                    }
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeRedYellowBluePolyline)
                        {
                            // The red-yellow-blue polyline inside a group uses the same center
                            // offset.
                            rectRubber = rect;
                            rectRubber.Offset((int)(-pSt.m_nXCenter), (int)(-pSt.m_nYCenter));
                            if (pSt.m_rectBounding.IntersectsWith(rectRubber))
                            {
                                PointF[] arrPointf = ((SvgRedYellowBluePolyline)pSt).pointArray;
                                int count = arrPointf.Length;

                                for (int i = 0; i < count; i++)
                                {
                                    float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                                    float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                                    if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                                    {
                                        arrPointf[i] = Point.Empty;

                                        ((SvgRedYellowBluePolyline)pSt).bRubber = true;
                                        m_bIsDirty = true;
                                    }
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeModePolyline)
                        {
                            // The mode polyline inside a group uses the same center offset.
                            rectRubber = rect;
                            rectRubber.Offset((int)(-pSt.m_nXCenter), (int)(-pSt.m_nYCenter));
                            if (pSt.m_rectBounding.IntersectsWith(rectRubber))
                            {
                                PointF[] arrPointf = ((SvgModePolyline)pSt).pointArray;
                                int count = arrPointf.Length;

                                for (int i = 0; i < count; i++)
                                {
                                    // The same marker skip as at top level: the marker entry and
                                    // the entry after it are passed over.
                                    if (arrPointf[i].X > SvgModePolyline.NodeMark)
                                    {
                                        i++;
                                        continue;
                                    }

                                    float x = arrPointf[i].X - rectRubber.Left - rectRubber.Width / 2;
                                    float y = arrPointf[i].Y - rectRubber.Top - rectRubber.Height / 2;
                                    if (Math.Sqrt(x * x + y * y) <= rectRubber.Width / 2)
                                    {
                                        arrPointf[i] = Point.Empty;

                                        ((SvgModePolyline)pSt).bRubber = true;
                                        m_bIsDirty = true;
                                    }
                                }
                            }
                        }
                        // Moves to the next child. A group nested inside this group matches none
                        // of the branches and is passed over.
                        pSt = pSt.getNext();
                    }
                }

                // Moves to the next top-level element. Elements that are neither polylines nor
                // groups go through no branch and are left unchanged.
                ele = ele.getNext();
            }

            // Returns true whether or not anything was erased; only m_bIsDirty shows that points
            // changed.
            return true;
        }
        /// <summary>
        /// Erases polyline points that lie inside the path gp. Unlike ProcessRubber, there is no
        /// bounding-box check, so every point of every polyline is tested.
        /// </summary>
        public bool ProcessRubberPath(GraphicsPath gp)
        {
            SvgElement ele = m_parentSvgEle.getChild();
            SvgElement.SvgElementType eleType;

            while (ele != null)
            {
                eleType = ele.getElementType();
                if (eleType == SvgElement.SvgElementType.typePolygline)
                {
                    PointF[] arrPointf = ((SvgPolyline)ele).pointArray;

                    for (int i = 0; i < arrPointf.Length; i++)
                    {
                        // Each point is shifted by the element's center before IsVisible, then
                        // shifted back so the array keeps its stored coordinates. For example,
                        // point (5,-3) with center (100,80) is tested as (105,77) and restored to
                        // (5,-3) if it is not erased.
                        arrPointf[i].X += ele.m_nXCenter;
                        arrPointf[i].Y += ele.m_nYCenter;

                        // IsVisible tests whether the point lies in the path's interior under the
                        // path's fill mode.
                        if (gp.IsVisible(arrPointf[i]))
                        {
                            arrPointf[i] = Point.Empty;

                            ((SvgPolyline)ele).bRubber = true;
                            m_bIsDirty = true;
                        }
                        // An erased point is not shifted back, so it stays at (0,0).
                        if (arrPointf[i] != Point.Empty)
                        {
                            arrPointf[i].X -= ele.m_nXCenter;
                            arrPointf[i].Y -= ele.m_nYCenter;
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeSolidPolyline)
                {
                    // The solid polyline gets the same shift, test and shift back.
                    PointF[] arrPointf = ((SvgSolidPolyline)ele).pointArray;

                    for (int i = 0; i < arrPointf.Length; i++)
                    {
                        arrPointf[i].X += ele.m_nXCenter;
                        arrPointf[i].Y += ele.m_nYCenter;

                        if (gp.IsVisible(arrPointf[i]))
                        {
                            arrPointf[i] = Point.Empty;

                            ((SvgSolidPolyline)ele).bRubber = true;
                            m_bIsDirty = true;
                        }
                        if (arrPointf[i] != Point.Empty)
                        {
                            arrPointf[i].X -= ele.m_nXCenter;
                            arrPointf[i].Y -= ele.m_nYCenter;
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeLinearGradientPolyline)
                {
                    // The gradient polyline gets the same shift, test and shift back.
                    PointF[] arrPointf = ((SvgLinearGradientPolyline)ele).pointArray;

                    for (int i = 0; i < arrPointf.Length; i++)
                    {
                        arrPointf[i].X += ele.m_nXCenter;
                        arrPointf[i].Y += ele.m_nYCenter;

                        if (gp.IsVisible(arrPointf[i]))
                        {
                            arrPointf[i] = Point.Empty;

                            ((SvgLinearGradientPolyline)ele).bRubber = true;
                            m_bIsDirty = true;
                        }
                        if (arrPointf[i] != Point.Empty)
                        {
                            arrPointf[i].X -= ele.m_nXCenter;
                            arrPointf[i].Y -= ele.m_nYCenter;
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeTextureColorPolyline)
                {
                    // The texture polyline gets the same shift, test and shift back.
                    PointF[] arrPointf = ((SvgTextureColorPolyline)ele).pointArray;

                    for (int i = 0; i < arrPointf.Length; i++)
                    {
                        arrPointf[i].X += ele.m_nXCenter;
                        arrPointf[i].Y += ele.m_nYCenter;

                        if (gp.IsVisible(arrPointf[i]))
                        {
                            arrPointf[i] = Point.Empty;

                            ((SvgTextureColorPolyline)ele).bRubber = true;
                            m_bIsDirty = true;
                        }
                        if (arrPointf[i] != Point.Empty)
                        {
                            arrPointf[i].X -= ele.m_nXCenter;
                            arrPointf[i].Y -= ele.m_nYCenter;
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeRedYellowBluePolyline)
                {
                    // The red-yellow-blue polyline gets the same shift, test and shift back.
                    PointF[] arrPointf = ((SvgRedYellowBluePolyline)ele).pointArray;

                    for (int i = 0; i < arrPointf.Length; i++)
                    {
                        arrPointf[i].X += ele.m_nXCenter;
                        arrPointf[i].Y += ele.m_nYCenter;

                        if (gp.IsVisible(arrPointf[i]))
                        {
                            arrPointf[i] = Point.Empty;

                            ((SvgRedYellowBluePolyline)ele).bRubber = true;
                            m_bIsDirty = true;
                        }
                        if (arrPointf[i] != Point.Empty)
                        {
                            arrPointf[i].X -= ele.m_nXCenter;
                            arrPointf[i].Y -= ele.m_nYCenter;
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeModePolyline)
                {
                    PointF[] arrPointf = ((SvgModePolyline)ele).pointArray;

                    for (int i = 0; i < arrPointf.Length; i++)
                    {
                        // Marker entries, together with the entry after each one, are skipped
                        // before any shift, so they are neither moved nor tested.
                        if (arrPointf[i].X > SvgModePolyline.NodeMark)
                        {
                            i++;
                            continue;
                        }

                        arrPointf[i].X += ele.m_nXCenter;
                        arrPointf[i].Y += ele.m_nYCenter;

                        if (gp.IsVisible(arrPointf[i]))
                        {
                            arrPointf[i] = Point.Empty;

                            ((SvgModePolyline)ele).bRubber = true;
                            m_bIsDirty = true;
                        }
                        if (arrPointf[i] != Point.Empty)
                        {
                            arrPointf[i].X -= ele.m_nXCenter;
                            arrPointf[i].Y -= ele.m_nYCenter;
                        }
                    }
                }
                else if (eleType == SvgElement.SvgElementType.typeGroup)
                {
                    // Each child of a group is shifted by its own center. Groups nested more
                    // deeply are not visited.
                    SvgElement pSt = ele.getChild();
                    while (pSt != null)
                    {
                        SvgElement.SvgElementType type = pSt.getElementType();
                        if (type == SvgElement.SvgElementType.typePolygline)
                        {
                            PointF[] arrPointf = ((SvgPolyline)pSt).pointArray;

                            for (int i = 0; i < arrPointf.Length; i++)
                            {
                                // The shift and the shift back happen within the same pass, so
                                // points that are not erased end up unchanged.
                                arrPointf[i].X += pSt.m_nXCenter;
                                arrPointf[i].Y += pSt.m_nYCenter;

                                if (gp.IsVisible(arrPointf[i]))
                                {
                                    arrPointf[i] = Point.Empty;

                                    ((SvgPolyline)pSt).bRubber = true;
                                    m_bIsDirty = true;
                                }
                                if (arrPointf[i] != Point.Empty)
                                {
                                    arrPointf[i].X -= pSt.m_nXCenter;
                                    arrPointf[i].Y -= pSt.m_nYCenter;
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeSolidPolyline)
                        {
                            PointF[] arrPointf = ((SvgSolidPolyline)pSt).pointArray;

                            for (int i = 0; i < arrPointf.Length; i++)
                            {
                                arrPointf[i].X += pSt.m_nXCenter;
                                arrPointf[i].Y += pSt.m_nYCenter;

                                if (gp.IsVisible(arrPointf[i]))
                                {
                                    arrPointf[i] = Point.Empty;

                                    ((SvgSolidPolyline)pSt).bRubber = true;
                                    m_bIsDirty = true;
                                }
                                if (arrPointf[i] != Point.Empty)
                                {
                                    arrPointf[i].X -= pSt.m_nXCenter;
                                    arrPointf[i].Y -= pSt.m_nYCenter;
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeLinearGradientPolyline)
                        {
                            // The gradient child is handled like the other children.
                            PointF[] arrPointf = ((SvgLinearGradientPolyline)pSt).pointArray;

                            for (int i = 0; i < arrPointf.Length; i++)
                            {
                                arrPointf[i].X += pSt.m_nXCenter;
                                arrPointf[i].Y += pSt.m_nYCenter;

                                if (gp.IsVisible(arrPointf[i]))
                                {
                                    arrPointf[i] = Point.Empty;

                                    ((SvgLinearGradientPolyline)pSt).bRubber = true;
                                    m_bIsDirty = true;
                                }
                                if (arrPointf[i] != Point.Empty)
                                {
                                    arrPointf[i].X -= pSt.m_nXCenter;
                                    arrPointf[i].Y -= pSt.m_nYCenter;
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeTextureColorPolyline)
                        {
                            PointF[] arrPointf = ((SvgTextureColorPolyline)pSt).pointArray;

                            for (int i = 0; i < arrPointf.Length; i++)
                            {
                                arrPointf[i].X += pSt.m_nXCenter;
                                arrPointf[i].Y += pSt.m_nYCenter;

                                if (gp.IsVisible(arrPointf[i]))
                                {
                                    arrPointf[i] = Point.Empty;

                                    ((SvgTextureColorPolyline)pSt).bRubber = true;
                                    m_bIsDirty = true;
                                }
                                if (arrPointf[i] != Point.Empty)
                                {
                                    arrPointf[i].X -= pSt.m_nXCenter;
                                    arrPointf[i].Y -= pSt.m_nYCenter;
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeRedYellowBluePolyline)
                        {
                            PointF[] arrPointf = ((SvgRedYellowBluePolyline)pSt).pointArray;

                            for (int i = 0; i < arrPointf.Length; i++)
                            {
                                arrPointf[i].X += pSt.m_nXCenter;
                                arrPointf[i].Y += pSt.m_nYCenter;

                                if (gp.IsVisible(arrPointf[i]))
                                {
                                    arrPointf[i] = Point.Empty;

                                    ((SvgRedYellowBluePolyline)pSt).bRubber = true;
                                    m_bIsDirty = true;
                                }
                                if (arrPointf[i] != Point.Empty)
                                {
                                    arrPointf[i].X -= pSt.m_nXCenter;
                                    arrPointf[i].Y -= pSt.m_nYCenter;
                                }
                            }
                        }
                        else if (type == SvgElement.SvgElementType.typeModePolyline)
                        {
                            PointF[] arrPointf = ((SvgModePolyline)pSt).pointArray;

                            for (int i = 0; i < arrPointf.Length; i++)
                            {
                                // Inside groups, mode polylines skip their marker entries the same
                                // way.
                                if (arrPointf[i].X > SvgModePolyline.NodeMark)
                                {
                                    i++;
                                    continue;
                                }

                                arrPointf[i].X += pSt.m_nXCenter;
                                arrPointf[i].Y += pSt.m_nYCenter;

                                if (gp.IsVisible(arrPointf[i]))
                                {
                                    arrPointf[i] = Point.Empty;

                                    ((SvgModePolyline)pSt).bRubber = true;
                                    m_bIsDirty = true;
                                }
                                if (arrPointf[i] != Point.Empty)
                                {
                                    arrPointf[i].X -= pSt.m_nXCenter;
                                    arrPointf[i].Y -= pSt.m_nYCenter;
                                }
                            }
                        }
                        // Moves to the next child of the group.
                        pSt = pSt.getNext();
                    }
                }

                // Moves to the next top-level element.
                ele = ele.getNext();
            }

            // Returns true whatever was erased; check m_bIsDirty to learn whether anything
            // changed.
            return true;
        }

        #endregion
    }

}
