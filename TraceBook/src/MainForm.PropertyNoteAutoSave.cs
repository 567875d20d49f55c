/*
 * Handles a group of main-form menu and control events. These cover editing the properties of
 * selected SVG elements through PropertyDialog, picking special pen types and drawing their menu
 * previews, and starting or signalling the external program at str_TraceEduPath. They also cover
 * stamps, export, background images, dragging the note panel, and timed auto-save. The property
 * editor reads the selection from tracePanel.m_lstSelSvgID[0] and branches on its count. It writes
 * changed values both as string attributes and as cached numeric fields, then repaints. Note
 * dragging needs a fixed order of events: hover arms it near the edge, mouse down starts it, mouse
 * move shifts the panel, and mouse up ends it. Auto-save runs on tmSave only after the interval
 * menu has set a non-zero interval.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;  
using System.Drawing.Printing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT;
using SVGLib;
namespace TraceBook
{
    public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
    {
        #region

        /// <summary>
        /// Opens PropertyDialog for the current selection and writes the accepted values back. With
        /// exactly one selected element it branches on the element type. With more than one it
        /// applies the same values to every element. With none it edits the SvgRoot's screen-shade
        /// and spot-light settings instead.
        /// </summary>
        private void menuItem_Edit_Property_Click(object sender, System.EventArgs e)
        {
            // Fixed at 0, so only the first selection list is used here, while
            // menuItem_Opacity_Click walks all four lists.
            int nIndex = 0;
            // 如果向导工具条尚未打开则打开向导工具条
            toolBox.Tab_Click(toolBox.GetTab(2).button , e);
            SvgElement element, element_2;
            // 得到选中的页面元素
            if(tracePanel.m_lstSelSvgID[nIndex].Count == 1)
            {
                // This lookup feeds the property grid; element_2 below is looked up again with the
                // same ID and drives every dialog branch.
                element = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nIndex][0] );
                // 在属性框中显示选中的页面元素属性
                toolBox.traceProperty1.propertyGrid1.SelectedObject =  element ;
                // 显示属性对话框
                element_2 = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nIndex][0] );
                // Image branch: the image's integer nOpacity is passed as the fill value and 0 as
                // the border value. On OK, both the Opacity string (formatted with
                // localFormatProvider) and nOpacity are set from the same result so they stay in
                // step.
                if (element_2.getElementType()  ==  SvgElement.SvgElementType.typeImage)
                {
                    int opacity = ((SvgImage)element_2).nOpacity;
                    PropertyDialog dlg = new PropertyDialog(traceBookDoc.m_svg,
                        (SvgElement)element_2, opacity, 0);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        ((SvgImage)element_2).Opacity = dlg.GetFillOpacity().ToString(localFormatProvider);
                        ((SvgImage)element_2).nOpacity = dlg.GetFillOpacity();

                        // Show mode is stored only when the dialog's order of show is positive; in
                        // the single-element branches the order of show itself is never written
                        // back.
                        if (dlg.GetOrderOfShow() > 0)
                        {
                            // ShowMode holds the enum's integer value as text, while
                            // m_nSpecialShowMode keeps the typed value; an enum member whose value
                            // is 3 is stored as "3".
                            element_2.ShowMode = ((int)(dlg.GetSpecialShowMode())).ToString();
                            element_2.m_nSpecialShowMode = dlg.GetSpecialShowMode();
                        }
                        Refresh();
                    }
                    // Returning here keeps the image from reaching the SvgBasicShape path further
                    // down.
                    return;
                }
                else if (element_2.getElementType() == SvgElement.SvgElementType.typeText)
                {
                    // Text branch: the starting opacity is the alpha of the first child tspan's
                    // Fill, so it is in the Color.A range 0 to 255.
                    SvgTSpan child_element = (SvgTSpan)(((SvgText)element_2).getChild());
                    int opacity = ((SvgText)child_element).Fill.A;
                    PropertyDialog dlg = new PropertyDialog(traceBookDoc.m_svg, element_2, opacity, 0);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {

                        // The accepted opacity replaces only the alpha channel, keeping RGB; a
                        // fill of ARGB (200,10,20,30) with opacity 128 becomes (128,10,20,30).
                        opacity = dlg.GetFillOpacity();
                        Color c = ((SvgText)element_2).Fill;
                        ((SvgText)element_2).Fill = Color.FromArgb(opacity, c.R, c.G, c.B);

                        // Walks the tspan sibling chain through getNext until it returns null,
                        // giving every span the same alpha as the text element.
                        for (child_element = (SvgTSpan)((SvgText)element_2).getChild(); child_element != null; child_element = (SvgTSpan)child_element.getNext())
                        {
                            c = ((SvgText)child_element).Fill;
                            ((SvgText)child_element).Fill = Color.FromArgb(opacity, c.R, c.G, c.B);
                        }

                        if (dlg.GetOrderOfShow() > 0)
                        {
                            element_2.ShowMode = ((int)(dlg.GetSpecialShowMode())).ToString();
                            element_2.m_nSpecialShowMode = dlg.GetSpecialShowMode();
                        }
                        Refresh();
                    }
                    return;
                }
                else if (element_2.getElementType() == SvgElement.SvgElementType.typeCircle)
                {

                    // Circles open the dialog with 255 for both opacity values, and only the show
                    // mode is written back, so their opacity is never changed here.
                    PropertyDialog dlg = new PropertyDialog(traceBookDoc.m_svg, element_2, 255, 255);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (dlg.GetOrderOfShow() > 0)
                        {
                            element_2.ShowMode = ((int)(dlg.GetSpecialShowMode())).ToString();
                            element_2.m_nSpecialShowMode = dlg.GetSpecialShowMode();
                        }
                        Refresh();
                    }
                    return;
                }

                // Every other element type is treated as an SvgBasicShape. A failed cast, a failed
                // int.Parse of the opacity strings, or any other exception ends up in the empty
                // catch, and the element is left unchanged.
                try
                {

                    // Parsed with the same localFormatProvider used when the values are written
                    // back, so the strings round-trip.
                    int nFillOpacity = int.Parse(((SvgBasicShape)element_2).FillOpacity, localFormatProvider);
                    int nStrokeOpacity = int.Parse(((SvgBasicShape)element_2).StrokeOpacity, localFormatProvider);

                    PropertyDialog dlg = new PropertyDialog(traceBookDoc.m_svg, element_2, nFillOpacity, nStrokeOpacity);
                    // On OK, the string attributes and the cached m_n fields are both set from the
                    // dialog so the two forms agree.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {

                        ((SvgBasicShape)element_2).StrokeOpacity = dlg.GetBorderOpacity().ToString(localFormatProvider);
                        ((SvgBasicShape)element_2).FillOpacity = dlg.GetFillOpacity().ToString(localFormatProvider);
                        ((SvgBasicShape)element_2).m_nStrokeOpacity = dlg.GetBorderOpacity();
                        ((SvgBasicShape)element_2).m_nFillOpacity = dlg.GetFillOpacity();

                        if (dlg.GetOrderOfShow() > 0)
                        {
                            element_2.ShowMode = ((int)(dlg.GetSpecialShowMode())).ToString();
                            element_2.m_nSpecialShowMode = dlg.GetSpecialShowMode();
                        }
                        Refresh();
                    }

                    dlg.Dispose();
                }
                catch (System.Exception)
                {
                }
            }
            else if (tracePanel.m_lstSelSvgID[nIndex].Count > 1)
            {
                // The property grid is cleared because it shows one object, and the dialog
                // receives the whole ID list with zero for both starting opacities.
                toolBox.traceProperty1.propertyGrid1.SelectedObject = null;
                PropertyDialog dlg = new PropertyDialog(traceBookDoc.m_svg, tracePanel.m_lstSelSvgID[nIndex], 0, 0);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The order of show is read once and stored as the same string on every
                    // selected element.
                    int nOrderOfShow = dlg.GetOrderOfShow();
                    string sOrderOfShow = nOrderOfShow.ToString();
                    // Each selected ID is handled on its own. Images get Opacity and nOpacity,
                    // while other elements try the SvgBasicShape path.
                    for (int ii = 0; ii < tracePanel.m_lstSelSvgID[nIndex].Count ; ii++)
                    {
                        SvgElement ee = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nIndex][ii]);
                        ee.OrderOfShow = sOrderOfShow.ToString();
                        if (ee != null)
                        {

                            // Same rule as the single-element path: show mode changes only when
                            // the order of show is positive.
                            if (dlg.GetOrderOfShow() > 0)
                            {
                                ee.ShowMode = ((int)(dlg.GetSpecialShowMode())).ToString();
                                ee.m_nSpecialShowMode = dlg.GetSpecialShowMode();
                            }

                            if (ee.getElementType() == SvgElement.SvgElementType.typeImage)
                            {
                                ((SvgImage)ee).Opacity = dlg.GetFillOpacity().ToString(localFormatProvider);
                                ((SvgImage)ee).nOpacity = dlg.GetFillOpacity();
                                // The continue skips the SvgBasicShape block, which would not
                                // apply to an image.
                                Refresh();
                                continue;
                            }

                            // For elements that are not SvgBasicShape the cast throws and is
                            // swallowed, so they keep their opacities but still take the order of
                            // show and show mode set above.
                            try
                            {
                                ((SvgBasicShape)ee).StrokeOpacity = dlg.GetBorderOpacity().ToString(localFormatProvider);
                                ((SvgBasicShape)ee).FillOpacity = dlg.GetFillOpacity().ToString(localFormatProvider);
                                ((SvgBasicShape)ee).m_nStrokeOpacity = dlg.GetBorderOpacity();
                                ((SvgBasicShape)ee).m_nFillOpacity = dlg.GetFillOpacity();
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }
            }
            else
            {
                // With nothing selected, the dialog edits page-wide settings kept on the SvgRoot
                // rather than element attributes.
                toolBox.traceProperty1.propertyGrid1.SelectedObject = null;
                // 显示属性对话框
                if (traceBookDoc != null && traceBookDoc.m_svg != null)
                {
                    SvgDoc doc = traceBookDoc.m_svg;
                    SvgRoot root = doc.GetSvgRoot();

                    if (root != null)
                    {
                        // The root's current values go into the two integer constructor slots that
                        // carry opacities in the other branches.
                        int old_screen_shade = root.ShowScreenShade;
                        int old_spot_light = root.ShowSpotLight;

                        // The (ArrayList)null cast selects the list constructor overload rather
                        // than the single-element one.
                        PropertyDialog dlg = new PropertyDialog(traceBookDoc.m_svg, (ArrayList)null, old_screen_shade, old_spot_light);
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            // Only OK overwrites the root flags; Cancel leaves both unchanged.
                            root.ShowScreenShade = dlg.IsShowScreenShade();
                            root.ShowSpotLight = dlg.IsShowSpotLight();
                        }
                    }
                }
            }

        }
        #endregion

        #region

        /// <summary>
        /// Each pen-type handler clears m_bYingGuangPen and stores its own value in the static
        /// SvgSpecialPenTypeClass.SvgSpecialPenType. It then calls ToolBarDownPolyline(-1), so the
        /// next polyline uses that pen type.
        /// </summary>
        private void menuItem_LinearGradientBrushType_Click_1(object sender, EventArgs e)
        {
            tracePanel.m_bYingGuangPen = false;
            SvgSpecialPenTypeClass.SvgSpecialPenType = 2;
            ToolBarDownPolyline(-1);
        }

        /// <summary>
        /// Same pattern as the handler above, storing 3.
        /// </summary>
        private void menuItem_TextureColorType_Click(object sender, EventArgs e)
        {
            tracePanel.m_bYingGuangPen = false;
            SvgSpecialPenTypeClass.SvgSpecialPenType = 3;
            ToolBarDownPolyline(-1);
        }

        /// <summary>
        /// Same pattern, storing 4.
        /// </summary>
        private void menuItem_RedYellowBlueType_Click(object sender, EventArgs e)
        {
            tracePanel.m_bYingGuangPen = false;
            SvgSpecialPenTypeClass.SvgSpecialPenType = 4;
            ToolBarDownPolyline(-1);
        }

        /// <summary>
        /// Draws the menu-item preview as an inverted V running from mid-height on the left to a
        /// peak at one fifth of the height and back. For a clip rectangle at Left 0, width 135 and
        /// height 50, the points are (27,25), (77,10) and (127,25).
        /// </summary>
        private void menuItem_LinearGradientBrushType_Paint(object sender, PaintEventArgs e)
        {
            Point pt1 = new Point(e.ClipRectangle.Left + 27, e.ClipRectangle.Height / 2);
            Point pt2 = new Point(pt1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Point pt4 = new Point(pt1.X + (e.ClipRectangle.Width - 35) / 2, e.ClipRectangle.Height / 5);

            // The gradient runs between two points 10 pixels apart, and a LinearGradientBrush
            // tiles by default, so the colours repeat along the 15-pixel stroke.
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(10, 10), Color.FromArgb(255, 0, 128), Color.FromArgb(0, 0, 255));
            Pen pen4 = new Pen(brush, 15);
            brush.Dispose();

            // Round joins and caps make the peak and ends of the thick stroke rounded instead of
            // mitred or square.
            pen4.LineJoin = LineJoin.Round;
            pen4.StartCap = LineCap.Round;
            pen4.EndCap = LineCap.Round;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(pen4, pt1, pt4);
            e.Graphics.DrawLine(pen4, pt4, pt2);

            pen4.Dispose();
        }

        private void menuItem_TextureColorType_Paint(object sender, PaintEventArgs e)
        {
            // Uses the same inverted-V geometry as the gradient preview.
            Point pt1 = new Point(e.ClipRectangle.Left + 27, e.ClipRectangle.Height / 2);
            Point pt2 = new Point(pt1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Point pt4 = new Point(pt1.X + (e.ClipRectangle.Width - 35) / 2, e.ClipRectangle.Height / 5);

            // Loads Color.jpg from the startup folder on every paint; the Bitmap constructor
            // throws if the file is missing or unreadable.
            TextureBrush aBrush = new TextureBrush(new Bitmap(System.IO.Path.Combine(Application.StartupPath, "Color.jpg")));
            Pen aPen = new Pen(aBrush, 15);
            aBrush.Dispose();

            aPen.LineJoin = LineJoin.Round;
            aPen.StartCap = LineCap.Round;
            aPen.EndCap = LineCap.Round;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(aPen, pt1, pt4);
            e.Graphics.DrawLine(aPen, pt4, pt2);

            aPen.Dispose();
        }

        private void menuItem_RedYellowBlueType_Paint(object sender, PaintEventArgs e)
        {
            // Uses the same inverted-V geometry as the other previews.
            Point pt1 = new Point(e.ClipRectangle.Left + 27, e.ClipRectangle.Height / 2);
            Point pt2 = new Point(pt1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            Point pt4 = new Point(pt1.X + (e.ClipRectangle.Width - 35) / 2, e.ClipRectangle.Height / 5);

            // Three pens of widths 5, 10 and 15 trace the same path.
            Pen redpen = new Pen(Color.Red, 5);
            Pen yellowpen = new Pen(Color.Yellow, 10);
            Pen bluepen = new Pen(Color.Blue, 15);

            bluepen.LineJoin = LineJoin.Round;
            bluepen.StartCap = LineCap.Round;
            bluepen.EndCap = LineCap.Round;

            yellowpen.LineJoin = LineJoin.Round;
            yellowpen.StartCap = LineCap.Round;
            yellowpen.EndCap = LineCap.Round;

            redpen.LineJoin = LineJoin.Round;
            redpen.StartCap = LineCap.Round;
            redpen.EndCap = LineCap.Round;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Drawn widest first (blue, then yellow, then red), so each narrower stroke lands on
            // top of the wider one and shows as nested coloured bands.
            e.Graphics.DrawLine(bluepen, pt1, pt4);
            e.Graphics.DrawLine(bluepen, pt4, pt2);

            e.Graphics.DrawLine(yellowpen, pt1, pt4);
            e.Graphics.DrawLine(yellowpen, pt4, pt2);

            e.Graphics.DrawLine(redpen, pt1, pt4);
            e.Graphics.DrawLine(redpen, pt4, pt2);

            bluepen.Dispose();
            yellowpen.Dispose();
            redpen.Dispose();
        }
        #endregion

        /// <summary>
        /// Uses a launch-or-signal pattern. If GetTraceEduHwnd finds no window, ShellExecute starts
        /// str_TraceEduPath with a subject argument and the startup folder as working directory.
        /// Otherwise a message is posted to the existing window and the handler returns without
        /// waiting for it to be handled.
        /// </summary>
        private void toolStripMenuItem_Symoble_Click(object sender, EventArgs e)
        {
            IntPtr ipWin = GetTraceEduHwnd();
            if (ipWin == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath,
                    "maths",
                    Application.StartupPath, 5);
            }
            else
            {
                PostMessage(ipWin, 0x7f2, 0, 0);
            }
        }

        /// <summary>
        /// Same launch-or-signal pattern with the argument "chinese" and its own message code.
        /// </summary>
        private void toolStripMenuItem_Chinese_Click(object sender, EventArgs e)
        {
            IntPtr ipWin = GetTraceEduHwnd();
            if (ipWin == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath,
                    "chinese",
                    Application.StartupPath, 5);
            }
            else
            {
                PostMessage(ipWin, 0x7f5, 0, 0);
            }
        }

        /// <summary>
        /// Same pattern with the argument "chemistry" and its own message code.
        /// </summary>
        private void toolStripMenuItem_Chemistry_Click(object sender, EventArgs e)
        {
            IntPtr ipWin = GetTraceEduHwnd();
            if (ipWin == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath,
                    "chemistry",
                    Application.StartupPath, 5);
            }
            else
            {
                PostMessage(ipWin, 0x7f6, 0, 0);
            }
        }

        /// <summary>
        /// Same pattern with the argument "physics" and its own message code.
        /// </summary>
        private void toolStripMenuItem_Physics_Click(object sender, EventArgs e)
        {
            IntPtr ipWin = GetTraceEduHwnd();
            if (ipWin == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath,
                    "physics",
                    Application.StartupPath, 5);
            }
            else
            {
                PostMessage(ipWin, 0x7f7, 0, 0);
            }
        }

        /// <summary>
        /// Same pattern with the argument "geometry" and its own message code.
        /// </summary>
        private void toolStripMenuItem_Gemostry_Click(object sender, EventArgs e)
        {
            IntPtr ipWin = GetTraceEduHwnd();
            if (ipWin == IntPtr.Zero)
            {
                ShellExecute(IntPtr.Zero, "open", str_TraceEduPath,
                    "geometry",
                    Application.StartupPath, 5);
            }
            else
            {
                PostMessage(ipWin, 0x7f3, 0, 0);
            }
        }

        private void toolStripMenuItem_Chemistry_ElementTab_Click(object sender, EventArgs e)
        {
            // Shows WritingForm modally, so this handler blocks until that form closes.
            WritingForm writingForm = new WritingForm();
            writingForm.ShowDialog();
        }

        private void menuItem_CurrentColor_Click(object sender, EventArgs e)
        {
            ToolBarDownShapeColor();
        }

        private void menuItem_CurrentFillColor_Click(object sender, EventArgs e)
        {
            ToolBarDownFillColor();
        }

        /// <summary>
        /// Handles all four selection slots. A slot with an empty selection has its m_colorFill set
        /// to Transparent. A slot in STATE_TRANSSHAPE has an undo entry recorded for its whole
        /// selection before SetTransparent runs on each selected element.
        /// </summary>
        private void menuItem_Opacity_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < 4; index++)
            {
                if (tracePanel.m_lstSelSvgID[index].Count == 0)
                    traceBookDoc.m_colorFill[index] = Color.Transparent;

                if (traceBookDoc.m_eDocState[index] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    int nCount = tracePanel.m_lstSelSvgID[index].Count;
                    // AddCancelStruct is called before any element changes, and the same selection
                    // list is handed to it.
                    traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, m_nIndexSvg, tracePanel.m_lstSelSvgID[index]);

                    for (int ii = 0; ii < nCount; ii++)
                    {
                        int nID = (int)tracePanel.m_lstSelSvgID[index][ii];
                        SvgElement ee = traceBookDoc.m_svg.GetSvgElement(nID);
                        SetTransparent(ee);
                    }
                }
            }
            // A single Invalidate after every slot is processed repaints the panel once.
            tracePanel.Invalidate();
        }

        #region 接口

        /// <summary>
        /// 添加PPT转化的透明背景
        /// </summary>
        /// <param name="str_ImagePath">图片路径</param>
        public void AddPptBackground(string str_ImagePath)
        {
            // DocAddSvgImageEleFromPpt returns a non-negative value on success. Only then is the
            // panel repainted and toolbox button 1 and the next-page menu item enabled. With no
            // document nothing happens.
            if (traceBookDoc != null)
            {
                if (traceBookDoc.DocAddSvgImageEleFromPpt(str_ImagePath) >= 0)
                {
                    tracePanel.Invalidate();
                    toolBox.EnableButton(1, true);
                    this.menuItem_View_NextPage.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Same flow as AddPptBackground, but the image comes from an in-memory Image through
        /// DocAddSvgImageElePptImg.
        /// </summary>
        public void AddPptBackgroundImg(System.Drawing.Image img)
        {
            if (traceBookDoc != null)
            {
                if (traceBookDoc.DocAddSvgImageElePptImg(img) >= 0)
                {
                    tracePanel.Invalidate();
                    toolBox.EnableButton(1, true);
                    this.menuItem_View_NextPage.Enabled = true;
                }
            }
        }

        //set the displaying porgress circle's visible enable
        public void ShowCircle()
        {
            // Runs only when m_bBBTflags is set. Off the UI thread it calls itself again through
            // Invoke, which blocks until the UI-thread call has run the else branch. Any exception
            // is swallowed.
            if (m_bBBTflags)
            {
                try
                {
                    if (this.InvokeRequired)
                    {
                        SetCircleDelegate et = new SetCircleDelegate(ShowCircle);
                        this.Invoke(et);
                    }
                    else
                    {
                        // The centre of the working area in screen coordinates is turned into
                        // tracePanel client coordinates. For a 1920 by 1040 working area, the
                        // screen point (960,520) is converted and used as loadingC's location.
                        Rectangle rect = SystemInformation.WorkingArea;
                        Point ppclient = new Point(rect.Width / 2, SystemInformation.WorkingArea.Height / 2);
                        Point pp = tracePanel.PointToClient(ppclient);
                        loadingC.Location = pp;
                        loadingC.Visible = true;
                        loadingC.BringToFront();
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Hide the diaplaying progress circle
        /// </summary>
        public void HideCircle()
        {
            // Uses the same m_bBBTflags gate and Invoke marshalling as ShowCircle, and only hides
            // loadingC.
            if (m_bBBTflags)
            {
                try
                {
                    if (this.InvokeRequired)
                    {
                        SetCircleDelegate et = new SetCircleDelegate(HideCircle);
                        this.Invoke(et);
                    }
                    else
                    {
                        loadingC.Visible = false;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads traceBookDoc.m_bIsDirty on each access; nothing is cached on the form.
        /// </summary>
        public bool IsDirty
        {
            get { return traceBookDoc.m_bIsDirty; }
        }

        #endregion


        #region traceNote

        /// <summary>
        /// When the note has focus, a 2-pixel red border is drawn first and traceNote.PanelPaint
        /// then draws the note content.
        /// </summary>
        private void traceNote_Paint(object sender, PaintEventArgs e)
        {
            if (m_bNoteFocusd)
            {
                Pen aPen = new Pen(Color.Red, 2);
                e.Graphics.DrawRectangle(aPen, traceNote.ClientRectangle);
                aPen.Dispose();
            }

            traceNote.PanelPaint(e);
        }

        /// <summary>
        /// The first double-click marks the note focused and repaints so the border appears, then
        /// the click is forwarded to the panel.
        /// </summary>
        private void traceNote_DoubleClick(object sender, EventArgs e)
        {
            if (m_bNoteFocusd == false)
            {
                m_bNoteFocusd = true;
                traceNote.Refresh();
            }

            traceNote.PanelDoubleClick(e);
        }

        /// <summary>
        /// Dragging starts only when hover has armed m_bNoteReadyDraggin and the press falls in the
        /// edge band: x below 10 or above Width-15, or y below 10 or above Height-15. For a
        /// 200-pixel-wide note, x = 190 is in the band. The armed flag is cleared on every press,
        /// so each drag needs a fresh hover.
        /// </summary>
        private void traceNote_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_bNoteFocusd == false)
            {
                m_bNoteFocusd = true;
                traceNote.Refresh();
            }

            if (this.m_bNoteReadyDraggin == true)
            {
                this.m_bNoteReadyDraggin = false;

                Point pt = Control.MousePosition;
                pt = traceNote.PointToClient(pt);

                if (e.X < 10 || e.X > traceNote.Width - 15 || e.Y < 10 || e.Y > traceNote.Height - 15)
                {
                    // Stores the screen position as the starting point for the deltas in
                    // traceNote_MouseMove, and captures the mouse so moves keep arriving outside
                    // the note.
                    m_ptNoteLocation = Control.MousePosition;
                    this.m_bNoteDragging = true;
                    traceNote.Capture = true;
                    // A drag press is not forwarded to PanelMouseDown, so it never reaches the
                    // note content.
                    return;
                }
            }

            // For ordinary presses, the floating tool panel and the toolbox are hidden before the
            // press reaches the note and the form's own OnMouseDown.
            if (m_panelToolBar != null && m_panelToolBar.Visible == true)
            {
                m_panelToolBar.Hide();
            }

            toolBox.showToolBox(false);
            traceNote.PanelMouseDown(e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// MouseHover fires only after the pointer rests, so the pointer must pause on the edge
        /// band to arm a drag. That band uses the same 10 and 15 pixel limits as MouseDown.
        /// </summary>
        private void traceNote_MouseHover(object sender, EventArgs e)
        {

            Point pt = Control.MousePosition;
            pt = traceNote.PointToClient(pt);
            if (pt.X < 10 || pt.X > traceNote.Width - 15 || pt.Y < 10 || pt.Y > traceNote.Height - 15)
            {
                traceNote.Cursor = Cursors.SizeAll;
                this.m_bNoteReadyDraggin = true;
            }
            else
            {
                traceNote.Cursor = Cursors.Default;
                this.m_bNoteReadyDraggin = false;
            }
        }
        /// <summary>
        /// While dragging, the note moves by the screen-coordinate change since the last event, and
        /// the new position is saved so each step adds only its own delta. Going from (500,300) to
        /// (510,295) moves it 10 right and 5 up.
        /// </summary>
        private void traceNote_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bNoteDragging == true)
            {

                Point pt = Control.MousePosition;

                traceNote.Left += pt.X - m_ptNoteLocation.X;
                traceNote.Top += pt.Y - m_ptNoteLocation.Y;


                m_ptNoteLocation = pt;

                return;
            }

            // Once the pointer is well inside the note the default cursor is restored; the
            // right-hand limit here is Width-10 rather than Width-15.
            if (e.X > 10 && e.X < traceNote.Width - 10 && e.Y > 10 && e.Y < traceNote.Height - 15)
            {
                traceNote.Cursor = Cursors.Default;
            }

            traceNote.PanelMouseMove(e);
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Ending a drag clears the flag, releases capture and returns without forwarding.
        /// Otherwise the release point is stored in m_ptNoteMouseUp and passed on to the note.
        /// </summary>
        private void traceNote_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_bNoteDragging == true)
            {
                m_bNoteDragging = false;
                traceNote.Capture = false;

                return;
            }

            m_ptNoteMouseUp.X = e.X;
            m_ptNoteMouseUp.Y = e.Y;
            traceNote.PanelMouseUp(e);
            base.OnMouseUp(e);
        }
        #endregion


        #region 导出功能
        //导出为其他格式文件
        private void tbUpSaveAs_new_Click(object sender, System.EventArgs e)
        {
            // The export format is chosen by the file-name suffix, matched only in all-lowercase
            // or all-uppercase form. A name ending in ".Pdf" matches no branch, and nothing is
            // exported.
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter =
                   "PowerPoint (*.ppt)|*.ppt|WORD (*.doc)|*.doc|Excel (*.xls)|*.xls|Adobe Acrobat (*.pdf)|*.pdf|HTML (*.HTML)|*.html";
            saveFile.FileName = "Document";
            DialogResult aResut = saveFile.ShowDialog();

            if (aResut == DialogResult.OK)
            {
                if (saveFile.FileName.EndsWith(".html") || saveFile.FileName.EndsWith(".HTML"))
                {
                    ExportAsHTML(saveFile.FileName);
                }
                else if (saveFile.FileName.EndsWith(".doc") || saveFile.FileName.EndsWith(".DOC"))
                {
                    string strPath = "";
                    // The .doc, .ppt and .xls exports run only when CheckOffice.IsInstalled
                    // reports true; otherwise a message box is shown and nothing is written.
                    if (CheckOffice.IsInstalled(out strPath))
                    {
                        ExportAsWord(saveFile.FileName);
                    }
                    else
                    {
                        MessageBox.Show("Please install office and try again!", "TRACEBook");
                    }
                }
                else if (saveFile.FileName.EndsWith(".ppt") || saveFile.FileName.EndsWith(".PPT"))
                {
                    string strPath = "";
                    if (CheckOffice.IsInstalled(out strPath))
                    {
                        ExportAsPPT(saveFile.FileName);
                    }
                    else
                    {
                        MessageBox.Show("Please install office and try again!", "TRACEBook");
                    }
                }
                else if (saveFile.FileName.EndsWith(".pdf") || saveFile.FileName.EndsWith(".PDF"))
                {
                    // The .pdf export is gated on CheckPDF instead of the office check.
                    if (CheckPDF())
                    {
                        ExportAsPDF(saveFile.FileName);
                    }
                    else
                    {
                        MessageBox.Show("Please install pdf reader!", "TRACEBook");
                    }

                }
                else if (saveFile.FileName.EndsWith(".xls") || saveFile.FileName.EndsWith(".XLS"))
                {
                    string strPath = "";
                    if (CheckOffice.IsInstalled(out strPath))
                    {
                        ExportAsExcel(saveFile.FileName);
                    }
                    else
                    {
                        MessageBox.Show("Please install office and try again!", "TRACEBook");
                    }
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Each preset stamp puts slot 0 into StATE_IMAGE and points m_sStampPath at its GIF under
        /// the startup folder's Stamp directory. The next placement in that state uses this path.
        /// </summary>
        private void toolStripMenuItem_Smile_Click(object sender, EventArgs e)
        {
            this.traceBookDoc.m_eDocState[0] = TraceBookDoc.OperationState.StATE_IMAGE;
            m_sStampPath = Application.StartupPath + "\\Stamp\\Smile.gif";
        }

        private void toolStripMenuItem_Lovely_Click(object sender, EventArgs e)
        {
            this.traceBookDoc.m_eDocState[0] = TraceBookDoc.OperationState.StATE_IMAGE;
            m_sStampPath = Application.StartupPath + "\\Stamp\\Lovely.gif";
        }

        private void toolStripMenuItem_Laugh_Click(object sender, EventArgs e)
        {
            this.traceBookDoc.m_eDocState[0] = TraceBookDoc.OperationState.StATE_IMAGE;
            m_sStampPath = Application.StartupPath + "\\Stamp\\Laugh.gif";
        }

        /// <summary>
        /// Lets the user pick a custom stamp image. m_bIsDirty is set as soon as the dialog returns
        /// OK, even if the file is later rejected.
        /// </summary>
        private void toolStripMenuItem_Customize_Click(object sender, EventArgs e)
        {
            OpenFileDialog _open = new OpenFileDialog();
            _open.Filter = "All Files (*.*)|*.*|PNG (*.png)|*.png|JPEG (*.jpeg;*.jpg)|*.jpeg;*.jpg|GIF (*.gif)|*.gif|BMP (*.bmp)|*.bmp|EMF (*.emf;*.wmf)|*.emf;*.wmf";
            _open.FileName = "";
            _open.CheckFileExists = true;
            _open.CheckPathExists = true;
            DialogResult aResut = _open.ShowDialog();
            if (aResut == DialogResult.OK)
            {
                traceBookDoc.m_bIsDirty = true;
                string fileName = _open.FileName;
                // The extension test runs on a lowercased name, so ".PNG" is accepted, and that
                // lowercased path is what m_sStampPath receives.
                fileName = fileName.ToLower();
                if (!fileName.EndsWith(".jpeg") && !fileName.EndsWith(".jpg") && !fileName.EndsWith(".jpeg") &&
                    !fileName.EndsWith(".gif") && !fileName.EndsWith(".bmp") && !fileName.EndsWith(".emf") &&
                    !fileName.EndsWith(".wmf")
                    && !fileName.EndsWith(".png"))
                {
                    MessageBox.Show("Unknown File Format!", resource.GetString("book_name"), MessageBoxButtons.OK);
                }
                else
                {
                    this.traceBookDoc.m_eDocState[0] = TraceBookDoc.OperationState.StATE_IMAGE;
                    m_sStampPath = fileName;
                }
            }
            _open.Dispose();
        }

        /// <summary>
        /// Loads Smile.gif from disk on every paint and draws it at half the clip width, flush with
        /// the top.
        /// </summary>
        private void toolStripMenuItem_Smile_Paint(object sender, PaintEventArgs e)
        {
            Image image = Image.FromFile(System.IO.Path.Combine(Application.StartupPath, "Stamp", "Smile.gif"));
            e.Graphics.DrawImage(image, e.ClipRectangle.Width / 2, 0);
        }

        /// <summary>
        /// Same drawing as the Smile preview, using Lovely.gif.
        /// </summary>
        private void toolStripMenuItem_Lovely_Paint(object sender, PaintEventArgs e)
        {
            Image image = Image.FromFile(System.IO.Path.Combine(Application.StartupPath, "Stamp", "Lovely.gif"));
            e.Graphics.DrawImage(image, e.ClipRectangle.Width / 2, 0);
        }

        /// <summary>
        /// Same drawing as the Smile preview, using Laugh.gif.
        /// </summary>
        private void toolStripMenuItem_Laugh_Paint(object sender, PaintEventArgs e)
        {
            Image image = Image.FromFile(System.IO.Path.Combine(Application.StartupPath, "Stamp", "Laugh.gif"));
            e.Graphics.DrawImage(image, e.ClipRectangle.Width / 2, 0);
        }

        /// <summary>
        /// Checks the extension and adds the image through DocAddSvgImageEle using the lowercased
        /// path. Then, for each slot in STATE_TRANSSHAPE, it moves the top group's non-tool images
        /// into the bottom group, clears that slot's selection, repaints and rebuilds the
        /// thumbnail.
        /// </summary>
        public void SetPanelBackground(string fileName)
        {
            traceBookDoc.m_bIsDirty = true;

            string temp = fileName;
            temp = temp.ToLower();
            if (!temp.EndsWith(".jpeg") && !temp.EndsWith(".jpg") && !temp.EndsWith(".jpeg") &&
               !temp.EndsWith(".gif") && !temp.EndsWith(".bmp") && !temp.EndsWith(".emf") &&
               !temp.EndsWith(".wmf") && !temp.EndsWith(".png"))
            {
                MessageBox.Show("Unknown File Format!", resource.GetString("book_name"), MessageBoxButtons.OK);
            }
            else if (traceBookDoc != null)
            {
                if (traceBookDoc.DocAddSvgImageEle(temp) >= 0)
                {
                    tracePanel.Invalidate();
                    this.toolBox.EnableButton(1, true);
                    this.menuItem_View_NextPage.Enabled = true;
                }
            }

            for (int index = 0; index < 4; index++)
            {
                if (traceBookDoc.m_eDocState[index] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    SvgGroup topGroup = traceBookDoc.m_svg.GetSvgTopGroup();
                    // If either the top or the bottom group is missing, the method returns, and
                    // any later slots are not processed.
                    if (topGroup == null)
                    {
                        return;
                    }

                    SvgGroup bottobGroup = traceBookDoc.m_svg.GetSvgBottomGroup();
                    if (bottobGroup == null)
                    {
                        return;
                    }

                    int nID = -1;
                    ArrayList arrayId = new ArrayList();
                    SvgElement child = null;

                    // IDs are collected in one pass and moved in a second, so the getNext chain is
                    // not changed while it is being walked.
                    for (child = topGroup.getChild(); child != null; child = child.getNext())
                    {
                        nID = child.getInternalId();
                        if (child.getElementType() == SvgElement.SvgElementType.typeImage)
                        {
                            arrayId.Add(nID);
                        }
                    }

                    int nCount = arrayId.Count;
                    if (nCount > 0)
                    {
                        SvgElement svgImage, svgDestImage;
                        for (int i = 0; i < nCount; i++)
                        {
                            nID = (int)arrayId[i];
                            // IDs of 0 or less are skipped.
                            if (nID > 0)
                            {
                                svgImage = traceBookDoc.m_svg.GetSvgElement(nID);
                                if (!svgImage.IsTool && svgImage != null)
                                {
                                    // Each move clones the image into the bottom group, then
                                    // deletes the original. The clone's m_bSelected is cleared so
                                    // it does not show as selected.
                                    svgDestImage = traceBookDoc.m_svg.CloneElement(bottobGroup, svgImage);
                                    traceBookDoc.m_svg.DeleteElement(svgImage);
                                    if (svgDestImage != null)
                                    {
                                        svgDestImage.m_bSelected = false;
                                    }
                                }
                            }
                        }

                        // The slot's selection is cleared because its IDs may name the images that
                        // were just deleted.
                        tracePanel.m_lstSelSvgID[index].Clear();
                        tracePanel.Refresh();
                        MakeThumbnailImage();
                    }
                }
            }
        }

        #endregion

        #region 自动保存页面
        /// <summary>
        /// 设置自动保存的时间间隔
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_AutoSavePage_Click(object sender, System.EventArgs e)
        {
            // SettingTime is modal, and its result is read afterwards from the static
            // SettingTime.internalValue. A value of 0 leaves tmSave as it was rather than stopping
            // it. Otherwise the value becomes the timer interval in milliseconds and the timer is
            // enabled.
            SettingTime time = new SettingTime();
            time.ShowDialog();
            this.m_nDiffer = SettingTime.internalValue;
            if (m_nDiffer != 0)
            {
                tmSave.Interval = m_nDiffer;
                tmSave.Enabled = true;
            }
        }
        /// <summary>
        /// With no file name the document is saved to tmp.tbk in the startup folder; otherwise it
        /// overwrites its own file. No save happens when m_bTrafficVersion is true.
        /// </summary>
        public void AutoSave()
        {
            if (traceBookDoc.m_sFileName == "")
            {
                sAutoSavePath = System.Windows.Forms.Application.StartupPath + "\\tmp.tbk";
            }
            else
            {
                sAutoSavePath = traceBookDoc.m_sFileName;
            }

            if (traceBookDoc != null && m_bTrafficVersion == false)
            {
                traceBookDoc.SaveDocument(sAutoSavePath);
            }
        }

        /// <summary>
        /// Each tmSave tick runs AutoSave, so saves repeat at the interval set in
        /// menuItem_AutoSavePage_Click.
        /// </summary>
        private void tmSave_Elapsed(object sender, ElapsedEventArgs e)
        {
            AutoSave();
        }
        #endregion

        /// <summary>
        /// Stores the draw type 1 in the static
        /// SvgStaticVariableClass.tbDownProtractor_new_drawType and stops timeLaserPointer.
        /// m_bRamble is set true only for the duration of ToolBarDownNewProtractor.
        /// </summary>
        private void toolMenuProtractor_DrawPie_Click(object sender, EventArgs e)
        {
            SvgStaticVariableClass.tbDownProtractor_new_drawType = 1;
            timeLaserPointer.Stop();
            m_bRamble = true;
            ToolBarDownNewProtractor();
            m_bRamble = false;
        }

        /// <summary>
        /// Same sequence as the handler above, with draw type 0.
        /// </summary>
        private void toolMenuProtractor_DrawArc_Click(object sender, EventArgs e)
        {
            SvgStaticVariableClass.tbDownProtractor_new_drawType = 0;
            timeLaserPointer.Stop();
            m_bRamble = true;
            ToolBarDownNewProtractor();
            m_bRamble = false;

        }
    }
}
