/*
 * Turns the strokes collected for a pen into SVG polyline elements on the current page, redraws
 * that page's thumbnail, and manages the list of pages and their undo history. Each page is an
 * SvgDoc in m_SvgList. The current page is tracked by m_svg, m_nSvgIndex, m_parentSvgEle (its top
 * group) and m_parentBackSvgEle (its bottom group); CreateSvg, SetCurSvg and DeleteSvg switch
 * these together, and ClearSvg resets them. The image-adding methods put an SvgImage into the
 * current top group and return its internal id, or -1. Undo entries go into a list that keeps at
 * most ten, dropping the oldest.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ToolBoxLib;
using SVGLib;

namespace TraceBook
{
    public partial class TraceBookDoc
    {
        /// <summary>
        /// Drawing states, stored per pen in m_eDocState. Only the first members have explicit
        /// values; STATE_IDLE follows STATE_NUM = 6 and so takes 7, and each later member is one
        /// more than the one before it.
        /// </summary>
        public enum OperationState
        {
            STATE_NONE = -1,
            STATE_POLYLINE = 0,
            STATE_RULER = 1,
            STATE_CIRCLE = 2,
            STATE_TEXT = 3,
            STATE_RUBBER = 4,
            STATE_MODEPOLYLINE = 5,
            /// <summary>
            /// STATE_NUM sits right after the six explicitly numbered tool states 0 to 5, so
            /// anything that counts those states by this value leaves out STATE_NONE and every
            /// member after it.
            /// </summary>
            STATE_NUM = 6,
            STATE_IDLE,
            STATE_TRANSSHAPE,
            STATE_LINE,
            STATE_DOT_LINE,
            STATE_ARROW_LINE,
            STATE_BRUSH_LINE,
            StATE_IMAGE,
            STATE_RECT,
            STATE_TRAPEZIA,
            STATE_TRAPEZIA_EQUILATERAL,
            STATE_PARALLELOGRAM,
            STATE_RIGHT_ANGLED_TRIANGLE,
            STATE_ELLIPSE,
            STATE_POLYGON,
            STATE_TRIANGLE,
            STATA_MATHTOOLS_PROTRACTOR,
        };

        /// <summary>
        /// Values run 0 to 4 in order, so a member's number is not its side count: POLYGON_SIZE_3
        /// is 1 and POLYGON_SIZE_6 is 4.
        /// </summary>
        public enum _eDocPolygonSides
        {
            POLYGON_SIZE_0 = 0,
            POLYGON_SIZE_3,
            POLYGON_SIZE_4,
            POLYGON_SIZE_5,
            POLYGON_SIZE_6
        };

        /// <summary>
        /// Finishes the pending strokes of pen indexPen and turns them into SVG elements on the
        /// current page. Each entry of m_polygonAnyList[indexPen] is an ArrayList of PointF holding
        /// one stroke. Only STATE_MODEPOLYLINE and STATE_POLYLINE do anything; any other state
        /// returns false and leaves the point lists alone. Returns false when there are no strokes
        /// or no parent element could be found, otherwise true once the elements exist and the
        /// pen's lists are cleared.
        /// </summary>
        public bool CreatePolylineElement(int indexPen)
        {
            // Mode-polyline branch: builds SvgModePolyline elements without touching the thumbnail
            // or firing create events.
            if (m_eDocState[indexPen] == OperationState.STATE_MODEPOLYLINE)
            {
                /*
                 * 此时应该得到一系列多边形，把每一条明细视为一个单独的多边形（对应一笔画）
                 * 创建一个SVG组，每条明细作为一个SVG Polyline添加到该组中
                 * 组作为客户端SVG顶层的子元素
                 */
                int nCount = m_polygonAnyList[indexPen].Count;

                // No strokes collected, so nothing is added and no undo entry is recorded.
                if (nCount <= 0)
                {
                    return false;
                }

                string pointString = "";
                SvgElement pGroupOrPolyline = null;

                // With two or more strokes they share a new group under the page's top group, so
                // the whole set is added, undone and bounded as one element; a single stroke goes
                // straight into the top group.
                if (nCount > 1)
                {
                    pGroupOrPolyline = m_svg.AddGroup(m_parentSvgEle);
                    
                    if (pGroupOrPolyline != null)
                    {
                        (pGroupOrPolyline as SvgGroup).Class = "group";
                    }
                }
                else
                {
                    pGroupOrPolyline = m_parentSvgEle;
                }

                // In this branch a failed group leaves m_polygonAnyList and m_polygonPointList as
                // they are.
                if (pGroupOrPolyline == null)
                {
                    return false;
                }

                for (int nPolygon = ((nCount > 1) ? 0 : 0); nPolygon < nCount; nPolygon++)
                {
                    // Each stroke is its own point list; the cast assumes every entry is an
                    // ArrayList.
                    System.Collections.ArrayList pAnyList = (System.Collections.ArrayList)m_polygonAnyList[indexPen][nPolygon];

                    int nPoints = pAnyList.Count;

                    pointString = "";

                    PointF[] _pointFArr = new PointF[nPoints];

                    for (int i = 0; i < nPoints; i++)
                    {
                        _pointFArr[i] = (PointF)pAnyList[i];
                        // Points become the SVG points text "x,y x,y ..." using
                        // MainForm.localFormatProvider, so the decimal separator does not follow
                        // the machine's culture; e.g. (12.5, 40) and (13, 41) give "12.5,40 13,41"
                        // after the trailing space is trimmed.
                        pointString += (((PointF)pAnyList[i]).X.ToString(MainForm.localFormatProvider) + "," +
                            ((PointF)pAnyList[i]).Y.ToString(MainForm.localFormatProvider)) + " ";
                    }

                    pointString = pointString.Trim();

                    // A stroke with no points yields an empty string and is skipped, so it adds no
                    // element.
                    if (pointString.Length > 0)
                    {
                        SvgModePolyline pModePolyline = m_svg.AddModePolyline(pGroupOrPolyline);

                        if (pModePolyline != null)
                        {
                            pModePolyline.Points = pointString;
                            pModePolyline.Stroke = m_colorStroke[indexPen];

                            pModePolyline.FinishEleAttr();
                            pModePolyline.SvgEnd();

                            // A lone stroke gets its own undo entry here; with several strokes the
                            // group gets one entry after the loop instead, so undo removes all of
                            // them at once.
                            if (nCount == 1)
                            {
                                System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                                listInternalIdAdd.Add(pModePolyline.getInternalId());

                                AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                                m_nSvgIndex,
                                                listInternalIdAdd);
                            }
                        }
                    }
                }

                // The group is closed only after all its children are added: its bounding
                // rectangle is computed first, then SvgEnd, then the group's id is recorded for
                // undo.
                if (nCount > 1)
                {
                    (pGroupOrPolyline as SvgGroup).GetBoundingRect(); //Group生成后，出现图片抖动现象
                    pGroupOrPolyline.SvgEnd();

                    System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                    listInternalIdAdd.Add(pGroupOrPolyline.getInternalId());

                    AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                    m_nSvgIndex,
                                    listInternalIdAdd);
                }

                // Marks the document as changed and empties both per-pen lists, so the next stroke
                // starts fresh.
                m_bIsDirty = true;
                m_polygonAnyList[indexPen].Clear();
                m_polygonPointList[indexPen].Clear();

                return true;
            }

            // Plain polyline branch: besides building SVG elements it draws the strokes onto the
            // page's toolbox thumbnail and raises a create event for each element.
            if (m_eDocState[indexPen] == OperationState.STATE_POLYLINE)
            {
                /*
                 * 此时应该得到一系列多边形，把每一条明细视为一个单独的多边形（对应一笔画）
                 * 创建一个SVG组，每条明细作为一个SVG Polyline添加到该组中
                 * 组作为客户端SVG顶层的子元素
                 */
                int nCount = m_polygonAnyList[indexPen].Count;

                if (nCount <= 0)
                {
                    return false;
                }

                string pointString = "";
                SvgElement pGroupOrPolyline = null;

                if (nCount > 1)
                {
                    pGroupOrPolyline = m_svg.AddGroup(m_parentSvgEle);
                    
                    if (pGroupOrPolyline != null)
                    {
                        (pGroupOrPolyline as SvgGroup).Class = "group";
                    }
                }
                else
                {
                    pGroupOrPolyline = m_parentSvgEle;
                }

                // Here the pen's lists are cleared even on failure, so the collected strokes are
                // dropped.
                if (pGroupOrPolyline == null)
                {
                    m_polygonAnyList[indexPen].Clear();
                    m_polygonPointList[indexPen].Clear();
                    
                    return false;
                }

                // New thumbnail at list-item size; it replaces the page's image in
                // imageListToolBoxThumbnail at the end, so it is not disposed here.
                Bitmap bmpPolyline = new Bitmap(MainForm.m_nListItemWidth,
                    MainForm.m_nListItemHeight, PixelFormat.Format32bppArgb);
                Graphics g = Graphics.FromImage(bmpPolyline);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;//防止缩略图上的黑点

                Pen pen;

                // Brush mode uses the brush colour at alpha 125 (about half opaque) and the brush
                // width; otherwise the pen comes from the colour and width of this pen index and
                // the global SvgSpecialPenType.
                if (m_bPolylineBrush[indexPen])
                {
                    pen = new Pen(Color.FromArgb(125, (int)m_colorStrokeBrush[indexPen].R,
                        (int)m_colorStrokeBrush[indexPen].G, (int)m_colorStrokeBrush[indexPen].B),
                        (float)m_widthStrokeBrush[indexPen]);
                }
                else
                {
                    pen = new Pen(m_colorStroke[indexPen], (float)m_widthStroke[indexPen]);

                    // SvgSpecialPenType selects both the thumbnail pen here and the kind of SVG
                    // element made later; brush mode skips this switch but not the later one.
                    switch (SvgSpecialPenTypeClass.SvgSpecialPenType)
                    {
                        case 0:
                            pen = new Pen(m_colorStroke[indexPen], (float)m_widthStroke[indexPen]);
                            break;

                        case 1:

                            pen = new Pen(Color.Red, 20);
                            break;

                        // Type 2 draws with a gradient from a pink to a blue repeating across the
                        // 10 by 10 square from (0,0) to (10,10); the brush is disposed once the
                        // pen is made.
                        case 2:
                            System.Drawing.Drawing2D.LinearGradientBrush linGardientBrush
                                    = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0),
                                        new Point(10, 10), Color.FromArgb(255, 0, 128),
                                        Color.FromArgb(0, 0, 255));
                            pen = new Pen(linGardientBrush, 20);
                            linGardientBrush.Dispose();
                            break;

                        // Type 3 draws with a texture loaded from Color.jpg in the application's
                        // startup folder.
                        case 3:
                            TextureBrush textureBrush = new TextureBrush(new Bitmap(System.IO.Path.Combine(Application.StartupPath, "Color.jpg")));
                            pen = new Pen(textureBrush, 20);
                            textureBrush.Dispose();
                            break;

                        // Type 4 sets the pen1, pen2 and pen3 fields rather than the local pen,
                        // with widths 20, 15 and 10 and round joins and caps, so the three layered
                        // strokes have smooth ends.
                        case 4:
                            pen3 = new Pen(Color.Red, 10);
                            pen2 = new Pen(Color.Yellow, 15);
                            pen1 = new Pen(Color.Blue, 20);

                            pen1.LineJoin = LineJoin.Round;
                            pen1.StartCap = LineCap.Round;
                            pen1.EndCap = LineCap.Round;

                            pen2.LineJoin = LineJoin.Round;
                            pen2.StartCap = LineCap.Round;
                            pen2.EndCap = LineCap.Round;

                            pen3.LineJoin = LineJoin.Round;
                            pen3.StartCap = LineCap.Round;
                            pen3.EndCap = LineCap.Round;
                            break;
                    }
                }

                // The current thumbnail is copied first, before any scaling, so the new strokes
                // are drawn on top of what the page already showed.
                g.DrawImage(m_mainForm.imageListToolBoxThumbnail.Images[m_nSvgIndex], 0, 0);

                for (int nPolygon = 0; nPolygon < nCount; nPolygon++)
                {
                    System.Collections.ArrayList pAnyList = (System.Collections.ArrayList)m_polygonAnyList[indexPen][nPolygon];

                    int nPoints = pAnyList.Count;

                    pointString = "";

                    PointF[] _pointFArr = new PointF[nPoints];

                    for (int i = 0; i < nPoints; i++)
                    {
                        _pointFArr[i] = (PointF)pAnyList[i];
                        pointString += (((PointF)pAnyList[i]).X.ToString(MainForm.localFormatProvider) + "," +
                            ((PointF)pAnyList[i]).Y.ToString(MainForm.localFormatProvider)) + " ";
                    }

                    pointString = pointString.Trim();

                    if (pointString.Length > 0)
                    {
                        try
                        {
                            // ScaleTransform multiplies into the current transform, so it is
                            // applied only for the stroke at index 0; doing it per stroke would
                            // shrink each later stroke again. E.g. a 160-wide thumbnail on an
                            // 800-wide page gives 0.2, so x = 400 lands at 80.
                            if (nPolygon == 0)
                            {
                                g.ScaleTransform((float)bmpPolyline.Width / m_nSvgWidth,
                                    (float)bmpPolyline.Height / m_nSvgHeight);
                            }

                            // Type 4 draws the widest blue path first, then yellow, then red, so
                            // each narrower stroke sits visibly on top of the wider one.
                            if (SvgSpecialPenTypeClass.SvgSpecialPenType == 4)
                            {
                                g.DrawPath(pen1, gp);
                                g.DrawPath(pen2, gp);
                                g.DrawPath(pen3, gp);

                                //内存释放
                                pen1.Dispose();
                                pen2.Dispose();
                                pen3.Dispose();
                            }
                            else
                            {
                                // Any exception while drawing the thumbnail is swallowed by the
                                // catch below, so the SVG element is still created.
                                g.DrawLines(pen, _pointFArr);
                            }
                        }
                        catch(Exception)
                        {
                        }

                        // Picks the SVG element class by SvgSpecialPenType; any value other than 1
                        // to 4 falls to the plain polyline.
                        switch (SvgSpecialPenTypeClass.SvgSpecialPenType)
                        {
                            case 0:
                            default:
                                #region 生成SVG一般多边形
                                SvgPolyline pPolyline = m_svg.AddPolyline(pGroupOrPolyline);

                                if (pPolyline != null)
                                {
                                    pPolyline.Points = pointString;

                                    if (m_bPolylineBrush[indexPen])
                                    {
                                        pPolyline.Stroke = m_colorStrokeBrush[indexPen];
                                        // Brush mode writes the stroke opacity as the text "125",
                                        // the same number used as the alpha of the thumbnail pen.
                                        pPolyline.StrokeOpacity = "125";
                                        pPolyline.StrokeWidth = m_widthStrokeBrush[indexPen].ToString(MainForm.localFormatProvider);
                                    }
                                    else
                                    {
                                        pPolyline.Stroke = m_colorStroke[indexPen];
                                        pPolyline.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                    }

                                    pPolyline.FinishEleAttr();
                                    pPolyline.SvgEnd();

                                    if (nCount == 1)
                                    {
                                        System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                                        listInternalIdAdd.Add(pPolyline.getInternalId());

                                        AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                                        m_nSvgIndex,
                                                        listInternalIdAdd);
                                    }

                                    // The create event is raised only after FinishEleAttr and
                                    // SvgEnd, so listeners see the element with all its attributes
                                    // set.
                                    pPolyline.raiseCreateEvent();
                                }
                                break;
                                #endregion
                            // The cases below repeat the plain polyline steps with a different
                            // element class from m_svg: the same points, stroke rules, undo entry
                            // for a single stroke and create event.
                            case 1:
                                #region 生成荧光笔SVG多边形
                                SvgSolidPolyline pSolidPolyline = m_svg.AddSolidPolyline(pGroupOrPolyline);

                                if (pSolidPolyline != null)
                                {
                                    pSolidPolyline.Points = pointString;

                                    if (m_bPolylineBrush[indexPen])
                                    {
                                        pSolidPolyline.Stroke = m_colorStrokeBrush[indexPen];
                                        pSolidPolyline.StrokeOpacity = "125";
                                        pSolidPolyline.StrokeWidth = m_widthStrokeBrush[indexPen].ToString(MainForm.localFormatProvider);
                                    }
                                    else
                                    {
                                        pSolidPolyline.Stroke = m_colorStroke[indexPen];
                                        pSolidPolyline.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                    }

                                    pSolidPolyline.FinishEleAttr();
                                    pSolidPolyline.SvgEnd();

                                    if (nCount == 1)
                                    {
                                        System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                                        listInternalIdAdd.Add(pSolidPolyline.getInternalId());

                                        AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                                        m_nSvgIndex,
                                                        listInternalIdAdd);
                                    }

                                    pSolidPolyline.raiseCreateEvent();
                                }
                                break;
                                #endregion
                            case 2:
                                #region 生成渐变多边形
                                SvgLinearGradientPolyline pLinearGradientPolyline = m_svg.AddLinearGradientPolyline(pGroupOrPolyline);

                                if (pLinearGradientPolyline != null)
                                {
                                    pLinearGradientPolyline.Points = pointString;

                                    if (m_bPolylineBrush[indexPen])
                                    {
                                        pLinearGradientPolyline.Stroke = m_colorStrokeBrush[indexPen];
                                        pLinearGradientPolyline.StrokeOpacity = "125";
                                        pLinearGradientPolyline.StrokeWidth = m_widthStrokeBrush[indexPen].ToString(MainForm.localFormatProvider);
                                    }
                                    else
                                    {
                                        pLinearGradientPolyline.Stroke = m_colorStroke[indexPen];
                                        pLinearGradientPolyline.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                    }

                                    pLinearGradientPolyline.FinishEleAttr();
                                    pLinearGradientPolyline.SvgEnd();

                                    if (nCount == 1)
                                    {
                                        System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                                        listInternalIdAdd.Add(pLinearGradientPolyline.getInternalId());

                                        AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                                        m_nSvgIndex,
                                                        listInternalIdAdd);
                                    }

                                    pLinearGradientPolyline.raiseCreateEvent();
                                }
                                break;
                                #endregion
                            case 3:
                                #region 生成纹理彩笔多边形
                                SvgTextureColorPolyline pTextureColorPolyline =
                                        m_svg.AddTextureColorPolyline(pGroupOrPolyline);

                                if (pTextureColorPolyline != null)
                                {
                                    pTextureColorPolyline.Points = pointString;

                                    if (m_bPolylineBrush[indexPen])
                                    {
                                        pTextureColorPolyline.Stroke = m_colorStrokeBrush[indexPen];
                                        pTextureColorPolyline.StrokeOpacity = "125";
                                        pTextureColorPolyline.StrokeWidth = m_widthStrokeBrush[indexPen].ToString(MainForm.localFormatProvider);
                                    }
                                    else
                                    {
                                        pTextureColorPolyline.Stroke = m_colorStroke[indexPen];
                                        pTextureColorPolyline.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                    }

                                    pTextureColorPolyline.FinishEleAttr();
                                    pTextureColorPolyline.SvgEnd();

                                    if (nCount == 1)
                                    {
                                        System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                                        listInternalIdAdd.Add(pTextureColorPolyline.getInternalId());

                                        AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                                        m_nSvgIndex,
                                                        listInternalIdAdd);
                                    }

                                    pTextureColorPolyline.raiseCreateEvent();
                                }
                                break;
                                #endregion
                            case 4:
                                #region 生成彩蛋笔多边形
                                SvgRedYellowBluePolyline pRedYellowBluePolyline = m_svg.AddRedYellowBluePolyline(pGroupOrPolyline);

                                if (pRedYellowBluePolyline != null)
                                {
                                    pRedYellowBluePolyline.Points = pointString;

                                    if (m_bPolylineBrush[indexPen])
                                    {
                                        pRedYellowBluePolyline.Stroke = m_colorStrokeBrush[indexPen];
                                        pRedYellowBluePolyline.StrokeOpacity = "125";
                                        pRedYellowBluePolyline.StrokeWidth = m_widthStrokeBrush[indexPen].ToString(MainForm.localFormatProvider);
                                    }
                                    else
                                    {
                                        pRedYellowBluePolyline.Stroke = m_colorStroke[indexPen];
                                        pRedYellowBluePolyline.StrokeWidth = m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                    }

                                    pRedYellowBluePolyline.FinishEleAttr();
                                    pRedYellowBluePolyline.SvgEnd();

                                    if (nCount == 1)
                                    {
                                        System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                                        listInternalIdAdd.Add(pRedYellowBluePolyline.getInternalId());

                                        AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                                        m_nSvgIndex,
                                                        listInternalIdAdd);
                                    }

                                    pRedYellowBluePolyline.raiseCreateEvent();
                                }
                                break;
                                #endregion
                        }
                    }
                }

                // The old thumbnail is disposed before the new bitmap is stored at the same index
                // of the image list.
                m_mainForm.imageListToolBoxThumbnail.Images[m_nSvgIndex].Dispose();
                m_mainForm.imageListToolBoxThumbnail.Images[m_nSvgIndex] = bmpPolyline;

                // Tab 2 of the toolbox holds the page thumbnails; invalidating its list view makes
                // it repaint with the new image.
                ToolBoxTab tab = m_mainForm.toolBox.GetTab(2); //Svg3 是索引序号
                tab.ListV.Invalidate();

                // Same closing steps as the mode-polyline branch: bound the group, end it, and
                // record one undo entry for it.
                if (nCount > 1)
                {
                    (pGroupOrPolyline as SvgGroup).GetBoundingRect(); //Group生成后，出现图片抖动现象
                    pGroupOrPolyline.SvgEnd();

                    System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

                    listInternalIdAdd.Add(pGroupOrPolyline.getInternalId());

                    AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                    m_nSvgIndex,
                                    listInternalIdAdd);
                }

                // Refreshing the toolbox repaints it; the pen and Graphics are released only after
                // all drawing is done.
                m_bIsDirty = true; //保存提示框
                m_mainForm.toolBox.Refresh();

                //内存释放
                pen.Dispose();
                g.Dispose();

                // Clearing both lists ends the stroke set for this pen; the next call sees zero
                // strokes until new points are collected.
                m_polygonAnyList[indexPen].Clear();
                m_polygonPointList[indexPen].Clear();

                return true;
            }

            return false;
        }

        /// <summary>
        /// The state is kept per pen; it decides which branch CreatePolylineElement takes for that
        /// pen.
        /// </summary>
        public void SetDocState(OperationState eState, int indexPen)
        {
            m_eDocState[indexPen] = eState;
        }

        // 动画图像换帧时由ImageAnimator的线程调用，回到界面线程重画画板
        public void OnFramedChanged()
        {
            TracePanel panel = m_mainForm.tracePanel;
            // BeginInvoke needs a window handle, so nothing is queued until the panel has one;
            // being asynchronous, it also leaves the animator thread unblocked.
            if (panel != null && panel.IsHandleCreated)
            {
                panel.BeginInvoke(new MethodInvoker(panel.Invalidate));
            }
        }

        /// <summary>
        /// Resets the document to no pages: clears the file name, deletes every page's elements,
        /// empties m_SvgList and drops the current page. Afterwards m_parentSvgEle is null, so the
        /// DocAddSvgImageEle methods return -1 until CreateSvg runs. The undo list and m_nSvgIndex
        /// are left unchanged. Always returns true.
        /// </summary>
        public bool ClearSvg()
        {
            m_sFileName = "";

            if (m_SvgList.Count > 0) //新增清空SVG方法，将删掉的SVG释放掉
            {
                for (int i = 0; i < m_SvgList.Count; i++)
                {
                    (m_SvgList[i] as SvgDoc).DelAllElements();
                }
            }

            m_SvgList.Clear();

            // Stops the current page's image animation before the reference is dropped.
            if (m_svg != null)
            {
                m_svg.StopAnimatorImage();
            }
            m_svg = null;
            m_parentSvgEle = null;
            m_parentBackSvgEle = null;

            return true;
        }

        /// <summary>
        /// Creates a new page and makes it current. nIndexSvg may equal m_SvgList.Count to append;
        /// a larger value returns false. A smaller index inserts, moving later pages up by one. The
        /// page root takes m_nSvgWidth and m_nSvgHeight, and the page's top and bottom groups
        /// become the parents for new elements.
        /// </summary>
        public bool CreateSvg(int nIndexSvg)
        {
            int nCount = m_SvgList.Count;
            if (nIndexSvg > nCount)
            {
                return false;
            }

            SvgDoc svg = new SvgDoc();

            // The first image in imageListMisc is handed to the new page before its document is
            // created.
            svg.SetImageLinkTarge(m_mainForm.imageListMisc.Images[0]);

            if (svg != null && svg.CreateNewDocument() != null)
            {
                // Equal to the count means append; e.g. with 3 pages, index 3 adds a fourth page
                // and index 1 inserts before the old second page.
                if (nIndexSvg == nCount)
                {
                    m_SvgList.Add(svg);
                }
                else
                {
                    m_SvgList.Insert(nIndexSvg, svg);
                }
                // The previous page's animator is stopped; the new page's animator is not started
                // here.
                if (m_svg != null)
                {
                    m_svg.StopAnimatorImage();
                }
                m_svg = svg;

                //问题：杂波视频在回放时会循环播放，播放到一定时间后，视频开始错帧，应当是杂波视频的帧速度原因
                //解决方案：在每一画布中创建视频SVG以后，设置一个全局监听
                m_svg.SetFrameChangedDelegate(new SvgDoc.OnFrameChangedDelegate(this.OnFramedChanged));
                // The new page becomes current by its index in m_SvgList.
                m_nSvgIndex = nIndexSvg;

                // Width and height are written with localFormatProvider so the SVG text is the
                // same on every culture.
                m_svg.GetSvgRoot().Width = m_nSvgWidth.ToString(MainForm.localFormatProvider);
                m_svg.GetSvgRoot().Height = m_nSvgHeight.ToString(MainForm.localFormatProvider);
                m_parentSvgEle = m_svg.GetSvgTopGroup();
                m_parentBackSvgEle = m_svg.GetSvgBottomGroup();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes page nIndexSvg and moves to the page now at that position, or to the last page
        /// if the removed one was last. The index is passed by reference so the caller learns which
        /// page became current. Returns false when the index is past the end.
        /// </summary>
        public bool DeleteSvg(ref int nIndexSvg)
        {
            int nCount = m_SvgList.Count;

            if (nIndexSvg >= nCount)
            {
                return false;
            }

            // The undo entry is recorded while the page is still in the list at that index.
            AddCancelStruct(CancelOperStruct._CancelOperType._SvgDocDelete, nIndexSvg, null);

            (m_SvgList[nIndexSvg] as SvgDoc).DelAllElements();
            m_SvgList.RemoveAt(nIndexSvg);

            nCount = m_SvgList.Count;

            // Clamping to the new last page: with 3 pages, deleting index 2 leaves 2 pages and the
            // current index becomes 1; deleting index 0 keeps index 0, now the old second page.
            if (nIndexSvg >= nCount)
            {
                nIndexSvg = nCount - 1;
            }
            if (m_svg != null)
            {
                m_svg.StopAnimatorImage();
            }
            // Stops the old page's animation and starts the new one's, so only the current page
            // animates.
            m_svg = (SvgDoc)m_SvgList[nIndexSvg];

            m_svg.StartAnimatorImage();
            m_nSvgIndex = nIndexSvg;

            m_parentSvgEle = m_svg.GetSvgTopGroup();
            m_parentBackSvgEle = m_svg.GetSvgBottomGroup();

            return true;
        }

        /// <summary>
        /// Moves the page at nDrag to position nDrop, sliding the pages in between by one place.
        /// Both indexes must lie in 0 to Count-1. m_svg still points to the same page object, but
        /// m_nSvgIndex is not updated here. Returns false for an index out of range, otherwise
        /// true.
        /// </summary>
        public bool DragDropSvgDoc(int nDrag, int nDrop)
        {
            int nCount = m_SvgList.Count;

            if (nDrag >= nCount || nDrag < 0)
            {
                return false;
            }

            if (nDrop >= nCount || nDrop < 0)
            {
                return false;
            }

            // Moving forward shifts the pages in between down; e.g. A B C D with drag 0 and drop 2
            // gives B C A D.
            if (nDrag < nDrop)
            {
                SvgDoc dragG = (SvgDoc)m_SvgList[nDrag];

                for (int i = nDrag; i < nDrop; i++)
                {
                    m_SvgList[i] = m_SvgList[i + 1];
                }
                m_SvgList[nDrop] = dragG;
            }
            else
            {
                // Moving back shifts the pages in between up; e.g. A B C D with drag 3 and drop 1
                // gives A D B C. Equal indexes leave the list unchanged.
                SvgDoc dragG = (SvgDoc)m_SvgList[nDrag];

                for (int i = nDrag; i > nDrop; i--)
                {
                    m_SvgList[i] = m_SvgList[i - 1];
                }
                m_SvgList[nDrop] = dragG;
            }

            return true;
        }

        /// <summary>
        /// Tells whether the current page is blank: a white background and no child in either the
        /// bottom or the top group.
        /// </summary>
        public bool IsCurEmptySvgDocument()
        {
            // With no current page the answer is false, not true.
            if (null == m_svg)
            {
                return false;
            }

            // Any background fill other than white counts as content, even with no elements.
            if (m_svg.GetSvgBkColorRect().Fill != Color.White)
            {
                return false;
            }

            if (null != m_svg.GetSvgBottomGroup().getChild())
            {
                return false;
            }

            if (null != m_svg.GetSvgTopGroup().getChild())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Switches to page nIndexSvg, stopping the old page's animation and starting the new
        /// one's, and makes its top and bottom groups the parents for new elements. Only the upper
        /// bound is checked; an index at or past the count returns false.
        /// </summary>
        public bool SetCurSvg(int nIndexSvg)
        {
            int nCount = m_SvgList.Count;

            if (nIndexSvg >= nCount)
            {
                return false;
            }
            if (m_svg != null)
            {
                m_svg.StopAnimatorImage();
            }
            m_svg = (SvgDoc)m_SvgList[nIndexSvg];

            if (m_svg != null)
            {
                m_svg.StartAnimatorImage();
            }
            m_nSvgIndex = nIndexSvg;

            m_parentSvgEle = m_svg.GetSvgTopGroup();
            m_parentBackSvgEle = m_svg.GetSvgBottomGroup();

            return true;
        }

        /// <summary>
        /// Adds an image to the current page centred on (xCenter, yCenter) at its natural size,
        /// records an undo entry and returns the element's internal id, or -1 if there is no
        /// current page or the element could not be made. ClearSvg, CreateSvg, SetCurSvg and
        /// DeleteSvg set or clear m_parentSvgEle together with m_svg, which is why only the parent
        /// is checked.
        /// </summary>
        public int DocAddSvgImageEle(Image im, float xCenter, float yCenter)
        {
            if (m_parentSvgEle == null)
            {
                return -1;
            }

            int nInternalId = -1;
            float x = 0;
            float y = 0;

            SvgImage pSvgImage = m_svg.AddImage(m_parentSvgEle);

            if (pSvgImage == null)
            {
                return -1;
            }

            pSvgImage.EncodeWithImage(im);
            // The image is disposed right after encoding, so the caller gives up ownership and
            // must not use it afterwards.
            im.Dispose();

            // The top-left corner is the centre minus half the size; the halving is done on the
            // integer width and height before the float subtraction, so a 101 by 61 image centred
            // at (200, 150) goes to (150, 120).
            x = xCenter - pSvgImage.imgElement.Width / 2;
            y = yCenter - pSvgImage.imgElement.Height / 2;

            pSvgImage.X = x.ToString(MainForm.localFormatProvider);
            pSvgImage.Y = y.ToString(MainForm.localFormatProvider);

            int nW = pSvgImage.imgElement.Width;
            int nH = pSvgImage.imgElement.Height;

            pSvgImage.Width = nW.ToString(MainForm.localFormatProvider);
            pSvgImage.Height = nH.ToString(MainForm.localFormatProvider);

            pSvgImage.FinishEleAttr();

            nInternalId = pSvgImage.getInternalId();

            System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

            listInternalIdAdd.Add(nInternalId);

            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                            m_nSvgIndex,
                            listInternalIdAdd);

            return nInternalId;
        }

        /// <summary>
        /// Same as the centred overload, but the image goes at (0, 0) at its own size; the passed
        /// image is also disposed after encoding.
        /// </summary>
        public int DocAddSvgImageEle(Image im)
        {
            if (m_parentSvgEle == null)
            {
                return -1;
            }

            int nInternalId = -1;
            int x = 0;
            int y = 0;

            SvgImage pSvgImage = m_svg.AddImage(m_parentSvgEle);

            if (pSvgImage == null)
            {
                return -1;
            }

            pSvgImage.EncodeWithImage(im);
            im.Dispose();

            x = 0;
            y = 0;

            pSvgImage.X = x.ToString(MainForm.localFormatProvider);
            pSvgImage.Y = y.ToString(MainForm.localFormatProvider);

            int nW = pSvgImage.imgElement.Width;
            int nH = pSvgImage.imgElement.Height;

            pSvgImage.Width = nW.ToString(MainForm.localFormatProvider);
            pSvgImage.Height = nH.ToString(MainForm.localFormatProvider);

            pSvgImage.FinishEleAttr();

            nInternalId = pSvgImage.getInternalId();

            System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

            listInternalIdAdd.Add(nInternalId);

            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                            m_nSvgIndex,
                            listInternalIdAdd);

            return nInternalId;
        }

        /// <summary>
        /// Adds an image read from a file at (0, 0) at its own size, with an undo entry; returns
        /// the internal id or -1. No Image object is passed in, so nothing is disposed here.
        /// </summary>
        public int DocAddSvgImageEle(string strFileName)
        {
            if (m_parentSvgEle == null)
            {
                return -1;
            }

            int nInternalId = -1;
            int x = 0;
            int y = 0;

            SvgImage pSvgImage = m_svg.AddImage(m_parentSvgEle);

            if (pSvgImage == null)
            {
                return -1;
            }

            // The size used below is the one the element reports after encoding from the file.
            pSvgImage.EncodeWithString(strFileName);

            x = 0;
            y = 0;

            pSvgImage.X = x.ToString(MainForm.localFormatProvider);
            pSvgImage.Y = y.ToString(MainForm.localFormatProvider);
            int nW = pSvgImage.imgElement.Width;
            int nH = pSvgImage.imgElement.Height;

            pSvgImage.Width = nW.ToString(MainForm.localFormatProvider);
            pSvgImage.Height = nH.ToString(MainForm.localFormatProvider);

            pSvgImage.FinishEleAttr();

            nInternalId = pSvgImage.getInternalId();

            System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

            listInternalIdAdd.Add(nInternalId);

            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                            m_nSvgIndex,
                            listInternalIdAdd);

            return nInternalId;
        }

        /// <summary>
        /// Like the file overload, but the image's top-left corner is placed at (xPos, yPos)
        /// instead of the origin.
        /// </summary>
        public int DocAddSvgImageEle(string strFileName, int xPos, int yPos)
        {
            if (m_parentSvgEle == null)
            {
                return -1;
            }

            int nInternalId = -1;
            int x = 0;
            int y = 0;

            SvgImage pSvgImage = m_svg.AddImage(m_parentSvgEle);

            if (pSvgImage == null)
            {
                return -1;
            }

            pSvgImage.EncodeWithString(strFileName);

            x = xPos;
            y = yPos;

            pSvgImage.X = x.ToString(MainForm.localFormatProvider);
            pSvgImage.Y = y.ToString(MainForm.localFormatProvider);
            int nW = pSvgImage.imgElement.Width;
            int nH = pSvgImage.imgElement.Height;

            pSvgImage.Width = nW.ToString(MainForm.localFormatProvider);
            pSvgImage.Height = nH.ToString(MainForm.localFormatProvider);

            pSvgImage.FinishEleAttr();

            nInternalId = pSvgImage.getInternalId();

            System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

            listInternalIdAdd.Add(nInternalId);

            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                            m_nSvgIndex,
                            listInternalIdAdd);

            return nInternalId;
        }

        /// <summary>
        /// Adds an image from a file at (0, 0) stretched to the trace panel's current width and
        /// height, whatever the image's own size, and records an undo entry; returns the internal
        /// id or -1.
        /// </summary>
        public int DocAddSvgImageEleFromPpt(string strFileName)
        {
            if (m_parentSvgEle == null)
            {
                return -1;
            }

            int nInternalId = -1;
            int x = 0;
            int y = 0;

            SvgImage pSvgImage = m_svg.AddImage(m_parentSvgEle);

            if (pSvgImage == null)
            {
                return -1;
            }

            pSvgImage.EncodeWithString(strFileName);

            x = 0;
            y = 0;

            pSvgImage.X = x.ToString(MainForm.localFormatProvider);
            pSvgImage.Y = y.ToString(MainForm.localFormatProvider);
            // The panel's size at call time is written as the element size, so the image fills the
            // visible drawing area.
            int nW = m_mainForm.tracePanel.Width;
            int nH = m_mainForm.tracePanel.Height;

            pSvgImage.Width = nW.ToString(MainForm.localFormatProvider);
            pSvgImage.Height = nH.ToString(MainForm.localFormatProvider);

            pSvgImage.FinishEleAttr();

            nInternalId = pSvgImage.getInternalId();

            System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

            listInternalIdAdd.Add(nInternalId);

            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                            m_nSvgIndex,
                            listInternalIdAdd);

            return nInternalId;
        }

        /// <summary>
        /// Same as the file version but takes an Image, which is disposed after encoding; the
        /// element is sized to the trace panel.
        /// </summary>
        public int DocAddSvgImageElePptImg(Image im)
        {
            if (m_parentSvgEle == null)
            {
                return -1;
            }

            int nInternalId = -1;
            int x = 0;
            int y = 0;

            SvgImage pSvgImage = m_svg.AddImage(m_parentSvgEle);

            if (pSvgImage == null)
            {
                return -1;
            }

            pSvgImage.EncodeWithImage(im);
            im.Dispose();

            x = 0;
            y = 0;

            pSvgImage.X = x.ToString(MainForm.localFormatProvider);
            pSvgImage.Y = y.ToString(MainForm.localFormatProvider);
            int nW = m_mainForm.tracePanel.Width;
            int nH = m_mainForm.tracePanel.Height;

            pSvgImage.Width = nW.ToString(MainForm.localFormatProvider);
            pSvgImage.Height = nH.ToString(MainForm.localFormatProvider);

            pSvgImage.FinishEleAttr();

            nInternalId = pSvgImage.getInternalId();

            System.Collections.ArrayList listInternalIdAdd = new System.Collections.ArrayList();

            listInternalIdAdd.Add(nInternalId);

            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                            m_nSvgIndex,
                            listInternalIdAdd);

            return nInternalId;
        }

        /// <summary>
        /// Records an undo entry for page nSvgIndex. Only _SvgEleRubber entries are stored; any
        /// other type, or an index outside the page list, returns false and stores nothing. The
        /// three lists are copied item by item into new lists on the entry, so the caller can reuse
        /// or clear its own lists afterwards.
        /// </summary>
        public bool AddCancelStruct(CancelOperStruct._CancelOperType type, int nSvgIndex,
            ArrayList lstAddSvgElementId, ArrayList lstDelSvgElementId, ArrayList lstDelSvgElementXML)
        {
            // The page index must name an existing page; it is stored on the entry so undo acts on
            // the right page.
            if (nSvgIndex >= m_SvgList.Count || nSvgIndex < 0)
            {
                return false;
            }

            CancelOperStruct pCancelStruct = new CancelOperStruct();

            if (pCancelStruct != null)
            {
                pCancelStruct.m_type = type; //此处输入类型，实现多种操作的Undo与Redo均走同样流程
                pCancelStruct.m_nSvgDocIndex = nSvgIndex;

                if (type == CancelOperStruct._CancelOperType._SvgEleRubber)
                {
                    SvgDoc svgDoc = (SvgDoc)m_SvgList[nSvgIndex];
                    pCancelStruct.m_lstAddSvgElementId = new ArrayList();
                    pCancelStruct.m_lstDelSvgElementId = new ArrayList();
                    pCancelStruct.m_lstDelSvgElementXML = new ArrayList();

                    for (int i = 0; i < lstAddSvgElementId.Count; i++)
                    {
                        pCancelStruct.m_lstAddSvgElementId.Add(lstAddSvgElementId[i]);
                    }

                    // Deleted ids and their XML are copied in pairs by position, so
                    // lstDelSvgElementXML needs at least as many items as lstDelSvgElementId.
                    for (int i = 0; i < lstDelSvgElementId.Count; i++)
                    {
                        pCancelStruct.m_lstDelSvgElementId.Add(lstDelSvgElementId[i]);
                        pCancelStruct.m_lstDelSvgElementXML.Add(lstDelSvgElementXML[i]);
                    }
                }
                else
                {
                    // Only eraser entries get here.
                    return false;
                }

                //添加到CancelList中
                if (10 == m_nCancelNum)
                {
                    // With ten entries already stored, everything shifts down one place, dropping
                    // the oldest at index 0, and the new entry goes into slot 9; e.g. e0 to e9
                    // plus e10 becomes e1 to e10.
                    for (int i = 0; i < m_CancelList.Count - 1; i++)
                    {
                        m_CancelList[i] = m_CancelList[i + 1];
                    }
                    m_CancelList[m_nCancelNum - 1] = pCancelStruct;
                }
                else
                {
                    // Below the cap the counter and the list grow together, so m_nCancelNum stays
                    // equal to m_CancelList.Count.
                    m_nCancelNum++;
                    m_CancelList.Add(pCancelStruct);
                }

                if (m_nCancelNum > 0)
                {
                    // Any stored entry enables the undo button.
                    m_mainForm.tbUpUndo_new.Enabled = true;
                }
            }

            return true;
        }
    }
}
