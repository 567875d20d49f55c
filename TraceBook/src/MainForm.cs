/*
 * Holds the shared state of the main TraceBook window. It declares fields for the document, pen,
 * dock, SVG and print state, the controls of its classic context menus, its MenuStrip and its tool
 * strips, and P/Invoke entry points into user32, kernel32, Shell32 and several native helper DLLs.
 * Because MainForm is partial and also implements IMainForm, each field here is a single
 * per-instance store that every part of the class reads and writes. The public fields can also be
 * changed by any code that holds the form, without any notification. Apart from the constants and
 * imports, only hiKeyStruct is static.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Security.AccessControl;
using System.Threading;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Resources;
using System.Drawing.Drawing2D;
using Microsoft.Ink;
using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using System.Web;
using AxShockwaveFlashObjects;
using System.IO.Compression;

using ToolBoxLib;


using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.TBTAgent;





namespace TraceBook
{
    public partial class MainForm : System.Windows.Forms.Form, IMainForm
    {
        #region 成员

        //----成员---------------------------------------------------------------------------------

        //-------------------------TBTAgent------------------------------------
        public const int WM_CLOSE = 0x0010;
        /// <summary>
        /// SW_SHOW is the Win32 nCmdShow value 5: it activates a window and shows it at its current
        /// size and position. It fits the ShowWindow and ShellExecute imports declared below.
        /// WM_CLOSE above is the standard window message 0x0010, which asks a window to close.
        /// </summary>
        public const int SW_SHOW = 5;
        //*****************传递带图片的PPT的路径***************************************
        public String m_sPPTFileName;
        //-------------------------TBTAgent------------------------------------

        private System.Timers.Timer tmSave;

        public bool tmp = false;
        /// <summary>
        /// These two eraser flags start false. They are separate bools, so setting one leaves the
        /// other unchanged; nothing in the type keeps them mutually exclusive.
        /// </summary>
        public bool m_bIsRegionRubber = false;
        public bool m_bIsPageRubber = false;
        /// <summary>
        /// This is a reference field and is null until it is assigned. Code that reaches it through
        /// the public form must allow for null.
        /// </summary>
        public TraceNote traceNote;
        public string m_szBmpSourcePath; //临时使用的BMP文件名带路径
        public int m_nOfficePageCount;
        public string m_sStampPath;
        /// <summary>
        /// The explicit false initializers on these mode flags match the default value of bool.
        /// They record the starting mode rather than change it.
        /// </summary>
        public bool m_bRamble = false;
        public bool m_bRegionAdd = false;
        //-------------------当前书写状态--------------------
        private bool m_bIsMultiPen;


        //++++++++++++++++++流量监测++++++++++++++++++
        public int m_nInterval;
        /// <summary>
        /// Both traffic-monitoring ints, m_nInterval above and this one, start at 0 as C# field
        /// defaults. Their declarations fix no unit.
        /// </summary>
        public int m_nDistance;
        //++++++++++++++++++流量监测+++++++++++++++

        //用于画笔方式切换的判断
        public bool m_bFulLScreenMode;        // 电子板操作全局变量
        public bool m_bToolBoxPioneza;        // 判断当前ToolBox状态 
        public int m_nTracePanelPosX;
        public int m_nToolBarHeight;          // 工具条高度（WinForm模式）
        public int m_nStatusBarHeight;        // 状态条高度（WinForm模式）

        /// <summary>
        /// An Image holds GDI+ memory. If this reference is replaced without disposing the previous
        /// image, that memory stays held until the finalizer runs.
        /// </summary>
        public Image m_imgThumbnail;

        //SVG 插入
        public int m_nIndexSvg;
        /// <summary>
        /// Index and total pairs for plain, template and picture SVG items: m_nIndexSvg pairs with
        /// this field, and the two pairs follow. Every pair starts at 0 and 0 when the form is
        /// constructed.
        /// </summary>
        public int m_nTotalSvg;
        public int m_nTempleIndexSvg;
        public int m_nTempleTotalSvg;
        public int m_nPicIndexSvg;
        public int m_nPicTotalSvg;

        //多选模式标志
        public bool m_bMultiSel;

        //停靠方向
        public int m_nDockDirect; // 0:ToolBox是浮动 1:ToolBox在左侧 2:ToolBox在右侧

        //*********************************************
        //增加当前绘图的多边形边数
        //*********************************************
        public TraceBookDoc._eDocPolygonSides m_nCurPolygonSides;

        //临时变量
        public TraceBookTemple traceBookTemple; //模板表格实例

        //save and open path
        public string m_strPathTBK;
        /// <summary>
        /// Like m_strPathTBK above, this path is null until it is set. Nothing ties the three path
        /// strings together, so each one changes on its own.
        /// </summary>
        public string m_strPathTMK;
        public string m_strPathTGK;


        //*******************************************************
        //'TraceBookExchange数据交换支持
        //*******************************************************
        public bool m_bSupportTRACEEdu;  //是否支持数据交换
        public int m_nTRACEEduPageNo;    //记录干净背景下画板的图片保存位置
        public bool m_bTRACEEduActive;   //记录当前是否是激活状态

        /// <summary>
        /// An ImageList hands out images by index. A tool strip item that uses ImageIndex points
        /// into the list assigned to its owner, so inserting or reordering images changes which
        /// picture each button shows.
        /// </summary>
        private System.Windows.Forms.ImageList imageListToolBarUp;
        private System.Windows.Forms.ImageList imageListToolBarDown;
        //new art对笔型进行了重绘
        private System.Windows.Forms.ContextMenu cntMenuPenWidth;
        /// <summary>
        /// This classic ContextMenu is named alongside the menuItemPolygon3 to menuItemPolygon6
        /// fields and the m_nCurPolygonSides value above. The ToolStrip-based menuItemPolygon3_new
        /// to menuItemPolygon6_new further down are separate objects, so their checked state is not
        /// shared with these items.
        /// </summary>
        private System.Windows.Forms.ContextMenu cntMenuPolygonSides;
        private System.Windows.Forms.MenuItem menuItemPixel1;
        private System.Windows.Forms.MenuItem menuItemPixel2;
        private System.Windows.Forms.MenuItem menuItemPixel3;
        private System.Windows.Forms.MenuItem menuItemPixel5;
        private System.Windows.Forms.MenuItem menuItemPolygon3;
        private System.Windows.Forms.MenuItem menuItemPolygon4;
        private System.Windows.Forms.MenuItem menuItemPolygon5;
        private System.Windows.Forms.MenuItem menuItemPolygon6;
        //---end
        public RichTextBoxExtended.RichTextBoxExtended richTextBoxEx;
        /// <summary>
        /// This context menu is public, unlike most menus here, so any code holding the form can
        /// attach it to a control or change its items.
        /// </summary>
        public System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItemCntCut;
        private System.Windows.Forms.MenuItem menuItemCntCopy;
        private System.Windows.Forms.MenuItem menuItemCntPaste;
        private System.Windows.Forms.MenuItem menuItemCntSelAll;
        private System.Windows.Forms.MenuItem menuItem89;
        private System.Windows.Forms.MenuItem menuItemCntMerge;
        private System.Windows.Forms.MenuItem menuItemCntCancelMerge;
        private System.Windows.Forms.MenuItem menuItemCntOrder;
        private System.Windows.Forms.MenuItem menuItemCntTopLevel;
        private System.Windows.Forms.MenuItem menuItemCntBottomLevel;
        private System.Windows.Forms.MenuItem menuItemCntNextLevel;
        private System.Windows.Forms.MenuItem menuItemCntPrevLevel;
        private System.Windows.Forms.MenuItem menuItemCntMakeBK;
        private System.Windows.Forms.MenuItem menuItemCntCancelBK;
        private System.Windows.Forms.MenuItem menuItemCntDel;
        private System.Windows.Forms.MenuItem menuItemCntClearPage;
        private System.Windows.Forms.MenuItem menuItemCntBkColor;
        /// <summary>
        /// TMK page commands (delete, clear, insert, browse template) live in the same classic menu
        /// family as the items above. A classic MenuItem has one parent at a time, so reusing one
        /// in a second menu moves it out of the first.
        /// </summary>
        private System.Windows.Forms.MenuItem contextMenuTMK_DelPage;
        private System.Windows.Forms.MenuItem contextMenuTMK_ClearPage;
        private System.Windows.Forms.MenuItem menuItem34;
        private System.Windows.Forms.MenuItem contextMenuTMK_InsertPage;
        private System.Windows.Forms.MenuItem contextMenuTMK_BroweTemple;
        private System.Windows.Forms.MenuItem menuItemCntPInsert;
        private System.Windows.Forms.MenuItem menuItemCntPDel;
        private System.Windows.Forms.MenuItem menuItemCntPDelAll;
        private System.Windows.Forms.MenuItem menuItem31;
        private System.Windows.Forms.MenuItem menuItemCntCInsert;
        private System.Windows.Forms.MenuItem menuItemCntCDel;
        private System.Windows.Forms.MenuItem menuItem25;
        private System.Windows.Forms.MenuItem menuItemCntCDelAll;
        private System.Windows.Forms.MenuItem menuItemCntSelPage;
        public System.Windows.Forms.PictureBox pictureWaterMark;
        private System.Windows.Forms.MenuItem menuItemCntPInsertTGK;
        private MenuItem menuItemLockText;
        private Panel containPanel;
        private MenuItem menuItemSep1;
        private MenuItem menuItemSep2;
        private MenuItem menuItemSep21;
        private MenuItem menuItem1;
        private MenuItem menuItemCntSetLinkTarget;

        public ImageList imageListMisc;
        private MenuItem menuItemCntSetVoice;
        private MenuItem menuItemPixel6;
        private MenuItem menuItem_ImageSep;
        private MenuItem menuItemCntImagePermanetModify;
        private MenuItem menuItem_ColorFillPage;
        private MenuItem menuItem_ClearFillPage;
        /// <summary>
        /// Menu item for drag-copy. The public m_bDragCopy flag further down is a plain bool and
        /// does not follow this item's Checked state on its own.
        /// </summary>
        private MenuItem menuItemCntDragCopy;
        private MenuItem menuItemCntRightStretch;
        private MenuItem menuItemCntBotomStretch;
        private MenuItem menuItem_SortTGK;
        private MenuItem menuItem_SortTMK;
        /// <summary>
        /// Alignment submenu and its top, bottom, left, right, middle and equal-spacing items.
        /// These are classic MenuItems, distinct from the ToolStripMenuItem hierarchy of the main
        /// menu strip.
        /// </summary>
        private MenuItem menuItemCntAlign;
        private MenuItem menuItemCntAlign_Top;
        private MenuItem menuItemCntAlign_Bottom;
        private MenuItem menuItemCntAlign_Left;
        private MenuItem menuItemCntAlign_Right;
        private MenuItem menuItemCntAlignSameVertInterval;
        private MenuItem menuItemCntAlignSameHorzInterval;
        private MenuItem menuItemCntAlign_HorzMiddle;
        private MenuItem menuItemCntAlign_VertMiddle;
        private MenuItem menuItemCntAlign_Middle;
        private MenuItem menuItemCntAlign_HMiddle;
        /// <summary>
        /// Classic ContextMenu for pen types. Its Regular, Brush and Line items have
        /// ToolStripMenuItem twins with the _new suffix. The two sets are different objects, so
        /// checking one does not check the other.
        /// </summary>
        private ContextMenu penMenuDropDown;
        private MenuItem penMenuDropDown_Regular;
        private MenuItem penMenuDropDown_Brush;
        private MenuItem penMenuDropDown_Line;
        private MenuItem menuItemCntProperty;
        private MenuItem menuItem_CurrentColor;
        private MenuItem menuItem2;
        /// <summary>
        /// This watermark PictureBox is public, as are pictureWaterMark and
        /// pictureBox_WaterMark_Greek. Any code holding the form can therefore show, hide or
        /// replace any of the three directly.
        /// </summary>
        public PictureBox pictureWatermark_en;

        private ContextMenu contextMenu_Line;
        private MenuItem menuItem_Line_Line;
        private MenuItem menuItem_Line_DotLine;
        private MenuItem menuItem_Line_Arrow;
        private MenuItem menuItem_Line_Brush;
        private ContextMenu contextMenu_Rectangle;
        private MenuItem menuItem_Rectangle;
        private MenuItem menuItem_Trapezia_Angle;
        private MenuItem menuItem_Trapezia_Equilateral;
        private MenuItem menuItem_Parallelogram;
        private MenuItem menuItem_RightAngledTriangle;

        /// <summary>
        /// Rename commands, one item each for the P, T and C lists, declared next to the matching
        /// Insert and Delete items above.
        /// </summary>
        private MenuItem menuItem_RenameP;
        private MenuItem menuItem_RenameT;
        private MenuItem menuItem_RenameC;

        // 菜单重构
        private MenuStrip MainMenuStrip;
        /// <summary>
        /// Inside this class the name MainMenuStrip refers to the field declared just above. That
        /// field hides the inherited Form.MainMenuStrip property, which can then only be reached as
        /// base.MainMenuStrip.
        /// </summary>
        private ToolStripMenuItem menuItem_File;
        private ToolStripMenuItem menuItem_New_File;
        private ToolStripMenuItem menuItem_Open_File;
        private ToolStripMenuItem menuItem_Save_File;
        private ToolStripMenuItem menuItem_SaveAs;
        private ToolStripMenuItem menuItem_SaveAs_Template;
        private ToolStripMenuItem menuItem_SavePageTemple_File;
        private ToolStripMenuItem menuItem_AutoSavePage;
        private ToolStripMenuItem menuItem_SaveAsPicture;
        private ToolStripMenuItem menuItem_ExportAs;
        private ToolStripMenuItem menuItem_ImportAs;
        private ToolStripMenuItem menuItem_Print;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem menuItem_Exit_File;

        private ToolStripMenuItem menuItem_Edit;
        /// <summary>
        /// Cut, Copy, Paste, Delete and DeletePage are public while SelectAll is private. Only the
        /// public items can have their Enabled state set from outside the class.
        /// </summary>
        public ToolStripMenuItem menuItem_Edit_Cut;
        public ToolStripMenuItem menuItem_Edit_Copy;
        public ToolStripMenuItem menuItem_Edit_Paste;
        public ToolStripMenuItem menuItem_Edit_Delete;
        private ToolStripMenuItem menuItem_Edit_SelectAll;
        public ToolStripMenuItem menuItem_Edit_DeletePage;
        private ToolStripSeparator toolStripSeparator4;


        private ToolStripMenuItem menuItem_View;
        private ToolStripMenuItem menuItem_View_PrevPage;
        /// <summary>
        /// NextPage is public and PrevPage is private. Outside code can toggle only the forward
        /// page command directly.
        /// </summary>
        public ToolStripMenuItem menuItem_View_NextPage;

        /// <summary>
        /// Draw menu: merge and unmerge, the layer-order submenu, and pen, brush, rubber, shape and
        /// text items, grouped by ToolStripSeparator fields.
        /// </summary>
        private ToolStripMenuItem menuItem_Draw;
        private ToolStripMenuItem menuItem_Draw_Merge;
        private ToolStripMenuItem menuItem_Draw_CancelMerge;

        private ToolStripMenuItem menuItem_Draw_Sort;
        private ToolStripMenuItem menuItem_Draw_Sort_SetTopLevel;
        private ToolStripMenuItem menuItem_Draw_Sort_SetBottomLevel;
        private ToolStripMenuItem menuItem_Draw_Sort_LevelUp;
        private ToolStripMenuItem menuItem_Draw_Sort_LevelDown;
        private ToolStripMenuItem menuItem_Draw_Sort_SetBk;
        private ToolStripMenuItem menuItem_Draw_Sort_CancelSetBk;

        private ToolStripSeparator toolStripSeparator5;

        private ToolStripMenuItem menuItem_Draw_Pen;
        private ToolStripMenuItem menuItem_Draw_Brush;
        private ToolStripMenuItem menuItem_Draw_Rubber;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem menuItem_Draw_Rectangle;
        private ToolStripMenuItem menuItem_Draw_Ellipse;
        private ToolStripMenuItem menuItem_Draw_Line;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem menuItem_Draw_Text;

        /// <summary>
        /// The Insert and Format menus each group their items with separators. The Format items for
        /// current colour, fill colour, opacity and background colour have classic MenuItem twins
        /// in the context menus above.
        /// </summary>
        private ToolStripMenuItem menuItem_Insert;
        private ToolStripMenuItem menuItem_EmptyPage_Insert;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem menuItem_Insert_ImageFile;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem menuItem_Insert_TemplePic;
        private ToolStripMenuItem menuItem_Insert_PageTemple;

        private ToolStripMenuItem menuItem_Format;
        private ToolStripMenuItem menuItem_Format_Font;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem menuItem_Format_CurrentColor;
        private ToolStripMenuItem menuItem_Format_CurrentFillColor;
        private ToolStripMenuItem menuItem_Format_Opacity;
        private ToolStripMenuItem menuItem_Format_LockText;
        private ToolStripMenuItem menuItem_Format_BkColor;
        private ToolStripMenuItem menuItem_Help;
        private ToolStripMenuItem menuItem_About;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripSeparator toolStripSeparator16;

        /// <summary>
        /// Upper tool strip holding the file, edit, page, gallery and media buttons. The drawing
        /// tools sit on toolStrip1 further down.
        /// </summary>
        private ToolStrip toolStripUp;
        private ToolStripButton tbUpOpen_new;
        private ToolStripButton tbUpSave_new;
        private ToolStripButton tbUpPrint_new;
        /// <summary>
        /// The Delete, Cut, Copy, Paste and Undo buttons are public, as are tbUpDelPage_new and
        /// tbUpHelp_new. Any code holding the form can set their Enabled state. The other upper
        /// buttons are private.
        /// </summary>
        public ToolStripButton tbUpDel_new;
        public ToolStripButton tbUpCut_new;
        public ToolStripButton tbUpCopy_new;
        public ToolStripButton tbUpPast_new;
        public ToolStripButton tbUpUndo_new;
        private ToolStripButton tbUpInsertPage_new;
        public ToolStripButton tbUpDelPage_new;
        private ToolStripButton tbUpOpenGallery_new;
        private ToolStripButton tbUpSaveGallery_new;
        private ToolStripButton tbUpSlideShow_new;
        public ToolStripButton tbUpHelp_new;
        private ToolStrip toolStrip1;
        private ToolStripButton tbDownSelect_new;
        private ToolStripButton tbDownBrush_new;
        private ToolStripButton tbDownEllipse_new;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripButton tbDownRuler_new;
        private ToolStripButton tbDownProtractor_new;
        private ToolStripButton tbDownCompasses_new;
        private ToolStripButton tbDownCalc_new;
        private ToolStripButton tbDownClock_new;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripButton tbDownShapeColor_new;
        /// <summary>
        /// A drop-down button opens its item list wherever it is clicked. The ToolStripSplitButton
        /// fields further down differ: their face raises ButtonClick and only their arrow opens the
        /// list.
        /// </summary>
        private ToolStripDropDownButton tbDownPenWidth_new;
        private ToolStripButton tbDownFillColor_new;
        private ToolStripButton tbDownText_new;
        public ToolStripButton tbDownFontBold_new;
        public ToolStripButton tbDownFontItalic_new;
        private ToolStripSeparator toolStripSeparator21;
        /// <summary>
        /// A ComboBox is a Control, not a ToolStripItem. Placing it on a tool strip needs a
        /// ToolStripControlHost wrapper. Both combo boxes are public fields.
        /// </summary>
        public ComboBox comboBoxFont;
        public ComboBox comboBoxFontSize;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem menuItem_Help_About;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripButton tbUpNew_new;
        public ToolStripButton tbUpMultiPen_new;
        private ToolStripButton tbUpScreenCapture_new;
        private ToolStripButton tbDownTriangle_new;

        //*******************************************************
        //'Labwe物理实验台相关变量
        //*******************************************************

        //*******************************************************
        //客户端属性，是否注册过
        //*******************************************************

        //计数器

        private bool bPendingAlign;
        /// <summary>
        /// Public current pen type, declared next to the public m_bMultiSel and m_nCurPolygonSides
        /// fields, so outside code can change it without going through any menu.
        /// </summary>
        public PenType m_penType;

        //**********************for TRACEEdu************************
        public System.Drawing.Image m_imgTRACEEdu;

        //*******TraceNote********
        private bool m_bNoteFocusd = false;
        /// <summary>
        /// TraceNote drag state: m_bNoteFocusd above and these two flags all start false, so no
        /// note drag is in progress when the form is constructed.
        /// </summary>
        private bool m_bNoteReadyDraggin = false;
        private bool m_bNoteDragging = false;
        /// <summary>
        /// Starts as Point.Empty, which is (0,0). That value cannot be told apart from a real mouse
        /// release at the client origin.
        /// </summary>
        private Point m_ptNoteMouseUp = Point.Empty;

        //增加对齐的计算偏差值
        private int m_nDiffer = 2;

        //菜单重构
        public int m_nRow;       
        public int m_nSort;
        private ToolStripMenuItem toolStripMenuItem_Draw_SpecialPen;
        private ToolStripMenuItem toolStripMenuItem_SolidBrushType;
        private ToolStripMenuItem toolStripMenuItem_LinearGradientBrushType;
        private ToolStripMenuItem toolStripMenuItem_TextureColorType;
        private ToolStripMenuItem menuItem_Edit_ClearPage;
        private ToolStripMenuItem toolStripMenuItem_RedYellowBlueType;
        /// <summary>
        /// Split buttons raise ButtonClick when their face is pressed and open DropDownItems only
        /// from the arrow. The pen, rectangle, line and polygon choices therefore need handlers on
        /// both parts.
        /// </summary>
        private ToolStripSplitButton tbDownPen_new;
        private ToolStripSplitButton tbDownRect_new;
        private ToolStripSplitButton tbDownLine_new;
        private ToolStripSplitButton tbDownPolygon_new;
        private ToolStripMenuItem penMenuDropDown_Regular_new;
        private ToolStripMenuItem penMenuDropDown_Brush_new;
        private ToolStripMenuItem penMenuDropDown_Line_new;
        private ToolStripMenuItem menuItem_Rectangle_new;
        private ToolStripMenuItem menuItem_Trapezia_Angle_new;
        private ToolStripMenuItem menuItem_Trapezia_Equilateral_new;
        private ToolStripMenuItem menuItem_Parallelogram_new;
        private ToolStripMenuItem menuItem_RightAngledTriangle_new;
        private ToolStripMenuItem menuItem_Line_Line_new;
        private ToolStripMenuItem menuItem_Line_DotLine_new;
        private ToolStripMenuItem menuItem_Line_Arrow_new;
        private ToolStripMenuItem menuItem_Line_Brush_new;
        private ToolStripMenuItem menuItemPolygon3_new;
        private ToolStripMenuItem menuItemPolygon4_new;
        private ToolStripMenuItem menuItemPolygon5_new;
        private ToolStripMenuItem menuItemPolygon6_new;
        private ToolStripSeparator toolStripSeparator27;

        /// <summary>
        /// Menu item for double-click file opening, declared alone among the ToolStripMenuItem
        /// fields.
        /// </summary>
        private ToolStripMenuItem menuItem_DoubleClickOpenFile;

        public PictureBox pictureBox_WaterMark_Greek;

        /// <summary>
        /// This is a Windows Forms timer, so its Tick runs on the UI thread through the message
        /// loop and may touch controls, but a busy UI thread delays every tick. The tmSave
        /// System.Timers.Timer above raises Elapsed on a thread-pool thread unless
        /// SynchronizingObject is set, so control access there needs Invoke.
        /// </summary>
        public System.Windows.Forms.Timer timeLaserPointer;
        //激光激笔 End
        private ToolStripMenuItem toolStripMenuItem_Draw_LaserPoints;

        /// <summary>
        /// StatusBar is the classic status control, separate from the MenuStrip and ToolStrip
        /// family used for the menus and tool bars.
        /// </summary>
        private StatusBar statusBar1;
        private ToolStripButton tbUpRecorder_new;

        private ToolStripButton tbUpRamble_new;

        /// <summary>
        /// Public flag that starts false. The colour-fill and clear-fill page menu items above do
        /// not update it by themselves.
        /// </summary>
        public bool bFilledPage;

        private MenuItem menuItemEnglishsymbol;

        private ToolStripButton toolStripButton1;
        private ToolStripMenuItem penMenuDropDown_HAND_Regular_new;
        private ToolStripButton tbUpRegionAdd_new;

        private ToolStripMenuItem menuItem_Edit_Property;
        private MenuItem menuItem6;

        private ToolStripButton tbDownLaser_new;

        public bool m_bDragCopy;

        //解决问题8505
        private bool m_bOldUndoEnable;

        private ToolStripSplitButton tbDownSpecialPen;
        /// <summary>
        /// These are ToolStripMenuItem twins of the toolStripMenuItem_ brush-type items above. A
        /// ToolStripItem can have only one owner at a time, so the split button and the menu each
        /// need their own instances.
        /// </summary>
        private ToolStripMenuItem menuItem_LinearGradientBrushType;
        private ToolStripMenuItem menuItem_TextureColorType;
        private ToolStripMenuItem menuItem_RedYellowBlueType;

        private IDataObject m_dataClipboard;

        private ToolStripButton tbDownClever_new;
        private ToolStripMenuItem toolStripMenuItem_Gemostry;
        private ToolStripMenuItem toolStripMenuItem_Chinese;
        private ToolStripMenuItem toolStripMenuItem_Chemistry;
        private ToolStripMenuItem toolStripMenuItem_Physics;

        //增加对OCR插入Item时的判断
        private bool bAddOCRItem = false;
        /// <summary>
        /// Chemistry element-table item, declared alongside the geometry, Chinese, chemistry and
        /// physics subject entries above.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem_Chemistry_ElementTab;
        private MenuItem menuItem7;
        private MenuItem menuItem_CurrentFillColor;
        private MenuItem menuItem_Opacity;
        private MenuItem menuItem_PenWidth;
        private MenuItem menuItem9;
        //没什么作用，是为了显示菜单的鼠标停在那个粗细项上的展示
        private MenuItem menuItemPixel1_right;
        private MenuItem menuItemPixel3_right;
        private MenuItem menuItemPixel5_right;
        private MenuItem menuItemPixel6_right;
        private MenuItem menuItemPixel2_right;

        /// <summary>
        /// Reference to a LoadingCircle control. It is null until it is assigned.
        /// </summary>
        private LoadingCircle loadingC;

        //-BBT菜单------
        public ImageList BBTImgList;

        //BBT菜单-END---

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created when the form is constructed, so a print document always exists.
        /// PrintDocument.Print raises PrintPage repeatedly for as long as the handler leaves
        /// e.HasMorePages set to true.
        /// </summary>
        private System.Drawing.Printing.PrintDocument docToPrint = new System.Drawing.Printing.PrintDocument();

        /// <summary>
        /// Both start at 0. They are separate from docToPrint.PrinterSettings.FromPage and ToPage,
        /// so a range stored here is not seen by a print dialog unless it is copied across.
        /// </summary>
        private int fromPage = 0;
        private int toPage = 0;

        //----------------------
        //TRACE-NOTE 实时推流功能添加
        //----------------------
        private ToolStripButton ts_tracenote;
        private ToolStripButton tbUpSaveAs_new;
        /// <summary>
        /// Stamp menu with smile, lovely, laugh and customize entries. The public m_sStampPath
        /// string above is not linked to these items by any declaration.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem_Stamp;
        private ToolStripMenuItem toolStripMenuItem_Smile;
        private ToolStripMenuItem toolStripMenuItem_Lovely;
        private ToolStripMenuItem toolStripMenuItem_Laugh;
        private ToolStripMenuItem toolStripMenuItem_Customize;

        private ToolStripSeparator toolStripSeparator29;
        private ToolStripSeparator toolStripSeparator28;
        /// <summary>
        /// Protractor split button whose drop-down offers pie and arc drawing modes.
        /// </summary>
        private ToolStripSplitButton tbDownNewProtractor_new;
        private ToolStripMenuItem toolMenuProtractor_DrawPie;
        private ToolStripMenuItem toolMenuProtractor_DrawArc;
        private ToolStripButton table;
        private ToolStripMenuItem menuItemPixel6_new;
        private ToolStripMenuItem menuItemPixel5_new;
        private ToolStripMenuItem menuItemPixel3_new;
        private ToolStripMenuItem menuItemPixel2_new;
        private ToolStripMenuItem menuItemPixel1_new;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripButton tbUpVedioPlayer_new;
        private ToolStripButton tbUpCameraVedio_new;
        private ToolStripButton tbUpSetTime_new;
        /// <summary>
        /// Rubber split button with Normal and Region items. Their Checked state is independent of
        /// the public m_bIsRegionRubber and m_bIsPageRubber flags above.
        /// </summary>
        private ToolStripSplitButton tb_DownRubber_new;
        private ToolStripMenuItem tbDownRubber_new_Normal;
        private ToolStripMenuItem tbDownRubber_new_Region;
        private ToolStripMenuItem toolStripMenuItem4;
        //----------------------

        //----------------------
        //判断有无ppt插入
        //----------------------
        public bool m_bHasPPTFile = false;

        //----------------------
        //防止连续的删除操作
        //----------------------
        private int count = 0;



        /// <summary>
        /// Static field, so one value is shared by every MainForm instance in the process and
        /// remains after a form closes.
        /// </summary>
        public static HiKeyStruct hiKeyStruct;

        private bool fTBMouseDown;
        private bool mMode1;
        private int m_ocrInputScope;
        public Panel m_panelToolBar;
        /// <summary>
        /// frmScreenShade is public and frmSpotLight is private, but both use the same ScreenShade
        /// type. Each is null until it is assigned.
        /// </summary>
        public ScreenShade frmScreenShade;
        private ScreenShade frmSpotLight;
        /// <summary>
        /// Board index and count start at 0 and 0, like countDeleted below. Nothing in their
        /// declarations keeps the index below the count.
        /// </summary>
        private int m_nIndexBoard;
        private int m_nCountBoard;
        private int countDeleted;
        /// <summary>
        /// Starts at (0,0), the same as Point.Empty, so a release at the panel origin looks the
        /// same as no release recorded yet.
        /// </summary>
        private Point m_ptPanelMouseUp;
        private bool bReadOnlyOpen;


        /// <summary>
        /// Converts a screen point into coordinates relative to hWnd's client area and writes the
        /// result back through the ref Point. For example, screen point (300,200) over a client
        /// area whose origin sits at screen (100,50) becomes (200,150). CharSet.Auto changes
        /// nothing here because no string is passed.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "ScreenToClient", CharSet = CharSet.Auto)]
        public extern static bool ScreenToClient(IntPtr hWnd, ref System.Drawing.Point lpPoint);

        /// <summary>
        /// Passing true swaps the left and right mouse buttons system-wide for every program; false
        /// restores them. The return value says whether the buttons were swapped before the call,
        /// not whether the call worked.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SwapMouseButton", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern bool SwapMouseButton(bool fSwap);


        /// <summary>
        /// Returns the same message number for the same string in every process of the session, in
        /// the range 0xC000 to 0xFFFF, or 0 on failure. Windows can therefore agree on a private
        /// message by name. With no CharSet given, the string is marshalled as ANSI.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Imports from TraceMiscTools.dll are bound on their first call, not when the form loads.
        /// A missing DLL or export therefore shows up as DllNotFoundException or
        /// EntryPointNotFoundException only when the method runs. ExactSpelling stops the runtime
        /// from also trying names with an A or W suffix.
        /// </summary>
        [DllImport("TraceMiscTools.dll", EntryPoint = "cleanupClipboard", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern void cleanupClipboard();

        //外网无法失败查询外设借口
        //查询历史外设


        //註冊時獲取FenmeNo序列號
        [DllImport("TraceMiscTools.dll", EntryPoint = "getFenmeNoSN", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern uint getFenmeNoSN();

        /// <summary>
        /// A bool or Boolean return from these imports is marshalled by default as a 4-byte Win32
        /// BOOL, and any nonzero value reads as true.
        /// </summary>
        [DllImport("TraceMiscTools.dll", EntryPoint = "startSwapMouseButton", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern bool startSwapMouseButton();
        
        /// <summary>
        /// SetLastError on these imports lets Marshal.GetLastWin32Error read the native error code
        /// right after a call, but only if the native function sets one.
        /// </summary>
        [DllImport("TraceMiscTools.dll", EntryPoint = "GetOffset", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        //激光笔进入时校正坐标系
        public static extern Boolean GetOffset(IntPtr hWnd, int x, int y);

        /// <summary>
        /// No CharSet is given, so the path string reaches native code as an ANSI char pointer.
        /// Characters outside the system code page are replaced before the DLL sees them. The same
        /// applies to getEmf below.
        /// </summary>
        [DllImport("TraceMiscTools.dll", EntryPoint = "convertClipBoard", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Boolean convertClipBoard(IntPtr hWnd, string path);

        [DllImport("TraceMiscTools.dll", EntryPoint = "getEmf", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Boolean getEmf(IntPtr hWnd, string path);

        //新增TRACEBook多笔模式

        [DllImport("TraceMiscTools.dll", EntryPoint = "RegisterClientWnd", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern bool RegisterClientWnd(IntPtr hWnd);

        /// <summary>
        /// Returns a pointer-sized IntPtr, so the full value is kept in a 64-bit process, unlike
        /// the bool- and int-returning imports.
        /// </summary>
        [DllImport("TraceMiscTools.dll", EntryPoint = "SetMultiPenMode", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern IntPtr SetMultiPenMode(IntPtr hWnd);

        /// <summary>
        /// Declared internal, like GetTraceEduHwnd below, rather than public. It can be called only
        /// from within this assembly.
        /// </summary>
        [DllImport("TraceMiscTools.dll", EntryPoint = "SetMultiPenTargetWnd", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        internal static extern bool SetMultiPenTargetWnd(IntPtr hWnd);

        [DllImport("TraceMiscTools.dll", EntryPoint = "UnRegisterClientWnd", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern bool UnRegisterClientWnd();
     

        //新增电子显示屏幕截取
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow", CallingConvention = CallingConvention.Winapi, SetLastError = true)]
        public static extern IntPtr GetDesktopWindow();

        //device
        //******************************************
        //10/13
        //******************************************
        [DllImport("TRACESafe.dll", EntryPoint = "TRACE_Login", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern Boolean TRACE_Login();

        [DllImport("TraceMiscTools.dll", EntryPoint = "GetTraceEduHwnd", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        internal static extern IntPtr GetTraceEduHwnd();
   

        /// <summary>
        /// No EntryPoint is given, so the runtime looks for an export named OfficeToBMP. Because
        /// ExactSpelling is not set, it also tries the A-suffixed name. The file path is passed as
        /// ANSI.
        /// </summary>
        [DllImport("OfficeHelper.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int OfficeToBMP(string file, int width, int height);
        //激光笔 add at 2013.8.30

        [DllImport("user32.dll", EntryPoint = "SwitchToThisWindow", CallingConvention = CallingConvention.Winapi, SetLastError = true)]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        //BBT打开外网资源
        [DllImport("Shell32.dll", EntryPoint = "ShellExecute", CallingConvention = CallingConvention.Winapi, SetLastError = true)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation,
                                 string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        /// <summary>
        /// Creates or opens a kernel event. With a name, the same object is shared across
        /// processes, and if it already exists the existing event is returned and bManualReset and
        /// bInitialState are ignored. IntPtr.Zero means failure. Each handle returned must later go
        /// to CloseHandle.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateEvent")]
        public static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset,
                                                                   bool bInitialState, string lpName);
        /// <summary>
        /// Blocks the calling thread until hHandle is signalled or nMilliseconds pass. It returns 0
        /// when signalled and 0x102 on timeout. A timeout of -1 waits forever, and on the UI thread
        /// that freezes the window.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WaitForSingleObject")]
        public static extern int WaitForSingleObject(IntPtr hHandle, int nMilliseconds);
        /// <summary>
        /// Returns nonzero on success. These three kernel32 imports are declared without
        /// SetLastError, so Marshal.GetLastWin32Error does not reliably reflect their failures.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        public static extern int CloseHandle(IntPtr hObject);

        //******************************************
        //10/14
        //******************************************

        [DllImport("user32.dll", EntryPoint = "OpenClipboard", CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenClipboard(IntPtr hWnd);

        //用来清空粘贴板

        [DllImport("user32.dll", EntryPoint = "EmptyClipboard", CallingConvention = CallingConvention.StdCall)]
        public static extern bool EmptyClipboard();

        /// <summary>
        /// Valid only between a successful OpenClipboard and CloseClipboard, usually after
        /// EmptyClipboard. Once the call succeeds, the system owns the handle passed as the second
        /// argument, so the caller must not free it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetClipboardData", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SetClipboardData(uint uFormat, IntPtr hWnd);

        /// <summary>
        /// Must follow every successful OpenClipboard. Until it runs, no other window can open the
        /// clipboard.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "CloseClipboard", CallingConvention = CallingConvention.StdCall)]
        public static extern bool CloseClipboard();

        /// <summary>
        /// Needs the clipboard to be open. The handle returned belongs to the clipboard, stays
        /// valid only until CloseClipboard and must not be freed. IntPtr.Zero means the format is
        /// absent or the call failed.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetClipboardData", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetClipboardData(uint uFormat);

        /// <summary>
        /// Works without opening the clipboard, so it is a cheap check before OpenClipboard and
        /// GetClipboardData.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "IsClipboardFormatAvailable", CallingConvention = CallingConvention.StdCall)]
        public static extern bool IsClipboardFormatAvailable(uint uFormat);

        [DllImport("user32.dll", EntryPoint = "BringWindowToTop", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        /// <summary>
        /// Returns whether the window was visible before the call, not whether the call succeeded.
        /// SW_SHOW above is a typical nCmdShow value.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        public static extern bool ShowWindow(
          IntPtr hWnd,
          int nCmdShow
        );

        //for bbt
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string keyname, string def, System.Text.StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Writes key=val under [section], creating the file, section or key as needed. A null val
        /// deletes the key and a null key deletes the section. A file name without a path resolves
        /// to the Windows directory. Its partner GetPrivateProfileString above copies at most
        /// size-1 characters plus a terminator into retVal, falls back to def when the key is
        /// missing and returns the count copied, so retVal's capacity must be at least size.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string fileName);
        #endregion
    }
}
