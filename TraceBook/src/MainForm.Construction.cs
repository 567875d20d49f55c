/*
 * Sets up the main whiteboard window in a fixed order. The constructor reads two integer app
 * settings, builds the designer controls, then creates the document and template objects that the
 * drawing panel and note control are bound to. It then builds and wires the tool box and rich-text
 * editor, fills the font lists and applies the default brush from pens.xml. Four parallel
 * four-slot arrays hold per-slot polyline timers, running flags, previous points and tick counts.
 * Only when a startup parameter exists and m_bBBTflags is set does it link the explorer panel and
 * defer startup processing to the Shown event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using WB = Microsoft.Office.Interop.Word;
using AxShockwaveFlashObjects;
using office = Microsoft.Office.Core;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.Process;
using FenmeNo.BBT.Client.TBTAgent;
using Excel = Microsoft.Office.Interop.Excel;

namespace TraceBook
{
    /// <summary>
    /// MainForm 的摘要描述。
    /// </summary>

    public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
    {
        ImportOffice.ImportPPT importppt = new ImportOffice.ImportPPT();
        private nint hMainWnd = (nint)System.IntPtr.Zero;
        private string strFilename = "";
        /// <summary>
        /// Four UI-thread timers, one per slot 0..3; they line up by index with
        /// bMakePolylineTimerRunning, m_ptPrevMultiPen, iTickCount and the four brush slots that
        /// LoadTemplate fills, so all of them must keep the same length.
        /// </summary>
        private System.Windows.Forms.Timer[] timerPolyline = new System.Windows.Forms.Timer[4];
        /// <summary>
        /// LoadTemplate counts only child elements with this name under the AllPen root, so
        /// renaming it changes which element counts as the fifth.
        /// </summary>
        private string XmlPenName = "Pen";

        #region TraceBook Offical Custom Settings
        public bool m_bDockLeft = true;
        public bool m_bDocEncrypted = true;
        public int m_nDocEncyptOffset = 1;
        #endregion

        bool fMayUpdateFont = true;
        bool fDetectHardware = true;
        bool fFirst = true;

        private int m_nSvgRulerID = -1;
        private int m_nSvgTriangleID = -1;
        public int m_nSvgProtractorId = -1;
        public int m_nSvgNewProtractorId = -1;
        public int m_nSvgCompassesId = -1;

        /// <summary>
        /// Per-slot flag that the constructor clears to false for every slot, in step with
        /// timerPolyline.
        /// </summary>
        public bool[] bMakePolylineTimerRunning = new bool[4];

        /// <summary>
        /// The constructor resets each slot to (-100, -100), a point above and left of the client
        /// area's origin, rather than leaving it at (0, 0).
        /// </summary>
        private Point[] m_ptPrevMultiPen = new Point[4];
        private int[] iTickCount = new int[4];

        int nAlignMode = -1;
        int nAlignRefer = -1;

        TraceBookDoc.OperationState m_prevLineState = TraceBookDoc.OperationState.STATE_LINE;
        TraceBookDoc.OperationState m_prevRectangleState = TraceBookDoc.OperationState.STATE_RECT;

        /// <summary>
        /// Both paths are built from the executable's folder when the field is initialised, so they
        /// do not depend on the current working directory.
        /// </summary>
        private string str_IniPath = System.Windows.Forms.Application.StartupPath + "\\FenmeNoMulti.ini";
        private string str_TraceEduPath = System.Windows.Forms.Application.StartupPath + "\\traceedu.exe";
        private System.Drawing.Point m_ptNoteLocation = new System.Drawing.Point(0, 0);
        private ToolStrip t2 = new ToolStrip();
        private ToolStrip t1 = new ToolStrip();
        public TracePanel.HWRECOG_LANUAGE m_ocrLangIdx = TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_DEFAULT;
        private ToolBar tb1 = new ToolBar();
        private ToolBar tb2 = new ToolBar();
        private ToolBar tb3 = new ToolBar();
        private ToolBarButton tb1UpNew = new ToolBarButton();
        private ToolBarButton tb1UpOpen = new ToolBarButton();
        private ToolBarButton tb1UpSave = new ToolBarButton();
        private ToolBarButton tb1UpSep1 = new ToolBarButton();
        private ToolBarButton tb1UpPrint = new ToolBarButton();
        private ToolBarButton tb1UpSep2 = new ToolBarButton();
        public ToolBarButton tb1UpDel = new ToolBarButton();
        public ToolBarButton tb1UpCut = new ToolBarButton();
        public ToolBarButton tb1UpCopy = new ToolBarButton();
        public ToolBarButton tb1UpPaste = new ToolBarButton();
        public ToolBarButton tb1UpUndo = new ToolBarButton();
        private ToolBarButton tb1UpSep3 = new ToolBarButton();
        private ToolBarButton tb1UpPrev = new ToolBarButton();
        private ToolBarButton tb1UpNext = new ToolBarButton();
        private ToolBarButton tb1UpSep5 = new ToolBarButton();
        public ToolBarButton tb1UpDelPage = new ToolBarButton();
        private ToolBarButton tb1UpInsertPage = new ToolBarButton();
        private ToolBarButton tb1UpOpenGallery = new ToolBarButton();
        private ToolBarButton tb1UpSaveGallery = new ToolBarButton();
        private ToolBarButton tb1UpSep6 = new ToolBarButton();
        private ToolBarButton tb1UpMultiPen = new ToolBarButton();
        private ToolBarButton tb1UpSlideShow = new ToolBarButton();
        private ToolBarButton tb1UpScreenCapture = new ToolBarButton();
        private ToolBarButton tb1UpSep8 = new ToolBarButton();
        private ToolBarButton tb1UpHelp = new ToolBarButton();
        private ToolBarButton tb2DownSelect = new ToolBarButton();
        private ToolBarButton tb2DownPen = new ToolBarButton();
        private ToolBarButton tb2DownBrush = new ToolBarButton();
        private ToolBarButton tb2DownRubber = new ToolBarButton();
        private ToolBarButton tb2DownSep1 = new ToolBarButton();
        private ToolBarButton tb2DownRect = new ToolBarButton();
        private ToolBarButton tb2DownEllipse = new ToolBarButton();
        private ToolBarButton tb2DownLine = new ToolBarButton();
        private ToolBarButton tb2DownPolygon = new ToolBarButton();
        private ToolBarButton tb2DownSep4 = new ToolBarButton();
        private ToolBarButton tb2DownRuler = new ToolBarButton();
        private ToolBarButton tb2DownProtractor = new ToolBarButton();
        private ToolBarButton tb2DownCompasses = new ToolBarButton();
        private ToolBarButton tb2DownCalc = new ToolBarButton();
        private ToolBarButton tb2DownClock = new ToolBarButton();
        private ToolBarButton tb2DownSep2 = new ToolBarButton();
        private ToolBarButton tb2DownShapeColor = new ToolBarButton();
        private ToolBarButton tb2DownPenWidth = new ToolBarButton();
        private ToolBarButton tb2DownFillColor = new ToolBarButton();
        private ToolBarButton tb2DownText = new ToolBarButton();
        private ToolBarButton tb2DownFontBold = new ToolBarButton();
        private ToolBarButton tb2DownFontItalic = new ToolBarButton();
        private ToolBarButton tb2DownSep3 = new ToolBarButton();
        private ComboBox comboBox2FontSize = new ComboBox();
        private ComboBox comboBox2Font = new ComboBox();
        public string sAutoSavePath = "";

        /// <summary>
        /// The order of steps matters: InitializeComponent must run before any designer control is
        /// touched, and traceBookDoc must exist before tracePanel.InitData receives it and before
        /// LoadTemplate writes its brush arrays.
        /// </summary>
        public MainForm()
        {
            int lcidForm = System.Globalization.CultureInfo.CurrentUICulture.LCID;
            AppSettingsReader setting = new AppSettingsReader();
            // AppSettingsReader.GetValue throws InvalidOperationException when the key is missing,
            // and int.Parse throws FormatException for a non-integer value, so bad configuration
            // stops construction here.
            m_nInterval = int.Parse((string)setting.GetValue("INTERVAL", typeof(System.String)));
            m_nDistance = int.Parse((string)setting.GetValue("DISTANCE", typeof(System.String)));
            m_bBBTflags = bool.Parse((string)setting.GetValue("BBT", typeof(System.String)));

            // Shows the busy-with-arrow cursor while the rest of construction runs.
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            InitializeComponent();

            // Only the Elapsed handler is attached here; with no Interval or Enabled set in this
            // constructor the timer stays stopped, and when it does fire, Elapsed runs on a
            // thread-pool thread, not the UI thread.
            tmSave = new System.Timers.Timer();
            tmSave.Elapsed += (new ElapsedEventHandler(tmSave_Elapsed));

            for (int i = 0; i < 4; i++)
            {
                timerPolyline[i] = new System.Windows.Forms.Timer();
                // All four timers share one Tick handler, which receives the firing timer as its
                // sender.
                timerPolyline[i].Interval = 500;
                timerPolyline[i].Tick += new EventHandler(timerPolyline_Tick);
            }

            traceBookDoc = new TraceBookDoc(this);
            traceBookTemple = new TraceBookTemple(this);

            tracePanel.InitData(traceBookDoc, this);
            traceNote.InitData(this);

            traceNote.m_docTraceBook.CreateSvg(0);

            traceNote.Visible = false;
            m_bFulLScreenMode = false;
            m_bToolBoxPioneza = false;

            m_imgThumbnail = null;
            m_nIndexSvg = -1;
            m_nTotalSvg = 0;
            m_nTempleIndexSvg = -1;
            m_nTempleTotalSvg = 0;
            m_nPicIndexSvg = -1;
            m_nPicTotalSvg = 0;
            m_nDockDirect = 0;
            m_bMultiSel = false;
            // The menu check mark is set to match the three-sided default polygon.
            m_nCurPolygonSides = TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_3;
            menuItemPolygon3.Checked = true;
            // The tool bar band is taken as three tool-strip heights; for example, a 25 px strip
            // gives 75 px, which becomes both the tool box's top edge and part of its height
            // calculation.
            m_nToolBarHeight = toolStrip1.Height * 3;
            m_nTracePanelPosX = TOOLBOX_WIDTH + 2;
            m_nStatusBarHeight = statusBar1.Height;

            // The height fills the space between tool bars and status bar; with a 768 px client
            // area, 75 px of tool bars and a 22 px status bar it is 768 - 75 - 22 = 671 px. The
            // width argument TOOLBOX_WIDTH + 2 matches m_nTracePanelPosX.
            toolBox = new ToolBoxLib.ToolBox(new System.Drawing.Size(195, (ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight)), TOOLBOX_WIDTH + 2, null);
            toolBox.Location = new System.Drawing.Point(0, m_nToolBarHeight);

            // Every callback is registered before the tool box is shown, so no click or drag can
            // reach it while it has no handler.
            toolBox.SetClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxClick(this.OnTBClick));
            toolBox.SetTabChangedDelegate(new ToolBoxLib.ToolBox.OnToolBoxTabChanged(this.OnTBTabChanged));
            toolBox.SetPionezaClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxPionezaClick(this.OnTBPionezaClick));
            toolBox.SetSplitterMoveDelegate(new ToolBoxLib.ToolBox.OnToolBoxSplitterMove(this.OnTBSplitterMove));
            toolBox.SetExitBtnClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxExitBtnClick(this.OnTBExitBtnClick));
            toolBox.SetFrameScreenModeDelegate(new ToolBoxLib.ToolBox.OnToolBoxFrameScreenMode(this.OnTBFrameMode));
            toolBox.SetItemDragDropDelegate(new ToolBoxLib.ToolBox.OnToolBoxItemDragDrop(this.OnTBItemDragDrop));
            toolBox.SetPanelToTabDropDelegate(new ToolBoxLib.ToolBox.OnToolBoxPanelToTabDrop(this.OnTBPanelToTabDrop));
            toolBox.SetPrevBtnClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxPrevBtnClick(this.OnTBPrevBtnClick));
            toolBox.SetNextBtnClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxNextBtnClick(this.OnTBNextBtnClick));
            toolBox.SetOcrSettingDelegate(new ToolBoxLib.ToolBox.OnToolBoxOCRSettingClick(this.OnTBOcrSettingClick));
            // Brush/Pen select
            toolBox.SetBrushPenClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxBrushPen(this.OnTBBrushPenClick));
            // Toolbar
            toolBox.SetToolBarClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxToolBar(this.OnTBToolBarClick));
            toolBox.SetCloseButtonClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxCloseButtonClick(this.OnTBCloseButtonClick));

            // Tool config
            toolBox.SetMouseDownDelegate(new ToolBoxLib.ToolBox.OnToolBoxLVMouseDown(this.OnLvMouseDown));
            toolBox.SetDockChangeDelegate(new ToolBoxLib.ToolBox.OnDockChange(this.OnDockingChange));
            toolBox.SetItemLabelChangedDelegate(new ToolBoxLib.ToolBox.OnItemLabelChanged(this.OnTBItemLabelChanged));
            toolBox.SetPropertyValueChanged(new ToolBoxLib.ToolBox.OnPropertyChanged(this.OnPropertyValueC));

            // The panel-background request is wired as a multicast event, unlike the setter-based
            // callbacks above.
            toolBox.ToolBoxSetPanelBkgEvent += new ToolBoxLib.ToolBox.ToolBoxSetPanelBkgHandle(SetPanelBackground);

            toolBox.Show();
            this.Controls.Add(toolBox);
            // BringToFront keeps the tool box on top of designer controls that share its area.
            toolBox.BringToFront();

            //OP_RICHTEXT
            richTextBoxEx.SetRichTextPosChangeDelegate(new RichTextBoxExtended.RichTextBoxExtended.OnRichTextPosChange(this.OnRTPosChange));
            richTextBoxEx.SetRichTextLostFocusDelegate(new RichTextBoxExtended.RichTextBoxExtended.OnRichTextLostFocus(this.OnRTLostFocus));
            richTextBoxEx.SetRichTextSelectionChanged(new RichTextBoxExtended.RichTextBoxExtended.OnSelectionChanged(this.OnRTSelectionChanged));
            richTextBoxEx.SetRichTextChanged(new RichTextBoxExtended.RichTextBoxExtended.OnRichTextChanged(this.OnRTTextChanged));
            richTextBoxEx.SetRichTextVisibleChanged(new RichTextBoxExtended.RichTextBoxExtended.OnRichTextVisibleChanged(this.OnRTVisibleChanged));
            //OP_RICHTEXT
            richTextBoxEx.richTextBox1.ContextMenu = contextMenu1;

            for (int i = 0; i < 4; i++)
            {
                m_ptPrevMultiPen[i].X = -100;
                m_ptPrevMultiPen[i].Y = -100;
                bMakePolylineTimerRunning[i] = false;
                iTickCount[i] = 0;
            }

            // iFontCount counts only fonts actually added to the combo box, so iArial is a valid
            // combo index. For families [Agency, Arial, Arial Black], iArial becomes 1. The first
            // match wins, later Arial families are ignored, and with no Arial family the index
            // stays 0.
            string sFamName = "";
            int iFontCount = 0;
            int iArial = 0;
            bool bFirstArialMeet = false;
            System.Drawing.Text.InstalledFontCollection installedFonts = new System.Drawing.Text.InstalledFontCollection();
            foreach (System.Drawing.FontFamily family in installedFonts.Families)
            {
                sFamName = family.Name;
                if (sFamName.StartsWith("Arial"))
                {
                    if (!bFirstArialMeet) iArial = iFontCount;
                    bFirstArialMeet = true;
                }
                // This one family is left out of the list and is not counted, so later indices do
                // not shift.
                if (family.Name != "Palace Script MT")
                {
                    comboBoxFont.Items.Add(family.Name);
                    iFontCount++;
                }
            }
            // If the font collection were empty, index 0 would be out of range and this assignment
            // would throw ArgumentOutOfRangeException.
            comboBoxFont.SelectedIndex = iArial;

            comboBoxFontSize.Items.Add(8);		//  0
            comboBoxFontSize.Items.Add(9);		//	1
            comboBoxFontSize.Items.Add(10);		//	2
            comboBoxFontSize.Items.Add(11);		//	3
            comboBoxFontSize.Items.Add(12);		//	4
            comboBoxFontSize.Items.Add(14);		//	5
            comboBoxFontSize.Items.Add(16);		//	6
            comboBoxFontSize.Items.Add(18);		//	7
            comboBoxFontSize.Items.Add(20);		//	8
            comboBoxFontSize.Items.Add(22);		//	9
            comboBoxFontSize.Items.Add(24);		//	10
            comboBoxFontSize.Items.Add(26);		//	11
            comboBoxFontSize.Items.Add(28);		//	12
            comboBoxFontSize.Items.Add(48);		//	13
            comboBoxFontSize.Items.Add(72);		//	14
            comboBoxFontSize.Items.Add(80);		//	15
            comboBoxFontSize.Items.Add(88);		//	16
            comboBoxFontSize.Items.Add(96);     //	17
            comboBoxFontSize.Items.Add(102);    //	18
            comboBoxFontSize.Items.Add(110);	//	19
            comboBoxFontSize.Items.Add(120);	//	20
            comboBoxFontSize.Items.Add(130);	//	21
            comboBoxFontSize.Items.Add(140);	//	22
            comboBoxFontSize.Items.Add(150);    //	23
            // Index 8 selects the 20 point entry.
            comboBoxFontSize.SelectedIndex = 8;

            // Set before LoadTemplate, which passes localFormatProvider to int.Parse.
            localFormatProvider.NumberDecimalSeparator = "$";

            // Runs only after traceBookDoc exists, because it writes that object's brush arrays.
            LoadTemplate();

            // BBT function
            if ((ApplicationCache.Instance.StartupParameter != null) && m_bBBTflags)
            {
                // The shared cache now points at this tool box's explorer panel, and that panel's
                // explorer is handed the drawing panel.
                ApplicationCache.Instance.ExplorerPanel = this.toolBox.explorerPanel2;
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel = tracePanel;
                // Deferring to Shown lets startup processing begin only after the window is first
                // displayed.
                this.Shown += new EventHandler(this.MainForm_Shown);
                this.tracePanel.Controls.Add(loadingC);
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Shown comes once; Mono raises it again for the Show inside SetFullScreenMode.
            this.Shown -= new EventHandler(this.MainForm_Shown);
            // StartupParameter is non-null here because this handler is subscribed only in the
            // constructor branch that checks it.
            if (ApplicationCache.Instance.StartupParameter.Mode == ApplicationStartupMode.EduTraceExplorer)
            {
                // Full-screen mode is applied before startup processing starts.
                SetFullScreenMode();
            }
            // The asynchronous initialisation is started before WorkingHandler.Excute is called on
            // the UI thread.
            InitializingProcess.ExecuteAsync();
            WorkingHandler.Excute();
        }

        /// <summary>
        /// Returns an empty string for a null node or a missing attribute, so callers test for ""
        /// instead of null.
        /// </summary>
        private static string GetXmlAttribute(string attr, XmlNode root)
        {
            if ((root != null) && (root.Attributes[attr] != null))
                return root.Attributes[attr].Value;
            return "";
        }

        /// <summary>
        /// Applies one pen definition from pens.xml to all four brush slots. A missing file or
        /// malformed XML makes Load throw, and a root element not named AllPen makes the indexer
        /// return null, so SelectNodes fails.
        /// </summary>
        private void LoadTemplate()
        {
            XmlDocument pendoc = new XmlDocument();
            pendoc.Load(System.Windows.Forms.Application.StartupPath + "\\pens.xml");
            XmlNodeList xmlList = pendoc["AllPen"].SelectNodes(this.XmlPenName);
            int iCounter = 0;
            foreach (XmlElement xmlChild in xmlList)
            {
                // Only the fifth matching element is used; with fewer than five elements the loop
                // ends and the brush slots keep their values.
                iCounter++;
                if (iCounter == 5)
                {
                    string sDefaultBrush = GetXmlAttribute("index", xmlChild);
                    // An element without an index attribute, or with an empty one, is skipped by
                    // the break below and changes nothing.
                    if (sDefaultBrush != "")
                    {
                        // The color attribute is one signed 32-bit ARGB value; for example,
                        // -16777216 is 0xFF000000, opaque black. A missing color or width
                        // attribute gives "", and int.Parse then throws FormatException.
                        Color colorDefault = Color.FromArgb(int.Parse(GetXmlAttribute("color", xmlChild), localFormatProvider));
                        int widthDefault = int.Parse(GetXmlAttribute("width", xmlChild), localFormatProvider);
                        // The same color and width go to every slot 0..3, so all four start
                        // identical.
                        for (int i = 0; i < 4; i++)
                        {
                            traceBookDoc.m_colorStrokeBrush[i] = colorDefault;
                            traceBookDoc.m_widthStrokeBrush[i] = widthDefault;
                        }
                    }
                    // Stops after the fifth element whether or not it held usable data.
                    break;
                }
            }
        }

        /// <summary>
        /// 清定所有使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not from
            // finalization, while base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
