/*
 * Handles the form's drop-down toolbar menus. Owner-drawn Paint handlers draw a small preview
 * inside each menu item: a polygon outline, a line of a given width, or a peaked stroke in one
 * brush style. Click handlers turn the user's choice into drawing state. They clear m_bRamble,
 * store the choice in a field such as m_nCurPolygonSides, SvgSpecialPenType or the document's
 * per-camera stroke widths, then pass it on to ToolBarDownPolygon, ToolBarDownPolyline,
 * ToolBarDownRect or ToolBarDownLine. When tbUpMultiPen_new is checked, several tool switches
 * register multi-pen input again with the form and trace panel handles. Other items start external
 * programs, either directly or by posting a message to a window that is already open, and a timer
 * cycles the stroke opacity of laser-pointer elements.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

using System.Drawing.Drawing2D;
using System.Drawing.Text;//for Antializiation
using System.Threading;
using System.Runtime;

namespace TraceBook
{
    public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
    {
        #region New Style Toolbar(2011.07.08)
        /// <summary>
        /// Vertices lie in a box that starts 27 pixels in from the clip rectangle's left edge and
        /// is Width - 35 wide, which leaves a 27-pixel gap on the left and 8 on the right. For a
        /// 100x22 clip at the origin, integer division gives an apex at (59, 2), side points at y =
        /// 44/5 = 8 on x 92 and x 27, and base corners at (79, 20) and (40, 20).
        /// </summary>
        private void menuItemPolygon5_new_Paint(object sender, PaintEventArgs e)
        {
            PointF[] aryPoints = new PointF[5];
            aryPoints[0].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 2;
            aryPoints[0].Y = e.ClipRectangle.Top + 2;

            aryPoints[1].X = e.ClipRectangle.Left + 27 + e.ClipRectangle.Width - 35;
            aryPoints[1].Y = e.ClipRectangle.Height * 2 / 5;

            aryPoints[2].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) * 4 / 5;
            aryPoints[2].Y = e.ClipRectangle.Bottom - 2;
            aryPoints[3].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 5;
            aryPoints[3].Y = e.ClipRectangle.Bottom - 2;

            aryPoints[4].X = e.ClipRectangle.Left + 27;
            aryPoints[4].Y = e.ClipRectangle.Height * 2 / 5;
        
            // The pen wraps a GDI+ object, so it is disposed as soon as the outline has been
            // drawn, on every repaint.
            Pen myPen = new Pen(Color.Black, 2);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(myPen,aryPoints);
            myPen.Dispose();
        }

        /// <summary>
        /// The hexagon has a top and a bottom point on the box's centre line and two vertical sides
        /// on the box edges, spanning Height/3 to Height*2/3. For a 22-pixel-high item those are y
        /// 7 and 14, with the tips at y 2 and 20.
        /// </summary>
        private void menuItemPolygon6_new_Paint(object sender, PaintEventArgs e)
        {
            PointF[] aryPoints = new PointF[6];
            aryPoints[0].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 2;
            aryPoints[0].Y = e.ClipRectangle.Top+2;

            aryPoints[1].X = e.ClipRectangle.Left + 27 + e.ClipRectangle.Width - 35;
            aryPoints[1].Y = e.ClipRectangle.Height / 3;

            aryPoints[2].X = e.ClipRectangle.Left + 27 + e.ClipRectangle.Width - 35;
            aryPoints[2].Y = e.ClipRectangle.Height * 2/3;

            aryPoints[3].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 2;
            aryPoints[3].Y = e.ClipRectangle.Bottom-2;

            aryPoints[4].X = e.ClipRectangle.Left + 27;
            aryPoints[4].Y = e.ClipRectangle.Height * 2/3;

            aryPoints[5].X = e.ClipRectangle.Left + 27;
            aryPoints[5].Y = e.ClipRectangle.Height / 3;
             Pen myPen = new Pen(Color.Black, 2);
             e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
             e.Graphics.DrawPolygon(myPen, aryPoints);
             myPen.Dispose();
        }

        /// <summary>
        /// Shared click handler for the four polygon items. It maps the sender to a side count and
        /// checks the matching item that has no _new suffix. It calls ToolBarDownPolygon only when
        /// the sender matched one of the four items.
        /// </summary>
        private void ToolBarDownPolygonSetSidesNew(object sender, EventArgs e)
        {
            // m_bRamble is cleared before the guards, so even a click that is then ignored resets
            // it.
            m_bRamble = false;
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;
            // With no document loaded the handler stops here, leaving the side count and check
            // marks as they were.
            if (traceBookDoc == null)
                return;

            // POLYGON_SIZE_0 marks "no match". It is tested at the end so that an unrecognised
            // sender never switches the tool.
            m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_0;
            ResetPolygonMenuNewState();
            if (item == menuItemPolygon3_new)
            {
                m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_3;
                menuItemPolygon3.Checked = true;
            }
            else if (item == menuItemPolygon4_new)
            {
                m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_4;
                menuItemPolygon4.Checked = true;
            }
            else if (item == menuItemPolygon5_new)
            {
                m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_5;
                menuItemPolygon5.Checked = true;
            }
            else if (item == menuItemPolygon6_new)
            {
                m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_6;
                menuItemPolygon6.Checked = true;
            }

            // Reached with a real side count only when one of the four branches above matched.
            if (m_nCurPolygonSides != TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_0)
            {
                ToolBarDownPolygon(m_nCurPolygonSides);
            }	
	    }

        /// <summary>
        /// Clears the check marks on all four _new polygon items.
        /// </summary>
        private void ResetPolygonMenuNewState()
        {
            menuItemPolygon3_new.Checked = false;
            menuItemPolygon4_new.Checked = false;
            menuItemPolygon5_new.Checked = false;
            menuItemPolygon6_new.Checked = false;
        }

        /// <summary>
        /// Direct click path for the triangle item: it sets three sides and switches the tool
        /// without touching any check marks.
        /// </summary>
        private void menuItemPolygon3_new_Click(object sender, EventArgs e)
        {
            m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_3;
            ToolBarDownPolygon(m_nCurPolygonSides);
        }

        private void menuItemPolygon4_new_Click(object sender, EventArgs e)
        {
        }      

        /// <summary>
        /// Direct click path for the pentagon item, set up the same way as the triangle handler
        /// above.
        /// </summary>
        private void menuItemPolygon5_new_Click(object sender, EventArgs e)
        {
            m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_5;
            ToolBarDownPolygon(m_nCurPolygonSides);
        }

        private void menuItemPolygon6_new_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws a horizontal line at mid-height across the same box the polygon previews use. For
        /// a 100x22 clip it runs from (27, 11) to (92, 11). The pen widths 1, 3, 5, 7 and 9 in
        /// these five handlers match the widths ToolBarDownPenWidthNew assigns to the same items,
        /// so each preview shows the stroke it selects.
        /// </summary>
        private void menuItemPixel1_new_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left+27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X+e.ClipRectangle.Width-35, e.ClipRectangle.Height / 2);
            Pen myPen = new Pen(Color.Black, 1);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p2);
            myPen.Dispose();
        }

        private void menuItemPixel2_new_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left+27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X+e.ClipRectangle.Width -35, e.ClipRectangle.Height / 2);
            Pen myPen = new Pen(Color.Black, 3);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p2);
            myPen.Dispose();
        }

        private void menuItemPixel3_new_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left + 27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X + e.ClipRectangle.Width-35, e.ClipRectangle.Height / 2);
            Pen myPen = new Pen(Color.Black, 5);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p2);
            myPen.Dispose();
        }
        
        private void menuItemPixel5_new_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left + 27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X + e.ClipRectangle.Width-35, e.ClipRectangle.Height / 2);
            Pen myPen = new Pen(Color.Black, 7);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p2);
            myPen.Dispose();
        }

        private void menuItemPixel6_new_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left + 27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Pen myPen = new Pen(Color.Black, 9);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p2);
            myPen.Dispose();
        }

        /// <summary>
        /// Shared click handler for the pen-width items. It maps the sender to width 1, 3, 5, 7 or
        /// 9 and copies the check mark to the _right item with the same number, so both menus
        /// agree. For each of the four camera slots it then finishes any polyline in progress,
        /// stores the width, and restyles the selected elements when that slot is in the transform
        /// state.
        /// </summary>
        private void ToolBarDownPenWidthNew(object sender, EventArgs e)
        {
            m_bRamble = false;
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Zero means "no item matched". The width > 0 test below then skips all document
            // changes.
            int width = 0;
            if (item == null)
                return;
            if (traceBookDoc == null)
                return;

            // Both menus are cleared first, so after a matched click exactly one item in each
            // shows a check.
            ResetPixelMenuNewState();
            ResetPixelMenuRightState();//中间的菜单
            if (item == menuItemPixel1_new)
            {
                width = 1;
                menuItemPixel1_new.Checked = true;
                menuItemPixel1_right.Checked = true;
            }
            else if (item == menuItemPixel2_new)
            {
                width = 3;
                menuItemPixel2_new.Checked = true;
                menuItemPixel2_right.Checked = true;
            }
            else if (item == menuItemPixel3_new)
            {
                width = 5;
                menuItemPixel3_new.Checked = true;
                menuItemPixel3_right.Checked = true;
            }
            else if (item == menuItemPixel5_new)
            {
                width = 7;
                menuItemPixel5_new.Checked = true;
                menuItemPixel5_right.Checked = true;
            }
            else if (item == menuItemPixel6_new)
            {
                width = 9;
                menuItemPixel6_new.Checked = true;
                menuItemPixel6_right.Checked = true;
            }
            if (width > 0)
            {
                // Four is the fixed number of per-camera slots. m_eDocState, timerPolyline,
                // bMakePolylineTimerRunning, m_widthStroke and m_lstSelSvgID are all indexed with
                // it.
                for (int nCameraIdx = 0; nCameraIdx < 4; nCameraIdx++)
                {
                    if (traceBookDoc.m_eDocState[nCameraIdx] == TraceBookDoc.OperationState.STATE_POLYLINE || traceBookDoc.m_eDocState[nCameraIdx] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        // The timer is stopped, and the loop then sleeps in 10 ms steps until this
                        // slot's bMakePolylineTimerRunning flag is false. Only after that does
                        // CreatePolylineElement run, and the thumbnail is rebuilt once the element
                        // exists.
                        timerPolyline[nCameraIdx].Stop();
                        while (bMakePolylineTimerRunning[nCameraIdx])
                            System.Threading.Thread.Sleep(10);
                        traceBookDoc.CreatePolylineElement(nCameraIdx);
                        MakeThumbnailImage();
                    }

                    // The new width is stored for every slot, not only for slots that are drawing
                    // or have a selection.
                    traceBookDoc.m_widthStroke[nCameraIdx] = width;
                    if (traceBookDoc.m_eDocState[nCameraIdx] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                    {
                        // The selection count is read once and reused, both for the guard and for
                        // the loop bound.
                        int nCnt = tracePanel.m_lstSelSvgID[nCameraIdx].Count;
                    
                        // A single _SvgEleModify record covering the whole selection is added
                        // before any element changes. An empty selection adds no record.
                        if (nCnt > 0)
                            traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, m_nIndexSvg, tracePanel.m_lstSelSvgID[nCameraIdx]);
                    
                       for (int j = 0; j < nCnt; j++ )
                       {
                            // Selected IDs that no longer resolve to an element are skipped, not
                            // treated as errors.
                            int nID = (int)tracePanel.m_lstSelSvgID[nCameraIdx][j];
                            SVGLib.SvgElement element = traceBookDoc.m_svg.GetSvgElement(nID);
                            if (element != null)
                                SetElementStrokeWidth(element, width);
                        }
                    }             
                }
                // The panel is repainted once, after all four slots have been updated.
                tracePanel.Invalidate();

                // A gesture reset follows only when the recognition language is the gesture mode.
                if (m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
                    tracePanel.ocrResetGesture();
            }     
        }

        /// <summary>
        /// Unchecks all five _new width items. The handler calls this before it checks the chosen
        /// item.
        /// </summary>
        public void ResetPixelMenuNewState()
        {
            menuItemPixel1_new.Checked = false;
            menuItemPixel2_new.Checked = false;
            menuItemPixel3_new.Checked = false;
            menuItemPixel5_new.Checked = false;
            menuItemPixel6_new.Checked = false;
        }// 设置粗线条菜单状态

        /// <summary>
        /// Unchecks all five _right width items. The handler pairs this with ResetPixelMenuNewState
        /// so the two menus are cleared together.
        /// </summary>
        public void ResetPixelMenuRightState()
        {
            menuItemPixel1_right.Checked = false;
            menuItemPixel2_right.Checked = false;
            menuItemPixel3_right.Checked = false;
            menuItemPixel5_right.Checked = false;
            menuItemPixel6_right.Checked = false;
        }// 设置粗线条菜单状态

        /// <summary>
        /// These four brush-style items set SvgSpecialPenType to 1 (solid), 2 (gradient), 3
        /// (texture) or 4 (red-yellow-blue) and then switch to the polyline tool.
        /// tbDownPen_new_Click and the hand pen set it back to 0.
        /// </summary>
        private void toolStripMenuItem_SolidBrushType_Click(object sender, EventArgs e)
        {
            SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 1;
            ToolBarDownPolyline(-1);
        }

        private void toolStripMenuItem_LinearGradientBrushType_Click(object sender, EventArgs e)
        {
            SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 2;
            ToolBarDownPolyline(-1);
        }

        private void toolStripMenuItem_TextureColorType_Click(object sender, EventArgs e)
        {
            SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 3;
            ToolBarDownPolyline(-1);
        }

        private void toolStripMenuItem_RedYellowBlueType_Click(object sender, EventArgs e)
        {
            SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 4;
            ToolBarDownPolyline(-1);
        }

        /// <summary>
        /// Draws an inverted V from the left mid-point up to a peak and down to the right
        /// mid-point, with a 15-pixel dark grey pen. For a 100x22 clip the peak is at (59, 4),
        /// because 22/5 = 4. Round joins and caps keep the thick corner and ends smooth.
        /// </summary>
        private void toolStripMenuItem_SolidBrushType_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left + 27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Point p3 = new Point(p1.X + (e.ClipRectangle.Width - 35) / 2, e.ClipRectangle.Height / 5);
            Pen myPen = new Pen(Color.FromArgb(51,51,51), 15);
            myPen.LineJoin = LineJoin.Round;
            myPen.StartCap = LineCap.Round;
            myPen.EndCap = LineCap.Round;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p3);
            e.Graphics.DrawLine(myPen, p3, p2);
            myPen.Dispose();
        }

        private void toolStripMenuItem_LinearGradientBrushType_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left+27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X+e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Point p3 = new Point(p1.X+(e.ClipRectangle.Width - 35) / 2, e.ClipRectangle.Height / 5);
            // The gradient runs across a 10x10 span from the origin, and a LinearGradientBrush
            // tiles by default. The 15-pixel stroke therefore shows repeated pink-to-blue bands
            // rather than one fade.
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new Point(0,0), new Point(10,10), Color.FromArgb(255, 0, 128), Color.FromArgb(0, 0, 255));//循环线性渐变背景刷
            Pen myPen = new Pen(linearGradientBrush, 15);
            linearGradientBrush.Dispose();
            myPen.LineJoin = LineJoin.Round;
            myPen.StartCap = LineCap.Round;
            myPen.EndCap = LineCap.Round;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p3);
            e.Graphics.DrawLine(myPen, p3, p2);
            myPen.Dispose();
        }

        private void toolStripMenuItem_TextureColorType_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left + 27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Point p3 = new Point(p1.X + (e.ClipRectangle.Width - 35) / 2, e.ClipRectangle.Height / 5);
            // The texture is loaded from Color.jpg in the startup folder on every repaint. If that
            // file is missing, the Bitmap constructor throws inside the Paint handler.
            TextureBrush textureBrush = new TextureBrush(new Bitmap(System.IO.Path.Combine(Application.StartupPath, "Color.jpg")));
            Pen myPen = new Pen(textureBrush, 15);//图片画笔
            textureBrush.Dispose();
            myPen.LineJoin = LineJoin.Round;
            myPen.StartCap = LineCap.Round;
            myPen.EndCap = LineCap.Round;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPen, p1, p3);
            e.Graphics.DrawLine(myPen, p3, p2);
            myPen.Dispose();
        }

        private void toolStripMenuItem_RedYellowBlueType_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            Point p1 = new Point(rect.Left + 27, e.ClipRectangle.Height / 2);
            Point p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Point p3 = new Point(p1.X + (e.ClipRectangle.Width - 35) / 2, e.ClipRectangle.Height / 5);
            // Three pens of widths 15, 10 and 5 are drawn over the same path from widest to
            // narrowest. Each narrower stroke lands on top of the wider one, giving blue outer
            // edges, yellow bands and a red centre. Changing the draw order would hide the
            // narrower colours.
            Pen myPenRed = new Pen(Color.Red, 5);
            Pen myPenYellow = new Pen(Color.Yellow, 10);
            Pen myPenBlue = new Pen(Color.Blue, 15);
            myPenBlue.LineJoin = LineJoin.Round;
            myPenBlue.StartCap = LineCap.Round;
            myPenBlue.EndCap = LineCap.Round;
            myPenYellow.LineJoin = LineJoin.Round;
            myPenYellow.StartCap = LineCap.Round;
            myPenYellow.EndCap = LineCap.Round;
            myPenRed.LineJoin = LineJoin.Round;
            myPenRed.StartCap = LineCap.Round;
            myPenRed.EndCap = LineCap.Round;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(myPenBlue, p1, p3);
            e.Graphics.DrawLine(myPenBlue, p3, p2);
            e.Graphics.DrawLine(myPenYellow, p1, p3);
            e.Graphics.DrawLine(myPenYellow, p3, p2);
            e.Graphics.DrawLine(myPenRed, p1, p3);
            e.Graphics.DrawLine(myPenRed, p3, p2);
            myPenBlue.Dispose();
            myPenYellow.Dispose();
            myPenRed.Dispose();
        }

        /// <summary>
        /// Reads PenCount from the MultiPen section of the INI file at str_IniPath, with an empty
        /// default and a 500-character buffer. "1" sets m_bIsMultiPen to false and returns true.
        /// "2" sets it to true and returns false. Any other value, or a missing key, leaves
        /// m_bIsMultiPen unchanged and returns false.
        /// </summary>
        private bool IsMultiPen()
        {
            bool bSinglePeb = false;
            string Section = "MultiPen";
            string Key = "PenCount";
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(Section, Key, "", temp, 500, str_IniPath);             
            if (temp.ToString() == "1")
            {
                bSinglePeb = true;
                m_bIsMultiPen = false;
            }
            else if (temp.ToString() == "2")
                m_bIsMultiPen = true;
            return bSinglePeb;                 
        }

        /// <summary>
        /// Selects the regular pen: it sets m_bYingGuangPen, resets the special pen type to 0,
        /// marks only the regular item as checked, and switches to the polyline tool.
        /// </summary>
        private void tbDownPen_new_Click(object sender, EventArgs e)
        {
            m_bRamble = false;
            tracePanel.m_bYingGuangPen = true;
            SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
            m_penType = PenType.PenType_Regular;
            penMenuDropDown_Regular_new.Checked = true;
            penMenuDropDown_Line_new.Checked = false;
            penMenuDropDown_Brush_new.Checked = false;
            penMenuDropDown_Regular_new.Checked = true;
            penMenuDropDown_Line_new.Checked = false;
            penMenuDropDown_Brush_new.Checked = false;

            ToolBarDownPolyline(-1);

            // Multi-pen registration is done after the tool switch. The form handle is passed as
            // the mode window and the trace panel handle as the target.
            if (this.tbUpMultiPen_new.Checked)
            {
                SetMultiPenMode(this.Handle); // for MultiPen
                SetMultiPenTargetWnd(tracePanel.Handle);
            }
               
        }

        /// <summary>
        /// Gesture recognition is stopped before the rectangle tool is chosen. STATE_RECT is kept
        /// in m_prevRectangleState and that field is passed on, so the stored state and the active
        /// one match.
        /// </summary>
        private void tbDownRect_new_ButtonClick(object sender, EventArgs e)
        {
            tracePanel.ocrStopGesture();
            m_bRamble = false;

            m_prevRectangleState = TraceBookDoc.OperationState.STATE_RECT;
            ToolBarDownRect(m_prevRectangleState);

            if (this.tbUpMultiPen_new.Checked)
            {
                SetMultiPenMode(this.Handle); // for MultiPen
                SetMultiPenTargetWnd(tracePanel.Handle);
            }
           
        }

        /// <summary>
        /// Same sequence as the rectangle button, with STATE_LINE kept in m_prevLineState and no
        /// gesture stop.
        /// </summary>
        private void tbDownLine_new_ButtonClick(object sender, EventArgs e)
        {
            m_bRamble = false;
            m_prevLineState = TraceBookDoc.OperationState.STATE_LINE;
            ToolBarDownLine(m_prevLineState);

            if (this.tbUpMultiPen_new.Checked)
            {
                SetMultiPenMode(this.Handle); // for MultiPen
                SetMultiPenTargetWnd(tracePanel.Handle);
            }

        }

        /// <summary>
        /// The main polygon button always selects three sides, whatever was last chosen from the
        /// drop-down.
        /// </summary>
        private void tbDownPolygon_new_ButtonClick(object sender, EventArgs e)
        {
            m_bRamble = false;

            m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_3;
            ToolBarDownPolygon(m_nCurPolygonSides);
        }

        /// <summary>
        /// Imports Modify.reg from the startup folder silently with regedit. WaitForExit blocks
        /// until regedit has finished, so Explorer is restarted only after the import. The
        /// double-click item is then unchecked.
        /// </summary>
        private void menuItem_SingleClickOpenFile_Click(object sender, EventArgs e)
        {
            string Key = Application.StartupPath + "\\Modify.reg";
            Process.Start("regedit.exe", "/s " + Key).WaitForExit();
            RebootExplorer();

            menuItem_DoubleClickOpenFile.Checked = false;
           
        }

        /// <summary>
        /// Starts FolderOption.exe from the startup folder with that folder as working directory.
        /// Show command 5 is the Win32 SW_SHOW value.
        /// </summary>
        private void menuItem_DoubleClickOpenFile_Click(object sender, EventArgs e)
        {
            string Key = Application.StartupPath + "\\FolderOption.exe";
            ShellExecute(IntPtr.Zero, "open", Key, "", Application.StartupPath, 5);
        }

        /// <summary>
        /// Runs a hidden cmd.exe with redirected input, writes a taskkill line for explorer.exe,
        /// waits 10 ms, then writes a line that starts explorer.exe again. Close releases this
        /// Process object's handle and streams without waiting for cmd to finish the commands.
        /// </summary>
        private void RebootExplorer()
        {
            //重启explorer
            Process process = new Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            process.StandardInput.WriteLine("taskkill /f /im:explorer.exe");
            System.Threading.Thread.Sleep(10);
            process.StandardInput.WriteLine("explorer.exe");
            process.Close();
        }

        /// <summary>
        /// Shared across ticks and across all laser-pointer elements, starting at 255.
        /// </summary>
        int OpacityValue = 255;
        /// <summary>
        /// Each tick walks the top group's children through getChild and getNext and, for every
        /// laser-pointer element, advances OpacityValue by 25 with wrap-around. From 255 the first
        /// step gives 280, which becomes 0. Later ticks give 25, 50 and so on up to 250, then 275
        /// wraps to 0, so the values cycle through 0 to 250. Because the field is shared, two laser
        /// elements in one tick receive different values.
        /// </summary>
        private void timeLaserPointer_Tick(object sender, EventArgs e)
        {
            // A null top group means there is nothing to animate, and the tick does nothing.
            SVGLib.SvgGroup group = traceBookDoc.m_svg.GetSvgTopGroup();
            if (group != null)
            {
                for (SVGLib.SvgElement p = ((SVGLib.SvgElement)group).getChild(); p != null; p = p.getNext())
                {
                    if (p.getElementType() == SVGLib.SvgElement.SvgElementType.typeLaserPointer)
                    {
                        SVGLib.SvgSolidPolyline s = (SVGLib.SvgSolidPolyline)p;
                        OpacityValue += 25;
                        if (OpacityValue > 255)
                        {
                            OpacityValue = 255;
                            OpacityValue -= 255;
                        }
                        s.m_nStrokeOpacity = OpacityValue;
                        tracePanel.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same special pen type code, 1, as the solid brush item before switching to the
        /// polyline tool.
        /// </summary>
        private void toolStripMenuItem_Draw_LaserPoints_Click(object sender, EventArgs e)
        {
            SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 1;
            ToolBarDownPolyline(-1);
        }     

        /// <summary>
        /// Shows the dialog modally and blocks until it closes.
        /// </summary>
        private void menuItemChineseStorke_Click(object sender, EventArgs e)
        {
            ChineseChar chinesechar = new ChineseChar();
            chinesechar.ShowDialog();
        }

        /// <summary>
        /// The dialog is given a reference to this form through mf before it is shown modally.
        /// </summary>
        private void menuItemEnglishsymbol_Click(object sender, EventArgs e)
        {
            EnglishSymble engsymble = new EnglishSymble();
            engsymble.mf = this;
            engsymble.ShowDialog();
        }  

        private void menuItem_Maths_Click(object sender, EventArgs e)
        {
        }

        private void menuItem_Geometry_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each of these items first looks for an existing window with GetTraceEduHwnd. If none is
        /// found (zero handle), it starts str_TraceEduPath with a command-line word. Otherwise it
        /// posts a fixed message number to that window: 2034 maths, 2035 geometry, 2036 symbol,
        /// 2037 chinese, 2038 chemistry, 2039 physics. PostMessage returns without waiting for the
        /// window to handle the message.
        /// </summary>
        private void menuItem_Symbol_Click(object sender, EventArgs e)
        {
            IntPtr hWnd=GetTraceEduHwnd();
            if ( hWnd == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath, "symbol", Application.StartupPath, 5);
            }
            else
            {
                PostMessage(hWnd, 2036, 0, 0);
            }
        }

        private void menuItem_Chinese_Click(object sender, EventArgs e)
        {
            IntPtr hWnd = GetTraceEduHwnd();
            if ( hWnd == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath, "chinese", Application.StartupPath, 5);
            }
            else
            {
                PostMessage(hWnd, 2037, 0, 0);
            }
        }

        private void menuItem_Chemistry_Click(object sender, EventArgs e)
        {
             IntPtr hWnd = GetTraceEduHwnd();
             if ( hWnd == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath, "chemistry", Application.StartupPath, 5);
            }
            else
            {
                PostMessage(hWnd, 2038, 0, 0);
            }
        }

        private void menuItem_Physics_Click(object sender, EventArgs e)
        {
             IntPtr hWnd = GetTraceEduHwnd();
            if ( hWnd == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath, "physics", Application.StartupPath, 5);
            }
            else
            {
                PostMessage(hWnd, 2039, 0, 0);
            }
        }

        /// <summary>
        /// t1 and t2 are each toggled on their own. Bottom becomes Right, and any other Dock value,
        /// Right included, becomes Bottom. If the two start with different docks, they stay out of
        /// step after every click.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (t1.Dock == DockStyle.Bottom)
            {
                t1.Dock = DockStyle.Right;
            }
            else
            {
                t1.Dock = DockStyle.Bottom;
            }
            if (t2.Dock == DockStyle.Bottom)
            {
                t2.Dock = DockStyle.Right;
            }
            else
            {
                t2.Dock = DockStyle.Bottom;
            }
        }

        /// <summary>
        /// Selects the hand pen. Gesture recognition is initialised before the pen state changes
        /// and started only after ToolBarDownPolyline has switched the tool. m_bCleverPen is set,
        /// and only the hand item is left checked.
        /// </summary>
        private void penMenuDropDown_HAND_Regular_new_Click(object sender, EventArgs e)
        {
            tracePanel.ocrInitGesture();
            m_bCleverPen = true;      
            m_bRamble = false;  
            SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
            m_penType = PenType.PenType_Regular;
            penMenuDropDown_HAND_Regular_new.Checked = true;
            penMenuDropDown_Regular_new.Checked = false;
            penMenuDropDown_Line_new.Checked = false;
            penMenuDropDown_Brush_new.Checked = false;
            ToolBarDownPolyline(-1);
            tracePanel.ocrStartGesture();
        }

        /// <summary>
        /// Same launch-or-post pattern as the symbol item, using the word "maths" and message 2034.
        /// </summary>
        private void menuItem_Maths_Symoble_Click(object sender, EventArgs e)
        {
            IntPtr hWnd = GetTraceEduHwnd();
            if ( hWnd == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath, "maths", Application.StartupPath, 5);
            }
            else
            {
                PostMessage(hWnd, 2034, 0, 0);
            }
        }

        /// <summary>
        /// Same launch-or-post pattern, using the word "geometry" and message 2035.
        /// </summary>
        private void menuItem_Maths_Gemostry_Click(object sender, EventArgs e)
        {
            IntPtr hWnd = GetTraceEduHwnd();
            if (hWnd == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath, "geometry", Application.StartupPath, 5);
            }
            else
            {
                PostMessage(hWnd, 2035, 0, 0);
            }
        }

        #endregion
}
}
