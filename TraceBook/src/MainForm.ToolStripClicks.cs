/*
 * Routes clicks from the upper and lower tool strips, and from the shape, line and pen drop-down
 * menus, into the drawing state of the main form. Each handler first resets shared flags (the
 * laser-pointer timer, gesture recognition, m_bRamble and sometimes m_bRegionAdd) and then calls
 * the ToolBarDown/ToolBarUp routine for the chosen tool. Rectangle and line menu items store their
 * choice in m_prevRectangleState or m_prevLineState, and the main toolbar buttons reuse that
 * stored choice. Whenever a tool is selected while the multi-pen button is checked, multi-pen mode
 * is re-armed on the form and the trace panel. The Paint handlers draw small preview shapes inside
 * each menu item's clip rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Timers;
using System.Text;
using System.Drawing.Drawing2D;
using Microsoft.Ink;

using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Process;
using FenmeNo.BBT.Client.TBTAgent;

using SVGLib;

using AxShockwaveFlashObjects;

using Microsoft.Ink;
using System.Runtime.InteropServices.ComTypes;


namespace TraceBook
{
    /// <summary>
    /// Trace Slide 主窗体类
    /// </summary>
    public partial class MainForm : Form, IMainForm
    {

        #region 工具条相关事件

        /// <summary>
        /// 工具条Up消息处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripUp_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Every click on the upper strip first stops the laser-pointer timer, halts gesture
            // recognition and clears m_bRamble, so no earlier mode stays active behind the new
            // command.
            timeLaserPointer.Stop();
            tracePanel.ocrStopGesture();
            m_bRamble = false;

            // Items are matched by their designer Name string, so renaming a ToolStripItem
            // silently routes its clicks to the final else branch.
            if (e.ClickedItem.Name == "tbUpNew_new")
            {
                // After a new book is created, the shared static operation list is emptied so that
                // the operations of the previous book are not kept.
                New();

                //当输入新书时，把操作序列清空
                if (SVGLib.SvgOperation.m_lstOperations.Count != 0)
                {
                    SvgOperation.m_lstOperations.Clear();
                }
                // Passing -1 switches the lower toolbar back to the select tool, as after Open.
                ToolBarDownSelect(-1);

                // Creating or loading a document resets tool state, so multi-pen mode is bound
                // again, with this form as the mode owner and tracePanel as the target window.
                if (tbUpMultiPen_new.Checked == true)
                {//激活多支激光笔
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbUpOpen_new")
            {
                Open();
                ToolBarDownSelect(-1);

                if (tbUpMultiPen_new.Checked == true)
                {//激活多支激光笔
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbUpSave_new")
            {
                // Any tmp.tbk in the startup folder is deleted before saving, so a leftover
                // temporary file from an earlier run is not kept alongside the saved book.
                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\tmp.tbk"))
                {
                    System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\tmp.tbk");
                }
                Save();
            }
            else if (e.ClickedItem.Name == "tbUpPrint_new")
            {
                Print();
            }
            else if (e.ClickedItem.Name == "tbUpDel_new")
            {
                // delSelSvgs runs for each index 0 through 3, so the delete covers all four
                // indexes, not just one.
                for (int i = 0; i < 4; i++)
                {
                    delSelSvgs(i);
                }
            }
            else if (e.ClickedItem.Name == "tbUpCut_new")
            {
                cutSelSvgs();
            }
            else if (e.ClickedItem.Name == "tbUpCopy_new")
            {
                copySelSvgs();
            }
            else if (e.ClickedItem.Name == "tbUpPast_new")
            {
                pasteSelSvgs();
            }
            else if (e.ClickedItem.Name == "tbUpUndo_new")
            {
                //撤销
                //操作是存储在当前Page内的Doc类中
                traceBookDoc.CancelOper();
                // CancelOper changes the document only, so the panel is refreshed to repaint the
                // reverted state.
                tracePanel.Refresh();
            }
            else if (e.ClickedItem.Name == "tbUpInsertPage_new")
            {
                //插入页面
                ToolBarUpInsertPage();
            }
            else if (e.ClickedItem.Name == "tbUpDelPage_new")
            {
                //删除页面
                ToolBarUpDelPage();
            }
            else if (e.ClickedItem.Name == "tbUpOpenGallery_new")
            {
                ToolBarUpOpenGallery();
            }
            else if (e.ClickedItem.Name == "tbUpSaveGallery_new")
            {
                ToolBarUpSaveGallery();
            }
            else if (e.ClickedItem.Name == "tbUpMultiPen_new")
            {//多支激光笔
                // The Checked state is toggled in code here, and the other handlers read it to
                // decide whether to re-arm multi-pen mode.
                if (tbUpMultiPen_new.Checked == true)
                {
                    tbUpMultiPen_new.Checked = false;
                    // Turning off passes IntPtr.Zero as the owner window, then posts message 1801
                    // to hMainWnd; turning on registers both windows and posts 1802 instead.
                    SetMultiPenMode(IntPtr.Zero);
                    PostMessage(hMainWnd, 1801, 0, 0);
                }
                else
                {
                    tbUpMultiPen_new.Checked = true;
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                    PostMessage(hMainWnd, 1802, 0, 0);
                }
            }
            else if (e.ClickedItem.Name == "tbUpSlideShow_new")
            {//放映
                ToolBarUpSlideShow();
            }
            else if (e.ClickedItem.Name == "tbUpScreenCapture_new")
            {//截屏
                ToolBarUpScreenCapture();
            }
            else if (e.ClickedItem.Name == "ts_tracenote")
            {
                //批注
                if (traceNote.Visible) traceNote.Visible = false;
                else traceNote.Visible = true;
            }
            else if (e.ClickedItem.Name == "tbUpHelp_new")
            {//帮助
                // The help file is chosen by UI culture: LCID 2052 (Chinese, PRC) opens help.pdf,
                // 1032 or the neutral 8 (Greek) opens the Greek CHM, and every other culture gets
                // the English CHM.
                int thisLCID = System.Globalization.CultureInfo.CurrentUICulture.LCID;
                if (thisLCID == 2052)
                {
                    // ShellExecute returns a value of 32 or less on failure, which here most often
                    // means no PDF reader is associated; show command 5 shows the window normally.
                    int nRet = ShellExecute(IntPtr.Zero, "open", "help.pdf", "", System.Windows.Forms.Application.StartupPath, 5).ToInt32();
                    if (nRet <= 32)
                    {
                        MessageBox.Show("Please make sure you have installed PDFReader!");
                    }
                }
                else if (thisLCID == 1032 || thisLCID == 8)
                {
                    ShellExecute(IntPtr.Zero, "open", "help_greek.chm", "", System.Windows.Forms.Application.StartupPath, 5);
                }
                else
                {
                    ShellExecute(IntPtr.Zero, "open", "help_english.chm", "", System.Windows.Forms.Application.StartupPath, 5);
                }
            }
            else if (e.ClickedItem.Name == "tbUpRecorder_new")
            {
                tracePanel.DrawPath();
            }
            else if (e.ClickedItem.Name == "tbUpVedioPlayer_new")
            {
                ExecuteVedioPlay();
            }
            else if (e.ClickedItem.Name == "tbUpCameraVedio_new")
            {
                string strVideoCameraTool = System.Windows.Forms.Application.StartupPath + "\\TRACECampera.exe";
                // The camera tool is launched with an empty working directory, unlike the help
                // files, which run from the startup folder.
                ShellExecute(IntPtr.Zero, "open", strVideoCameraTool, "", "", 5);
            }
            else if (e.ClickedItem.Name == "tbUpRamble_new")
            {
                // Free-transform mode: m_bRamble stays true until the next click on either strip
                // clears it.
                m_bRamble = true;

                TraceBookDoc.OperationState state = TraceBookDoc.OperationState.STATE_TRANSSHAPE;
                // STATE_TRANSSHAPE is applied to each index 0 through 3, the same range used by
                // the delete loop.
                for (int i = 0; i < 4; i++)
                {
                    SetDocState(state, i);

                }
                // Select-all is cleared so the transform starts with no objects selected.
                tracePanel.SetSelAllFlag(false);
            }
            else if (e.ClickedItem.Name == "tbUpRegionAdd_new")
            {
                m_bRegionAdd = true;
            }
            else
            {
                // m_bRegionAdd is set only by its own button and cleared only by items that match
                // no branch here; matched commands leave it unchanged.
                m_bRegionAdd = false;
            }
        }



        /// <summary>
        /// Lets the user pick a media file and passes its path to TRACEPlayer.exe as a quoted
        /// Base64 argument; cancelling the dialog launches nothing.
        /// </summary>
        private void ExecuteVedioPlay()
        {
            string strExePath = System.Windows.Forms.Application.StartupPath + "\\TRACEPlayer.exe";

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Media Files|*.wmv;*.avi;*.mpg;*.dat|All Files|*.*";
            DialogResult ret = dlg.ShowDialog();

            if (ret == DialogResult.OK)
            {
                string paraFile;
                string code_type = null;

                // With code_type null, EnCodeBase64 uses UTF-16 ("unicode"), so the player must
                // decode Base64 and then read UTF-16 to get back the path.
                paraFile = EnCodeBase64(code_type, dlg.FileName);
                // The working directory is the startup folder with a trailing backslash.
                ShellExecute(IntPtr.Zero, "open", strExePath, "\"" + paraFile + "\"", System.Windows.Forms.Application.StartupPath + "\\", 5);
            }
        }
        /// <summary>
        /// Encodes the string as Base64 from its bytes in the named encoding; a null code_type
        /// means "unicode", which in .NET is UTF-16 little-endian. For example, "a" becomes bytes
        /// 0x61 0x00 and then "YQA=". A null or empty input returns "". An unknown encoding name
        /// makes GetEncoding throw, because that call is outside the try block.
        /// </summary>
        public string EnCodeBase64(string code_type, string code)
        {
            string encode = "";
            if (code_type == null)
            {
                code_type = "unicode";
            }
            if (code != null && code.Length > 0)
            {
                byte[] bytes = Encoding.GetEncoding(code_type).GetBytes(code);
                try
                {
                    encode = Convert.ToBase64String(bytes);
                }
                catch
                {
                }
            }
            return encode;
        }


        /// <summary>
        /// 工具条Down消息处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The lower strip always clears region-add and free-transform state and stops gestures
            // before switching tools; stopping the laser timer is left to each branch, because the
            // laser branch has to start it instead.
            m_bRegionAdd = false;

            tracePanel.ocrStopGesture();
            m_bRamble = false;

            if (e.ClickedItem.Name == "tbDownSelect_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownSelect(-1);
                if (tbUpMultiPen_new.Checked == true)
                {//激活多支激光笔
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbDownBrush_new")
            {
                timeLaserPointer.Stop();
                // SvgSpecialPenType is a static value shared with the SVG layer: 0 is used by the
                // brush and regular pens, 1 by the laser pointer and 2 by the special pen.
                SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
                ResetTbDownState(false);

                ToolBarDownPolylineBrush(-1);
                if (tbUpMultiPen_new.Checked == true)
                {//激活多支激光笔
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbDownLaser_new")
            {
                // Only the laser tool starts the timer, and every other tool branch stops it, so
                // the timer runs only while the laser pointer is selected.
                timeLaserPointer.Start();
                SvgSpecialPenTypeClass.SvgSpecialPenType = 1;
                ToolBarDownPolyline(-1);
            }
            else if (e.ClickedItem.Name == "tbDownSpecialPen")
            {
                // The special pen clears m_bYingGuangPen, while the regular, brush and line pen
                // menu items set it.
                tracePanel.m_bYingGuangPen = false;

                timeLaserPointer.Stop();
                SvgSpecialPenTypeClass.SvgSpecialPenType = 2;
                ToolBarDownPolyline(-1);
            }
            else if (e.ClickedItem.Name == "tb_DownRubber_new")
            {
                timeLaserPointer.Stop();
                ResetTbDownState(false);
                ToolBarDownRubber(-1);

                if (tbUpMultiPen_new.Checked == true)
                {//激活多支激光笔
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbDownRect_new")
            {
                timeLaserPointer.Stop();
                // The main rectangle button reuses the last shape chosen in its drop-down, which
                // the menuItem_*_Click handlers record in m_prevRectangleState.
                ToolBarDownRect(m_prevRectangleState);
                if (tbUpMultiPen_new.Checked == true)
                {
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbDownEllipse_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownEllipse();
                if (tbUpMultiPen_new.Checked == true)
                {
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbDownLine_new")
            {
                timeLaserPointer.Stop();
                // Likewise reuses the last line style stored in m_prevLineState by the line
                // drop-down handlers.
                ToolBarDownLine(m_prevLineState);
                if (tbUpMultiPen_new.Checked == true)
                {//激活多支激光笔
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (e.ClickedItem.Name == "tbDownPolygon_new")
            {
                timeLaserPointer.Stop();
                // The polygon tool is called with the current side count kept in
                // m_nCurPolygonSides.
                ToolBarDownPolygon(m_nCurPolygonSides);
            }
            else if (e.ClickedItem.Name == "tbDownRuler_new")
            {
                timeLaserPointer.Stop();
                // m_bRamble is true only while the ruler routine runs and is reset to false as
                // soon as it returns; the triangle, protractor and compasses tools below follow
                // the same pattern.
                m_bRamble = true;

                ToolBarDownRuler();
                m_bRamble = false;

            }
            else if (e.ClickedItem.Name == "tbDownTriangle_new")
            {
                timeLaserPointer.Stop();
                m_bRamble = true;
                ToolBarDownTriangle();
                m_bRamble = false;

            }
            else if (e.ClickedItem.Name == "tbDownProtractor_new")
            {
                timeLaserPointer.Stop();
                m_bRamble = true;
                ToolBarDownProtractor();
                m_bRamble = false;

            }
            else if (e.ClickedItem.Name == "tbDownCompasses_new")
            {
                timeLaserPointer.Stop();
                m_bRamble = true;
                ToolBarDownCompasses();
                m_bRamble = false;

            }
            else if (e.ClickedItem.Name == "tbDownCalc_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownCalc();

            }
            else if (e.ClickedItem.Name == "tbDownClock_new")
            {
                timeLaserPointer.Stop();
                // The clock button toggles the external clock: a process matching "TRACEClock" is
                // killed if found, and otherwise TRACEClock.exe is started from the startup
                // folder.
                string[] commandlines = { "TRACEClock" };
                ProcessMatch pm = new ProcessMatch(commandlines);

                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
                System.Diagnostics.Process p = null;

                p = pm.GetMatchedProcess(processes);
                if (p != null)
                {//进程已存在，杀掉
                    try
                    {
                        // Errors from Kill, such as the process having already exited, are ignored
                        // so the toggle does not show an error.
                        p.Kill();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        p = null;
                    }
                }
                else
                {//进程不存在，启动
                    try
                    {
                        string TRACEClkEXE = Application.StartupPath + "\\TRACEClock.exe";
                        ShellExecute(IntPtr.Zero, "open", TRACEClkEXE, null, null, 5);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            else if (e.ClickedItem.Name == "tbDownShapeColor_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownShapeColor();
            }
            else if (e.ClickedItem.Name == "tbDownPenWidth_new")
            {
            }
            else if (e.ClickedItem.Name == "tbDownFillColor_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownFillColor();
            }
            else if (e.ClickedItem.Name == "tbDownText_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownText();
                // The text tool switches multi-pen mode off at the native level without changing
                // the Checked state of the multi-pen button.
                SetMultiPenMode(IntPtr.Zero);
            }
            else if (e.ClickedItem.Name == "tbDownFontBold_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownBold();
            }
            else if (e.ClickedItem.Name == "tbDownFontItalic_new")
            {
                timeLaserPointer.Stop();
                ToolBarDownItalic();
            }
            else if (e.ClickedItem.Name == "tbDownClever_new")
            {
                // Gesture mode resets the pen to Regular, both the field and the menu checks,
                // before ToolBarDownPolyline, and starts recognition only after that call;
                // ocrInitGesture must come before ocrStartGesture.
                m_bCleverPen = false;
                timeLaserPointer.Stop();
                tracePanel.ocrInitGesture();
                m_bRamble = false;
                SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
                m_penType = PenType.PenType_Regular;
                penMenuDropDown_Regular_new.Checked = true;
                penMenuDropDown_Line_new.Checked = false;
                penMenuDropDown_Brush_new.Checked = false;
                ToolBarDownPolyline(-1);

                tracePanel.ocrStartGesture();
            }
        }
        /// <summary>
        /// The three pen-menu handlers share a pattern: stop the laser, set m_bYingGuangPen, use
        /// pen type 0, record m_penType, check only their own item among the four pen entries, then
        /// switch to the polyline tool.
        /// </summary>
        private void penMenuDropDown_Regular_new_Click(object sender, System.EventArgs e)
        {
            timeLaserPointer.Stop();

            tracePanel.m_bYingGuangPen = true;
            m_bRamble = false;
            SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
            m_penType = PenType.PenType_Regular;
            penMenuDropDown_Regular_new.Checked = true;
            penMenuDropDown_Line_new.Checked = false;
            penMenuDropDown_Brush_new.Checked = false;
            penMenuDropDown_HAND_Regular_new.Checked = false;
            ToolBarDownPolyline(-1);
        }
        private void penMenuDropDown_Brush_new_Click(object sender, System.EventArgs e)
        {
            timeLaserPointer.Stop();
            tracePanel.m_bYingGuangPen = true;
            m_bRamble = false;
            SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
            m_penType = PenType.PenType_Brush;
            penMenuDropDown_Brush_new.Checked = true;
            penMenuDropDown_Regular_new.Checked = false;
            penMenuDropDown_Line_new.Checked = false;
            penMenuDropDown_HAND_Regular_new.Checked = false;
            ToolBarDownPolyline(-1);
        }

        private void penMenuDropDown_Line_new_Click(object sender, System.EventArgs e)
        {
            timeLaserPointer.Stop();
            tracePanel.m_bYingGuangPen = true;
            m_bRamble = false;
            SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
            m_penType = PenType.PenType_Line;
            penMenuDropDown_Line_new.Checked = true;
            penMenuDropDown_Regular_new.Checked = false;
            penMenuDropDown_Brush_new.Checked = false;
            penMenuDropDown_HAND_Regular_new.Checked = false;
            ToolBarDownPolyline(-1);
        }

        private void menuItem_Rectangle_new_Paint(object sender, PaintEventArgs e)
        {
            // Menu previews leave 27 pixels on the left (image margin) and 8 on the right, with 2
            // pixels top and bottom. For a 100x20 clip at the origin the rectangle is x 27 to 92
            // and y 2 to 18.
            Rectangle rc = new Rectangle(e.ClipRectangle.Left + 27,
                e.ClipRectangle.Top + 2, e.ClipRectangle.Width - 35,
                e.ClipRectangle.Height - 4);

            Pen pen = new Pen(System.Drawing.Color.Black, 2);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawRectangle(pen, rc);

            pen.Dispose();

        }

        /// <summary>
        /// 绘制等腰梯形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Trapezia_Equilateral_new_Paint(object sender, PaintEventArgs e)
        {
            // With a 100x20 clip: top edge 27 to 59 (65/2 is 32 in integer division), bottom edge
            // 27 to 92, both left corners at x 27.
            PointF[] rc = new PointF[4];
            rc[0].X = e.ClipRectangle.Left + 27;
            rc[0].Y = e.ClipRectangle.Top + 2;
            rc[1].X = rc[0].X + (e.ClipRectangle.Width - 35) / 2;
            rc[1].Y = e.ClipRectangle.Top + 2;
            rc[2].X = rc[0].X + e.ClipRectangle.Width - 35;
            rc[2].Y = e.ClipRectangle.Bottom - 2;
            rc[3].X = rc[0].X;
            rc[3].Y = e.ClipRectangle.Bottom - 2;

            Pen pen = new Pen(System.Drawing.Color.Black, 2);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, rc);
            pen.Dispose();

        }

        /// <summary>
        /// 绘制直角梯形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Trapezia_Angle_new_Paint(object sender, PaintEventArgs e)
        {
            PointF[] rc = new PointF[4];
            // With a 100x20 clip, 65/3 is 21, so the top edge runs 48 to 69 and the bottom edge 27
            // to 92.
            rc[0].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 3;
            rc[0].Y = e.ClipRectangle.Top + 2;
            rc[1].X = rc[0].X + (e.ClipRectangle.Width - 35) / 3;
            rc[1].Y = e.ClipRectangle.Top + 2;
            rc[2].X = e.ClipRectangle.Left + 27 + e.ClipRectangle.Width - 35;
            rc[2].Y = e.ClipRectangle.Bottom - 2;
            rc[3].X = e.ClipRectangle.Left + 27;
            rc[3].Y = e.ClipRectangle.Bottom - 2;

            Pen pen = new Pen(System.Drawing.Color.Black, 2);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, rc);
            pen.Dispose();

        }

        /// <summary>
        /// 绘制平行四边形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Parallelogram_new_Paint(object sender, PaintEventArgs e)
        {
            PointF[] rc = new PointF[4];
            // With a 100x20 clip, 65/4 is 16 and 65*3/4 is 48, so the top is 43 to 91 and the
            // bottom 27 to 75; both edges are 48 wide, which keeps the sides parallel.
            rc[0].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 4;
            rc[0].Y = e.ClipRectangle.Top + 2;
            rc[1].X = rc[0].X + (e.ClipRectangle.Width - 35) * 3 / 4;
            rc[1].Y = e.ClipRectangle.Top + 2;
            rc[2].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) * 3 / 4;
            rc[2].Y = e.ClipRectangle.Bottom - 2;
            rc[3].X = e.ClipRectangle.Left + 27;
            rc[3].Y = e.ClipRectangle.Bottom - 2;

            Pen pen = new Pen(System.Drawing.Color.Black, 2);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, rc);
            pen.Dispose();

        }
        /// <summary>
        /// 绘制直角三角形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_RightAngledTriangle_new_Paint(object sender, PaintEventArgs e)
        {
            // The right angle is at bottom-left: with a 100x20 clip the corners are (27,2),
            // (92,18) and (27,18).
            PointF[] rc = new PointF[3];
            rc[0].X = e.ClipRectangle.Left + 27;
            rc[0].Y = e.ClipRectangle.Top + 2;
            rc[1].X = rc[0].X + e.ClipRectangle.Width - 35;
            rc[1].Y = e.ClipRectangle.Bottom - 2;
            rc[2].X = rc[0].X;
            rc[2].Y = rc[1].Y;

            Pen pen = new Pen(System.Drawing.Color.Black, 2);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, rc);
            pen.Dispose();
        }
        private void menuItem_Rectangle_new_Click(object sender, System.EventArgs e)
        {
            // Only this rectangle item also stops gesture recognition; the other shape items only
            // clear m_bRamble.
            tracePanel.ocrStopGesture();
            m_bRamble = false;

            ToolBarDownRect(TraceBookDoc.OperationState.STATE_RECT);
            m_prevRectangleState = TraceBookDoc.OperationState.STATE_RECT;

        }

        private void menuItem_Trapezia_Angle_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            // Each shape item applies its state at once and stores it, so later clicks on the main
            // rectangle button reuse that shape.
            ToolBarDownRect(TraceBookDoc.OperationState.STATE_TRAPEZIA_EQUILATERAL);
            m_prevRectangleState = TraceBookDoc.OperationState.STATE_TRAPEZIA_EQUILATERAL;

        }

        private void menuItem_Trapezia_Equilateral_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            ToolBarDownRect(TraceBookDoc.OperationState.STATE_TRAPEZIA);
            m_prevRectangleState = TraceBookDoc.OperationState.STATE_TRAPEZIA;

        }

        private void menuItem_Parallelogram_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            ToolBarDownRect(TraceBookDoc.OperationState.STATE_PARALLELOGRAM);
            m_prevRectangleState = TraceBookDoc.OperationState.STATE_PARALLELOGRAM;

        }

        private void menuItem_RightAngledTriangle_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            ToolBarDownRect(TraceBookDoc.OperationState.STATE_RIGHT_ANGLED_TRIANGLE);
            m_prevRectangleState = TraceBookDoc.OperationState.STATE_RIGHT_ANGLED_TRIANGLE;

        }

        private void menuItem_Line_Line_new_Paint(object sender, PaintEventArgs e)
        {
            Point p1;
            Point p2;
            Pen pen;

            Rectangle rc = e.ClipRectangle;
            // The line is drawn at half the clip height, not an offset from Top; with a 100x20
            // clip it runs from (27,10) to (92,10).
            p1 = new Point(rc.Left + 27, e.ClipRectangle.Height / 2);
            p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            pen = new Pen(System.Drawing.Color.Black, 2);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(pen, p1, p2);

            pen.Dispose();

        }

        private void menuItem_Line_DotLine_new_Paint(object sender, PaintEventArgs e)
        {
            Point p1;
            Point p2;
            Pen pen;

            Rectangle rc = e.ClipRectangle;
            p1 = new Point(rc.Left + 27, e.ClipRectangle.Height / 2);
            p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            pen = new Pen(System.Drawing.Color.Black, 2);
            // The dash style is the only difference from the plain line preview.
            pen.DashStyle = DashStyle.Dash;

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(pen, p1, p2);

            pen.Dispose();

        }

        private void menuItem_Line_Arrow_new_Paint(object sender, PaintEventArgs e)
        {
            Point p1;
            Point p2;
            Pen pen;
            AdjustableArrowCap bigArrow;

            Rectangle rc = e.ClipRectangle;
            p1 = new Point(rc.Left + 27, e.ClipRectangle.Height / 2);
            p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            pen = new Pen(System.Drawing.Color.Black, 2);
            // The arrowhead is 2 wide by 4 high in pen-width units, and WidthScale 1.5 widens it
            // further; Filled makes it solid.
            bigArrow = new AdjustableArrowCap(2, 2 * 2);
            bigArrow.WidthScale = 1.5f;
            bigArrow.Filled = true;

            // Both the pen and the cap are created here and disposed after drawing.
            pen.CustomEndCap = bigArrow;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawLine(pen, p1, p2);

            pen.Dispose();
            bigArrow.Dispose();

        }

        private void menuItem_Line_Brush_new_Paint(object sender, PaintEventArgs e)
        {
            Point p1;
            Point p2;
            GraphicsPath path;
            Pen pen;
            HatchBrush brush;

            Rectangle rc = e.ClipRectangle;
            p1 = new Point(rc.Left + 27, e.ClipRectangle.Height / 2);
            p2 = new Point(p1.X + e.ClipRectangle.Width - 35, e.ClipRectangle.Height / 2);
            path = new GraphicsPath();

            path.AddLine(p1, p2);
            pen = new Pen(System.Drawing.Color.Black, 8);
            // Widen turns the 1D line into the outline of an 8-pixel stroke, so FillPath can paint
            // it with the hatch brush instead of stroking it.
            path.Widen(pen);
            pen.Dispose();

            // The preview is filled with a small red and blue checkerboard.
            brush = new HatchBrush(HatchStyle.SmallCheckerBoard,
                Color.FromArgb(255, 255, 0, 0), Color.FromArgb(255, 0, 0, 255));
            e.Graphics.FillPath(brush, path);
            path.Dispose();
            brush.Dispose();

        }

        private void menuItem_Line_Line_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            // Line menu items apply their style and store it in m_prevLineState for the main line
            // button.
            ToolBarDownLine(TraceBookDoc.OperationState.STATE_LINE);
            m_prevLineState = TraceBookDoc.OperationState.STATE_LINE;

        }

        private void menuItem_Line_DotLine_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            ToolBarDownLine(TraceBookDoc.OperationState.STATE_DOT_LINE);
            m_prevLineState = TraceBookDoc.OperationState.STATE_DOT_LINE;

        }

        private void menuItem_Line_Arrow_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            ToolBarDownLine(TraceBookDoc.OperationState.STATE_ARROW_LINE);
            m_prevLineState = TraceBookDoc.OperationState.STATE_ARROW_LINE;

        }

        private void menuItem_Line_Brush_new_Click(object sender, System.EventArgs e)
        {
            m_bRamble = false;
            ToolBarDownLine(TraceBookDoc.OperationState.STATE_BRUSH_LINE);
            m_prevLineState = TraceBookDoc.OperationState.STATE_BRUSH_LINE;

        }

        private void menuItemPolygon3_new_Paint(object sender, PaintEventArgs e)
        {
            PointF[] rc = new PointF[3];
            // With a 100x20 clip the triangle apex is at (59,2) and the base runs from (27,18) to
            // (91,18); integer division leaves the right corner one pixel short of 92.
            rc[0].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 2;
            rc[0].Y = e.ClipRectangle.Top + 2;
            rc[1].X = rc[0].X + (e.ClipRectangle.Width - 35) / 2;
            rc[1].Y = e.ClipRectangle.Bottom - 2;
            rc[2].X = e.ClipRectangle.Left + 27;
            rc[2].Y = e.ClipRectangle.Bottom - 2;

            Pen pen = new Pen(System.Drawing.Color.Black, 2);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, rc);
            pen.Dispose();

        }

        private void menuItemPolygon4_new_Paint(object sender, PaintEventArgs e)
        {
            PointF[] rc = new PointF[4];
            // Diamond preview: top (59,2), right (92,10), bottom (59,18), left (27,10) for a
            // 100x20 clip, with the side points at half the clip height.
            rc[0].X = e.ClipRectangle.Left + 27 + (e.ClipRectangle.Width - 35) / 2;
            rc[0].Y = e.ClipRectangle.Top + 2;
            rc[1].X = e.ClipRectangle.Left + 27 + e.ClipRectangle.Width - 35;
            rc[1].Y = e.ClipRectangle.Height / 2;
            rc[2].X = rc[0].X;
            rc[2].Y = e.ClipRectangle.Bottom - 2;
            rc[3].X = e.ClipRectangle.Left + 27;
            rc[3].Y = rc[1].Y;

            Pen pen = new Pen(System.Drawing.Color.Black, 2);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, rc);
            pen.Dispose();

        }

        #endregion

    }
}
