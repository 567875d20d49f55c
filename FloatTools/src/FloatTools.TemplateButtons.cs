/*
 * Builds the floating tool bar from a template and handles its buttons. LoadTemplate reads either
 * pen entries (kind 0) into m_arrayPen or tool entries (kind 1). For each tool index 0 to 16 it
 * creates a flat 24-pixel form button, laid out left to right through the shared counter
 * btn2Width, plus matching entries on m_tbTop and m_tbTop1, and then sizes the form. Pen-type
 * buttons reset the polyline-brush flags and call OnDrawScreen with their image index. The other
 * buttons start the spotlight, shade, capture, magnifier, recorder, keyboard or multi-pen mode.
 * The picture boxes and panel move the whole form when dragged.
 */
using System.Drawing;
using Microsoft.Win32;
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Configuration;
using System.Collections;
using System.Xml;
using System.Globalization;

namespace FloatTools
{
    public partial class FloatTools : System.Windows.Forms.Form
    {
        private void LoadTemplate(XmlElement parentxml,int kind)
        {
            XmlNodeList nodelist;
            string strAttr;
            SortedList si;

            int i;

            // Pens are stored in the order they appear, not by their index attribute; entries with
            // an empty index are skipped, and m_nCountOfPen restarts at zero on every call.
            if (kind == 0) {  // for pens setting from template
                    nodelist = parentxml.SelectNodes(XmlPenName);
                    m_nCountOfPen = 0;

                    foreach (XmlElement node in nodelist)
                    {
                        strAttr = GetXmlAttribute("index", node);

                        if (strAttr != ""){
                            // Each pen keeps its index, color and width as strings keyed by name.
                            si = new SortedList();

                            si.Add("index", strAttr);
                            si.Add("color", GetXmlAttribute("color", node));
                            si.Add("width", GetXmlAttribute("width", node));

                            m_arrayPen[m_nCountOfPen] = si;

                            m_nCountOfPen ++;
                        }

                    }
                    // Only when exactly six pens are read does the sixth pen's width become the
                    // eraser width of all ten slots; e.g. width "30" sets m_nEraserWidth[0..9] to
                    // 30. Int32.Parse throws if that width is not a whole number.
                    if (m_nCountOfPen == 6)
                    {
                        SortedList sl;

                        sl = m_arrayPen[5];

                        m_docFreeBoard.view.m_nEraserWidth[0] = Int32.Parse((string) sl.GetByIndex(sl.IndexOfKey("width")));

                        for (i = 1; i < 10; i++)
                        {
                            m_docFreeBoard.view.m_nEraserWidth[i] = m_docFreeBoard.view.m_nEraserWidth[0];
                        }

                    }
            }

            int nIndex;

            string strToolName;
            string strInfo;
            ToolBarButton tbTemp;
            ToolStripButton tsTemp;
            Button btnTemp;


            if (kind == 1) {  // for tool buttons setting from template
                    // Tool buttons are laid out in template order, not in index order.
                    nodelist = parentxml.SelectNodes(XmlToolName);

                    int nAreaWidth = 0;
                    int maxHeight = 0;

                    foreach (XmlElement node1 in nodelist)
                    {
                        strInfo = GetXmlAttribute("index", node1);

                        if (strInfo != ""){
                            // The index is parsed as a float and truncated, so "3.7" selects tool
                            // 3.
                            nIndex = (int)SVGLib.SvgDoc.ParseFloat(strInfo, localFormatProvider);
                            // Three controls are made for each entry with the same ImageIndex: a
                            // toolbar button, a strip button and a form button.
                            tbTemp = new ToolBarButton();
                            tsTemp = new ToolStripButton();
                            btnTemp = new Button();

                            tbTemp.ImageIndex = nIndex;
                            tsTemp.ImageIndex = nIndex;
                            btnTemp.ImageIndex = nIndex;

                            // Each case places its form button at x = 10 + btn2Width, y = 10, and
                            // then advances btn2Width by 27; with three buttons already placed,
                            // the next one sits at x = 91.
                            switch (nIndex)
                            {
                                case 0:     // rubber
                                    strToolName = resource.GetString("floattools_rubber");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    // The form button's picture comes from the same image list
                                    // position as the tool index.
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Rubber1_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    // Only the rubber's strip button has CheckOnClick turned off.
                                    tsTemp.CheckOnClick = false;
                                    break;
                                case 1:     // greenpen
                                    strToolName = resource.GetString("floattools_greenpen");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Greenpen_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 2:     // bluepen
                                    strToolName = resource.GetString("floattools_bluepen");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Bluepen_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 3:     // redpen
                                    strToolName = resource.GetString("floattools_redpen");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Redpen_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 4:     // blackpen
                                    strToolName = resource.GetString("floattools_blackpen");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Blackpen_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 5:     // mouse
                                    strToolName = resource.GetString("floattools_mouse");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Mouse_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 6:     // spotlight
                                    strToolName = resource.GetString("floattools_spotlight");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Spotlight_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 7:     // screenshade
                                    strToolName = resource.GetString("floattools_screenshade");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Screenshade_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 8:     // capture
                                    strToolName = resource.GetString("floattools_capture");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Capture_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 9:		// setpos
                                    strToolName = resource.GetString("floattools_setpos");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Setpos_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 10:    // magnify
                                    strToolName = resource.GetString("floattools_magnify");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Magnify_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 11:    // rightbutton
                                    strToolName = resource.GetString("floattools_rightbutton");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    // The right-button tool reacts to Click, while every other
                                    // form button reacts to MouseDown.
                                    btnTemp.Click += new System.EventHandler(this.btn2RightButton_Click);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 12:    // brush
                                    strToolName = resource.GetString("floattools_brush");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Brush_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                case 13:    // recorder
                                    // if recorder's not installed, skip the creation.
                                    if (m_bHaveRecorder)
                                    {

                                        strToolName = resource.GetString("floattools_recorder");
                                        tbTemp.ToolTipText = strToolName;
                                        tsTemp.ToolTipText = strToolName;
                                        btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                        btnTemp.Size = new System.Drawing.Size(24, 24);
                                        btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                        btnTemp.FlatStyle = FlatStyle.Flat;

                                        btn2Width += 27;
                                        btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Recorder_MouseDown);
                                        this.Controls.Add(btnTemp);

                                        tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    }
                                    break;
                                case 14:    // screenkeyboard
                                    strToolName = resource.GetString("floattools_screenkeyboard");
                                    tbTemp.ToolTipText = strToolName;
                                    tsTemp.ToolTipText = strToolName;
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2Screenkeyboard_MouseDown);
                                    this.Controls.Add(btnTemp);

                                    tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    break;
                                // Index 15 only gets a form button that brings up TraceBook; it
                                // sets no tooltip or toolbar style, though its toolbar entries are
                                // still added.
                                case 15:
                                    strToolName = resource.GetString("floattools_screenkeyboard");
                                    btnTemp.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                    btnTemp.Size = new System.Drawing.Size(24, 24);
                                    btnTemp.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                    btnTemp.FlatStyle = FlatStyle.Flat;

                                    btn2Width += 27;
                                    btnTemp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2ShowTraceBook_MouseDown);
                                    this.Controls.Add(btnTemp);
                                    break;
                                case 16:    // multipen
                                    // The multi-pen tool reuses the single btnMultiPen field
                                    // instead of btnTemp and starts red, the colour
                                    // btn2MultiPen_MouseDown gives the off state. Without
                                    // m_bIsMultiPen, blank bar entries are still added.
                                    if (m_bIsMultiPen)
                                    {
                                        strToolName = resource.GetString("floattools_screenkeyboard");
                                        tbTemp.ToolTipText = strToolName;
                                        tsTemp.ToolTipText = strToolName;
                                        btnMultiPen.Location = new System.Drawing.Point(10 + btn2Width, 10);
                                        btnMultiPen.Size = new System.Drawing.Size(24, 24);
                                        btnMultiPen.BackgroundImage = m_imgToolBar1.Images[nIndex];
                                        btnMultiPen.FlatStyle = FlatStyle.Flat;
                                        btnMultiPen.BackColor = System.Drawing.Color.Red;

                                        btn2Width += 27;
                                        btnMultiPen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn2MultiPen_MouseDown);
                                        this.Controls.Add(btnMultiPen);

                                        tbTemp.Style = ToolBarButtonStyle.PushButton;
                                    }
                                    break;
                                default:
                                    // Unknown indexes skip the entry completely; nothing reaches
                                    // the tool bars and the three new controls are dropped.
                                    continue;
                            }

                            // Both bars receive entries in the same order, so their positions line
                            // up.
                            m_tbTop.Buttons.Add(tbTemp);

                            m_tbTop1.Items.Add(tsTemp);

                            // nAreaWidth adds the running btn2Width each time, but the sum is
                            // replaced by the form width below before use.
                            nAreaWidth += btn2Width;
                            // maxHeight sums the toolbar buttons' heights and only feeds the
                            // provisional client size below.
                            maxHeight += tbTemp.Rectangle.Height;

                        }

                    }

                    // add the switch single/double pen button

                    buttonSwitch = new ToolBarButton();
                    // The switch button is always added last, disabled, using image 15.
                    buttonSwitch.ToolTipText = "单笔/双笔切换";
                    buttonSwitch.ImageIndex = 15;
                    buttonSwitch.Enabled = false;
                    m_tbTop.Buttons.Add(buttonSwitch);


                    // The layout below uses the form width as it was before the provisional client
                    // size takes effect.
                    nAreaWidth = this.Width;
                    // A provisional size; the final client size is set again after the layout.
                    this.ClientSize = new Size(maxHeight + panel1.Height + 4, 28);

                    //定义关闭窗口按扭的位置
                    button_Close.Location = new System.Drawing.Point(nAreaWidth - 30, 0);
                    button_Close.Size = new System.Drawing.Size(24, 24);

                    panel1.Location = new System.Drawing.Point(0, 0);
                    // The panel stops 18 pixels short of the full width and is 9 pixels tall.
                    panel1.Size = new System.Drawing.Size(nAreaWidth - 18, 9);


                    // The four picture boxes are stacked 2 pixels apart and all act as drag
                    // handles for the form.
                    pictureBox1.Location = new System.Drawing.Point(0, 4);
                    pictureBox1.Size = new System.Drawing.Size(nAreaWidth, m_tbTop1.Height);
                    pictureBox2.Location = new System.Drawing.Point(0, 6);
                    pictureBox2.Size = new System.Drawing.Size(nAreaWidth, m_tbTop1.Height);
                    pictureBox3.Location = new System.Drawing.Point(0, 8);
                    pictureBox3.Size = new System.Drawing.Size(nAreaWidth, m_tbTop1.Height);
                    pictureBox4.Location = new System.Drawing.Point(0, 10);
                    pictureBox4.Size = new System.Drawing.Size(nAreaWidth, m_tbTop1.Height);

                    //定义工具栏的位置
                    m_tbTop1.Location = new System.Drawing.Point(0, 16);
                    // Both tool bars take the same place and width at y = 16.
                    m_tbTop1.Size = new System.Drawing.Size(nAreaWidth, m_tbTop1.Height);

                    m_tbTop.Location = new System.Drawing.Point(0, 16);
                    m_tbTop.Size = new System.Drawing.Size(nAreaWidth, m_tbTop.Height);

                    // The final client width is 50 pixels plus 27 per form button; e.g. five
                    // buttons give 185.
                    this.ClientSize = new Size(50 + btn2Width, 25);

                    // Stores the final outer area, the same value FloatTools_SizeChanged keeps
                    // updated, and the width reached here.
                    m_areaFloatTools = Width * Height;
                    m_maxWidthFloatTools = Width;

            }
            // Reset for every kind, so the next kind 1 call starts placing buttons at the left
            // edge again.
            btn2Width = 0;
            Refresh();

        }

        /// <summary>
        /// Pen-type handlers clear all ten polyline-brush flags before selecting their tool, so no
        /// slot stays in brush mode.
        /// </summary>
        private void btn2Rubber1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.m_bPolylineBrush[i] = false;
            }

            // Index 0 is the rubber; leading zeros do not make an octal literal in C#, so 000 is 0
            // and 012 below is 12.
            OnDrawScreen(000, 0, true);
        }

        private void btn2Greenpen_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.m_bPolylineBrush[i] = false;
            }

            // Indexes 1 to 5 match the green, blue, red and black pens and the mouse, as in
            // LoadTemplate.
            OnDrawScreen(001, 0, true);
        }
        private void btn2Bluepen_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.m_bPolylineBrush[i] = false;
            }

            OnDrawScreen(002, 0, true);
        }

        private void btn2Redpen_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.m_bPolylineBrush[i] = false;
            }

            OnDrawScreen(003, 0, true);
        }

        private void btn2Blackpen_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.m_bPolylineBrush[i] = false;
            }

            OnDrawScreen(004, 0, true);
        }

        private void btn2Mouse_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.m_bPolylineBrush[i] = false;
            }

            OnDrawScreen(005, 0, true);
        }

        /// <summary>
        /// The spotlight, shade, capture, position and magnify buttons leave the polyline flags
        /// alone and make the same calls as hot-key commands 7, 8, 9, 3 and 6.
        /// </summary>
        private void btn2Spotlight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnSpotLight();
        }
        private void btn2Screenshade_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnScreenShade(0, 1);
        }

        private void btn2Capture_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnScreenStillCapture();
        }

        private void btn2Setpos_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            AdjustPosition(0, 1);
        }

        private void btn2Magnify_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Magnify();
        }

        private void btn2RightButton_Click(object sender, System.EventArgs e)
        {
            // Ignored while screen drawing is active.
            if (m_bDrawScreenStarted)
                return;

            // With the office tool window showing, focus goes to the Word or Excel main window, to
            // the PowerPoint slide show for option 1, or to the PowerPoint main window for any
            // other option; mouse buttons are then swapped with true.
            if (m_frmOfficeTools.Visible)
            {
                if (nOfficeOption == 2)
                    SetForegroundWindow(hWordMainWnd);
                else if (nOfficeOption == 3)
                    SetForegroundWindow(hExcelMainWnd);
                else if (nOfficeOption == 1)
                {	// Process ppt buttons
                    try {
                    // A PowerPoint object fetched here is released at once; one already held in
                    // appPPT is reused and kept.
                    if (appPPT == null) {
                        // GetActiveObject throws when no instance is running, and the catch below
                        // absorbs that.
                        appPPT = (Microsoft.Office.Interop.PowerPoint.Application )Marshal.GetActiveObject("PowerPoint.Application");

                        appPPT.ActivePresentation.SlideShowWindow.Activate();

                        SetForegroundWindow((IntPtr)appPPT.ActivePresentation.SlideShowWindow.HWND);

                        Marshal.ReleaseComObject(appPPT);

                        appPPT = null;
                    }
                    else {
                        appPPT.ActivePresentation.SlideShowWindow.Activate();

                        SetForegroundWindow((IntPtr)appPPT.ActivePresentation.SlideShowWindow.HWND);
                    }
                    }
                    catch (System.Exception) {
                        // On failure, whatever object appPPT holds is released, including one
                        // cached earlier.
                        if (appPPT != null) {
                            Marshal.ReleaseComObject(appPPT);
                            appPPT = null;
                        }
                    }
                }
                else {
                    try {
                        appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                        if (appPPT != null) {
                            SetForegroundWindow((IntPtr)appPPT.HWND);

                            Marshal.ReleaseComObject(appPPT);

                            appPPT = null;
                        }
                    }
                    catch (System.Exception) {
                        if (appPPT != null) {
                            Marshal.ReleaseComObject(appPPT);
                            appPPT = null;
                        }
                    }
                }

                startSwapMouseButton(true);

            }
            else
            {
                // Without the office tool window, only the PowerPoint main window is brought
                // forward, if one is running, and swapping is called with false.
                try {
                    appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                    if (appPPT != null) {
                        SetForegroundWindow((IntPtr)appPPT.HWND);

                        Marshal.ReleaseComObject(appPPT);

                        appPPT = null;
                    }
                }
                catch (System.Exception ) {
                }

                startSwapMouseButton(false);
            }
        }
        /// <summary>
        /// The brush is the one pen-type tool that sets all ten polyline-brush flags.
        /// </summary>
        private void btn2Brush_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                m_docFreeBoard.m_bPolylineBrush[i] = true;
            }

            OnDrawScreen(012, 0, true);
        }

        private void btn2Recorder_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Running processes are matched against this executable name.
            string[] sstrExeName = {
                                        "TRACERecorder"
                                   };
            Process processRecorder;
            ProcessMatch pmThisProcess = new ProcessMatch(sstrExeName);

            Process[] allProcesses = Process.GetProcesses();

            processRecorder = pmThisProcess.GetMatchedProcess(allProcesses);

            // A running recorder is left as it is and nothing is started; the finally only clears
            // the local reference.
            if (processRecorder != null)
            {
                try
                {
                    return;
                }
                catch { }
                finally
                {
                    processRecorder = null;
                }

            }
            else
            {
                try {
                    // Otherwise the file named by the Recorder app setting is launched from the
                    // program's folder with that folder as working directory; launch errors go to
                    // a message box.
                    string strFilename = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("Recorder");
                    ShellExecute(IntPtr.Zero, "open", strFilename,
                        "", Application.StartupPath + "\\",
                        1);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void btn2Screenkeyboard_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int nLang = System.Globalization.CultureInfo.CurrentUICulture.LCID;
            string strMipFile = @"C:\Program Files\Common Files\microsoft shared\ink\mip.exe";

            // Same choice as the hot-key keyboard path: UI language id 4 on Windows 6.1 without
            // the ink input-panel executable opens the system keyboard, otherwise ScreenKeyboard
            // runs.
            if( ((nLang & 0x3FF) == 4) && (System.Environment.OSVersion.Version.Major == 6) && (System.Environment.OSVersion.Version.Minor == 1) && !File.Exists(strMipFile)) {
                // on windows 7 without the ink input panel, use the system on-screen keyboard
                string strFile = System.Environment.SystemDirectory + "\\osk.exe";

                ShellExecute(IntPtr.Zero, "open", strFile,
                    "", System.Environment.SystemDirectory + "\\",
                    1);
                return;
            }
            ScreenKeyboard();
        }

        private void btn2ShowTraceBook_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Posts only when the TraceBook window handle is known.
            if (hWndTraceBook != IntPtr.Zero) {
                PostMessage(hWndTraceBook, 2135, 0, 0);
            }
        }

        private void btn2MultiPen_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
             // When m_bEnableMultiPenNow is true, the click turns multi-pen on: the button goes
             // black, multi-pen input is pointed at the drawing view, and a message goes to
             // TraceBook if it is on top. The other branch undoes this, clearing the mode with a
             // zero handle, turning the button red and posting a different message.
             if (m_bEnableMultiPenNow) {

                m_bEnableMultiPenNow = false;
                btnMultiPen.BackColor = Color.Black;
                SetMultiPenMode(m_docFreeBoard.view.Handle);
                SetMultiPenTargetWnd(m_docFreeBoard.view.Handle);

                m_bEnableMultiPen = true;

                if ((hWndTraceBook != (IntPtr)0) && isTraceBookOnTop(hWndTraceBook)) {
                    PostMessage(hWndTraceBook, 1801, 0, 0);
                }
            }
            else
            {
                m_bEnableMultiPenNow = true;
                m_bEnableMultiPen = false;
                btnMultiPen.BackColor = Color.Red;
                SetMultiPenMode(IntPtr.Zero);

                if ((hWndTraceBook != (IntPtr)0) && isTraceBookOnTop(hWndTraceBook)) {
                    PostMessage(hWndTraceBook, 1802, 0, 0);
                }
            }
        }

        #region transparent trick, event handler

        private void button_Close_Click(object sender, System.EventArgs e)
        {
            // While drawing is active, the close button does not hide the bar.
            if (m_bDrawScreenStarted)
                return;

            this.Hide();
        }

        private void button_Close_GotFocus(object sender, System.EventArgs e)
        {
            button_Close.Refresh();
        }

        private void FloatTools_VisibleChanged(System.Object sender, System.EventArgs e)
        {
            // Each visibility change shows the close button again and moves focus to pictureBox1.
            button_Close.Show();

            pictureBox1.Select();
        }

        private void pictureBox1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Cursor = Cursors.SizeAll;
            m_bStartToMove = true;
            // The press point is in the pressed control's coordinates and stays the anchor for the
            // whole drag.
            m_ptPrevMove = new System.Drawing.Point(e.X, e.Y);
        }

        private void pictureBox1_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_bStartToMove)
            {
                this.Cursor = Cursors.SizeAll;
                Point ptCurrent = new Point(e.X, e.Y);
                int xMove = ptCurrent.X - m_ptPrevMove.X;
                int yMove = ptCurrent.Y - m_ptPrevMove.Y;
                // Moving the form by the pointer's offset brings the pointer back over the stored
                // press point, so m_ptPrevMove needs no update; e.g. pressed at (5,5), a move to
                // (15,8) shifts the form 10 right and 3 down.
                this.Left = this.Left + xMove;
                this.Top = this.Top + yMove;
            }
        }

        private void pictureBox1_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Ending the drag also restores the default cursor.
            m_bStartToMove = false;
            this.Cursor = Cursors.Default;
        }
        #endregion transparent trick, event handler


        #region all of the pictureBoxs share the same event handler routine with pictureBox1

        /// <summary>
        /// The other picture boxes and panel1 reuse the pictureBox1 handlers, so dragging any of
        /// them moves the form by the same rule.
        /// </summary>
        private void pictureBox2_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseDown(sender, e);
        }

        private void pictureBox2_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseMove(sender, e);
        }
        private void pictureBox2_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseUp(sender, e);
        }

        private void pictureBox3_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseDown(sender, e);
        }

        private void pictureBox3_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseMove(sender, e);
        }

        private void pictureBox3_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseUp(sender, e);
        }

        private void pictureBox4_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseDown(sender, e);
        }

        private void pictureBox4_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseMove(sender, e);
        }

        private void pictureBox4_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseUp(sender, e);
        }

        private void panel1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseDown(sender, e);
        }

        private void panel1_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseMove(sender, e);
        }

        private void panel1_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictureBox1_MouseUp(sender, e);
        }
        #endregion
    }
}
