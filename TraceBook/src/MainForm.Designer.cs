namespace TraceBook
{
	public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.imageListToolBoxPic = new System.Windows.Forms.ImageList(this.components);
			this.imageListToolBarUp = new System.Windows.Forms.ImageList(this.components);
			this.penMenuDropDown = new System.Windows.Forms.ContextMenu();
			this.penMenuDropDown_Regular = new System.Windows.Forms.MenuItem();
			this.penMenuDropDown_Brush = new System.Windows.Forms.MenuItem();
			this.penMenuDropDown_Line = new System.Windows.Forms.MenuItem();
			this.contextMenu_Rectangle = new System.Windows.Forms.ContextMenu();
			this.menuItem_Rectangle = new System.Windows.Forms.MenuItem();
			this.menuItem_Trapezia_Equilateral = new System.Windows.Forms.MenuItem();
			this.menuItem_Trapezia_Angle = new System.Windows.Forms.MenuItem();
			this.menuItem_Parallelogram = new System.Windows.Forms.MenuItem();
			this.menuItem_RightAngledTriangle = new System.Windows.Forms.MenuItem();
			this.contextMenu_Line = new System.Windows.Forms.ContextMenu();
			this.menuItem_Line_Line = new System.Windows.Forms.MenuItem();
			this.menuItem_Line_DotLine = new System.Windows.Forms.MenuItem();
			this.menuItem_Line_Arrow = new System.Windows.Forms.MenuItem();
			this.menuItem_Line_Brush = new System.Windows.Forms.MenuItem();
			this.cntMenuPolygonSides = new System.Windows.Forms.ContextMenu();
			this.menuItemPolygon3 = new System.Windows.Forms.MenuItem();
			this.menuItemPolygon4 = new System.Windows.Forms.MenuItem();
			this.menuItemPolygon5 = new System.Windows.Forms.MenuItem();
			this.menuItemPolygon6 = new System.Windows.Forms.MenuItem();
			this.cntMenuPenWidth = new System.Windows.Forms.ContextMenu();
			this.menuItemPixel1 = new System.Windows.Forms.MenuItem();
			this.menuItemPixel2 = new System.Windows.Forms.MenuItem();
			this.menuItemPixel3 = new System.Windows.Forms.MenuItem();
			this.menuItemPixel5 = new System.Windows.Forms.MenuItem();
			this.menuItemPixel6 = new System.Windows.Forms.MenuItem();
			this.imageListToolBarDown = new System.Windows.Forms.ImageList(this.components);
			this.imageListToolBoxThumbnail = new System.Windows.Forms.ImageList(this.components);
			this.imageListToolBoxTemple = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemCntCut = new System.Windows.Forms.MenuItem();
			this.menuItemCntCopy = new System.Windows.Forms.MenuItem();
			this.menuItemCntPaste = new System.Windows.Forms.MenuItem();
			this.menuItemCntDel = new System.Windows.Forms.MenuItem();
			this.menuItemCntSelAll = new System.Windows.Forms.MenuItem();
			this.menuItemSep1 = new System.Windows.Forms.MenuItem();
			this.menuItemCntMerge = new System.Windows.Forms.MenuItem();
			this.menuItemCntCancelMerge = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemCntMakeBK = new System.Windows.Forms.MenuItem();
			this.menuItemCntCancelBK = new System.Windows.Forms.MenuItem();
			this.menuItemCntOrder = new System.Windows.Forms.MenuItem();
			this.menuItemCntTopLevel = new System.Windows.Forms.MenuItem();
			this.menuItemCntBottomLevel = new System.Windows.Forms.MenuItem();
			this.menuItemCntPrevLevel = new System.Windows.Forms.MenuItem();
			this.menuItemCntNextLevel = new System.Windows.Forms.MenuItem();
			this.menuItem89 = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_Top = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_Bottom = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_Left = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_Right = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_Middle = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_HMiddle = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlignSameVertInterval = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlignSameHorzInterval = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_HorzMiddle = new System.Windows.Forms.MenuItem();
			this.menuItemCntAlign_VertMiddle = new System.Windows.Forms.MenuItem();
			this.menuItemLockText = new System.Windows.Forms.MenuItem();
			this.menuItemSep2 = new System.Windows.Forms.MenuItem();
			this.menuItemCntSelPage = new System.Windows.Forms.MenuItem();
			this.menuItemCntClearPage = new System.Windows.Forms.MenuItem();
			this.menuItem_ColorFillPage = new System.Windows.Forms.MenuItem();
			this.menuItem_ClearFillPage = new System.Windows.Forms.MenuItem();
			this.menuItem_ImageSep = new System.Windows.Forms.MenuItem();
			this.menuItemCntImagePermanetModify = new System.Windows.Forms.MenuItem();
			this.menuItemCntDragCopy = new System.Windows.Forms.MenuItem();
			this.menuItemCntRightStretch = new System.Windows.Forms.MenuItem();
			this.menuItemCntBotomStretch = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemCntSetLinkTarget = new System.Windows.Forms.MenuItem();
			this.menuItemCntSetVoice = new System.Windows.Forms.MenuItem();
			this.menuItemSep21 = new System.Windows.Forms.MenuItem();
			this.menuItemCntBkColor = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem_CurrentColor = new System.Windows.Forms.MenuItem();
			this.menuItem_CurrentFillColor = new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity = new System.Windows.Forms.MenuItem();
			this.menuItem_PenWidth = new System.Windows.Forms.MenuItem();
			this.menuItemPixel1_right = new System.Windows.Forms.MenuItem();
			this.menuItemPixel2_right = new System.Windows.Forms.MenuItem();
			this.menuItemPixel3_right = new System.Windows.Forms.MenuItem();
			this.menuItemPixel5_right = new System.Windows.Forms.MenuItem();
			this.menuItemPixel6_right = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItemChineseStorke = new System.Windows.Forms.MenuItem();
			this.menuItemEnglishsymbol = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemCntProperty = new System.Windows.Forms.MenuItem();
			this.contextMenuC = new System.Windows.Forms.ContextMenu();
			this.menuItemCntCInsert = new System.Windows.Forms.MenuItem();
			this.menuItemCntCDel = new System.Windows.Forms.MenuItem();
			this.menuItem_SortTMK = new System.Windows.Forms.MenuItem();
			this.menuItem_RenameC = new System.Windows.Forms.MenuItem();
			this.menuItem25 = new System.Windows.Forms.MenuItem();
			this.menuItemCntCDelAll = new System.Windows.Forms.MenuItem();
			this.contextMenuP = new System.Windows.Forms.ContextMenu();
			this.menuItemCntPInsert = new System.Windows.Forms.MenuItem();
			this.menuItemCntPInsertTGK = new System.Windows.Forms.MenuItem();
			this.menuItemCntPDel = new System.Windows.Forms.MenuItem();
			this.menuItem_SortTGK = new System.Windows.Forms.MenuItem();
			this.menuItem_RenameP = new System.Windows.Forms.MenuItem();
			this.menuItem31 = new System.Windows.Forms.MenuItem();
			this.menuItemCntPDelAll = new System.Windows.Forms.MenuItem();
			this.contextMenuT = new System.Windows.Forms.ContextMenu();
			this.contextMenuTMK_DelPage = new System.Windows.Forms.MenuItem();
			this.contextMenuTMK_ClearPage = new System.Windows.Forms.MenuItem();
			this.menuItem_RenameT = new System.Windows.Forms.MenuItem();
			this.menuItem34 = new System.Windows.Forms.MenuItem();
			this.contextMenuTMK_InsertPage = new System.Windows.Forms.MenuItem();
			this.contextMenuTMK_BroweTemple = new System.Windows.Forms.MenuItem();
			this.pictureWaterMark = new System.Windows.Forms.PictureBox();
			this.containPanel = new System.Windows.Forms.Panel();
			this.tracePanel = new TracePanel();
			this.richTextBoxEx = new RichTextBoxExtended.RichTextBoxExtended();
			this.traceNote = new TraceNote();
			this.imageListMisc = new System.Windows.Forms.ImageList(this.components);
			this.timerDeviceState = new System.Windows.Forms.Timer(this.components);
			this.pictureWatermark_en = new System.Windows.Forms.PictureBox();
			this.MainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.menuItem_File = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_New_File = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Open_File = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Save_File = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_ExportAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_SaveAs_Template = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_SavePageTemple_File = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_AutoSavePage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_DoubleClickOpenFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_SaveAsPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_ImportAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Exit_File = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Cut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Edit_ClearPage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_DeletePage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Property = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_View = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_View_PrevPage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_View_NextPage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Merge = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_CancelMerge = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Sort = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Sort_SetTopLevel = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Sort_SetBottomLevel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Draw_Sort_LevelUp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Sort_LevelDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Draw_Sort_SetBk = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Sort_CancelSetBk = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Stamp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Smile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Laugh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Lovely = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Customize = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Draw_LaserPoints = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Draw_SpecialPen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_SolidBrushType = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_LinearGradientBrushType = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TextureColorType = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_RedYellowBlueType = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Pen = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Brush = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Draw_Rubber = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Draw_Rectangle = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Ellipse = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Draw_Line = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Draw_Text = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_EmptyPage_Insert = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Insert_ImageFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Insert_TemplePic = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_PageTemple = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Format = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Format_Font = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Format_CurrentColor = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Format_CurrentFillColor = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Format_Opacity = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Format_LockText = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Format_BkColor = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Help_About = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_About = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripUp = new System.Windows.Forms.ToolStrip();
			this.tbUpNew_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpOpen_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpSave_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpSaveAs_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpPrint_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.tbUpDel_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpCut_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpCopy_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpPast_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.tbUpUndo_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.tbUpInsertPage_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpDelPage_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpOpenGallery_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpSaveGallery_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.tbUpMultiPen_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpSlideShow_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpScreenCapture_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.tbUpRecorder_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpRamble_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpRegionAdd_new = new System.Windows.Forms.ToolStripButton();
			this.ts_tracenote = new System.Windows.Forms.ToolStripButton();
			this.tbUpSetTime_new = new System.Windows.Forms.ToolStripButton();
			this.table = new System.Windows.Forms.ToolStripButton();
			this.tbUpVedioPlayer_new = new System.Windows.Forms.ToolStripButton();
			this.tbUpCameraVedio_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.tbUpHelp_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tbDownSelect_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.tbDownPen_new = new System.Windows.Forms.ToolStripSplitButton();
			this.penMenuDropDown_Regular_new = new System.Windows.Forms.ToolStripMenuItem();
			this.penMenuDropDown_Brush_new = new System.Windows.Forms.ToolStripMenuItem();
			this.penMenuDropDown_Line_new = new System.Windows.Forms.ToolStripMenuItem();
			this.penMenuDropDown_HAND_Regular_new = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownSpecialPen = new System.Windows.Forms.ToolStripSplitButton();
			this.menuItem_LinearGradientBrushType = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_TextureColorType = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_RedYellowBlueType = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownLaser_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownClever_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownBrush_new = new System.Windows.Forms.ToolStripButton();
			this.tb_DownRubber_new = new System.Windows.Forms.ToolStripSplitButton();
			this.tbDownRubber_new_Normal = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownRubber_new_Region = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
			this.tbDownRect_new = new System.Windows.Forms.ToolStripSplitButton();
			this.menuItem_Rectangle_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Trapezia_Angle_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Trapezia_Equilateral_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Parallelogram_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_RightAngledTriangle_new = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownEllipse_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownLine_new = new System.Windows.Forms.ToolStripSplitButton();
			this.menuItem_Line_Line_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Line_DotLine_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Line_Arrow_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Line_Brush_new = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownPolygon_new = new System.Windows.Forms.ToolStripSplitButton();
			this.menuItemPolygon3_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPolygon4_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPolygon5_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPolygon6_new = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
			this.tbDownRuler_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownTriangle_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownProtractor_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownNewProtractor_new = new System.Windows.Forms.ToolStripSplitButton();
			this.toolMenuProtractor_DrawPie = new System.Windows.Forms.ToolStripMenuItem();
			this.toolMenuProtractor_DrawArc = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownCompasses_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownCalc_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownClock_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.tbDownSubject_new = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItem_Gemostry = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Chinese = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Chemistry = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Physics = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Chemistry_ElementTab = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownShapeColor_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownPenWidth_new = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuItemPixel1_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPixel2_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPixel3_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPixel5_new = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPixel6_new = new System.Windows.Forms.ToolStripMenuItem();
			this.tbDownFillColor_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
			this.tbDownText_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownFontBold_new = new System.Windows.Forms.ToolStripButton();
			this.tbDownFontItalic_new = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
			this.comboBoxFont = new System.Windows.Forms.ComboBox();
			this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
			this.pictureBox_WaterMark_Greek = new System.Windows.Forms.PictureBox();
			this.timeLaserPointer = new System.Windows.Forms.Timer(this.components);
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.loadingC = new FenmeNo.BBT.Client.UI.LoadingCircle();
			this.BBTImgList = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureWaterMark)).BeginInit();
			this.containPanel.SuspendLayout();
			this.tracePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureWatermark_en)).BeginInit();
			this.MainMenuStrip.SuspendLayout();
			this.toolStripUp.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_WaterMark_Greek)).BeginInit();
			this.SuspendLayout();
			// 
			// imageListToolBoxPic
			// 
			this.imageListToolBoxPic.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListToolBoxPic.ImageSize = new System.Drawing.Size(120, 90);
			this.imageListToolBoxPic.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListToolBarUp
			// 
			this.imageListToolBarUp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBarUp.ImageStream")));
			this.imageListToolBarUp.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListToolBarUp.Images.SetKeyName(0, "");
			this.imageListToolBarUp.Images.SetKeyName(1, "");
			this.imageListToolBarUp.Images.SetKeyName(2, "");
			this.imageListToolBarUp.Images.SetKeyName(3, "");
			this.imageListToolBarUp.Images.SetKeyName(4, "");
			this.imageListToolBarUp.Images.SetKeyName(5, "");
			this.imageListToolBarUp.Images.SetKeyName(6, "");
			this.imageListToolBarUp.Images.SetKeyName(7, "");
			this.imageListToolBarUp.Images.SetKeyName(8, "");
			this.imageListToolBarUp.Images.SetKeyName(9, "");
			this.imageListToolBarUp.Images.SetKeyName(10, "");
			this.imageListToolBarUp.Images.SetKeyName(11, "");
			this.imageListToolBarUp.Images.SetKeyName(12, "");
			this.imageListToolBarUp.Images.SetKeyName(13, "");
			this.imageListToolBarUp.Images.SetKeyName(14, "");
			this.imageListToolBarUp.Images.SetKeyName(15, "");
			this.imageListToolBarUp.Images.SetKeyName(16, "");
			this.imageListToolBarUp.Images.SetKeyName(17, "");
			this.imageListToolBarUp.Images.SetKeyName(18, "");
			this.imageListToolBarUp.Images.SetKeyName(19, "");
			this.imageListToolBarUp.Images.SetKeyName(20, "");
			this.imageListToolBarUp.Images.SetKeyName(21, "");
			this.imageListToolBarUp.Images.SetKeyName(22, "");
			this.imageListToolBarUp.Images.SetKeyName(23, "");
			this.imageListToolBarUp.Images.SetKeyName(24, "");
			this.imageListToolBarUp.Images.SetKeyName(25, "");
			this.imageListToolBarUp.Images.SetKeyName(26, "");
			this.imageListToolBarUp.Images.SetKeyName(27, "");
			this.imageListToolBarUp.Images.SetKeyName(28, "");
			this.imageListToolBarUp.Images.SetKeyName(29, "");
			this.imageListToolBarUp.Images.SetKeyName(30, "");
			this.imageListToolBarUp.Images.SetKeyName(31, "");
			this.imageListToolBarUp.Images.SetKeyName(32, "");
			this.imageListToolBarUp.Images.SetKeyName(33, "");
			this.imageListToolBarUp.Images.SetKeyName(34, "");
			this.imageListToolBarUp.Images.SetKeyName(35, "");
			this.imageListToolBarUp.Images.SetKeyName(36, "");
			this.imageListToolBarUp.Images.SetKeyName(37, "");
			this.imageListToolBarUp.Images.SetKeyName(38, "");
			this.imageListToolBarUp.Images.SetKeyName(39, "");
			this.imageListToolBarUp.Images.SetKeyName(40, "");
			this.imageListToolBarUp.Images.SetKeyName(41, "");
			this.imageListToolBarUp.Images.SetKeyName(42, "");
			this.imageListToolBarUp.Images.SetKeyName(43, "");
			this.imageListToolBarUp.Images.SetKeyName(44, "");
			this.imageListToolBarUp.Images.SetKeyName(45, "");
			this.imageListToolBarUp.Images.SetKeyName(46, "");
			this.imageListToolBarUp.Images.SetKeyName(47, "");
			this.imageListToolBarUp.Images.SetKeyName(48, "");
			// 
			// penMenuDropDown
			// 
			this.penMenuDropDown.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.penMenuDropDown_Regular,
			this.penMenuDropDown_Brush,
			this.penMenuDropDown_Line});
			// 
			// penMenuDropDown_Regular
			// 
			this.penMenuDropDown_Regular.Index = 0;
			this.penMenuDropDown_Regular.Text = "普通笔";
			this.penMenuDropDown_Regular.Click += new System.EventHandler(this.penMenuDropDown_Regular_Click);
			// 
			// penMenuDropDown_Brush
			// 
			this.penMenuDropDown_Brush.Index = 1;
			this.penMenuDropDown_Brush.Text = "毛笔";
			this.penMenuDropDown_Brush.Click += new System.EventHandler(this.penMenuDropDown_Brush_Click);
			// 
			// penMenuDropDown_Line
			// 
			this.penMenuDropDown_Line.Index = 2;
			this.penMenuDropDown_Line.Text = "排笔";
			this.penMenuDropDown_Line.Click += new System.EventHandler(this.penMenuDropDown_Line_Click);
			// 
			// contextMenu_Rectangle
			// 
			this.contextMenu_Rectangle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem_Rectangle,
			this.menuItem_Trapezia_Equilateral,
			this.menuItem_Trapezia_Angle,
			this.menuItem_Parallelogram,
			this.menuItem_RightAngledTriangle});
			// 
			// menuItem_Rectangle
			// 
			this.menuItem_Rectangle.Index = 0;
			this.menuItem_Rectangle.OwnerDraw = true;
			this.menuItem_Rectangle.Text = "矩 形";
			this.menuItem_Rectangle.Click += new System.EventHandler(this.menuItem_Rectangle_Click);
			this.menuItem_Rectangle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Rectangle_DrawItem);
			this.menuItem_Rectangle.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Rectangle_MeasureItem);
			// 
			// menuItem_Trapezia_Equilateral
			// 
			this.menuItem_Trapezia_Equilateral.Index = 1;
			this.menuItem_Trapezia_Equilateral.OwnerDraw = true;
			this.menuItem_Trapezia_Equilateral.Text = "等边梯形";
			this.menuItem_Trapezia_Equilateral.Click += new System.EventHandler(this.menuItem_Trapezia_Equilateral_Click);
			this.menuItem_Trapezia_Equilateral.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Trapezia_Equilateral_DrawItem);
			this.menuItem_Trapezia_Equilateral.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Trapezia_Equilateral_MeasureItem);
			// 
			// menuItem_Trapezia_Angle
			// 
			this.menuItem_Trapezia_Angle.Index = 2;
			this.menuItem_Trapezia_Angle.OwnerDraw = true;
			this.menuItem_Trapezia_Angle.Text = "直角梯形";
			this.menuItem_Trapezia_Angle.Click += new System.EventHandler(this.menuItem_Trapezia_Angle_Click);
			this.menuItem_Trapezia_Angle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Trapezia_Angle_DrawItem);
			this.menuItem_Trapezia_Angle.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Trapezia_Angle_MeasureItem);
			// 
			// menuItem_Parallelogram
			// 
			this.menuItem_Parallelogram.Index = 3;
			this.menuItem_Parallelogram.OwnerDraw = true;
			this.menuItem_Parallelogram.Text = "平行四边形";
			this.menuItem_Parallelogram.Click += new System.EventHandler(this.menuItem_Parallelogram_Click);
			this.menuItem_Parallelogram.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Parallelogram_DrawItem);
			this.menuItem_Parallelogram.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Parallelogram_MeasureItem);
			// 
			// menuItem_RightAngledTriangle
			// 
			this.menuItem_RightAngledTriangle.Index = 4;
			this.menuItem_RightAngledTriangle.OwnerDraw = true;
			this.menuItem_RightAngledTriangle.Text = "平行四边形";
			this.menuItem_RightAngledTriangle.Click += new System.EventHandler(this.menuItem_RightAngledTriangle_Click);
			this.menuItem_RightAngledTriangle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_RightAngledTriangle_DrawItem);
			this.menuItem_RightAngledTriangle.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_RightAngledTriangle_MeasureItem);
			// 
			// contextMenu_Line
			// 
			this.contextMenu_Line.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem_Line_Line,
			this.menuItem_Line_DotLine,
			this.menuItem_Line_Arrow,
			this.menuItem_Line_Brush});
			// 
			// menuItem_Line_Line
			// 
			this.menuItem_Line_Line.Index = 0;
			this.menuItem_Line_Line.OwnerDraw = true;
			this.menuItem_Line_Line.Text = "直  线";
			this.menuItem_Line_Line.Click += new System.EventHandler(this.menuItem_Line_Line_Click);
			this.menuItem_Line_Line.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Line_Line_DrawItem);
			this.menuItem_Line_Line.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Line_Line_MeasureItem);
			// 
			// menuItem_Line_DotLine
			// 
			this.menuItem_Line_DotLine.Index = 1;
			this.menuItem_Line_DotLine.OwnerDraw = true;
			this.menuItem_Line_DotLine.Text = "虚 线";
			this.menuItem_Line_DotLine.Click += new System.EventHandler(this.menuItem_Line_DotLine_Click);
			this.menuItem_Line_DotLine.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Line_DotLine_DrawItem);
			this.menuItem_Line_DotLine.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Line_DotLine_MeasureItem);
			// 
			// menuItem_Line_Arrow
			// 
			this.menuItem_Line_Arrow.Index = 2;
			this.menuItem_Line_Arrow.OwnerDraw = true;
			this.menuItem_Line_Arrow.Text = "箭 头";
			this.menuItem_Line_Arrow.Click += new System.EventHandler(this.menuItem_Line_Arrow_Click);
			this.menuItem_Line_Arrow.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Line_Arrow_DrawItem);
			this.menuItem_Line_Arrow.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Line_Arrow_MeasureItem);
			// 
			// menuItem_Line_Brush
			// 
			this.menuItem_Line_Brush.Index = 3;
			this.menuItem_Line_Brush.OwnerDraw = true;
			this.menuItem_Line_Brush.Text = "画 刷";
			this.menuItem_Line_Brush.Click += new System.EventHandler(this.menuItem_Line_Brush_Click);
			this.menuItem_Line_Brush.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_Line_Brush_DrawItem);
			this.menuItem_Line_Brush.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_Line_Brush_MeasureItem);
			// 
			// cntMenuPolygonSides
			// 
			this.cntMenuPolygonSides.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemPolygon3,
			this.menuItemPolygon4,
			this.menuItemPolygon5,
			this.menuItemPolygon6});
			// 
			// menuItemPolygon3
			// 
			this.menuItemPolygon3.Index = 0;
			this.menuItemPolygon3.OwnerDraw = true;
			this.menuItemPolygon3.Text = "三角形";
			this.menuItemPolygon3.Click += new System.EventHandler(this.ToolBarDownPolygonSetSides);
			this.menuItemPolygon3.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPolygon3_DrawItem);
			this.menuItemPolygon3.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPolygon3_MeasureItem);
			// 
			// menuItemPolygon4
			// 
			this.menuItemPolygon4.Index = 1;
			this.menuItemPolygon4.OwnerDraw = true;
			this.menuItemPolygon4.Text = "四边形";
			this.menuItemPolygon4.Click += new System.EventHandler(this.ToolBarDownPolygonSetSides);
			this.menuItemPolygon4.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPolygon4_DrawItem);
			this.menuItemPolygon4.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPolygon4_MeasureItem);
			// 
			// menuItemPolygon5
			// 
			this.menuItemPolygon5.Index = 2;
			this.menuItemPolygon5.OwnerDraw = true;
			this.menuItemPolygon5.Text = "五边形";
			this.menuItemPolygon5.Click += new System.EventHandler(this.ToolBarDownPolygonSetSides);
			this.menuItemPolygon5.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPolygon5_DrawItem);
			this.menuItemPolygon5.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPolygon5_MeasureItem);
			// 
			// menuItemPolygon6
			// 
			this.menuItemPolygon6.Index = 3;
			this.menuItemPolygon6.OwnerDraw = true;
			this.menuItemPolygon6.Text = "六边形";
			this.menuItemPolygon6.Click += new System.EventHandler(this.ToolBarDownPolygonSetSides);
			this.menuItemPolygon6.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPolygon6_DrawItem);
			this.menuItemPolygon6.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPolygon6_MeasureItem);
			// 
			// cntMenuPenWidth
			// 
			this.cntMenuPenWidth.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemPixel1,
			this.menuItemPixel2,
			this.menuItemPixel3,
			this.menuItemPixel5,
			this.menuItemPixel6});
			// 
			// menuItemPixel1
			// 
			this.menuItemPixel1.Index = 0;
			this.menuItemPixel1.OwnerDraw = true;
			this.menuItemPixel1.Text = "像素1";
			this.menuItemPixel1.Click += new System.EventHandler(this.ToolBarDownPenWidth);
			this.menuItemPixel1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPixel1_DrawItem);
			this.menuItemPixel1.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPixel1_MeasureItem);
			// 
			// menuItemPixel2
			// 
			this.menuItemPixel2.Index = 1;
			this.menuItemPixel2.OwnerDraw = true;
			this.menuItemPixel2.Text = "像素3";
			this.menuItemPixel2.Click += new System.EventHandler(this.ToolBarDownPenWidth);
			this.menuItemPixel2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPixel2_DrawItem);
			this.menuItemPixel2.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPixel2_MeasureItem);
			// 
			// menuItemPixel3
			// 
			this.menuItemPixel3.Index = 2;
			this.menuItemPixel3.OwnerDraw = true;
			this.menuItemPixel3.Text = "像素5";
			this.menuItemPixel3.Click += new System.EventHandler(this.ToolBarDownPenWidth);
			this.menuItemPixel3.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPixel3_DrawItem);
			this.menuItemPixel3.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPixel3_MeasureItem);
			// 
			// menuItemPixel5
			// 
			this.menuItemPixel5.Index = 3;
			this.menuItemPixel5.OwnerDraw = true;
			this.menuItemPixel5.Text = "像素7";
			this.menuItemPixel5.Click += new System.EventHandler(this.ToolBarDownPenWidth);
			this.menuItemPixel5.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPixel5_DrawItem);
			this.menuItemPixel5.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPixel5_MeasureItem);
			// 
			// menuItemPixel6
			// 
			this.menuItemPixel6.Index = 4;
			this.menuItemPixel6.OwnerDraw = true;
			this.menuItemPixel6.Text = "像素9";
			this.menuItemPixel6.Click += new System.EventHandler(this.ToolBarDownPenWidth);
			this.menuItemPixel6.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemPixel6_DrawItem);
			this.menuItemPixel6.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItemPixel6_MeasureItem);
			// 
			// imageListToolBarDown
			// 
			this.imageListToolBarDown.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBarDown.ImageStream")));
			this.imageListToolBarDown.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListToolBarDown.Images.SetKeyName(0, "");
			this.imageListToolBarDown.Images.SetKeyName(1, "");
			this.imageListToolBarDown.Images.SetKeyName(2, "");
			this.imageListToolBarDown.Images.SetKeyName(3, "");
			this.imageListToolBarDown.Images.SetKeyName(4, "");
			this.imageListToolBarDown.Images.SetKeyName(5, "");
			this.imageListToolBarDown.Images.SetKeyName(6, "");
			this.imageListToolBarDown.Images.SetKeyName(7, "");
			this.imageListToolBarDown.Images.SetKeyName(8, "");
			this.imageListToolBarDown.Images.SetKeyName(9, "");
			this.imageListToolBarDown.Images.SetKeyName(10, "");
			this.imageListToolBarDown.Images.SetKeyName(11, "");
			this.imageListToolBarDown.Images.SetKeyName(12, "");
			this.imageListToolBarDown.Images.SetKeyName(13, "");
			this.imageListToolBarDown.Images.SetKeyName(14, "");
			this.imageListToolBarDown.Images.SetKeyName(15, "");
			this.imageListToolBarDown.Images.SetKeyName(16, "");
			this.imageListToolBarDown.Images.SetKeyName(17, "");
			this.imageListToolBarDown.Images.SetKeyName(18, "");
			this.imageListToolBarDown.Images.SetKeyName(19, "");
			// 
			// imageListToolBoxThumbnail
			// 
			this.imageListToolBoxThumbnail.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListToolBoxThumbnail.ImageSize = new System.Drawing.Size(120, 90);
			this.imageListToolBoxThumbnail.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListToolBoxTemple
			// 
			this.imageListToolBoxTemple.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListToolBoxTemple.ImageSize = new System.Drawing.Size(120, 90);
			this.imageListToolBoxTemple.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemCntCut,
			this.menuItemCntCopy,
			this.menuItemCntPaste,
			this.menuItemCntDel,
			this.menuItemCntSelAll,
			this.menuItemSep1,
			this.menuItemCntMerge,
			this.menuItemCntCancelMerge,
			this.menuItem2,
			this.menuItemCntMakeBK,
			this.menuItemCntCancelBK,
			this.menuItemCntOrder,
			this.menuItemCntAlign,
			this.menuItemLockText,
			this.menuItemSep2,
			this.menuItemCntSelPage,
			this.menuItemCntClearPage,
			this.menuItem_ColorFillPage,
			this.menuItem_ClearFillPage,
			this.menuItem_ImageSep,
			this.menuItemCntImagePermanetModify,
			this.menuItemCntDragCopy,
			this.menuItemCntRightStretch,
			this.menuItemCntBotomStretch,
			this.menuItem1,
			this.menuItemCntSetLinkTarget,
			this.menuItemCntSetVoice,
			this.menuItemSep21,
			this.menuItemCntBkColor,
			this.menuItem7,
			this.menuItem_CurrentColor,
			this.menuItem_CurrentFillColor,
			this.menuItem_Opacity,
			this.menuItem_PenWidth,
			this.menuItem9,
			this.menuItemChineseStorke,
			this.menuItemEnglishsymbol,
			this.menuItem6,
			this.menuItemCntProperty});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuItemCntCut
			// 
			this.menuItemCntCut.Index = 0;
			this.menuItemCntCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.menuItemCntCut.Text = "剪切(&T)";
			this.menuItemCntCut.Click += new System.EventHandler(this.menuItemCntCut_Click);
			this.menuItemCntCut.Popup += new System.EventHandler(this.menuItemCntCut_Popup);
			// 
			// menuItemCntCopy
			// 
			this.menuItemCntCopy.Index = 1;
			this.menuItemCntCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuItemCntCopy.Text = "复制(&C)";
			this.menuItemCntCopy.Click += new System.EventHandler(this.menuItemCntCopy_Click);
			// 
			// menuItemCntPaste
			// 
			this.menuItemCntPaste.Index = 2;
			this.menuItemCntPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.menuItemCntPaste.Text = "粘贴(&P)";
			this.menuItemCntPaste.Click += new System.EventHandler(this.menuItemCntPaste_Click);
			// 
			// menuItemCntDel
			// 
			this.menuItemCntDel.Index = 3;
			this.menuItemCntDel.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.menuItemCntDel.Text = "删除(&D)";
			this.menuItemCntDel.Click += new System.EventHandler(this.menuItemCntDel_Click);
			// 
			// menuItemCntSelAll
			// 
			this.menuItemCntSelAll.Index = 4;
			this.menuItemCntSelAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.menuItemCntSelAll.Text = "全选(&S)";
			this.menuItemCntSelAll.Click += new System.EventHandler(this.menuItemCntSelAll_Click);
			// 
			// menuItemSep1
			// 
			this.menuItemSep1.Index = 5;
			this.menuItemSep1.Text = "-";
			// 
			// menuItemCntMerge
			// 
			this.menuItemCntMerge.Index = 6;
			this.menuItemCntMerge.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftG;
			this.menuItemCntMerge.Text = "组合(&G)";
			this.menuItemCntMerge.Click += new System.EventHandler(this.menuItemCntMerge_Click);
			// 
			// menuItemCntCancelMerge
			// 
			this.menuItemCntCancelMerge.Index = 7;
			this.menuItemCntCancelMerge.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftN;
			this.menuItemCntCancelMerge.Text = "取消组合(&N)";
			this.menuItemCntCancelMerge.Click += new System.EventHandler(this.menuItemCntCancelMerge_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 8;
			this.menuItem2.Text = "-";
			// 
			// menuItemCntMakeBK
			// 
			this.menuItemCntMakeBK.Index = 9;
			this.menuItemCntMakeBK.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.menuItemCntMakeBK.Text = "制作背景(&M)";
			this.menuItemCntMakeBK.Click += new System.EventHandler(this.menuItemCntMakeBK_Click);
			// 
			// menuItemCntCancelBK
			// 
			this.menuItemCntCancelBK.Index = 10;
			this.menuItemCntCancelBK.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.menuItemCntCancelBK.Text = "检索背景(&R)";
			this.menuItemCntCancelBK.Click += new System.EventHandler(this.menuItemCntCancelBK_Click);
			// 
			// menuItemCntOrder
			// 
			this.menuItemCntOrder.Index = 11;
			this.menuItemCntOrder.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemCntTopLevel,
			this.menuItemCntBottomLevel,
			this.menuItemCntPrevLevel,
			this.menuItemCntNextLevel,
			this.menuItem89});
			this.menuItemCntOrder.Text = "排序(&O)";
			// 
			// menuItemCntTopLevel
			// 
			this.menuItemCntTopLevel.Index = 0;
			this.menuItemCntTopLevel.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftT;
			this.menuItemCntTopLevel.Text = "置于顶层(&T)";
			this.menuItemCntTopLevel.Click += new System.EventHandler(this.menuItemCntTopLevel_Click);
			// 
			// menuItemCntBottomLevel
			// 
			this.menuItemCntBottomLevel.Index = 1;
			this.menuItemCntBottomLevel.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftK;
			this.menuItemCntBottomLevel.Text = "置于底层(&K)";
			this.menuItemCntBottomLevel.Click += new System.EventHandler(this.menuItemCntBottomLevel_Click);
			// 
			// menuItemCntPrevLevel
			// 
			this.menuItemCntPrevLevel.Index = 2;
			this.menuItemCntPrevLevel.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftB;
			this.menuItemCntPrevLevel.Text = "上移一层(&B)";
			this.menuItemCntPrevLevel.Click += new System.EventHandler(this.menuItemCntPrevLevel_Click);
			// 
			// menuItemCntNextLevel
			// 
			this.menuItemCntNextLevel.Index = 3;
			this.menuItemCntNextLevel.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			this.menuItemCntNextLevel.Text = "下移一层(&F)";
			this.menuItemCntNextLevel.Click += new System.EventHandler(this.menuItemCntNextLevel_Click);
			// 
			// menuItem89
			// 
			this.menuItem89.Index = 4;
			this.menuItem89.Text = "-";
			// 
			// menuItemCntAlign
			// 
			this.menuItemCntAlign.Index = 12;
			this.menuItemCntAlign.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemCntAlign_Top,
			this.menuItemCntAlign_Bottom,
			this.menuItemCntAlign_Left,
			this.menuItemCntAlign_Right,
			this.menuItemCntAlign_Middle,
			this.menuItemCntAlign_HMiddle,
			this.menuItemCntAlignSameVertInterval,
			this.menuItemCntAlignSameHorzInterval,
			this.menuItemCntAlign_HorzMiddle,
			this.menuItemCntAlign_VertMiddle});
			this.menuItemCntAlign.Text = "对齐";
			this.menuItemCntAlign.Popup += new System.EventHandler(this.menuItemCntAlign_Popup);
			// 
			// menuItemCntAlign_Top
			// 
			this.menuItemCntAlign_Top.Index = 0;
			this.menuItemCntAlign_Top.Text = "顶对齐";
			this.menuItemCntAlign_Top.Click += new System.EventHandler(this.menuItemCntAlign_Top_Click);
			// 
			// menuItemCntAlign_Bottom
			// 
			this.menuItemCntAlign_Bottom.Index = 1;
			this.menuItemCntAlign_Bottom.Text = "底对齐";
			this.menuItemCntAlign_Bottom.Click += new System.EventHandler(this.menuItemCntAlign_Bottom_Click);
			// 
			// menuItemCntAlign_Left
			// 
			this.menuItemCntAlign_Left.Index = 2;
			this.menuItemCntAlign_Left.Text = "左对齐";
			this.menuItemCntAlign_Left.Click += new System.EventHandler(this.menuItemCntAlign_Left_Click);
			// 
			// menuItemCntAlign_Right
			// 
			this.menuItemCntAlign_Right.Index = 3;
			this.menuItemCntAlign_Right.Text = "右对齐";
			this.menuItemCntAlign_Right.Click += new System.EventHandler(this.menuItemCntAlign_Right_Click);
			// 
			// menuItemCntAlign_Middle
			// 
			this.menuItemCntAlign_Middle.Index = 4;
			this.menuItemCntAlign_Middle.Text = "垂直对齐";
			this.menuItemCntAlign_Middle.Click += new System.EventHandler(this.menuItemCntAlign_Middle_Click);
			// 
			// menuItemCntAlign_HMiddle
			// 
			this.menuItemCntAlign_HMiddle.Index = 5;
			this.menuItemCntAlign_HMiddle.Text = "水平对齐";
			this.menuItemCntAlign_HMiddle.Click += new System.EventHandler(this.menuItemCntAlign_HMiddle_Click);
			// 
			// menuItemCntAlignSameVertInterval
			// 
			this.menuItemCntAlignSameVertInterval.Index = 6;
			this.menuItemCntAlignSameVertInterval.Text = "相同垂直间距";
			this.menuItemCntAlignSameVertInterval.Click += new System.EventHandler(this.menuItemCntAlignSameVertInterval_Click);
			// 
			// menuItemCntAlignSameHorzInterval
			// 
			this.menuItemCntAlignSameHorzInterval.Index = 7;
			this.menuItemCntAlignSameHorzInterval.Text = "相同水平间距";
			this.menuItemCntAlignSameHorzInterval.Click += new System.EventHandler(this.menuItemCntAlignSameHorzInterval_Click);
			// 
			// menuItemCntAlign_HorzMiddle
			// 
			this.menuItemCntAlign_HorzMiddle.Index = 8;
			this.menuItemCntAlign_HorzMiddle.Text = "水平居中";
			this.menuItemCntAlign_HorzMiddle.Click += new System.EventHandler(this.menuItemCntAlign_HorzMiddle_Click);
			// 
			// menuItemCntAlign_VertMiddle
			// 
			this.menuItemCntAlign_VertMiddle.Index = 9;
			this.menuItemCntAlign_VertMiddle.Text = "垂直居中";
			this.menuItemCntAlign_VertMiddle.Click += new System.EventHandler(this.menuItemCntAlign_VertMiddle_Click);
			// 
			// menuItemLockText
			// 
			this.menuItemLockText.Index = 13;
			this.menuItemLockText.Text = "锁定文本位置";
			this.menuItemLockText.Click += new System.EventHandler(this.menuItem_LockText_Click);
			// 
			// menuItemSep2
			// 
			this.menuItemSep2.Index = 14;
			this.menuItemSep2.Text = "-";
			// 
			// menuItemCntSelPage
			// 
			this.menuItemCntSelPage.Index = 15;
			this.menuItemCntSelPage.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuItemCntSelPage.Text = "选择页(&P)";
			this.menuItemCntSelPage.Click += new System.EventHandler(this.menuItemCntSelPage_Click);
			// 
			// menuItemCntClearPage
			// 
			this.menuItemCntClearPage.Index = 16;
			this.menuItemCntClearPage.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.menuItemCntClearPage.Text = "清除页(&L)";
			this.menuItemCntClearPage.Click += new System.EventHandler(this.menuItemCntClearPage_Click);
			// 
			// menuItem_ColorFillPage
			// 
			this.menuItem_ColorFillPage.Index = 17;
			this.menuItem_ColorFillPage.Text = "颜色填充页";
			this.menuItem_ColorFillPage.Visible = false;
			this.menuItem_ColorFillPage.Click += new System.EventHandler(this.menuItem_ColorFillPage_Click);
			// 
			// menuItem_ClearFillPage
			// 
			this.menuItem_ClearFillPage.Index = 18;
			this.menuItem_ClearFillPage.Text = "擦除填充色";
			this.menuItem_ClearFillPage.Visible = false;
			this.menuItem_ClearFillPage.Click += new System.EventHandler(this.menuItem_ClearFillPage_Click);
			// 
			// menuItem_ImageSep
			// 
			this.menuItem_ImageSep.Index = 19;
			this.menuItem_ImageSep.Text = "-";
			// 
			// menuItemCntImagePermanetModify
			// 
			this.menuItemCntImagePermanetModify.Index = 20;
			this.menuItemCntImagePermanetModify.Text = "永久更改图片大小";
			this.menuItemCntImagePermanetModify.Click += new System.EventHandler(this.menuItemCntImagePermanetModify_Click);
			// 
			// menuItemCntDragCopy
			// 
			this.menuItemCntDragCopy.Index = 21;
			this.menuItemCntDragCopy.Text = "拖动复制";
			this.menuItemCntDragCopy.Click += new System.EventHandler(this.menuItemCntDragCopy_Click);
			// 
			// menuItemCntRightStretch
			// 
			this.menuItemCntRightStretch.Index = 22;
			this.menuItemCntRightStretch.Text = "加宽当前页";
			this.menuItemCntRightStretch.Visible = false;
			this.menuItemCntRightStretch.Click += new System.EventHandler(this.menuItemCntRightStretch_Click);
			// 
			// menuItemCntBotomStretch
			// 
			this.menuItemCntBotomStretch.Index = 23;
			this.menuItemCntBotomStretch.Text = "加高当前页";
			this.menuItemCntBotomStretch.Visible = false;
			this.menuItemCntBotomStretch.Click += new System.EventHandler(this.menuItemCntBotomStretch_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 24;
			this.menuItem1.Text = "-";
			// 
			// menuItemCntSetLinkTarget
			// 
			this.menuItemCntSetLinkTarget.Index = 25;
			this.menuItemCntSetLinkTarget.Text = "设置链接对象(&T)";
			this.menuItemCntSetLinkTarget.Click += new System.EventHandler(this.menuItemCntSetLinkTarget_Click);
			// 
			// menuItemCntSetVoice
			// 
			this.menuItemCntSetVoice.Index = 26;
			this.menuItemCntSetVoice.Text = "设置声音属性(V)";
			this.menuItemCntSetVoice.Click += new System.EventHandler(this.menuItemCntSetVoice_Click);
			// 
			// menuItemSep21
			// 
			this.menuItemSep21.Index = 27;
			this.menuItemSep21.Text = "-";
			// 
			// menuItemCntBkColor
			// 
			this.menuItemCntBkColor.Index = 28;
			this.menuItemCntBkColor.Text = "背景颜色(&B)...";
			this.menuItemCntBkColor.Click += new System.EventHandler(this.menuItemCntBkColor_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 29;
			this.menuItem7.Text = "-";
			// 
			// menuItem_CurrentColor
			// 
			this.menuItem_CurrentColor.Index = 30;
			this.menuItem_CurrentColor.Text = "边框颜色";
			this.menuItem_CurrentColor.Click += new System.EventHandler(this.menuItem_CurrentColor_Click);
			// 
			// menuItem_CurrentFillColor
			// 
			this.menuItem_CurrentFillColor.Index = 31;
			this.menuItem_CurrentFillColor.Text = "填充颜色";
			this.menuItem_CurrentFillColor.Click += new System.EventHandler(this.menuItem_CurrentFillColor_Click);
			// 
			// menuItem_Opacity
			// 
			this.menuItem_Opacity.Index = 32;
			this.menuItem_Opacity.Text = "透明色";
			this.menuItem_Opacity.Click += new System.EventHandler(this.menuItem_Opacity_Click);
			// 
			// menuItem_PenWidth
			// 
			this.menuItem_PenWidth.Index = 33;
			this.menuItem_PenWidth.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemPixel1_right,
			this.menuItemPixel2_right,
			this.menuItemPixel3_right,
			this.menuItemPixel5_right,
			this.menuItemPixel6_right});
			this.menuItem_PenWidth.Text = "线宽";
			// 
			// menuItemPixel1_right
			// 
			this.menuItemPixel1_right.Index = 0;
			this.menuItemPixel1_right.Text = "像素1";
			this.menuItemPixel1_right.Click += new System.EventHandler(this.ToolBarDownPenWidth_Right);
			// 
			// menuItemPixel2_right
			// 
			this.menuItemPixel2_right.Index = 1;
			this.menuItemPixel2_right.Text = "像素3";
			this.menuItemPixel2_right.Click += new System.EventHandler(this.ToolBarDownPenWidth_Right);
			// 
			// menuItemPixel3_right
			// 
			this.menuItemPixel3_right.Index = 2;
			this.menuItemPixel3_right.Text = "像素5";
			this.menuItemPixel3_right.Click += new System.EventHandler(this.ToolBarDownPenWidth_Right);
			// 
			// menuItemPixel5_right
			// 
			this.menuItemPixel5_right.Index = 3;
			this.menuItemPixel5_right.Text = "像素7";
			this.menuItemPixel5_right.Click += new System.EventHandler(this.ToolBarDownPenWidth_Right);
			// 
			// menuItemPixel6_right
			// 
			this.menuItemPixel6_right.Index = 4;
			this.menuItemPixel6_right.Text = "像素9";
			this.menuItemPixel6_right.Click += new System.EventHandler(this.ToolBarDownPenWidth_Right);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 34;
			this.menuItem9.Text = "-";
			// 
			// menuItemChineseStorke
			// 
			this.menuItemChineseStorke.Index = 35;
			this.menuItemChineseStorke.Text = "汉语笔画";
			this.menuItemChineseStorke.Click += new System.EventHandler(this.menuItemChineseStorke_Click);
			// 
			// menuItemEnglishsymbol
			// 
			this.menuItemEnglishsymbol.Index = 36;
			this.menuItemEnglishsymbol.Text = "英文音标";
			this.menuItemEnglishsymbol.Click += new System.EventHandler(this.menuItemEnglishsymbol_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 37;
			this.menuItem6.Text = "-";
			// 
			// menuItemCntProperty
			// 
			this.menuItemCntProperty.Index = 38;
			this.menuItemCntProperty.Text = "属性...";
			this.menuItemCntProperty.Click += new System.EventHandler(this.menuItemCntProperty_Click);
			// 
			// contextMenuC
			// 
			this.contextMenuC.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemCntCInsert,
			this.menuItemCntCDel,
			this.menuItem_SortTMK,
			this.menuItem_RenameC,
			this.menuItem25,
			this.menuItemCntCDelAll});
			this.contextMenuC.Popup += new System.EventHandler(this.contextMenuC_Popup);
			// 
			// menuItemCntCInsert
			// 
			this.menuItemCntCInsert.Index = 0;
			this.menuItemCntCInsert.Text = "插入模板";
			this.menuItemCntCInsert.Click += new System.EventHandler(this.menuItemCntCInsert_Click);
			// 
			// menuItemCntCDel
			// 
			this.menuItemCntCDel.Index = 1;
			this.menuItemCntCDel.Text = "删除模板";
			this.menuItemCntCDel.Click += new System.EventHandler(this.menuItemCntCDel_Click);
			// 
			// menuItem_SortTMK
			// 
			this.menuItem_SortTMK.Index = 2;
			this.menuItem_SortTMK.Text = "重新排列";
			this.menuItem_SortTMK.Click += new System.EventHandler(this.menuItem_SortTMK_Click);
			// 
			// menuItem_RenameC
			// 
			this.menuItem_RenameC.Index = 3;
			this.menuItem_RenameC.Text = "重命名";
			this.menuItem_RenameC.Click += new System.EventHandler(this.menuItem_RenameC_Click);
			// 
			// menuItem25
			// 
			this.menuItem25.Index = 4;
			this.menuItem25.Text = "-";
			// 
			// menuItemCntCDelAll
			// 
			this.menuItemCntCDelAll.Index = 5;
			this.menuItemCntCDelAll.Text = "全部删除";
			this.menuItemCntCDelAll.Click += new System.EventHandler(this.menuItemCntCDelAll_Click);
			// 
			// contextMenuP
			// 
			this.contextMenuP.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemCntPInsert,
			this.menuItemCntPInsertTGK,
			this.menuItemCntPDel,
			this.menuItem_SortTGK,
			this.menuItem_RenameP,
			this.menuItem31,
			this.menuItemCntPDelAll});
			this.contextMenuP.Popup += new System.EventHandler(this.contextMenuP_Popup);
			// 
			// menuItemCntPInsert
			// 
			this.menuItemCntPInsert.Index = 0;
			this.menuItemCntPInsert.Text = "插入图片";
			this.menuItemCntPInsert.Click += new System.EventHandler(this.menuItemCntPInsert_Click);
			// 
			// menuItemCntPInsertTGK
			// 
			this.menuItemCntPInsertTGK.Index = 1;
			this.menuItemCntPInsertTGK.Text = "插入图库";
			this.menuItemCntPInsertTGK.Click += new System.EventHandler(this.menuItemCntPInsertTGK_Click);
			// 
			// menuItemCntPDel
			// 
			this.menuItemCntPDel.Index = 2;
			this.menuItemCntPDel.Text = "删除图片";
			this.menuItemCntPDel.Click += new System.EventHandler(this.menuItemCntPDel_Click);
			// 
			// menuItem_SortTGK
			// 
			this.menuItem_SortTGK.Index = 3;
			this.menuItem_SortTGK.Text = "重新排列";
			this.menuItem_SortTGK.Click += new System.EventHandler(this.menuItem_SortTGK_Click);
			// 
			// menuItem_RenameP
			// 
			this.menuItem_RenameP.Index = 4;
			this.menuItem_RenameP.Text = "重命名";
			this.menuItem_RenameP.Click += new System.EventHandler(this.menuItem_RenameP_Click);
			// 
			// menuItem31
			// 
			this.menuItem31.Index = 5;
			this.menuItem31.Text = "-";
			// 
			// menuItemCntPDelAll
			// 
			this.menuItemCntPDelAll.Index = 6;
			this.menuItemCntPDelAll.Text = "全部删除";
			this.menuItemCntPDelAll.Click += new System.EventHandler(this.menuItemCntPDelAll_Click);
			// 
			// contextMenuT
			// 
			this.contextMenuT.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.contextMenuTMK_DelPage,
			this.contextMenuTMK_ClearPage,
			this.menuItem_RenameT,
			this.menuItem34,
			this.contextMenuTMK_InsertPage,
			this.contextMenuTMK_BroweTemple});
			this.contextMenuT.Popup += new System.EventHandler(this.contextMenuT_Popup);
			// 
			// contextMenuTMK_DelPage
			// 
			this.contextMenuTMK_DelPage.Index = 0;
			this.contextMenuTMK_DelPage.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.contextMenuTMK_DelPage.Text = "删除页(&E)";
			this.contextMenuTMK_DelPage.Click += new System.EventHandler(this.menuItemCntTDel_Click);
			// 
			// contextMenuTMK_ClearPage
			// 
			this.contextMenuTMK_ClearPage.Index = 1;
			this.contextMenuTMK_ClearPage.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.contextMenuTMK_ClearPage.Text = "清除页(&L)";
			this.contextMenuTMK_ClearPage.Click += new System.EventHandler(this.menuItemCntTClear_Click);
			// 
			// menuItem_RenameT
			// 
			this.menuItem_RenameT.Index = 2;
			this.menuItem_RenameT.Text = "重命名";
			this.menuItem_RenameT.Click += new System.EventHandler(this.menuItem_RenameT_Click);
			// 
			// menuItem34
			// 
			this.menuItem34.Index = 3;
			this.menuItem34.Text = "-";
			// 
			// contextMenuTMK_InsertPage
			// 
			this.contextMenuTMK_InsertPage.Index = 4;
			this.contextMenuTMK_InsertPage.Text = "插入空白页(&B)";
			this.contextMenuTMK_InsertPage.Click += new System.EventHandler(this.menuItemCntTInsert_Click);
			// 
			// contextMenuTMK_BroweTemple
			// 
			this.contextMenuTMK_BroweTemple.Index = 5;
			this.contextMenuTMK_BroweTemple.Text = "浏览页模板(&T)...";
			this.contextMenuTMK_BroweTemple.Click += new System.EventHandler(this.menuItemCntTTemple_Click);
			// 
			// pictureWaterMark
			// 
			this.pictureWaterMark.Image = ((System.Drawing.Image)(resources.GetObject("pictureWaterMark.Image")));
			this.pictureWaterMark.Location = new System.Drawing.Point(273, 131);
			this.pictureWaterMark.Name = "pictureWaterMark";
			this.pictureWaterMark.Size = new System.Drawing.Size(192, 104);
			this.pictureWaterMark.TabIndex = 20;
			this.pictureWaterMark.TabStop = false;
			this.pictureWaterMark.Visible = false;
			// 
			// containPanel
			// 
			this.containPanel.AutoScroll = true;
			this.containPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.containPanel.Controls.Add(this.tracePanel);
			this.containPanel.Location = new System.Drawing.Point(28, 107);
			this.containPanel.Name = "containPanel";
			this.containPanel.Size = new System.Drawing.Size(160, 128);
			this.containPanel.TabIndex = 21;
			// 
			// tracePanel
			// 
			this.tracePanel.AllowDrop = true;
			this.tracePanel.BackColor = System.Drawing.Color.White;
			this.tracePanel.Controls.Add(this.richTextBoxEx);
			this.tracePanel.Controls.Add(this.traceNote);
			this.tracePanel.Location = new System.Drawing.Point(336, 56);
			this.tracePanel.Name = "tracePanel";
			this.tracePanel.Size = new System.Drawing.Size(328, 303);
			this.tracePanel.TabIndex = 19;
			this.tracePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.tracePanel_DragDrop);
			this.tracePanel.DragOver += new System.Windows.Forms.DragEventHandler(this.tracePanel_DragOver);
			this.tracePanel.HandleCreated += new System.EventHandler(this.tracePanel_HandleCreated);
			this.tracePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.tracePanel_Paint);
			this.tracePanel.DoubleClick += new System.EventHandler(this.tracePanel_DoubleClick);
			this.tracePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tracePanel_MouseDown);
			this.tracePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tracePanel_MouseMove);
			this.tracePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tracePanel_MouseUp);
			// 
			// richTextBoxEx
			// 
			this.richTextBoxEx.BackColor = System.Drawing.Color.White;
			this.richTextBoxEx.Font = new System.Drawing.Font("Arial", 9F);
			this.richTextBoxEx.Location = new System.Drawing.Point(64, 16);
			this.richTextBoxEx.Name = "richTextBoxEx";
			this.richTextBoxEx.Size = new System.Drawing.Size(272, 96);
			this.richTextBoxEx.TabIndex = 0;
			this.richTextBoxEx.Visible = false;
			this.richTextBoxEx.VisibleChanged += new System.EventHandler(this.richTextBoxEx_VisibleChanged);
			// 
			// traceNote
			// 
			this.traceNote.AllowDrop = true;
			this.traceNote.BackColor = System.Drawing.Color.White;
			this.traceNote.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.traceNote.Location = new System.Drawing.Point(336, 56);
			this.traceNote.Name = "traceNote";
			this.traceNote.Size = new System.Drawing.Size(328, 303);
			this.traceNote.TabIndex = 19;
			this.traceNote.Paint += new System.Windows.Forms.PaintEventHandler(this.traceNote_Paint);
			this.traceNote.DoubleClick += new System.EventHandler(this.traceNote_DoubleClick);
			this.traceNote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.traceNote_MouseDown);
			this.traceNote.MouseHover += new System.EventHandler(this.traceNote_MouseHover);
			this.traceNote.MouseMove += new System.Windows.Forms.MouseEventHandler(this.traceNote_MouseMove);
			this.traceNote.MouseUp += new System.Windows.Forms.MouseEventHandler(this.traceNote_MouseUp);
			// 
			// imageListMisc
			// 
			this.imageListMisc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMisc.ImageStream")));
			this.imageListMisc.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListMisc.Images.SetKeyName(0, "");
			// 
			// timerDeviceState
			// 
			this.timerDeviceState.Interval = 10000;
			this.timerDeviceState.Tick += new System.EventHandler(this.timerDeviceState_Tick);
			// 
			// pictureWatermark_en
			// 
			this.pictureWatermark_en.Image = ((System.Drawing.Image)(resources.GetObject("pictureWatermark_en.Image")));
			this.pictureWatermark_en.Location = new System.Drawing.Point(471, 131);
			this.pictureWatermark_en.Name = "pictureWatermark_en";
			this.pictureWatermark_en.Size = new System.Drawing.Size(176, 104);
			this.pictureWatermark_en.TabIndex = 24;
			this.pictureWatermark_en.TabStop = false;
			this.pictureWatermark_en.Visible = false;
			// 
			// MainMenuStrip
			// 
			this.MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_File,
			this.menuItem_Edit,
			this.menuItem_View,
			this.menuItem_Draw,
			this.menuItem_Insert,
			this.menuItem_Format,
			this.menuItem_Help});
			this.MainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.MainMenuStrip.Name = "MainMenuStrip";
			this.MainMenuStrip.Size = new System.Drawing.Size(992, 25);
			this.MainMenuStrip.TabIndex = 25;
			// 
			// menuItem_File
			// 
			this.menuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_New_File,
			this.menuItem_Open_File,
			this.menuItem_Save_File,
			this.menuItem_ExportAs,
			this.menuItem_SaveAs,
			this.menuItem_SaveAs_Template,
			this.menuItem_SavePageTemple_File,
			this.menuItem_AutoSavePage,
			this.toolStripSeparator27,
			this.menuItem_DoubleClickOpenFile,
			this.toolStripSeparator1,
			this.menuItem_SaveAsPicture,
			this.menuItem_ImportAs,
			this.toolStripSeparator2,
			this.menuItem_Print,
			this.toolStripSeparator3,
			this.menuItem_Exit_File});
			this.menuItem_File.Name = "menuItem_File";
			this.menuItem_File.Size = new System.Drawing.Size(58, 21);
			this.menuItem_File.Text = "文件(&F)";
			this.menuItem_File.DropDownOpening += new System.EventHandler(this.menuItem_File_Popup);
			// 
			// menuItem_New_File
			// 
			this.menuItem_New_File.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_New_File.Image")));
			this.menuItem_New_File.Name = "menuItem_New_File";
			this.menuItem_New_File.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.menuItem_New_File.Size = new System.Drawing.Size(184, 22);
			this.menuItem_New_File.Text = "新建";
			this.menuItem_New_File.Click += new System.EventHandler(this.menuItem_New_File_Click);
			// 
			// menuItem_Open_File
			// 
			this.menuItem_Open_File.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Open_File.Image")));
			this.menuItem_Open_File.Name = "menuItem_Open_File";
			this.menuItem_Open_File.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.menuItem_Open_File.Size = new System.Drawing.Size(184, 22);
			this.menuItem_Open_File.Text = "打开";
			this.menuItem_Open_File.Click += new System.EventHandler(this.menuItem_Open_File_Click);
			// 
			// menuItem_Save_File
			// 
			this.menuItem_Save_File.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Save_File.Image")));
			this.menuItem_Save_File.Name = "menuItem_Save_File";
			this.menuItem_Save_File.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.menuItem_Save_File.Size = new System.Drawing.Size(184, 22);
			this.menuItem_Save_File.Text = "保存";
			this.menuItem_Save_File.Click += new System.EventHandler(this.menuItem_Save_File_Click);
			// 
			// menuItem_ExportAs
			// 
			this.menuItem_ExportAs.Name = "menuItem_ExportAs";
			this.menuItem_ExportAs.Size = new System.Drawing.Size(184, 22);
			this.menuItem_ExportAs.Text = "导出为...";
			this.menuItem_ExportAs.Click += new System.EventHandler(this.menuItem_ExportAs_Click);
			// 
			// menuItem_SaveAs
			// 
			this.menuItem_SaveAs.Name = "menuItem_SaveAs";
			this.menuItem_SaveAs.Size = new System.Drawing.Size(184, 22);
			this.menuItem_SaveAs.Text = "另存为...";
			this.menuItem_SaveAs.Visible = false;
			this.menuItem_SaveAs.Click += new System.EventHandler(this.menuItem_SaveAs_Click);
			// 
			// menuItem_SaveAs_Template
			// 
			this.menuItem_SaveAs_Template.Name = "menuItem_SaveAs_Template";
			this.menuItem_SaveAs_Template.Size = new System.Drawing.Size(184, 22);
			this.menuItem_SaveAs_Template.Text = "另存为模板...";
			this.menuItem_SaveAs_Template.Click += new System.EventHandler(this.menuItem_SaveAs_Template_Click);
			// 
			// menuItem_SavePageTemple_File
			// 
			this.menuItem_SavePageTemple_File.Name = "menuItem_SavePageTemple_File";
			this.menuItem_SavePageTemple_File.Size = new System.Drawing.Size(184, 22);
			this.menuItem_SavePageTemple_File.Text = "将页保存为模板(&T)...";
			this.menuItem_SavePageTemple_File.Click += new System.EventHandler(this.menuItem_SavePageTemple_File_Click);
			// 
			// menuItem_AutoSavePage
			// 
			this.menuItem_AutoSavePage.Name = "menuItem_AutoSavePage";
			this.menuItem_AutoSavePage.Size = new System.Drawing.Size(184, 22);
			this.menuItem_AutoSavePage.Text = "自动保存";
			this.menuItem_AutoSavePage.Visible = false;
			this.menuItem_AutoSavePage.Click += new System.EventHandler(this.menuItem_AutoSavePage_Click);
			// 
			// toolStripSeparator27
			// 
			this.toolStripSeparator27.Name = "toolStripSeparator27";
			this.toolStripSeparator27.Size = new System.Drawing.Size(181, 6);
			this.toolStripSeparator27.Visible = false;
			// 
			// menuItem_DoubleClickOpenFile
			// 
			this.menuItem_DoubleClickOpenFile.Name = "menuItem_DoubleClickOpenFile";
			this.menuItem_DoubleClickOpenFile.Size = new System.Drawing.Size(184, 22);
			this.menuItem_DoubleClickOpenFile.Text = "双击打开文件";
			this.menuItem_DoubleClickOpenFile.Visible = false;
			this.menuItem_DoubleClickOpenFile.Click += new System.EventHandler(this.menuItem_DoubleClickOpenFile_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
			this.toolStripSeparator1.Visible = false;
			// 
			// menuItem_SaveAsPicture
			// 
			this.menuItem_SaveAsPicture.Name = "menuItem_SaveAsPicture";
			this.menuItem_SaveAsPicture.Size = new System.Drawing.Size(184, 22);
			this.menuItem_SaveAsPicture.Text = "导出为图片...";
			this.menuItem_SaveAsPicture.Click += new System.EventHandler(this.menuItem_SaveAsPicture_Click);
			// 
			// menuItem_ImportAs
			// 
			this.menuItem_ImportAs.Name = "menuItem_ImportAs";
			this.menuItem_ImportAs.Size = new System.Drawing.Size(184, 22);
			this.menuItem_ImportAs.Text = "导入...";
			this.menuItem_ImportAs.Click += new System.EventHandler(this.menuItem_Import_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
			this.toolStripSeparator2.Visible = false;
			// 
			// menuItem_Print
			// 
			this.menuItem_Print.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Print.Image")));
			this.menuItem_Print.Name = "menuItem_Print";
			this.menuItem_Print.Size = new System.Drawing.Size(184, 22);
			this.menuItem_Print.Text = "打印...";
			this.menuItem_Print.Click += new System.EventHandler(this.menuItem_Print_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
			this.toolStripSeparator3.Visible = false;
			// 
			// menuItem_Exit_File
			// 
			this.menuItem_Exit_File.Name = "menuItem_Exit_File";
			this.menuItem_Exit_File.Size = new System.Drawing.Size(184, 22);
			this.menuItem_Exit_File.Text = "退出";
			this.menuItem_Exit_File.Click += new System.EventHandler(this.menuItem_Exit_File_Click);
			// 
			// menuItem_Edit
			// 
			this.menuItem_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Edit_Cut,
			this.menuItem_Edit_Copy,
			this.menuItem_Edit_Paste,
			this.menuItem_Edit_Delete,
			this.menuItem_Edit_SelectAll,
			this.toolStripSeparator4,
			this.menuItem_Edit_ClearPage,
			this.menuItem_Edit_DeletePage,
			this.menuItem_Edit_Property});
			this.menuItem_Edit.Name = "menuItem_Edit";
			this.menuItem_Edit.Size = new System.Drawing.Size(59, 21);
			this.menuItem_Edit.Text = "编辑(&E)";
			this.menuItem_Edit.DropDownOpening += new System.EventHandler(this.menuItem_Edit_Popup);
			// 
			// menuItem_Edit_Cut
			// 
			this.menuItem_Edit_Cut.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Edit_Cut.Image")));
			this.menuItem_Edit_Cut.Name = "menuItem_Edit_Cut";
			this.menuItem_Edit_Cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.menuItem_Edit_Cut.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_Cut.Text = "剪切";
			this.menuItem_Edit_Cut.Click += new System.EventHandler(this.menuItem_Edit_Cut_Click);
			// 
			// menuItem_Edit_Copy
			// 
			this.menuItem_Edit_Copy.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Edit_Copy.Image")));
			this.menuItem_Edit_Copy.Name = "menuItem_Edit_Copy";
			this.menuItem_Edit_Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.menuItem_Edit_Copy.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_Copy.Text = "复制";
			this.menuItem_Edit_Copy.Click += new System.EventHandler(this.menuItem_Edit_Copy_Click);
			// 
			// menuItem_Edit_Paste
			// 
			this.menuItem_Edit_Paste.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Edit_Paste.Image")));
			this.menuItem_Edit_Paste.Name = "menuItem_Edit_Paste";
			this.menuItem_Edit_Paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.menuItem_Edit_Paste.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_Paste.Text = "粘贴";
			this.menuItem_Edit_Paste.Click += new System.EventHandler(this.menuItem_Edit_Paste_Click);
			// 
			// menuItem_Edit_Delete
			// 
			this.menuItem_Edit_Delete.Name = "menuItem_Edit_Delete";
			this.menuItem_Edit_Delete.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.D)));
			this.menuItem_Edit_Delete.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_Delete.Text = "删除";
			this.menuItem_Edit_Delete.Click += new System.EventHandler(this.menuItem_Edit_Delete_Click);
			// 
			// menuItem_Edit_SelectAll
			// 
			this.menuItem_Edit_SelectAll.Name = "menuItem_Edit_SelectAll";
			this.menuItem_Edit_SelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.menuItem_Edit_SelectAll.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_SelectAll.Text = "全选(&S)";
			this.menuItem_Edit_SelectAll.Click += new System.EventHandler(this.menuItem_Edit_SelectAll_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(170, 6);
			// 
			// menuItem_Edit_ClearPage
			// 
			this.menuItem_Edit_ClearPage.Name = "menuItem_Edit_ClearPage";
			this.menuItem_Edit_ClearPage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.menuItem_Edit_ClearPage.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_ClearPage.Text = "清除页";
			this.menuItem_Edit_ClearPage.Click += new System.EventHandler(this.menuItem_Edit_ClearPage_Click);
			// 
			// menuItem_Edit_DeletePage
			// 
			this.menuItem_Edit_DeletePage.Name = "menuItem_Edit_DeletePage";
			this.menuItem_Edit_DeletePage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.menuItem_Edit_DeletePage.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_DeletePage.Text = "删除页(&P)";
			this.menuItem_Edit_DeletePage.Click += new System.EventHandler(this.menuItem_Edit_DeletePage_Click);
			// 
			// menuItem_Edit_Property
			// 
			this.menuItem_Edit_Property.Name = "menuItem_Edit_Property";
			this.menuItem_Edit_Property.Size = new System.Drawing.Size(173, 22);
			this.menuItem_Edit_Property.Text = "属性";
			this.menuItem_Edit_Property.Click += new System.EventHandler(this.menuItem_Edit_Property_Click);
			// 
			// menuItem_View
			// 
			this.menuItem_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_View_PrevPage,
			this.menuItem_View_NextPage});
			this.menuItem_View.Name = "menuItem_View";
			this.menuItem_View.Size = new System.Drawing.Size(60, 21);
			this.menuItem_View.Text = "视图(&V)";
			// 
			// menuItem_View_PrevPage
			// 
			this.menuItem_View_PrevPage.Name = "menuItem_View_PrevPage";
			this.menuItem_View_PrevPage.Size = new System.Drawing.Size(130, 22);
			this.menuItem_View_PrevPage.Text = "上一页(&R)";
			this.menuItem_View_PrevPage.Click += new System.EventHandler(this.menuItem_View_PrevPage_Click);
			// 
			// menuItem_View_NextPage
			// 
			this.menuItem_View_NextPage.Name = "menuItem_View_NextPage";
			this.menuItem_View_NextPage.Size = new System.Drawing.Size(130, 22);
			this.menuItem_View_NextPage.Text = "下一页(&N)";
			this.menuItem_View_NextPage.Click += new System.EventHandler(this.menuItem_View_NextPage_Click);
			// 
			// menuItem_Draw
			// 
			this.menuItem_Draw.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Draw_Merge,
			this.menuItem_Draw_CancelMerge,
			this.menuItem_Draw_Sort,
			this.toolStripSeparator5,
			this.toolStripMenuItem_Stamp,
			this.toolStripSeparator28,
			this.toolStripMenuItem_Draw_LaserPoints,
			this.toolStripMenuItem_Draw_SpecialPen,
			this.menuItem_Draw_Pen,
			this.menuItem_Draw_Brush,
			this.toolStripSeparator24,
			this.menuItem_Draw_Rubber,
			this.toolStripSeparator6,
			this.menuItem_Draw_Rectangle,
			this.menuItem_Draw_Ellipse,
			this.menuItem_Draw_Line,
			this.toolStripSeparator7,
			this.menuItem_Draw_Text});
			this.menuItem_Draw.Name = "menuItem_Draw";
			this.menuItem_Draw.Size = new System.Drawing.Size(61, 21);
			this.menuItem_Draw.Text = "绘制(&D)";
			this.menuItem_Draw.DropDownOpening += new System.EventHandler(this.menuItem_Draw_Popup);
			// 
			// menuItem_Draw_Merge
			// 
			this.menuItem_Draw_Merge.Name = "menuItem_Draw_Merge";
			this.menuItem_Draw_Merge.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Merge.Text = "组合(&G)";
			this.menuItem_Draw_Merge.Click += new System.EventHandler(this.menuItem_Merge_Draw_Click);
			// 
			// menuItem_Draw_CancelMerge
			// 
			this.menuItem_Draw_CancelMerge.Name = "menuItem_Draw_CancelMerge";
			this.menuItem_Draw_CancelMerge.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_CancelMerge.Text = "取消组合(&C)";
			this.menuItem_Draw_CancelMerge.Click += new System.EventHandler(this.menuItem_CancelMerge_Draw_Click);
			// 
			// menuItem_Draw_Sort
			// 
			this.menuItem_Draw_Sort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Draw_Sort_SetTopLevel,
			this.menuItem_Draw_Sort_SetBottomLevel,
			this.toolStripSeparator23,
			this.menuItem_Draw_Sort_LevelUp,
			this.menuItem_Draw_Sort_LevelDown,
			this.toolStripSeparator22,
			this.menuItem_Draw_Sort_SetBk,
			this.menuItem_Draw_Sort_CancelSetBk});
			this.menuItem_Draw_Sort.Name = "menuItem_Draw_Sort";
			this.menuItem_Draw_Sort.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Sort.Text = "排序";
			// 
			// menuItem_Draw_Sort_SetTopLevel
			// 
			this.menuItem_Draw_Sort_SetTopLevel.Name = "menuItem_Draw_Sort_SetTopLevel";
			this.menuItem_Draw_Sort_SetTopLevel.Size = new System.Drawing.Size(124, 22);
			this.menuItem_Draw_Sort_SetTopLevel.Text = "置于顶层";
			this.menuItem_Draw_Sort_SetTopLevel.Click += new System.EventHandler(this.menuItem_Draw_Sort_SetTopLevel_Click);
			// 
			// menuItem_Draw_Sort_SetBottomLevel
			// 
			this.menuItem_Draw_Sort_SetBottomLevel.Name = "menuItem_Draw_Sort_SetBottomLevel";
			this.menuItem_Draw_Sort_SetBottomLevel.Size = new System.Drawing.Size(124, 22);
			this.menuItem_Draw_Sort_SetBottomLevel.Text = "置于底层";
			this.menuItem_Draw_Sort_SetBottomLevel.Click += new System.EventHandler(this.menuItem_Draw_Sort_SetBottomLevel_Click);
			// 
			// toolStripSeparator23
			// 
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new System.Drawing.Size(121, 6);
			// 
			// menuItem_Draw_Sort_LevelUp
			// 
			this.menuItem_Draw_Sort_LevelUp.Name = "menuItem_Draw_Sort_LevelUp";
			this.menuItem_Draw_Sort_LevelUp.Size = new System.Drawing.Size(124, 22);
			this.menuItem_Draw_Sort_LevelUp.Text = "上移一层";
			this.menuItem_Draw_Sort_LevelUp.Click += new System.EventHandler(this.menuItem_Draw_Sort_LevelUp_Click);
			// 
			// menuItem_Draw_Sort_LevelDown
			// 
			this.menuItem_Draw_Sort_LevelDown.Name = "menuItem_Draw_Sort_LevelDown";
			this.menuItem_Draw_Sort_LevelDown.Size = new System.Drawing.Size(124, 22);
			this.menuItem_Draw_Sort_LevelDown.Text = "下移一层";
			this.menuItem_Draw_Sort_LevelDown.Click += new System.EventHandler(this.menuItem_Draw_Sort_LevelDown_Click);
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(121, 6);
			// 
			// menuItem_Draw_Sort_SetBk
			// 
			this.menuItem_Draw_Sort_SetBk.Name = "menuItem_Draw_Sort_SetBk";
			this.menuItem_Draw_Sort_SetBk.Size = new System.Drawing.Size(124, 22);
			this.menuItem_Draw_Sort_SetBk.Text = "制作背景";
			this.menuItem_Draw_Sort_SetBk.Click += new System.EventHandler(this.menuItem_Draw_Sort_SetBk_Click);
			// 
			// menuItem_Draw_Sort_CancelSetBk
			// 
			this.menuItem_Draw_Sort_CancelSetBk.Name = "menuItem_Draw_Sort_CancelSetBk";
			this.menuItem_Draw_Sort_CancelSetBk.Size = new System.Drawing.Size(124, 22);
			this.menuItem_Draw_Sort_CancelSetBk.Text = "检索背景";
			this.menuItem_Draw_Sort_CancelSetBk.Click += new System.EventHandler(this.menuItem_Draw_Sort_CancelSetBk_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(137, 6);
			this.toolStripSeparator5.Visible = false;
			// 
			// toolStripMenuItem_Stamp
			// 
			this.toolStripMenuItem_Stamp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_Smile,
			this.toolStripMenuItem_Laugh,
			this.toolStripMenuItem_Lovely,
			this.toolStripSeparator29,
			this.toolStripMenuItem_Customize});
			this.toolStripMenuItem_Stamp.Name = "toolStripMenuItem_Stamp";
			this.toolStripMenuItem_Stamp.ShowShortcutKeys = false;
			this.toolStripMenuItem_Stamp.Size = new System.Drawing.Size(140, 22);
			this.toolStripMenuItem_Stamp.Text = "Stamp";
			this.toolStripMenuItem_Stamp.Visible = false;
			// 
			// toolStripMenuItem_Smile
			// 
			this.toolStripMenuItem_Smile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.toolStripMenuItem_Smile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_Smile.Image")));
			this.toolStripMenuItem_Smile.Name = "toolStripMenuItem_Smile";
			this.toolStripMenuItem_Smile.Size = new System.Drawing.Size(169, 22);
			this.toolStripMenuItem_Smile.Click += new System.EventHandler(this.toolStripMenuItem_Smile_Click);
			this.toolStripMenuItem_Smile.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripMenuItem_Smile_Paint);
			// 
			// toolStripMenuItem_Laugh
			// 
			this.toolStripMenuItem_Laugh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.toolStripMenuItem_Laugh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_Laugh.Image")));
			this.toolStripMenuItem_Laugh.Name = "toolStripMenuItem_Laugh";
			this.toolStripMenuItem_Laugh.Size = new System.Drawing.Size(169, 22);
			this.toolStripMenuItem_Laugh.Click += new System.EventHandler(this.toolStripMenuItem_Laugh_Click);
			this.toolStripMenuItem_Laugh.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripMenuItem_Laugh_Paint);
			// 
			// toolStripMenuItem_Lovely
			// 
			this.toolStripMenuItem_Lovely.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.toolStripMenuItem_Lovely.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_Lovely.Image")));
			this.toolStripMenuItem_Lovely.Name = "toolStripMenuItem_Lovely";
			this.toolStripMenuItem_Lovely.Size = new System.Drawing.Size(169, 22);
			this.toolStripMenuItem_Lovely.Click += new System.EventHandler(this.toolStripMenuItem_Lovely_Click);
			this.toolStripMenuItem_Lovely.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripMenuItem_Lovely_Paint);
			// 
			// toolStripSeparator29
			// 
			this.toolStripSeparator29.Name = "toolStripSeparator29";
			this.toolStripSeparator29.Size = new System.Drawing.Size(166, 6);
			// 
			// toolStripMenuItem_Customize
			// 
			this.toolStripMenuItem_Customize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_Customize.Image")));
			this.toolStripMenuItem_Customize.Name = "toolStripMenuItem_Customize";
			this.toolStripMenuItem_Customize.Size = new System.Drawing.Size(169, 22);
			this.toolStripMenuItem_Customize.Text = "      Customize...";
			this.toolStripMenuItem_Customize.Click += new System.EventHandler(this.toolStripMenuItem_Customize_Click);
			// 
			// toolStripSeparator28
			// 
			this.toolStripSeparator28.Name = "toolStripSeparator28";
			this.toolStripSeparator28.Size = new System.Drawing.Size(137, 6);
			// 
			// toolStripMenuItem_Draw_LaserPoints
			// 
			this.toolStripMenuItem_Draw_LaserPoints.Name = "toolStripMenuItem_Draw_LaserPoints";
			this.toolStripMenuItem_Draw_LaserPoints.Size = new System.Drawing.Size(140, 22);
			this.toolStripMenuItem_Draw_LaserPoints.Text = "激光笔";
			this.toolStripMenuItem_Draw_LaserPoints.Click += new System.EventHandler(this.toolStripMenuItem_Draw_LaserPoints_Click);
			// 
			// toolStripMenuItem_Draw_SpecialPen
			// 
			this.toolStripMenuItem_Draw_SpecialPen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_SolidBrushType,
			this.toolStripMenuItem_LinearGradientBrushType,
			this.toolStripMenuItem_TextureColorType,
			this.toolStripMenuItem_RedYellowBlueType});
			this.toolStripMenuItem_Draw_SpecialPen.Name = "toolStripMenuItem_Draw_SpecialPen";
			this.toolStripMenuItem_Draw_SpecialPen.Size = new System.Drawing.Size(140, 22);
			this.toolStripMenuItem_Draw_SpecialPen.Text = "特殊笔";
			// 
			// toolStripMenuItem_SolidBrushType
			// 
			this.toolStripMenuItem_SolidBrushType.Name = "toolStripMenuItem_SolidBrushType";
			this.toolStripMenuItem_SolidBrushType.Size = new System.Drawing.Size(68, 22);
			this.toolStripMenuItem_SolidBrushType.Visible = false;
			this.toolStripMenuItem_SolidBrushType.Click += new System.EventHandler(this.toolStripMenuItem_SolidBrushType_Click);
			this.toolStripMenuItem_SolidBrushType.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripMenuItem_SolidBrushType_Paint);
			// 
			// toolStripMenuItem_LinearGradientBrushType
			// 
			this.toolStripMenuItem_LinearGradientBrushType.Name = "toolStripMenuItem_LinearGradientBrushType";
			this.toolStripMenuItem_LinearGradientBrushType.Size = new System.Drawing.Size(68, 22);
			this.toolStripMenuItem_LinearGradientBrushType.Click += new System.EventHandler(this.toolStripMenuItem_LinearGradientBrushType_Click);
			this.toolStripMenuItem_LinearGradientBrushType.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripMenuItem_LinearGradientBrushType_Paint);
			// 
			// toolStripMenuItem_TextureColorType
			// 
			this.toolStripMenuItem_TextureColorType.Name = "toolStripMenuItem_TextureColorType";
			this.toolStripMenuItem_TextureColorType.Size = new System.Drawing.Size(68, 22);
			this.toolStripMenuItem_TextureColorType.Click += new System.EventHandler(this.toolStripMenuItem_TextureColorType_Click);
			this.toolStripMenuItem_TextureColorType.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripMenuItem_TextureColorType_Paint);
			// 
			// toolStripMenuItem_RedYellowBlueType
			// 
			this.toolStripMenuItem_RedYellowBlueType.Name = "toolStripMenuItem_RedYellowBlueType";
			this.toolStripMenuItem_RedYellowBlueType.Size = new System.Drawing.Size(68, 22);
			this.toolStripMenuItem_RedYellowBlueType.Visible = false;
			this.toolStripMenuItem_RedYellowBlueType.Click += new System.EventHandler(this.toolStripMenuItem_RedYellowBlueType_Click);
			this.toolStripMenuItem_RedYellowBlueType.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripMenuItem_RedYellowBlueType_Paint);
			// 
			// menuItem_Draw_Pen
			// 
			this.menuItem_Draw_Pen.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Draw_Pen.Image")));
			this.menuItem_Draw_Pen.Name = "menuItem_Draw_Pen";
			this.menuItem_Draw_Pen.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Pen.Text = "笔(&P)";
			this.menuItem_Draw_Pen.Click += new System.EventHandler(this.menuItem_Draw_Pen_Click);
			// 
			// menuItem_Draw_Brush
			// 
			this.menuItem_Draw_Brush.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Draw_Brush.Image")));
			this.menuItem_Draw_Brush.Name = "menuItem_Draw_Brush";
			this.menuItem_Draw_Brush.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Brush.Text = "荧光笔(&Y)";
			this.menuItem_Draw_Brush.Click += new System.EventHandler(this.menuItem_Draw_Brush_Click);
			// 
			// toolStripSeparator24
			// 
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new System.Drawing.Size(137, 6);
			// 
			// menuItem_Draw_Rubber
			// 
			this.menuItem_Draw_Rubber.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Draw_Rubber.Image")));
			this.menuItem_Draw_Rubber.Name = "menuItem_Draw_Rubber";
			this.menuItem_Draw_Rubber.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Rubber.Text = "板擦(&A)";
			this.menuItem_Draw_Rubber.Click += new System.EventHandler(this.menuItem_Draw_Rubber_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(137, 6);
			// 
			// menuItem_Draw_Rectangle
			// 
			this.menuItem_Draw_Rectangle.Name = "menuItem_Draw_Rectangle";
			this.menuItem_Draw_Rectangle.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Rectangle.Text = "矩形(&R)";
			this.menuItem_Draw_Rectangle.Click += new System.EventHandler(this.menuItem_Draw_Rectangle_Click);
			// 
			// menuItem_Draw_Ellipse
			// 
			this.menuItem_Draw_Ellipse.Name = "menuItem_Draw_Ellipse";
			this.menuItem_Draw_Ellipse.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Ellipse.Text = "椭圆";
			this.menuItem_Draw_Ellipse.Click += new System.EventHandler(this.menuItem_Draw_Ellipse_Click);
			// 
			// menuItem_Draw_Line
			// 
			this.menuItem_Draw_Line.Name = "menuItem_Draw_Line";
			this.menuItem_Draw_Line.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Line.Text = "直线";
			this.menuItem_Draw_Line.Click += new System.EventHandler(this.menuItem_Draw_Line_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(137, 6);
			// 
			// menuItem_Draw_Text
			// 
			this.menuItem_Draw_Text.Name = "menuItem_Draw_Text";
			this.menuItem_Draw_Text.Size = new System.Drawing.Size(140, 22);
			this.menuItem_Draw_Text.Text = "文本";
			this.menuItem_Draw_Text.Click += new System.EventHandler(this.menuItem_Draw_Text_Click);
			// 
			// menuItem_Insert
			// 
			this.menuItem_Insert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_EmptyPage_Insert,
			this.toolStripSeparator8,
			this.menuItem_Insert_ImageFile,
			this.toolStripSeparator9,
			this.menuItem_Insert_TemplePic,
			this.menuItem_Insert_PageTemple});
			this.menuItem_Insert.Name = "menuItem_Insert";
			this.menuItem_Insert.Size = new System.Drawing.Size(56, 21);
			this.menuItem_Insert.Text = "插入(&I)";
			// 
			// menuItem_EmptyPage_Insert
			// 
			this.menuItem_EmptyPage_Insert.Name = "menuItem_EmptyPage_Insert";
			this.menuItem_EmptyPage_Insert.Size = new System.Drawing.Size(136, 22);
			this.menuItem_EmptyPage_Insert.Text = "空白页";
			this.menuItem_EmptyPage_Insert.Click += new System.EventHandler(this.menuItem_EmptyPage_Insert_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(133, 6);
			// 
			// menuItem_Insert_ImageFile
			// 
			this.menuItem_Insert_ImageFile.Name = "menuItem_Insert_ImageFile";
			this.menuItem_Insert_ImageFile.Size = new System.Drawing.Size(136, 22);
			this.menuItem_Insert_ImageFile.Text = "图片";
			this.menuItem_Insert_ImageFile.Click += new System.EventHandler(this.menuItem_ImageFile_Insert_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(133, 6);
			// 
			// menuItem_Insert_TemplePic
			// 
			this.menuItem_Insert_TemplePic.Name = "menuItem_Insert_TemplePic";
			this.menuItem_Insert_TemplePic.Size = new System.Drawing.Size(136, 22);
			this.menuItem_Insert_TemplePic.Text = "图形标注";
			this.menuItem_Insert_TemplePic.Click += new System.EventHandler(this.menuItem_TemplePic_Insert_Click);
			// 
			// menuItem_Insert_PageTemple
			// 
			this.menuItem_Insert_PageTemple.Name = "menuItem_Insert_PageTemple";
			this.menuItem_Insert_PageTemple.Size = new System.Drawing.Size(136, 22);
			this.menuItem_Insert_PageTemple.Text = "浏览页模板";
			this.menuItem_Insert_PageTemple.Click += new System.EventHandler(this.menuItem_PageTemple_Insert_Click);
			// 
			// menuItem_Format
			// 
			this.menuItem_Format.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Format_Font,
			this.toolStripSeparator10,
			this.menuItem_Format_CurrentColor,
			this.menuItem_Format_CurrentFillColor,
			this.menuItem_Format_Opacity,
			this.menuItem_Format_LockText,
			this.toolStripSeparator25,
			this.menuItem_Format_BkColor});
			this.menuItem_Format.Name = "menuItem_Format";
			this.menuItem_Format.Size = new System.Drawing.Size(62, 21);
			this.menuItem_Format.Text = "格式(&O)";
			this.menuItem_Format.DropDownOpening += new System.EventHandler(this.menuItem_Format_Popup);
			// 
			// menuItem_Format_Font
			// 
			this.menuItem_Format_Font.Name = "menuItem_Format_Font";
			this.menuItem_Format_Font.Size = new System.Drawing.Size(148, 22);
			this.menuItem_Format_Font.Text = "字体";
			this.menuItem_Format_Font.Click += new System.EventHandler(this.menuItem_Format_Font_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(145, 6);
			// 
			// menuItem_Format_CurrentColor
			// 
			this.menuItem_Format_CurrentColor.Name = "menuItem_Format_CurrentColor";
			this.menuItem_Format_CurrentColor.Size = new System.Drawing.Size(148, 22);
			this.menuItem_Format_CurrentColor.Text = "当前颜色";
			this.menuItem_Format_CurrentColor.Click += new System.EventHandler(this.menuItem_Format_CurrentColor_Click);
			// 
			// menuItem_Format_CurrentFillColor
			// 
			this.menuItem_Format_CurrentFillColor.Name = "menuItem_Format_CurrentFillColor";
			this.menuItem_Format_CurrentFillColor.Size = new System.Drawing.Size(148, 22);
			this.menuItem_Format_CurrentFillColor.Text = "填充颜色";
			this.menuItem_Format_CurrentFillColor.Click += new System.EventHandler(this.menuItem_Format_CurrentFillColor_Click);
			// 
			// menuItem_Format_Opacity
			// 
			this.menuItem_Format_Opacity.Name = "menuItem_Format_Opacity";
			this.menuItem_Format_Opacity.Size = new System.Drawing.Size(148, 22);
			this.menuItem_Format_Opacity.Text = "透明";
			this.menuItem_Format_Opacity.Click += new System.EventHandler(this.menuItem_Format_Opacity_Click);
			// 
			// menuItem_Format_LockText
			// 
			this.menuItem_Format_LockText.Name = "menuItem_Format_LockText";
			this.menuItem_Format_LockText.Size = new System.Drawing.Size(148, 22);
			this.menuItem_Format_LockText.Text = "锁定文本位置";
			this.menuItem_Format_LockText.Click += new System.EventHandler(this.menuItem_LockText_Click);
			// 
			// toolStripSeparator25
			// 
			this.toolStripSeparator25.Name = "toolStripSeparator25";
			this.toolStripSeparator25.Size = new System.Drawing.Size(145, 6);
			// 
			// menuItem_Format_BkColor
			// 
			this.menuItem_Format_BkColor.Name = "menuItem_Format_BkColor";
			this.menuItem_Format_BkColor.Size = new System.Drawing.Size(148, 22);
			this.menuItem_Format_BkColor.Text = "背景颜色";
			this.menuItem_Format_BkColor.Click += new System.EventHandler(this.menuItem_Format_BkColor_Click);
			// 
			// menuItem_Help
			// 
			this.menuItem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Help_About,
			this.menuItem_About});
			this.menuItem_Help.Name = "menuItem_Help";
			this.menuItem_Help.Size = new System.Drawing.Size(61, 21);
			this.menuItem_Help.Text = "帮助(&H)";
			// 
			// menuItem_Help_About
			// 
			this.menuItem_Help_About.Image = ((System.Drawing.Image)(resources.GetObject("menuItem_Help_About.Image")));
			this.menuItem_Help_About.Name = "menuItem_Help_About";
			this.menuItem_Help_About.Size = new System.Drawing.Size(116, 22);
			this.menuItem_Help_About.Text = "关于(&A)";
			this.menuItem_Help_About.Click += new System.EventHandler(this.menuItem_Help_About_Click);
			// 
			// menuItem_About
			// 
			this.menuItem_About.Name = "menuItem_About";
			this.menuItem_About.Size = new System.Drawing.Size(116, 22);
			this.menuItem_About.Text = "关于";
			this.menuItem_About.Click += new System.EventHandler(this.menuItem_About_Click);
			// 
			// toolStripUp
			// 
			this.toolStripUp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tbUpNew_new,
			this.tbUpOpen_new,
			this.tbUpSave_new,
			this.tbUpSaveAs_new,
			this.tbUpPrint_new,
			this.toolStripSeparator11,
			this.tbUpDel_new,
			this.tbUpCut_new,
			this.tbUpCopy_new,
			this.tbUpPast_new,
			this.toolStripSeparator12,
			this.tbUpUndo_new,
			this.toolStripSeparator13,
			this.tbUpInsertPage_new,
			this.tbUpDelPage_new,
			this.tbUpOpenGallery_new,
			this.tbUpSaveGallery_new,
			this.toolStripSeparator14,
			this.tbUpMultiPen_new,
			this.tbUpSlideShow_new,
			this.tbUpScreenCapture_new,
			this.toolStripSeparator15,
			this.tbUpRecorder_new,
			this.tbUpRamble_new,
			this.tbUpRegionAdd_new,
			this.ts_tracenote,
			this.tbUpSetTime_new,
			this.table,
			this.tbUpVedioPlayer_new,
			this.tbUpCameraVedio_new,
			this.toolStripSeparator16,
			this.tbUpHelp_new,
			this.toolStripButton1});
			this.toolStripUp.Location = new System.Drawing.Point(0, 25);
			this.toolStripUp.Name = "toolStripUp";
			this.toolStripUp.Size = new System.Drawing.Size(992, 25);
			this.toolStripUp.TabIndex = 26;
			this.toolStripUp.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripUp_ItemClicked);
			// 
			// tbUpNew_new
			// 
			this.tbUpNew_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpNew_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpNew_new.Image")));
			this.tbUpNew_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpNew_new.Name = "tbUpNew_new";
			this.tbUpNew_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpOpen_new
			// 
			this.tbUpOpen_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpOpen_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpOpen_new.Image")));
			this.tbUpOpen_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpOpen_new.Name = "tbUpOpen_new";
			this.tbUpOpen_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpSave_new
			// 
			this.tbUpSave_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpSave_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpSave_new.Image")));
			this.tbUpSave_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpSave_new.Name = "tbUpSave_new";
			this.tbUpSave_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpSaveAs_new
			// 
			this.tbUpSaveAs_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpSaveAs_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpSaveAs_new.Image")));
			this.tbUpSaveAs_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpSaveAs_new.Name = "tbUpSaveAs_new";
			this.tbUpSaveAs_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpSaveAs_new.Text = "toolStripButton2";
			this.tbUpSaveAs_new.Click += new System.EventHandler(this.tbUpSaveAs_new_Click);
			// 
			// tbUpPrint_new
			// 
			this.tbUpPrint_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpPrint_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpPrint_new.Image")));
			this.tbUpPrint_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpPrint_new.Name = "tbUpPrint_new";
			this.tbUpPrint_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
			// 
			// tbUpDel_new
			// 
			this.tbUpDel_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpDel_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpDel_new.Image")));
			this.tbUpDel_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpDel_new.Name = "tbUpDel_new";
			this.tbUpDel_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpCut_new
			// 
			this.tbUpCut_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpCut_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpCut_new.Image")));
			this.tbUpCut_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpCut_new.Name = "tbUpCut_new";
			this.tbUpCut_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpCopy_new
			// 
			this.tbUpCopy_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpCopy_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpCopy_new.Image")));
			this.tbUpCopy_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpCopy_new.Name = "tbUpCopy_new";
			this.tbUpCopy_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpCopy_new.Text = "toolStripButton6";
			// 
			// tbUpPast_new
			// 
			this.tbUpPast_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpPast_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpPast_new.Image")));
			this.tbUpPast_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpPast_new.Name = "tbUpPast_new";
			this.tbUpPast_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
			// 
			// tbUpUndo_new
			// 
			this.tbUpUndo_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpUndo_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpUndo_new.Image")));
			this.tbUpUndo_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpUndo_new.Name = "tbUpUndo_new";
			this.tbUpUndo_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
			// 
			// tbUpInsertPage_new
			// 
			this.tbUpInsertPage_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpInsertPage_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpInsertPage_new.Image")));
			this.tbUpInsertPage_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpInsertPage_new.Name = "tbUpInsertPage_new";
			this.tbUpInsertPage_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpDelPage_new
			// 
			this.tbUpDelPage_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpDelPage_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpDelPage_new.Image")));
			this.tbUpDelPage_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpDelPage_new.Name = "tbUpDelPage_new";
			this.tbUpDelPage_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpOpenGallery_new
			// 
			this.tbUpOpenGallery_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpOpenGallery_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpOpenGallery_new.Image")));
			this.tbUpOpenGallery_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpOpenGallery_new.Name = "tbUpOpenGallery_new";
			this.tbUpOpenGallery_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpSaveGallery_new
			// 
			this.tbUpSaveGallery_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpSaveGallery_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpSaveGallery_new.Image")));
			this.tbUpSaveGallery_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpSaveGallery_new.Name = "tbUpSaveGallery_new";
			this.tbUpSaveGallery_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpSaveGallery_new.Text = "toolStripButton12";
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
			// 
			// tbUpMultiPen_new
			// 
			this.tbUpMultiPen_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpMultiPen_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpMultiPen_new.Image")));
			this.tbUpMultiPen_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpMultiPen_new.Name = "tbUpMultiPen_new";
			this.tbUpMultiPen_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpSlideShow_new
			// 
			this.tbUpSlideShow_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpSlideShow_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpSlideShow_new.Image")));
			this.tbUpSlideShow_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpSlideShow_new.Name = "tbUpSlideShow_new";
			this.tbUpSlideShow_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbUpScreenCapture_new
			// 
			this.tbUpScreenCapture_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpScreenCapture_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpScreenCapture_new.Image")));
			this.tbUpScreenCapture_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpScreenCapture_new.Name = "tbUpScreenCapture_new";
			this.tbUpScreenCapture_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
			// 
			// tbUpRecorder_new
			// 
			this.tbUpRecorder_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpRecorder_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpRecorder_new.Image")));
			this.tbUpRecorder_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpRecorder_new.Name = "tbUpRecorder_new";
			this.tbUpRecorder_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpRecorder_new.Text = "回放";
			// 
			// tbUpRamble_new
			// 
			this.tbUpRamble_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpRamble_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpRamble_new.Image")));
			this.tbUpRamble_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpRamble_new.Name = "tbUpRamble_new";
			this.tbUpRamble_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpRamble_new.Text = "漫游";
			// 
			// tbUpRegionAdd_new
			// 
			this.tbUpRegionAdd_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpRegionAdd_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpRegionAdd_new.Image")));
			this.tbUpRegionAdd_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpRegionAdd_new.Name = "tbUpRegionAdd_new";
			this.tbUpRegionAdd_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpRegionAdd_new.Text = "区域放大";
			// 
			// ts_tracenote
			// 
			this.ts_tracenote.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ts_tracenote.Image = ((System.Drawing.Image)(resources.GetObject("ts_tracenote.Image")));
			this.ts_tracenote.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ts_tracenote.Name = "ts_tracenote";
			this.ts_tracenote.Size = new System.Drawing.Size(23, 22);
			this.ts_tracenote.Visible = false;
			// 
			// tbUpSetTime_new
			// 
			this.tbUpSetTime_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpSetTime_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpSetTime_new.Image")));
			this.tbUpSetTime_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpSetTime_new.Name = "tbUpSetTime_new";
			this.tbUpSetTime_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpSetTime_new.Text = "SetTime";
			this.tbUpSetTime_new.Visible = false;
			this.tbUpSetTime_new.Click += new System.EventHandler(this.tbUpSetTime_new_Click);
			// 
			// table
			// 
			this.table.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.table.Image = ((System.Drawing.Image)(resources.GetObject("table.Image")));
			this.table.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.table.Name = "table";
			this.table.Size = new System.Drawing.Size(23, 22);
			this.table.Text = "table";
			this.table.Visible = false;
			this.table.Click += new System.EventHandler(this.table_Click);
			// 
			// tbUpVedioPlayer_new
			// 
			this.tbUpVedioPlayer_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpVedioPlayer_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpVedioPlayer_new.Image")));
			this.tbUpVedioPlayer_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpVedioPlayer_new.Name = "tbUpVedioPlayer_new";
			this.tbUpVedioPlayer_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpVedioPlayer_new.Text = "VedioPlayer";
			this.tbUpVedioPlayer_new.Visible = false;
			// 
			// tbUpCameraVedio_new
			// 
			this.tbUpCameraVedio_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpCameraVedio_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpCameraVedio_new.Image")));
			this.tbUpCameraVedio_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpCameraVedio_new.Name = "tbUpCameraVedio_new";
			this.tbUpCameraVedio_new.Size = new System.Drawing.Size(23, 22);
			this.tbUpCameraVedio_new.Text = "CameraVedio";
			this.tbUpCameraVedio_new.Visible = false;
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(6, 25);
			// 
			// tbUpHelp_new
			// 
			this.tbUpHelp_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbUpHelp_new.Image = ((System.Drawing.Image)(resources.GetObject("tbUpHelp_new.Image")));
			this.tbUpHelp_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbUpHelp_new.Name = "tbUpHelp_new";
			this.tbUpHelp_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton1.Text = "边框切换";
			this.toolStripButton1.ToolTipText = "边框切换";
			this.toolStripButton1.Visible = false;
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tbDownSelect_new,
			this.toolStripSeparator17,
			this.tbDownPen_new,
			this.tbDownSpecialPen,
			this.tbDownLaser_new,
			this.tbDownClever_new,
			this.tbDownBrush_new,
			this.tb_DownRubber_new,
			this.toolStripSeparator18,
			this.tbDownRect_new,
			this.tbDownEllipse_new,
			this.tbDownLine_new,
			this.tbDownPolygon_new,
			this.toolStripSeparator19,
			this.tbDownRuler_new,
			this.tbDownTriangle_new,
			this.tbDownProtractor_new,
			this.tbDownNewProtractor_new,
			this.tbDownCompasses_new,
			this.tbDownCalc_new,
			this.tbDownClock_new,
			this.toolStripSeparator20,
			this.tbDownSubject_new,
			this.tbDownShapeColor_new,
			this.tbDownPenWidth_new,
			this.tbDownFillColor_new,
			this.toolStripSeparator21,
			this.tbDownText_new,
			this.tbDownFontBold_new,
			this.tbDownFontItalic_new,
			this.toolStripSeparator26});
			this.toolStrip1.Location = new System.Drawing.Point(0, 50);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(992, 25);
			this.toolStrip1.TabIndex = 27;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			// 
			// tbDownSelect_new
			// 
			this.tbDownSelect_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownSelect_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownSelect_new.Image")));
			this.tbDownSelect_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownSelect_new.Name = "tbDownSelect_new";
			this.tbDownSelect_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(6, 25);
			// 
			// tbDownPen_new
			// 
			this.tbDownPen_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownPen_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.penMenuDropDown_Regular_new,
			this.penMenuDropDown_Brush_new,
			this.penMenuDropDown_Line_new,
			this.penMenuDropDown_HAND_Regular_new});
			this.tbDownPen_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownPen_new.Image")));
			this.tbDownPen_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownPen_new.Name = "tbDownPen_new";
			this.tbDownPen_new.Size = new System.Drawing.Size(32, 22);
			this.tbDownPen_new.ButtonClick += new System.EventHandler(this.tbDownPen_new_Click);
			// 
			// penMenuDropDown_Regular_new
			// 
			this.penMenuDropDown_Regular_new.Name = "penMenuDropDown_Regular_new";
			this.penMenuDropDown_Regular_new.Size = new System.Drawing.Size(112, 22);
			this.penMenuDropDown_Regular_new.Text = "正常笔";
			this.penMenuDropDown_Regular_new.Click += new System.EventHandler(this.penMenuDropDown_Regular_new_Click);
			// 
			// penMenuDropDown_Brush_new
			// 
			this.penMenuDropDown_Brush_new.Name = "penMenuDropDown_Brush_new";
			this.penMenuDropDown_Brush_new.Size = new System.Drawing.Size(112, 22);
			this.penMenuDropDown_Brush_new.Text = "毛笔";
			this.penMenuDropDown_Brush_new.Click += new System.EventHandler(this.penMenuDropDown_Brush_new_Click);
			// 
			// penMenuDropDown_Line_new
			// 
			this.penMenuDropDown_Line_new.Name = "penMenuDropDown_Line_new";
			this.penMenuDropDown_Line_new.Size = new System.Drawing.Size(112, 22);
			this.penMenuDropDown_Line_new.Text = "排笔";
			this.penMenuDropDown_Line_new.Click += new System.EventHandler(this.penMenuDropDown_Line_new_Click);
			// 
			// penMenuDropDown_HAND_Regular_new
			// 
			this.penMenuDropDown_HAND_Regular_new.Name = "penMenuDropDown_HAND_Regular_new";
			this.penMenuDropDown_HAND_Regular_new.Size = new System.Drawing.Size(112, 22);
			this.penMenuDropDown_HAND_Regular_new.Text = "手势笔";
			this.penMenuDropDown_HAND_Regular_new.Click += new System.EventHandler(this.penMenuDropDown_HAND_Regular_new_Click);
			// 
			// tbDownSpecialPen
			// 
			this.tbDownSpecialPen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownSpecialPen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_LinearGradientBrushType,
			this.menuItem_TextureColorType,
			this.menuItem_RedYellowBlueType});
			this.tbDownSpecialPen.Image = ((System.Drawing.Image)(resources.GetObject("tbDownSpecialPen.Image")));
			this.tbDownSpecialPen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownSpecialPen.Name = "tbDownSpecialPen";
			this.tbDownSpecialPen.Size = new System.Drawing.Size(32, 22);
			this.tbDownSpecialPen.Text = "特殊笔";
			// 
			// menuItem_LinearGradientBrushType
			// 
			this.menuItem_LinearGradientBrushType.Name = "menuItem_LinearGradientBrushType";
			this.menuItem_LinearGradientBrushType.Size = new System.Drawing.Size(68, 22);
			this.menuItem_LinearGradientBrushType.Click += new System.EventHandler(this.menuItem_LinearGradientBrushType_Click_1);
			this.menuItem_LinearGradientBrushType.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_LinearGradientBrushType_Paint);
			// 
			// menuItem_TextureColorType
			// 
			this.menuItem_TextureColorType.Name = "menuItem_TextureColorType";
			this.menuItem_TextureColorType.Size = new System.Drawing.Size(68, 22);
			this.menuItem_TextureColorType.Click += new System.EventHandler(this.menuItem_TextureColorType_Click);
			this.menuItem_TextureColorType.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_TextureColorType_Paint);
			// 
			// menuItem_RedYellowBlueType
			// 
			this.menuItem_RedYellowBlueType.Name = "menuItem_RedYellowBlueType";
			this.menuItem_RedYellowBlueType.Size = new System.Drawing.Size(68, 22);
			this.menuItem_RedYellowBlueType.Visible = false;
			this.menuItem_RedYellowBlueType.Click += new System.EventHandler(this.menuItem_RedYellowBlueType_Click);
			this.menuItem_RedYellowBlueType.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_RedYellowBlueType_Paint);
			// 
			// tbDownLaser_new
			// 
			this.tbDownLaser_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownLaser_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownLaser_new.Image")));
			this.tbDownLaser_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownLaser_new.Name = "tbDownLaser_new";
			this.tbDownLaser_new.Size = new System.Drawing.Size(23, 22);
			this.tbDownLaser_new.Text = "激光笔";
			// 
			// tbDownClever_new
			// 
			this.tbDownClever_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownClever_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownClever_new.Image")));
			this.tbDownClever_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownClever_new.Name = "tbDownClever_new";
			this.tbDownClever_new.Size = new System.Drawing.Size(23, 22);
			this.tbDownClever_new.Text = "智能笔";
			// 
			// tbDownBrush_new
			// 
			this.tbDownBrush_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownBrush_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownBrush_new.Image")));
			this.tbDownBrush_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownBrush_new.Name = "tbDownBrush_new";
			this.tbDownBrush_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tb_DownRubber_new
			// 
			this.tb_DownRubber_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tb_DownRubber_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tbDownRubber_new_Normal,
			this.tbDownRubber_new_Region,
			this.toolStripMenuItem4});
			this.tb_DownRubber_new.Image = ((System.Drawing.Image)(resources.GetObject("tb_DownRubber_new.Image")));
			this.tb_DownRubber_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tb_DownRubber_new.Name = "tb_DownRubber_new";
			this.tb_DownRubber_new.Size = new System.Drawing.Size(32, 22);
			this.tb_DownRubber_new.Text = "toolStripSplitButton1";
			this.tb_DownRubber_new.ButtonClick += new System.EventHandler(this.tb_DownRubber_new_ButtonClick);
			// 
			// tbDownRubber_new_Normal
			// 
			this.tbDownRubber_new_Normal.Name = "tbDownRubber_new_Normal";
			this.tbDownRubber_new_Normal.Size = new System.Drawing.Size(124, 22);
			this.tbDownRubber_new_Normal.Text = "正常板擦";
			this.tbDownRubber_new_Normal.Click += new System.EventHandler(this.tbDownRubber_new_Normal_Click);
			// 
			// tbDownRubber_new_Region
			// 
			this.tbDownRubber_new_Region.Name = "tbDownRubber_new_Region";
			this.tbDownRubber_new_Region.Size = new System.Drawing.Size(124, 22);
			this.tbDownRubber_new_Region.Text = "区域擦除";
			this.tbDownRubber_new_Region.Click += new System.EventHandler(this.tbDownRubber_new_Region_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.toolStripMenuItem4.Text = "页擦除";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(6, 25);
			// 
			// tbDownRect_new
			// 
			this.tbDownRect_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownRect_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Rectangle_new,
			this.menuItem_Trapezia_Angle_new,
			this.menuItem_Trapezia_Equilateral_new,
			this.menuItem_Parallelogram_new,
			this.menuItem_RightAngledTriangle_new});
			this.tbDownRect_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownRect_new.Image")));
			this.tbDownRect_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownRect_new.Name = "tbDownRect_new";
			this.tbDownRect_new.Size = new System.Drawing.Size(32, 22);
			this.tbDownRect_new.ButtonClick += new System.EventHandler(this.tbDownRect_new_ButtonClick);
			// 
			// menuItem_Rectangle_new
			// 
			this.menuItem_Rectangle_new.Name = "menuItem_Rectangle_new";
			this.menuItem_Rectangle_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Rectangle_new.Click += new System.EventHandler(this.menuItem_Rectangle_new_Click);
			this.menuItem_Rectangle_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Rectangle_new_Paint);
			// 
			// menuItem_Trapezia_Angle_new
			// 
			this.menuItem_Trapezia_Angle_new.Name = "menuItem_Trapezia_Angle_new";
			this.menuItem_Trapezia_Angle_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Trapezia_Angle_new.Click += new System.EventHandler(this.menuItem_Trapezia_Angle_new_Click);
			this.menuItem_Trapezia_Angle_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Trapezia_Angle_new_Paint);
			// 
			// menuItem_Trapezia_Equilateral_new
			// 
			this.menuItem_Trapezia_Equilateral_new.Name = "menuItem_Trapezia_Equilateral_new";
			this.menuItem_Trapezia_Equilateral_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Trapezia_Equilateral_new.Click += new System.EventHandler(this.menuItem_Trapezia_Equilateral_new_Click);
			this.menuItem_Trapezia_Equilateral_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Trapezia_Equilateral_new_Paint);
			// 
			// menuItem_Parallelogram_new
			// 
			this.menuItem_Parallelogram_new.Name = "menuItem_Parallelogram_new";
			this.menuItem_Parallelogram_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Parallelogram_new.Click += new System.EventHandler(this.menuItem_Parallelogram_new_Click);
			this.menuItem_Parallelogram_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Parallelogram_new_Paint);
			// 
			// menuItem_RightAngledTriangle_new
			// 
			this.menuItem_RightAngledTriangle_new.Name = "menuItem_RightAngledTriangle_new";
			this.menuItem_RightAngledTriangle_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_RightAngledTriangle_new.Click += new System.EventHandler(this.menuItem_RightAngledTriangle_new_Click);
			this.menuItem_RightAngledTriangle_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_RightAngledTriangle_new_Paint);
			// 
			// tbDownEllipse_new
			// 
			this.tbDownEllipse_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownEllipse_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownEllipse_new.Image")));
			this.tbDownEllipse_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownEllipse_new.Name = "tbDownEllipse_new";
			this.tbDownEllipse_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownLine_new
			// 
			this.tbDownLine_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownLine_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Line_Line_new,
			this.menuItem_Line_DotLine_new,
			this.menuItem_Line_Arrow_new,
			this.menuItem_Line_Brush_new});
			this.tbDownLine_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownLine_new.Image")));
			this.tbDownLine_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownLine_new.Name = "tbDownLine_new";
			this.tbDownLine_new.Size = new System.Drawing.Size(32, 22);
			this.tbDownLine_new.ButtonClick += new System.EventHandler(this.tbDownLine_new_ButtonClick);
			// 
			// menuItem_Line_Line_new
			// 
			this.menuItem_Line_Line_new.Name = "menuItem_Line_Line_new";
			this.menuItem_Line_Line_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Line_Line_new.Click += new System.EventHandler(this.menuItem_Line_Line_new_Click);
			this.menuItem_Line_Line_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Line_Line_new_Paint);
			// 
			// menuItem_Line_DotLine_new
			// 
			this.menuItem_Line_DotLine_new.Name = "menuItem_Line_DotLine_new";
			this.menuItem_Line_DotLine_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Line_DotLine_new.Click += new System.EventHandler(this.menuItem_Line_DotLine_new_Click);
			this.menuItem_Line_DotLine_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Line_DotLine_new_Paint);
			// 
			// menuItem_Line_Arrow_new
			// 
			this.menuItem_Line_Arrow_new.Name = "menuItem_Line_Arrow_new";
			this.menuItem_Line_Arrow_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Line_Arrow_new.Click += new System.EventHandler(this.menuItem_Line_Arrow_new_Click);
			this.menuItem_Line_Arrow_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Line_Arrow_new_Paint);
			// 
			// menuItem_Line_Brush_new
			// 
			this.menuItem_Line_Brush_new.Name = "menuItem_Line_Brush_new";
			this.menuItem_Line_Brush_new.Size = new System.Drawing.Size(68, 22);
			this.menuItem_Line_Brush_new.Click += new System.EventHandler(this.menuItem_Line_Brush_new_Click);
			this.menuItem_Line_Brush_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItem_Line_Brush_new_Paint);
			// 
			// tbDownPolygon_new
			// 
			this.tbDownPolygon_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownPolygon_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItemPolygon3_new,
			this.menuItemPolygon4_new,
			this.menuItemPolygon5_new,
			this.menuItemPolygon6_new});
			this.tbDownPolygon_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownPolygon_new.Image")));
			this.tbDownPolygon_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownPolygon_new.Name = "tbDownPolygon_new";
			this.tbDownPolygon_new.Size = new System.Drawing.Size(32, 22);
			this.tbDownPolygon_new.ButtonClick += new System.EventHandler(this.tbDownPolygon_new_ButtonClick);
			// 
			// menuItemPolygon3_new
			// 
			this.menuItemPolygon3_new.Name = "menuItemPolygon3_new";
			this.menuItemPolygon3_new.Size = new System.Drawing.Size(68, 22);
			this.menuItemPolygon3_new.Click += new System.EventHandler(this.ToolBarDownPolygonSetSidesNew);
			this.menuItemPolygon3_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPolygon3_new_Paint);
			// 
			// menuItemPolygon4_new
			// 
			this.menuItemPolygon4_new.Name = "menuItemPolygon4_new";
			this.menuItemPolygon4_new.Size = new System.Drawing.Size(68, 22);
			this.menuItemPolygon4_new.Click += new System.EventHandler(this.ToolBarDownPolygonSetSidesNew);
			this.menuItemPolygon4_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPolygon4_new_Paint);
			// 
			// menuItemPolygon5_new
			// 
			this.menuItemPolygon5_new.Name = "menuItemPolygon5_new";
			this.menuItemPolygon5_new.Size = new System.Drawing.Size(68, 22);
			this.menuItemPolygon5_new.Click += new System.EventHandler(this.ToolBarDownPolygonSetSidesNew);
			this.menuItemPolygon5_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPolygon5_new_Paint);
			// 
			// menuItemPolygon6_new
			// 
			this.menuItemPolygon6_new.Name = "menuItemPolygon6_new";
			this.menuItemPolygon6_new.Size = new System.Drawing.Size(68, 22);
			this.menuItemPolygon6_new.Click += new System.EventHandler(this.ToolBarDownPolygonSetSidesNew);
			this.menuItemPolygon6_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPolygon6_new_Paint);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(6, 25);
			// 
			// tbDownRuler_new
			// 
			this.tbDownRuler_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownRuler_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownRuler_new.Image")));
			this.tbDownRuler_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownRuler_new.Name = "tbDownRuler_new";
			this.tbDownRuler_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownTriangle_new
			// 
			this.tbDownTriangle_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownTriangle_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownTriangle_new.Image")));
			this.tbDownTriangle_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownTriangle_new.Name = "tbDownTriangle_new";
			this.tbDownTriangle_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownProtractor_new
			// 
			this.tbDownProtractor_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownProtractor_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownProtractor_new.Image")));
			this.tbDownProtractor_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownProtractor_new.Name = "tbDownProtractor_new";
			this.tbDownProtractor_new.Size = new System.Drawing.Size(23, 22);
			this.tbDownProtractor_new.Visible = false;
			// 
			// tbDownNewProtractor_new
			// 
			this.tbDownNewProtractor_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownNewProtractor_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolMenuProtractor_DrawPie,
			this.toolMenuProtractor_DrawArc});
			this.tbDownNewProtractor_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownNewProtractor_new.Image")));
			this.tbDownNewProtractor_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownNewProtractor_new.Name = "tbDownNewProtractor_new";
			this.tbDownNewProtractor_new.Size = new System.Drawing.Size(32, 22);
			this.tbDownNewProtractor_new.Text = "量角器";
			this.tbDownNewProtractor_new.ButtonClick += new System.EventHandler(this.tbDownNewProtractor_new_ButtonClick);
			// 
			// toolMenuProtractor_DrawPie
			// 
			this.toolMenuProtractor_DrawPie.Name = "toolMenuProtractor_DrawPie";
			this.toolMenuProtractor_DrawPie.Size = new System.Drawing.Size(152, 22);
			this.toolMenuProtractor_DrawPie.Text = "扇形";
			this.toolMenuProtractor_DrawPie.Click += new System.EventHandler(this.toolMenuProtractor_DrawPie_Click);
			// 
			// toolMenuProtractor_DrawArc
			// 
			this.toolMenuProtractor_DrawArc.Name = "toolMenuProtractor_DrawArc";
			this.toolMenuProtractor_DrawArc.Size = new System.Drawing.Size(152, 22);
			this.toolMenuProtractor_DrawArc.Text = "弧";
			this.toolMenuProtractor_DrawArc.Click += new System.EventHandler(this.toolMenuProtractor_DrawArc_Click);
			// 
			// tbDownCompasses_new
			// 
			this.tbDownCompasses_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownCompasses_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownCompasses_new.Image")));
			this.tbDownCompasses_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownCompasses_new.Name = "tbDownCompasses_new";
			this.tbDownCompasses_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownCalc_new
			// 
			this.tbDownCalc_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownCalc_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownCalc_new.Image")));
			this.tbDownCalc_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownCalc_new.Name = "tbDownCalc_new";
			this.tbDownCalc_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownClock_new
			// 
			this.tbDownClock_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownClock_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownClock_new.Image")));
			this.tbDownClock_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownClock_new.Name = "tbDownClock_new";
			this.tbDownClock_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(6, 25);
			// 
			// tbDownSubject_new
			// 
			this.tbDownSubject_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownSubject_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_Gemostry,
			this.toolStripMenuItem_Chinese,
			this.toolStripMenuItem_Chemistry,
			this.toolStripMenuItem_Physics,
			this.toolStripMenuItem_Chemistry_ElementTab});
			this.tbDownSubject_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownSubject_new.Image")));
			this.tbDownSubject_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownSubject_new.Name = "tbDownSubject_new";
			this.tbDownSubject_new.Size = new System.Drawing.Size(32, 22);
			this.tbDownSubject_new.Text = "学科";
			// 
			// toolStripMenuItem_Gemostry
			// 
			this.toolStripMenuItem_Gemostry.Name = "toolStripMenuItem_Gemostry";
			this.toolStripMenuItem_Gemostry.Size = new System.Drawing.Size(136, 22);
			this.toolStripMenuItem_Gemostry.Text = "图形";
			this.toolStripMenuItem_Gemostry.Visible = false;
			this.toolStripMenuItem_Gemostry.Click += new System.EventHandler(this.toolStripMenuItem_Gemostry_Click);
			// 
			// toolStripMenuItem_Chinese
			// 
			this.toolStripMenuItem_Chinese.Name = "toolStripMenuItem_Chinese";
			this.toolStripMenuItem_Chinese.Size = new System.Drawing.Size(136, 22);
			this.toolStripMenuItem_Chinese.Text = "语文";
			this.toolStripMenuItem_Chinese.Visible = false;
			this.toolStripMenuItem_Chinese.Click += new System.EventHandler(this.toolStripMenuItem_Chinese_Click);
			// 
			// toolStripMenuItem_Chemistry
			// 
			this.toolStripMenuItem_Chemistry.Name = "toolStripMenuItem_Chemistry";
			this.toolStripMenuItem_Chemistry.Size = new System.Drawing.Size(136, 22);
			this.toolStripMenuItem_Chemistry.Text = "化学";
			this.toolStripMenuItem_Chemistry.Visible = false;
			this.toolStripMenuItem_Chemistry.Click += new System.EventHandler(this.toolStripMenuItem_Chemistry_Click);
			// 
			// toolStripMenuItem_Physics
			// 
			this.toolStripMenuItem_Physics.Name = "toolStripMenuItem_Physics";
			this.toolStripMenuItem_Physics.Size = new System.Drawing.Size(136, 22);
			this.toolStripMenuItem_Physics.Text = "物理";
			this.toolStripMenuItem_Physics.Visible = false;
			this.toolStripMenuItem_Physics.Click += new System.EventHandler(this.toolStripMenuItem_Physics_Click);
			// 
			// toolStripMenuItem_Chemistry_ElementTab
			// 
			this.toolStripMenuItem_Chemistry_ElementTab.Name = "toolStripMenuItem_Chemistry_ElementTab";
			this.toolStripMenuItem_Chemistry_ElementTab.Size = new System.Drawing.Size(136, 22);
			this.toolStripMenuItem_Chemistry_ElementTab.Text = "元素周期表";
			this.toolStripMenuItem_Chemistry_ElementTab.Click += new System.EventHandler(this.toolStripMenuItem_Chemistry_ElementTab_Click);
			// 
			// tbDownShapeColor_new
			// 
			this.tbDownShapeColor_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownShapeColor_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownShapeColor_new.Image")));
			this.tbDownShapeColor_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownShapeColor_new.Name = "tbDownShapeColor_new";
			this.tbDownShapeColor_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownPenWidth_new
			// 
			this.tbDownPenWidth_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownPenWidth_new.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItemPixel1_new,
			this.menuItemPixel2_new,
			this.menuItemPixel3_new,
			this.menuItemPixel5_new,
			this.menuItemPixel6_new});
			this.tbDownPenWidth_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownPenWidth_new.Image")));
			this.tbDownPenWidth_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownPenWidth_new.Name = "tbDownPenWidth_new";
			this.tbDownPenWidth_new.Size = new System.Drawing.Size(29, 22);
			// 
			// menuItemPixel1_new
			// 
			this.menuItemPixel1_new.Name = "menuItemPixel1_new";
			this.menuItemPixel1_new.Size = new System.Drawing.Size(80, 22);
			this.menuItemPixel1_new.Text = " ";
			this.menuItemPixel1_new.Click += new System.EventHandler(this.ToolBarDownPenWidthNew);
			this.menuItemPixel1_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPixel1_new_Paint);
			// 
			// menuItemPixel2_new
			// 
			this.menuItemPixel2_new.Name = "menuItemPixel2_new";
			this.menuItemPixel2_new.Size = new System.Drawing.Size(80, 22);
			this.menuItemPixel2_new.Text = " ";
			this.menuItemPixel2_new.Click += new System.EventHandler(this.ToolBarDownPenWidthNew);
			this.menuItemPixel2_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPixel2_new_Paint);
			// 
			// menuItemPixel3_new
			// 
			this.menuItemPixel3_new.Name = "menuItemPixel3_new";
			this.menuItemPixel3_new.Size = new System.Drawing.Size(80, 22);
			this.menuItemPixel3_new.Text = " ";
			this.menuItemPixel3_new.Click += new System.EventHandler(this.ToolBarDownPenWidthNew);
			this.menuItemPixel3_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPixel3_new_Paint);
			// 
			// menuItemPixel5_new
			// 
			this.menuItemPixel5_new.Name = "menuItemPixel5_new";
			this.menuItemPixel5_new.Size = new System.Drawing.Size(80, 22);
			this.menuItemPixel5_new.Text = " ";
			this.menuItemPixel5_new.Click += new System.EventHandler(this.ToolBarDownPenWidthNew);
			this.menuItemPixel5_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPixel5_new_Paint);
			// 
			// menuItemPixel6_new
			// 
			this.menuItemPixel6_new.Name = "menuItemPixel6_new";
			this.menuItemPixel6_new.Size = new System.Drawing.Size(80, 22);
			this.menuItemPixel6_new.Text = " ";
			this.menuItemPixel6_new.Click += new System.EventHandler(this.ToolBarDownPenWidthNew);
			this.menuItemPixel6_new.Paint += new System.Windows.Forms.PaintEventHandler(this.menuItemPixel6_new_Paint);
			// 
			// tbDownFillColor_new
			// 
			this.tbDownFillColor_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownFillColor_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownFillColor_new.Image")));
			this.tbDownFillColor_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownFillColor_new.Name = "tbDownFillColor_new";
			this.tbDownFillColor_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(6, 25);
			// 
			// tbDownText_new
			// 
			this.tbDownText_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownText_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownText_new.Image")));
			this.tbDownText_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownText_new.Name = "tbDownText_new";
			this.tbDownText_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownFontBold_new
			// 
			this.tbDownFontBold_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownFontBold_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownFontBold_new.Image")));
			this.tbDownFontBold_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownFontBold_new.Name = "tbDownFontBold_new";
			this.tbDownFontBold_new.Size = new System.Drawing.Size(23, 22);
			// 
			// tbDownFontItalic_new
			// 
			this.tbDownFontItalic_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDownFontItalic_new.Image = ((System.Drawing.Image)(resources.GetObject("tbDownFontItalic_new.Image")));
			this.tbDownFontItalic_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDownFontItalic_new.Name = "tbDownFontItalic_new";
			this.tbDownFontItalic_new.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator26
			// 
			this.toolStripSeparator26.Name = "toolStripSeparator26";
			this.toolStripSeparator26.Size = new System.Drawing.Size(6, 25);
			// 
			// comboBoxFont
			// 
			this.comboBoxFont.FormattingEnabled = true;
			this.comboBoxFont.Location = new System.Drawing.Point(677, 51);
			this.comboBoxFont.Name = "comboBoxFont";
			this.comboBoxFont.Size = new System.Drawing.Size(121, 23);
			this.comboBoxFont.TabIndex = 28;
			this.comboBoxFont.SelectedIndexChanged += new System.EventHandler(this.comboBoxFont_SelectedIndexChanged);
			// 
			// comboBoxFontSize
			// 
			this.comboBoxFontSize.FormattingEnabled = true;
			this.comboBoxFontSize.Location = new System.Drawing.Point(800, 51);
			this.comboBoxFontSize.Name = "comboBoxFontSize";
			this.comboBoxFontSize.Size = new System.Drawing.Size(121, 23);
			this.comboBoxFontSize.TabIndex = 28;
			this.comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontSize_SelectedIndexChanged);
			// 
			// pictureBox_WaterMark_Greek
			// 
			this.pictureBox_WaterMark_Greek.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_WaterMark_Greek.Image")));
			this.pictureBox_WaterMark_Greek.Location = new System.Drawing.Point(653, 131);
			this.pictureBox_WaterMark_Greek.Name = "pictureBox_WaterMark_Greek";
			this.pictureBox_WaterMark_Greek.Size = new System.Drawing.Size(188, 104);
			this.pictureBox_WaterMark_Greek.TabIndex = 29;
			this.pictureBox_WaterMark_Greek.TabStop = false;
			this.pictureBox_WaterMark_Greek.Visible = false;
			// 
			// timeLaserPointer
			// 
			this.timeLaserPointer.Interval = 200;
			this.timeLaserPointer.Tick += new System.EventHandler(this.timeLaserPointer_Tick);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 361);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(992, 22);
			this.statusBar1.TabIndex = 18;
			this.statusBar1.Text = "statusBar1";
			// 
			// loadingC
			// 
			this.loadingC.Active = true;
			this.loadingC.BackColor = System.Drawing.Color.Transparent;
			this.loadingC.Color = System.Drawing.Color.FromArgb(60, 8, 136);
			this.loadingC.InnerCircleRadius = 5;
			this.loadingC.Location = new System.Drawing.Point(540, 88);
			this.loadingC.Name = "loadingC";
			this.loadingC.NumberSpoke = 12;
			this.loadingC.OuterCircleRadius = 11;
			this.loadingC.RandomColor = true;
			this.loadingC.RotationSpeed = 100;
			this.loadingC.Size = new System.Drawing.Size(75, 23);
			this.loadingC.SpokeThickness = 2;
			this.loadingC.StylePreset = FenmeNo.BBT.Client.UI.LoadingCircleBase.StylePresets.MacOSX;
			this.loadingC.TabIndex = 30;
			this.loadingC.Text = "loadingCircle1";
			this.loadingC.Visible = false;
			// 
			// BBTImgList
			// 
			this.BBTImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("BBTImgList.ImageStream")));
			this.BBTImgList.TransparentColor = System.Drawing.Color.Transparent;
			this.BBTImgList.Images.SetKeyName(0, "Audio100.png");
			this.BBTImgList.Images.SetKeyName(1, "video100.png");
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 383);
			this.Controls.Add(this.loadingC);
			this.Controls.Add(this.pictureBox_WaterMark_Greek);
			this.Controls.Add(this.comboBoxFontSize);
			this.Controls.Add(this.comboBoxFont);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.toolStripUp);
			this.Controls.Add(this.pictureWatermark_en);
			this.Controls.Add(this.containPanel);
			this.Controls.Add(this.pictureWaterMark);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.MainMenuStrip);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
			this.HandleCreated += new System.EventHandler(this.MainForm_HandleCreated);
			this.HandleDestroyed += new System.EventHandler(this.MainForm_HandleDestroyed);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.pictureWaterMark)).EndInit();
			this.containPanel.ResumeLayout(false);
			this.tracePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureWatermark_en)).EndInit();
			this.MainMenuStrip.ResumeLayout(false);
			this.MainMenuStrip.PerformLayout();
			this.toolStripUp.ResumeLayout(false);
			this.toolStripUp.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_WaterMark_Greek)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
