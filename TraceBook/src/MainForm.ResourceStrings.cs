/*
 * Part of the main form: it pushes localized captions onto menus, context menus, toolbox tabs and
 * toolbar tooltips, and it handles a few editing actions. It maps toolbar button indexes to
 * tooltip text and enables alignment entries according to how many elements are selected. It moves
 * selected SVG elements so that an edge or centre lines up with a reference element's transformed
 * bounding box. Alignment reads selection list 0 of tracePanel, the document's SVG store,
 * nAlignMode and nAlignRefer. ProcessAlignWithoutRefer sets nAlignRefer and then calls
 * ProcessPendingAlign, which needs both fields set first. Pen-type clicks and picture-library
 * edits act on traceBookDoc and traceBookTemple.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using FenmeNo.BBT.Client.UI;
using System.Dynamic;



namespace TraceBook
{
    public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
    {
         #region SwitchResource
        /// <summary>
        /// Assigns every caption and tooltip from resource lookups keyed by fixed strings, so
        /// calling it again after the resource source changes relabels the open UI in place. Many
        /// keys are shared: a main-menu item, its context-menu twin and its toolbar tooltip often
        /// read the same key, so editing one resource entry changes all of them. Only Text and
        /// ToolTipText are written here; Enabled and Checked state are left alone.
        /// </summary>
        private void SwitchResource()
        {
            //主菜单
            menuItem_File.Text = resource.GetString("book_mainmenu_file");
            // File menu captions, one key per item.
            menuItem_New_File.Text = resource.GetString("book_mainmenu_file_new");
            menuItem_Open_File.Text = resource.GetString("book_mainmenu_file_open");
            menuItem_Save_File.Text = resource.GetString("book_mainmenu_file_save");
            menuItem_SaveAs.Text = resource.GetString("book_mainmenu_file_save_as");
            menuItem_SaveAs_Template.Text = resource.GetString("book_mainmenu_file_save_as_tmk");
            menuItem_SavePageTemple_File.Text = resource.GetString("book_mainmenu_file_save_as_page_tmk");
            menuItem_AutoSavePage.Text = resource.GetString("book_mainmenu_file_save_auto");
            menuItem_SaveAsPicture.Text = resource.GetString("book_mainmenu_file_save_picture");
            menuItem_ImportAs.Text = resource.GetString("book_mainmenu_file_importas");
            // Export reads the same key as Save As, so both items show identical text.
            menuItem_ExportAs.Text = resource.GetString("book_mainmenu_file_save_as");
            menuItem_Print.Text = resource.GetString("book_mainmenu_file_print");
            menuItem_Exit_File.Text = resource.GetString("book_mainmenu_file_exit");
            // The double-click open setting item reads a key outside the book_mainmenu_file_ group
            // even though it sits with the file items.
            menuItem_DoubleClickOpenFile.Text = resource.GetString("book_mainmenu_OpenSetting");

            // Edit menu captions; the undo key used further down for the toolbar has no menu item
            // here.
            menuItem_Edit.Text = resource.GetString("book_mainmenu_edit");
            menuItem_Edit_Cut.Text = resource.GetString("book_mainmenu_edit_cut");
            menuItem_Edit_Copy.Text = resource.GetString("book_mainmenu_edit_copy");
            menuItem_Edit_Paste.Text = resource.GetString("book_mainmenu_edit_paste");
            menuItem_Edit_Delete.Text = resource.GetString("book_mainmenu_edit_delete");
            menuItem_Edit_SelectAll.Text = resource.GetString("book_mainmenu_edit_selectall");
            menuItem_Edit_ClearPage.Text = resource.GetString("book_mainmenu_edit_page_clear");
            menuItem_Edit_DeletePage.Text = resource.GetString("book_mainmenu_edit_page_delete");
            menuItem_Edit_Property.Text = resource.GetString("book_mainmenu_edit_property");

            menuItem_View.Text = resource.GetString("book_mainmenu_view");
            // Page navigation entries in the View menu; the upper toolbar tip lookup reuses these
            // keys for indexes 12 and 13.
            menuItem_View_PrevPage.Text = resource.GetString("book_mainmenu_view_frontpage");
            menuItem_View_NextPage.Text = resource.GetString("book_mainmenu_view_nextpage");


            menuItem_Insert.Text = resource.GetString("book_mainmenu_insert");
            menuItem_EmptyPage_Insert.Text = resource.GetString("book_mainmenu_insert_blank");
            menuItem_Insert_ImageFile.Text = resource.GetString("book_mainmenu_insert_picture");
            menuItem_Insert_TemplePic.Text = resource.GetString("book_mainmenu_insert_tgk");
            menuItem_Insert_PageTemple.Text = resource.GetString("book_mainmenu_insert_browsetmk");

            // Format menu captions; the opacity key is read again for the context menu's opacity
            // item.
            menuItem_Format.Text = resource.GetString("book_mainmenu_format");
            menuItem_Format_Font.Text = resource.GetString("book_mainmenu_format_font");
            menuItem_Format_CurrentColor.Text = resource.GetString("book_mainmenu_format_currentcolor");
            menuItem_Format_CurrentFillColor.Text = resource.GetString("book_mainmenu_format_fullcolor");
            menuItem_Format_Opacity.Text = resource.GetString("book_mainmenu_format_limpidity");
			menuItem_Format_LockText.Text = resource.GetString("book_mainmenu_format_locktext");
            menuItem_Format_BkColor.Text = resource.GetString("book_mainmenu_format_backgroundcolor");
       
            // Arrange submenu: top, bottom, one level up, one level down, and the two background
            // entries, in the same order as the context-menu sort items.
            menuItem_Draw.Text = resource.GetString("book_mainmenu_draw");
            menuItem_Draw_Merge.Text = resource.GetString("book_mainmenu_draw_combin");
            menuItem_Draw_CancelMerge.Text = resource.GetString("book_mainmenu_draw_uncombin");
            menuItem_Draw_Sort.Text = resource.GetString("book_mainmenu_draw_taxis");
            menuItem_Draw_Sort_SetTopLevel.Text = resource.GetString("book_mainmenu_draw_taxis_top");
            menuItem_Draw_Sort_SetBottomLevel.Text = resource.GetString("book_mainmenu_draw_taxis_bottom");
            menuItem_Draw_Sort_LevelUp.Text = resource.GetString("book_mainmenu_draw_taxis_front");
            menuItem_Draw_Sort_LevelDown.Text = resource.GetString("book_mainmenu_draw_taxis_next");
            menuItem_Draw_Sort_SetBk.Text = resource.GetString("book_mainmenu_draw_taxis_makerbackground");
            menuItem_Draw_Sort_CancelSetBk.Text = resource.GetString("book_mainmenu_draw_taxis_searchbackgroud");

            // Drawing tool captions; the line, rectangle, ellipse, pen, highlighter and eraser
            // keys are reused as pen toolbar tooltips.
            menuItem_Draw_Pen.Text = resource.GetString("book_mainmenu_draw_pen");
            menuItem_Draw_Brush.Text = resource.GetString("book_mainmenu_draw_fluorescencepen");
            menuItem_Draw_Rubber.Text = resource.GetString("book_mainmenu_draw_rubber");
            menuItem_Draw_Rectangle.Text = resource.GetString("book_mainmenu_draw_rectangle");
            menuItem_Draw_Ellipse.Text = resource.GetString("book_mainmenu_draw_ellipse");
            menuItem_Draw_Line.Text = resource.GetString("book_mainmenu_draw_beeline");
            menuItem_Draw_Text.Text = resource.GetString("book_mainmenu_draw_text");
            toolStripMenuItem_Draw_SpecialPen.Text = resource.GetString("book_mainmenu_draw_specialpen");
            toolStripMenuItem_Draw_LaserPoints.Text = resource.GetString("book_mainmenu_draw_laserpen");

            // Pen toolbar dropdown items reuse the Draw menu keys, so the laser and special pen
            // entries read exactly like their menu counterparts.
            tbDownClever_new.Text = resource.GetString("book_mainmenu_draw_smartpen");
            tbDownLaser_new.Text = resource.GetString("book_mainmenu_draw_laserpen");
            tbDownSpecialPen.Text = resource.GetString("book_mainmenu_draw_specialpen");
            penMenuDropDown_HAND_Regular_new.Text = resource.GetString("book_mainmenu_draw_gesture");
            menuItemEnglishsymbol.Text = resource.GetString("book_contextmenu_englishsymbol");
            
            menuItem_Help.Text = resource.GetString("book_mainmenu_help");
            // menuItem_Help_About takes the key named menuItem_Help, the same key as the help
            // toolbar button's tooltip, while menuItem_About takes the about key.
            menuItem_Help_About.Text = resource.GetString("menuItem_Help");
            menuItem_About.Text = resource.GetString("book_mainmenu_help_about");

            //主菜单对应的右键菜单
            menuItemCntCut.Text = resource.GetString("book_popupmenu_cut");
            // Context-menu captions use their own book_popupmenu_ keys, so they can differ in
            // wording from the matching main-menu items.
            menuItemCntCopy.Text = resource.GetString("book_popupmenu_copy");
            menuItemCntPaste.Text = resource.GetString("book_popupmenu_paste");
            menuItemCntDel.Text = resource.GetString("book_popupmenu_delete");
            menuItemCntSelAll.Text = resource.GetString("book_popupmenu_selectall");
            menuItemCntMerge.Text = resource.GetString("book_popupmenu_merge");
            menuItemCntCancelMerge.Text = resource.GetString("book_popupmenu_cancelmerge");
			menuItemLockText.Text = resource.GetString("book_popupmenu_locktext");
            
            menuItemCntOrder.Text = resource.GetString("book_popupmenu_sort");
            menuItemCntTopLevel.Text = resource.GetString("book_popupmenu_sort_settop");
            menuItemCntBottomLevel.Text = resource.GetString("book_popupmenu_sort_setbottom");
            menuItemCntPrevLevel.Text = resource.GetString("book_popupmenu_sort_levelup");
            menuItemCntNextLevel.Text = resource.GetString("book_popupmenu_sort_leveldown");
            menuItemCntMakeBK.Text = resource.GetString("book_popupmenu_sort_setbk");
            menuItemCntCancelBK.Text = resource.GetString("book_popupmenu_sort_getbk");
            
            // Alignment submenu: edge, middle, equal-interval and centering entries, whose Enabled
            // state is set when the submenu pops up.
            menuItemCntAlign.Text = resource.GetString("book_popupmenu_align");
            menuItemCntAlign_Top.Text = resource.GetString("book_popupmenu_align_top");
            menuItemCntAlign_Bottom.Text = resource.GetString("book_popupmenu_align_bottom");
            menuItemCntAlign_Left.Text = resource.GetString("book_popupmenu_align_left");
            menuItemCntAlign_Right.Text = resource.GetString("book_popupmenu_align_right");
            menuItemCntAlign_Middle.Text = resource.GetString("book_popupmenu_align_vertmiddle");
            menuItemCntAlign_HMiddle.Text = resource.GetString("book_popupmenu_align_horzmiddle");
            menuItemCntAlignSameVertInterval.Text = resource.GetString("book_popupmenu_align_vert_sameinterval");
            menuItemCntAlignSameHorzInterval.Text = resource.GetString("book_popupmenu_align_horz_sameinterval");
            menuItemCntAlign_HorzMiddle.Text = resource.GetString("book_popupmenu_align_horzcenter");
            menuItemCntAlign_VertMiddle.Text = resource.GetString("book_popupmenu_align_vertcenter");
            
            menuItemCntSelPage.Text = resource.GetString("book_popupmenu_selectpage");
            menuItemCntClearPage.Text = resource.GetString("book_popupmenu_clearpage");
            menuItemCntImagePermanetModify.Text = resource.GetString("book_popupmenu_fiximagesize");

            menuItemCntDragCopy.Text = resource.GetString("book_popupmenu_dragdrop");
            menuItemCntSetLinkTarget.Text = resource.GetString("book_popupmenu_setlink");
            menuItemCntSetVoice.Text = resource.GetString("book_popupmenu_setvoice");
            menuItemCntBkColor.Text = resource.GetString("book_popupmenu_bkcolor");
           
            
            menuItemCntProperty.Text = resource.GetString("book_popupmenu_property");
            menuItem_CurrentColor.Text = resource.GetString("book_popupmenu_currentcolor");
            menuItem_CurrentFillColor.Text = resource.GetString("book_popupmenu_currentfillcolor");
            // The opacity context item reuses the Format menu key, so both places always show the
            // same wording.
            menuItem_Opacity.Text = resource.GetString("book_mainmenu_format_limpidity");


            menuItem_PenWidth.Text = resource.GetString("book_popupmenu_penwidth");
            // Fixed pen-width choices in the context menu; these read book_popupmenu_pixel keys,
            // separate from the line-width keys that GetBottomTip writes into cntMenuPenWidth.
            menuItemPixel1_right.Text = resource.GetString("book_popupmenu_pixel1");
            menuItemPixel2_right.Text = resource.GetString("book_popupmenu_pixel2");
            menuItemPixel3_right.Text = resource.GetString("book_popupmenu_pixel3");
            menuItemPixel5_right.Text = resource.GetString("book_popupmenu_pixel5");
            menuItemPixel6_right.Text = resource.GetString("book_popupmenu_pixel6");
            // Pen-style entries of the context pen menu; the toolbar's _new dropdown twins are
            // relabelled further down from different keys.
            penMenuDropDown_Regular.Text = resource.GetString("book_penmenu_normal");
            penMenuDropDown_Brush.Text = resource.GetString("book_penmenu_brush");
            penMenuDropDown_Line.Text = resource.GetString("book_penmenu_line");



            //右边ToolBoxforTMK的右键弹出菜单内容
            toolBox.SetTabText(0,resource.GetString("book_toolbox_tmk_title"));
            //右边ToolBoxforPicture的右键弹出菜单内容
            toolBox.SetTabText(1, resource.GetString("book_toolbox_tgk_title"));
            //缩略图页
            toolBox.SetTabText(2, resource.GetString("book_toolbox_thumbnail_title"));

            // Tab 3 gets a fixed literal caption only when the per-user registry value named
            // language is 0, or when that value is absent and the current UI culture LCID is 4 or
            // 2052; in every other case its caption stays as it was. CreateSubKey opens the key or
            // creates it when missing, so the read does not depend on the key already existing,
            // and GetValue returns null for an absent value.
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
            object o = rk.GetValue("language");
            rk.Close();
            int lcid = System.Globalization.CultureInfo.CurrentUICulture.LCID;
            // Example: with no stored value and LCID 1033 the tab is untouched; with a stored
            // value of 1 it is also untouched even under LCID 2052, because a present value
            // replaces the culture test.
            if ((o != null && Convert.ToInt32(o) == 0) || (o == null && (lcid == 4 || lcid == 2052)))
            {
                this.toolBox.SetTabText(3, "资源");
            }

            // Context-menu items are addressed by position. Index 4 here, index 5 in contextMenuP
            // and index 3 in contextMenuT are never relabelled. Adding or reordering items in the
            // designer shifts which caption lands on which item, and a menu with fewer items than
            // the highest index used throws.
            contextMenuC.MenuItems[0].Text = resource.GetString("book_toolbox_popupmenu_tmk_insert");
            contextMenuC.MenuItems[1].Text = resource.GetString("book_toolbox_popupmenu_tmk_delete");
            contextMenuC.MenuItems[2].Text = resource.GetString("book_toolbox_popupmenu_tmk_sort");
            contextMenuC.MenuItems[3].Text = resource.GetString("book_toolbox_popupmenu_tmk_rename");

            contextMenuC.MenuItems[5].Text = resource.GetString("book_toolbox_popupmenu_tmk_deleteall");

            contextMenuP.MenuItems[0].Text = resource.GetString("book_toolbox_popupmenu_tgk_insertpic");
            contextMenuP.MenuItems[1].Text = resource.GetString("book_toolbox_popupmenu_tgk_inserttgk");
            contextMenuP.MenuItems[2].Text = resource.GetString("book_toolbox_popupmenu_tgk_deletepic");
            contextMenuP.MenuItems[3].Text = resource.GetString("book_toolbox_popupmenu_tgk_sort");
            contextMenuP.MenuItems[4].Text = resource.GetString("book_toolbox_popupmenu_tgk_rename");

            contextMenuP.MenuItems[6].Text = resource.GetString("book_toolbox_popupmenu_tgk_deleteall");

            contextMenuT.MenuItems[0].Text = resource.GetString("book_toolbox_popupmenu_thumbnail_deletepage");
            contextMenuT.MenuItems[1].Text = resource.GetString("book_toolbox_popupmenu_thumbnail_clearpage");
            contextMenuT.MenuItems[2].Text = resource.GetString("book_toolbox_popupmenu_thumbnail_rename");

            contextMenuT.MenuItems[4].Text = resource.GetString("book_toolbox_popupmenu_thumbnail_insertblank");
            contextMenuT.MenuItems[5].Text = resource.GetString("book_toolbox_popupmenu_thumbnail_browsetmk");
           

            // Upper toolbar tooltips reuse the File and Edit menu keys; undo has a key but no menu
            // item relabelled above.
            tbUpNew_new.ToolTipText = resource.GetString("book_mainmenu_file_new");
            tbUpOpen_new.ToolTipText = resource.GetString("book_mainmenu_file_open");
            tbUpSave_new.ToolTipText = resource.GetString("book_mainmenu_file_save");
            tbUpSaveAs_new.ToolTipText = resource.GetString("book_mainmenu_file_save_as");
            tbUpPrint_new.ToolTipText = resource.GetString("book_mainmenu_file_print");
            tbUpDel_new.ToolTipText = resource.GetString("book_mainmenu_edit_delete");
            tbUpCut_new.ToolTipText = resource.GetString("book_mainmenu_edit_cut");
            tbUpCopy_new.ToolTipText = resource.GetString("book_mainmenu_edit_copy");
            tbUpPast_new.ToolTipText = resource.GetString("book_mainmenu_edit_paste");
            tbUpUndo_new.ToolTipText = resource.GetString("book_mainmenu_edit_undo");

            tbUpInsertPage_new.ToolTipText = resource.GetString("book_mainmenu_insert_blank");
            tbUpDelPage_new.ToolTipText = resource.GetString("book_mainmenu_edit_page_delete");

            tbUpOpenGallery_new.ToolTipText = resource.GetString("book_mainmenu_insert_tgk");
            tbUpSaveGallery_new.ToolTipText = resource.GetString("book_toolbar_up_savetgk");

            {
                // The braces only open a scope; these three tooltips are always set.
                tbUpMultiPen_new.ToolTipText = resource.GetString("tracebook_MultiPen_ToolTipText");
                tbUpSlideShow_new.ToolTipText = resource.GetString("book_toolbar_up_slideshow");
                tbUpScreenCapture_new.ToolTipText = resource.GetString("book_toolbar_up_screencapture"); 
            }
            tbUpHelp_new.ToolTipText = resource.GetString("menuItem_Help");

            // Recorder, roaming and shared-region buttons each read a dedicated
            // book_toolbar_up_Svg key.
            tbUpRecorder_new.ToolTipText = resource.GetString("book_toolbar_up_SvgRecorder");//录制
            tbUpRamble_new.ToolTipText = resource.GetString("book_toolbar_up_SvgRamble");//漫游
            tbUpRegionAdd_new.ToolTipText = resource.GetString("book_toolbar_up_SvgRegion");//共用区域

            //PenToolBar
            tbDownSelect_new.ToolTipText = resource.GetString("book_toolbar_down_mouse");
            // These toolbar dropdown items read book_penMenuDropDown_ keys, separate from the
            // book_penmenu_ keys used for the context-menu pen items above.
            penMenuDropDown_Regular_new.Text = resource.GetString("book_penMenuDropDown_Regular");
            penMenuDropDown_Brush_new.Text = resource.GetString("book_penMenuDropDown_Brush");
            penMenuDropDown_Line_new.Text = resource.GetString("book_penMenuDropDown_Line");
            tbDownPen_new.ToolTipText = resource.GetString("book_mainmenu_draw_pen");
            tbDownPolygon_new.ToolTipText = resource.GetString("book_toolbar_down_shape");
            tbDownLine_new.ToolTipText = resource.GetString("book_mainmenu_draw_beeline");
            tbDownRect_new.ToolTipText = resource.GetString("book_mainmenu_draw_rectangle");
            tbDownBrush_new.ToolTipText = resource.GetString("book_mainmenu_draw_fluorescencepen");
            tb_DownRubber_new.ToolTipText = resource.GetString("book_mainmenu_draw_rubber");
            tbDownEllipse_new.ToolTipText = resource.GetString("book_mainmenu_draw_ellipse");

            // Drawing-aid tooltips for ruler, triangle, protractor, calculator, clock and
            // compasses.
            tbDownRuler_new.ToolTipText = resource.GetString("book_toolbar_down_ruler");
            tbDownTriangle_new.ToolTipText = resource.GetString("book_toolbar_down_Triangle");
            tbDownProtractor_new.ToolTipText = resource.GetString("book_toolbar_down_protractor");
            tbDownCalc_new.ToolTipText = resource.GetString("book_toolbar_down_calc");
            tbDownClock_new.ToolTipText = resource.GetString("book_toolbar_down_clock");
            tbDownShapeColor_new.ToolTipText = resource.GetString("book_mainmenu_format_currentcolor");
            tbDownPenWidth_new.ToolTipText = resource.GetString("book_toolbar_down_linewidth");
            tbDownFillColor_new.ToolTipText = resource.GetString("book_mainmenu_format_fullcolor");
            tbDownText_new.ToolTipText = resource.GetString("book_mainmenu_draw_text");
            tbDownFontBold_new.ToolTipText = resource.GetString("book_toolbar_down_bold");
            tbDownFontItalic_new.ToolTipText = resource.GetString("book_toolbar_down_italic");
            tbDownCompasses_new.ToolTipText = resource.GetString("book_toolbar_down_compasses");
            
        }
        #endregion

        #region 处理工具栏按钮的提示 GetTopTip
        /// <summary>
        /// Maps an upper toolbar button index to tooltip text through resource lookups. Indexes
        /// with no case (3, 5, 11, 14, 19, 23, anything above 24 and any negative value) return an
        /// empty string, so those positions show no tip. Index 20 returns a fixed literal rather
        /// than a resource lookup, so its text does not follow the resource language. Index 24
        /// reads control_About, not the key used for the help button's ToolTipText.
        /// </summary>
        private string GetTopTip(int index)
        {
            string ret;
            
            switch (index)
            {
                case 0:		// 新建
                    ret = resource.GetString("book_mainmenu_file_new");
                    break;
                case 1:		// 打开
                    ret = resource.GetString("book_mainmenu_file_open");
                    break;
                case 2:		// 保存
                    ret = resource.GetString("book_mainmenu_file_save");
                    break;
                case 4:		// 打印
                    ret = resource.GetString("book_mainmenu_file_print");
                    break;
                case 6:		// 删除
                    ret = resource.GetString("book_mainmenu_edit_delete");
                    break;
                case 7:		// 剪切
                    ret = resource.GetString("book_mainmenu_edit_cut");
                    break;
                case 8:		// 复制
                    ret = resource.GetString("book_mainmenu_edit_copy");
                    break;
                case 9:		// 粘贴
                    ret = resource.GetString("book_mainmenu_edit_paste");
                    break;
                case 10:		// 撤销
                    ret = resource.GetString("book_mainmenu_edit_undo");
                    break;
                case 12:		// 前一页
                    ret = resource.GetString("book_mainmenu_view_frontpage");
                    break;
                case 13:		// 后一页
                    ret = resource.GetString("book_mainmenu_view_nextpage");
                    break;
                case 15:		// 删除当前页
                    ret = resource.GetString("book_mainmenu_edit_page_delete");
                    break;
                case 16:		// 插入一个空白页
                    ret = resource.GetString("book_mainmenu_insert_blank");
                    break;
                case 17:		// 打开模板库
                    ret = resource.GetString("book_mainmenu_insert_tgk");
                    break;
                case 18:		// 保存当前页到模板库
                    ret = resource.GetString("book_toolbar_up_savetgk");
                    break;
                case 20:		// 单笔/双笔书写模式切换
                    // Fixed literal: this branch does not go through resource.
                    ret = "单笔/双笔切换";
                    break;
                case 21:		// 打开幻灯
                    ret = resource.GetString("book_toolbar_up_slideshow");
                    break;
                case 22:		// 屏幕截图
                    ret = resource.GetString("book_toolbar_up_screencapture");
                    break;
                case 24:		// 帮助
                    ret = resource.GetString("control_About");
                    break;
                default:	// 无提示
                    ret = "";
                    break;
            }

            return ret;
        }
        #endregion

        #region 处理工具栏按钮的提示 GetBottomTip
        /// <summary>
        /// Maps a lower toolbar button index to its tooltip. Indexes 8 and 14, values above 20 and
        /// negatives return an empty string. Example: index 3 gives the eraser text and index 8
        /// gives "".
        /// </summary>
        private string GetBottomTip(int index)
        {
            string ret;
            switch (index)
            {
                case 0:		// 选择
                    ret = resource.GetString("book_toolbar_down_mouse");
                    break;
                case 1:		// 笔
                    ret = resource.GetString("book_mainmenu_draw_pen");
                    break;
                case 2:		// 荧光笔
                    ret = resource.GetString("book_mainmenu_draw_fluorescencepen");
                    break;
                case 3:		// 橡皮
                    ret = resource.GetString("book_mainmenu_draw_rubber");
                    break;
                case 4:		// 矩形
                    ret = resource.GetString("book_mainmenu_draw_rectangle");
                    break;
                case 5:		// 椭圆
                    ret = resource.GetString("book_mainmenu_draw_ellipse");
                    break;
                case 6:		// 直线
                    ret = resource.GetString("book_mainmenu_draw_beeline");
                    break;
                case 7:		// 形状
                    ret = resource.GetString("book_toolbar_down_shape");
                    break;
                case 9:		// 直尺
                    ret = resource.GetString("book_toolbar_down_ruler");
                    break;
                case 10:		// 量角器
                    ret = resource.GetString("book_toolbar_down_protractor");
                    break;
                case 11:		// 圆规
                    ret = resource.GetString("book_toolbar_down_compasses");
                    break;
                case 12:		// 算盘
                    ret = resource.GetString("book_toolbar_down_calc");
                    break;
                case 13:		// 时钟
                    ret = resource.GetString("book_toolbar_down_clock");
                    break;
                case 15:		// 当前颜色
                    ret = resource.GetString("book_mainmenu_format_currentcolor");
                    break;
                case 16:		// 线型
                    // Asking for the line-width tip also relabels the first five items of
                    // cntMenuPenWidth, so those captions are refreshed every time this tip is
                    // requested. The menu must hold at least five items or the indexing throws.
                    cntMenuPenWidth.MenuItems[0].Text = resource.GetString("book_toolbar_down_linewidth_onepixel");
                    cntMenuPenWidth.MenuItems[1].Text = resource.GetString("book_toolbar_down_linewidth_threepixel");
                    cntMenuPenWidth.MenuItems[2].Text = resource.GetString("book_toolbar_down_linewidth_fivepixel");
                    cntMenuPenWidth.MenuItems[3].Text = resource.GetString("book_toolbar_down_linewidth_sevenpixel");
                    cntMenuPenWidth.MenuItems[4].Text = resource.GetString("book_toolbar_down_linewidth_ninepixel");
                    ret = resource.GetString("book_toolbar_down_linewidth");
                    break;
                case 17:		// 填充色
                    ret = resource.GetString("book_mainmenu_format_fullcolor");
                    break;
                case 18:		// 文本
                    ret = resource.GetString("book_mainmenu_draw_text");
                    break;
                case 19:		// 字体：粗体
                    ret = resource.GetString("book_toolbar_down_bold");
                    break;
                case 20:		// 字体：斜体
                    ret = resource.GetString("book_toolbar_down_italic");
                    break;
                default:	// 无提示
                    ret = "";
                    break;
            }

            return ret;
        }
        #endregion

        #region 对齐操作菜单
        /// <summary>
        /// Enables alignment entries by the size of selection list 0. More than two selected
        /// elements enable the equal-interval items, exactly one enables the two centering items,
        /// and more than one enables the six edge and middle items. Example: three selected turns
        /// on everything except centering; one selected turns on only centering; none turns off
        /// every entry handled here.
        /// </summary>
        private void menuItemCntAlign_Popup(System.Object sender, System.EventArgs e)
        {
            int n = 0;
            // Only selection list 0 is consulted, and the code indexes it directly, so that list
            // must exist.
            int nSelNum = tracePanel.m_lstSelSvgID[n].Count;
            if (nSelNum > 2)
            {
                menuItemCntAlignSameHorzInterval.Enabled = true;
                menuItemCntAlignSameVertInterval.Enabled = true;
            }
            else
            {
                menuItemCntAlignSameHorzInterval.Enabled = false;
                menuItemCntAlignSameVertInterval.Enabled = false;
            }

            if(nSelNum == 1)
            {
                menuItemCntAlign_VertMiddle.Enabled = true;
                menuItemCntAlign_HorzMiddle.Enabled = true;
            }
            else
            {
                menuItemCntAlign_VertMiddle.Enabled = false;
                menuItemCntAlign_HorzMiddle.Enabled = false;
            }

            if (nSelNum > 1)
            {
                menuItemCntAlign_Top.Enabled = true;
                menuItemCntAlign_Bottom.Enabled = true;
                menuItemCntAlign_Left.Enabled = true;
                menuItemCntAlign_Right.Enabled = true;
                menuItemCntAlign_Middle.Enabled = true;
                menuItemCntAlign_HMiddle.Enabled = true;
            }
            else
            {
                menuItemCntAlign_Top.Enabled = false;
                menuItemCntAlign_Bottom.Enabled = false;
                menuItemCntAlign_Left.Enabled = false;
                menuItemCntAlign_Right.Enabled = false;
                menuItemCntAlign_Middle.Enabled = false;
                menuItemCntAlign_HMiddle.Enabled = false;
            }
        }

        /// <summary>
        /// Aligns every selected element except the reference one to the reference element's
        /// transformed bounding box, along one axis chosen by nAlignMode. For each element it
        /// rebuilds that element's placement transform, maps its centre and four corners through
        /// it, and takes the extremes. Each non-reference element is panned by the difference
        /// between its extreme or centre and the reference's, then the panel is redrawn. Requires
        /// nAlignMode set, selection list 0 non-empty and nAlignRefer a valid index into it.
        /// </summary>
        private void ProcessPendingAlign()
        {
            int n = 0;
            System.Drawing.Image image;
            System.Drawing.Graphics g;
              
            PointF[] pt = new PointF[5];
            // A 2x2 bitmap is created only to get a Graphics whose transform works as a matrix
            // calculator; nothing is drawn on it.
            image = new Bitmap(2, 2);
            g = Graphics.FromImage(image);            
            // The reference element is the selected id at position nAlignRefer; an index outside
            // the list throws.
            SVGLib.SvgElement svgElement = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[n][nAlignRefer]);
            // A rotated element is shifted from its centre to its rotation centre, rotated by
            // m_nRotateAngle degrees, then moved back to the rotation centre. Each Append applies
            // after what came before, so rotation happens around the rotation centre, not the
            // origin.
            if(svgElement.m_bRotated == true)
            {
                g.TranslateTransform(svgElement.m_nXCenter - svgElement.m_nXRotateCenter, svgElement.m_nYCenter - svgElement.m_nYRotateCenter);    
                g.RotateTransform(svgElement.m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(svgElement.m_nXRotateCenter, svgElement.m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                // An unrotated element just moves the local origin to its centre.
                g.TranslateTransform(svgElement.m_nXCenter, svgElement.m_nYCenter);    
            }

            // Any extra translation is appended last, so it shifts the element along page axes
            // after rotation.
            if(svgElement.m_bTranslated == true)
            {
                g.TranslateTransform(svgElement.m_nXTranslateDist, svgElement.m_nYTranslateDist, MatrixOrder.Append);
            }
            // pt[0] is the local origin, which becomes the centre. pt[1] to pt[4] are the four
            // corners of the bounding rectangle centred on that origin.
            pt[0].X = pt[0].Y = 0;
            pt[1].X = svgElement.m_rectBounding.Width/2;
            pt[1].Y = svgElement.m_rectBounding.Height/2;
            pt[2].X = svgElement.m_rectBounding.Width/2;
            pt[2].Y = - svgElement.m_rectBounding.Height/2;
            pt[3].X = - svgElement.m_rectBounding.Width/2;
            pt[3].Y = - svgElement.m_rectBounding.Height/2;
            pt[4].X = - svgElement.m_rectBounding.Width/2;
            pt[4].Y = svgElement.m_rectBounding.Height/2;
            // Graphics.Transform returns a copy of the matrix, so disposing it leaves g intact;
            // TransformPoints writes the mapped coordinates back into pt.
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(pt);
            }
            // Transforms accumulate on g, so they must be cleared before the next element or its
            // matrix would compound with this one.
            g.ResetTransform();
            // Despite their names, fBottom holds the smallest X, fRight the smallest Y, fTop the
            // largest X and fLeft the largest Y of the reference corners. Example: unrotated,
            // centre (100,50), 40x20 box gives fBottom 80, fTop 120, fRight 40, fLeft 60. Rotated
            // 90 degrees about its own centre gives X 90..110 and Y 30..70.
            float fBottom = System.Math.Min((pt[1].X < pt[2].X ? pt[1].X : pt[2].X), (pt[3].X < pt[4].X ? pt[3].X : pt[4].X));
            float fRight = System.Math.Min((pt[1].Y < pt[2].Y ? pt[1].Y : pt[2].Y), (pt[3].Y < pt[4].Y ? pt[3].Y : pt[4].Y));
            float fTop = System.Math.Max((pt[1].X > pt[2].X ? pt[1].X : pt[2].X), (pt[3].X > pt[4].X ? pt[3].X : pt[4].X));
            float fLeft = System.Math.Max((pt[1].Y > pt[2].Y ? pt[1].Y : pt[2].Y), (pt[3].Y > pt[4].Y ? pt[3].Y : pt[4].Y));
            // The transformed origin is the reference centre, which the middle modes match
            // against.
            float fXCenter = pt[0].X;
            float fYCenter = pt[0].Y;

            // The reference element itself is skipped, so it never moves.
            for(int i=0; i < tracePanel.m_lstSelSvgID[n].Count; ++i)
            {
                if(i != nAlignRefer)
                {
                    // The same transform as for the reference is rebuilt for this element, then
                    // its corners are mapped.
                    svgElement = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[n][i]);
                    if(svgElement.m_bRotated == true)
                    {
                        g.TranslateTransform(svgElement.m_nXCenter - svgElement.m_nXRotateCenter, svgElement.m_nYCenter - svgElement.m_nYRotateCenter);    
                        g.RotateTransform(svgElement.m_nRotateAngle, MatrixOrder.Append);
                        g.TranslateTransform(svgElement.m_nXRotateCenter, svgElement.m_nYRotateCenter, MatrixOrder.Append);
                    }
                    else
                    {
                        g.TranslateTransform(svgElement.m_nXCenter, svgElement.m_nYCenter);    
                    }

                    if(svgElement.m_bTranslated == true)
                    {
                        g.TranslateTransform(svgElement.m_nXTranslateDist, svgElement.m_nYTranslateDist, MatrixOrder.Append);
                    }
                    pt[0].X = pt[0].Y = 0;
                    pt[1].X = svgElement.m_rectBounding.Width/2;
                    pt[1].Y = svgElement.m_rectBounding.Height/2;
                    pt[2].X = svgElement.m_rectBounding.Width/2;
                    pt[2].Y = - svgElement.m_rectBounding.Height/2;
                    pt[3].X = - svgElement.m_rectBounding.Width/2;
                    pt[3].Y = - svgElement.m_rectBounding.Height/2;
                    pt[4].X = - svgElement.m_rectBounding.Width/2;
                    pt[4].Y = svgElement.m_rectBounding.Height/2;
                    using (Matrix mtx = g.Transform)
                    {
                        mtx.TransformPoints(pt);
                    }
                    g.ResetTransform();
                    // For the moved element, left and right are its smallest and largest X, and
                    // bottom and top its smallest and largest Y.
                    float left = System.Math.Min((pt[1].X < pt[2].X ? pt[1].X : pt[2].X), (pt[3].X < pt[4].X ? pt[3].X : pt[4].X));
                    float bottom = System.Math.Min((pt[1].Y < pt[2].Y ? pt[1].Y : pt[2].Y), (pt[3].Y < pt[4].Y ? pt[3].Y : pt[4].Y));
                    float right = System.Math.Max((pt[1].X > pt[2].X ? pt[1].X : pt[2].X), (pt[3].X > pt[4].X ? pt[3].X : pt[4].X));
                    float top = System.Math.Max((pt[1].Y > pt[2].Y ? pt[1].Y : pt[2].Y), (pt[3].Y > pt[4].Y ? pt[3].Y : pt[4].Y));
                    float xCenter = pt[0].X;
                    float yCenter = pt[0].Y;

                    // Each mode pans along one axis only, by reference value minus this element's
                    // value.
                    switch(nAlignMode)
                    {
                        case 0:	//top
                            // Mode 0 matches smallest Y. Example: reference smallest Y 40 and
                            // element smallest Y 70 gives a pan of (0, -30).
                            svgElement.SvgPan(0, fRight - bottom);
                            break;
                        case 1:	// bottom
                            // Mode 1 matches largest Y.
                            svgElement.SvgPan(0, fLeft - top);
                            break;
                        case 2:	// left
                            // Mode 2 matches smallest X and mode 3 below matches largest X.
                            svgElement.SvgPan(fBottom - left, 0);
                            break;
                        case 3:	// right
                            svgElement.SvgPan(fTop - right, 0);
                            break;
                        case 4:	// middle
                            // Modes 4 and 5 line up the transformed centres on X and on Y
                            // respectively.
                            svgElement.SvgPan(fXCenter - xCenter, 0);
                            break;
                        case 5:	// vertical middle
                            svgElement.SvgPan(0, fYCenter - yCenter);
                            break;
                        case 6:	// horizonal middle
                            // not impletemented yet
                            break;
                    }

                    // Called once for each non-reference element after its switch case, whatever
                    // the mode.
                    svgElement.SvgEnd();
                }
            }
            // The scratch Graphics and bitmap are released only here, after the loop.
            g.Dispose();
            image.Dispose();
            // Redraws the panel so the panned elements show.
            tracePanel.Refresh();
        }

        /// <summary>
        /// Picks as reference the position, in selection list 0, of the element whose id equals
        /// tracePanel.m_nContextMenuSvgElementId, then aligns. If no selected id matches, position
        /// 0, the first selected element, becomes the reference.
        /// </summary>
        private void ProcessAlignWithoutRefer()
        {
            int n = 0;
            nAlignRefer = 0;
            for(int i=0; i < tracePanel.m_lstSelSvgID[n].Count; ++i)
            {
                if((int)tracePanel.m_lstSelSvgID[n][i] == tracePanel.m_nContextMenuSvgElementId)
                {
                    nAlignRefer = i;
                    break;
                }
            }

            ProcessPendingAlign();
        }

        #endregion
    
        #region 笔类型点击事件
        /// <summary>
        /// Regular pen: stroke widths stay as they are, the three style items are checked so only
        /// this one shows, and ToolBarDownPolyline is called rather than the Mode variant used by
        /// the other two styles.
        /// </summary>
        private void penMenuDropDown_Regular_Click(object sender, System.EventArgs e)
        {

            this.m_penType = (PenType.PenType_Regular);
            this.penMenuDropDown_Regular.Checked = true;
            penMenuDropDown_Line.Checked = false;
            penMenuDropDown_Brush.Checked = false;

            this.ToolBarDownPolyline(-1);

        }
        private void penMenuDropDown_Brush_Click(object sender, System.EventArgs e)
        {

            this.m_penType = (PenType.PenType_Brush);

            // The brush style forces all four stroke-width slots to 9, overwriting any width
            // chosen earlier; m_widthStroke needs at least four entries.
            for (int i = 0; i < 4; ++i)
            {
                traceBookDoc.m_widthStroke[i] = 9;
            }

            penMenuDropDown_Regular.Checked = false;
            penMenuDropDown_Line.Checked = false;
            penMenuDropDown_Brush.Checked = true;
            this.ToolBarDownModePolyline(-1);
        }
        private void penMenuDropDown_Line_Click(object sender, System.EventArgs e)
        {

            this.m_penType = (PenType.PenType_Line);

            // The line style forces all four stroke-width slots to 5.
            for (int i = 0; i < 4; ++i)
            {
                traceBookDoc.m_widthStroke[i] = 5;
            }


            penMenuDropDown_Regular.Checked = false;
            penMenuDropDown_Line.Checked = true;
            penMenuDropDown_Brush.Checked = false;
            this.ToolBarDownModePolyline(-1);
        }
        #endregion

        #region 右侧模板 图片 库 添加 插入
        /// <summary>
        /// Lets the user pick several image files and adds each one to the picture library through
        /// traceBookTemple, marking the library dirty. Cancelling does nothing, and with no
        /// template object the chosen files are ignored.
        /// </summary>
        private void menuItemCntPInsert_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            // The description lists five types, but the pattern also accepts .jpg files.
            dlg.Filter =
                "JPEG, GIF, PNG, WMF, TIF (*.jpeg;*.gif;*.png;*.wmf;*.tif)|*.jpeg;*.jpg;*.gif;*.png;*.wmf;*.tif";
            dlg.FileName = "";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Multiselect = true;
            
            DialogResult ret = dlg.ShowDialog();
            if(ret == DialogResult.OK)
            {
                if(traceBookTemple != null) traceBookTemple.m_bTempleIsDirty = true;
                // Files are added in the order the dialog returns them in FileNames.
                foreach(string path in dlg.FileNames)
                {
                    if(traceBookTemple != null)
                    {
                        traceBookTemple.m_bTempleIsDirty = true;
                        traceBookTemple.CreatePicFromFile(path);
                    }
                }
            }
            // The dialog is disposed on both the OK and the cancel path.
            dlg.Dispose();
        }

        /// <summary>
        /// Inserting from the picture library's context menu goes through the same path as the
        /// upper toolbar template button.
        /// </summary>
        private void menuItemCntPInsertTGK_Click(object sender, System.EventArgs e)
        {
            ToolBarUpTemple();
        }
        #endregion
        
        #region 删除模板
        /// <summary>
        /// Deletes the currently indexed picture from the library and marks the library dirty.
        /// Nothing happens when there is no template object or the total count is zero or negative.
        /// </summary>
        private void menuItemCntPDel_Click(object sender, System.EventArgs e)
        {
            if (traceBookTemple != null)
            {
                if (m_nPicTotalSvg <= 0) return;
                // The index is taken as stored in m_nPicIndexSvg; DeletePicElement receives it
                // unchecked against the total.
                int num = m_nPicIndexSvg;
                traceBookTemple.DeletePicElement(num);
                traceBookTemple.m_bTempleIsDirty = true;
            }
        }
        #endregion

    }

}
