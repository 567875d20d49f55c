// MainForm.cs : implementation file

using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.Globalization;
using System.Security.Cryptography;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.TBTAgent;
using ToolBoxLib;


namespace TraceBook
{
	/// <summary>
	/// Summary for MainForm
	/// </summary>

	public partial class MainForm : System.Windows.Forms.Form, IMainForm
	{
		#region For HandyPen

		/// <summary>
		/// Pairs a captured Windows message with a flag, m_bHaveMsgData, that tells whether
		/// hiKeyMsg currently holds a message worth reading.
		/// </summary>
		public struct HiKeyStruct
		{
			public System.Windows.Forms.Message hiKeyMsg;
			public bool m_bHaveMsgData;
		}

		/// <summary>
		/// Each member is a single distinct bit, so several can be combined with a bitwise OR into
		/// one flags word; for example, LEFTDOWN | LEFTUP gives 0x0006.
		/// </summary>
		enum MouseFlag
		{
			MOUSEEVENTF_MOVE = 0x0001,		// mouse move
			MOUSEEVENTF_LEFTDOWN = 0x0002,  // left button down
			MOUSEEVENTF_LEFTUP = 0x0004,  // left button up
			MOUSEEVENTF_RIGHTDOWN = 0x0008,  // right button down
			MOUSEEVENTF_RIGHTUP = 0x0010,  // right button up
			MOUSEEVENTF_MIDDLEDOWN = 0x0020,  // middle button down
			MOUSEEVENTF_MIDDLEUP = 0x0040,  // middle button up
			MOUSEEVENTF_XDOWN = 0x0080,
			MOUSEEVENTF_XUP = 0x0100,
			MOUSEEVENTF_WHEEL = 0x0800,  // wheel button rolled
			MOUSEEVENTF_VIRTUALDESK = 0x4000,  // map to entire virtual desktop
			MOUSEEVENTF_ABSOLUTE = 0x8000,  // absolute move
		}

        #endregion

		#region ToolBar
        private const int TOOLBOX_WIDTH = 28;

        /// <summary>
        /// UserPaint, AllPaintingInWmPaint and DoubleBuffer together skip the separate background
        /// erase and paint through an off-screen buffer, which cuts flicker. ResizeRedraw repaints
        /// the whole panel on every resize, and Selectable lets the panel take focus.
        /// </summary>
        class ToolPanel : Panel
        {
            public ToolPanel()
            {
                SetStyle(ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.Selectable, true);
            }
        }
			   
		#endregion

        public static int m_nSlideNum = 0;  // 记录幻灯片中粘贴图片的张数

		/// <summary>
		/// Stored as a uint cast from BOARD_TYPE; BOARD_ARGUS is the only value the enum defines.
		/// </summary>
		public static uint m_TypeOfBoard = (uint)BOARD_TYPE.BOARD_ARGUS;
        public static bool m_bCleverPen = false;
        public static bool m_bHasOCR = false;
        public static bool m_bMarking = true;

        public static int m_nListItemWidth = 120;
        public static int m_nListItemHeight = 90;
        /// <summary>
        /// Cloned from the current culture's format, so this copy is writable and can be adjusted
        /// without touching the thread's culture; table_Click formats every SVG cell coordinate
        /// with it.
        /// </summary>
        public static NumberFormatInfo localFormatProvider = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
        #region multi pen

        public static bool m_bMouseDown = false;
        public enum MutliPen
        {
            MultiPen_Count = 4
        }
        public enum PenType
        {
            PenType_Regular,
            PenType_Brush,
            PenType_Line,
            MODE_DIRECT
        }
        public enum BOARD_TYPE
        {
            BOARD_ARGUS
        }

        private delegate void SetCircleDelegate();
        #endregion

        #region TRACETimeClock
        /// <summary>
        /// m_bRamble is set only while ToolBarDownNewProtractor runs and is cleared right after.
        /// The laser pointer timer is stopped before that.
        /// </summary>
        private void tbDownNewProtractor_new_ButtonClick(object sender, EventArgs e)
        {
            timeLaserPointer.Stop();
            m_bRamble = true;
            ToolBarDownNewProtractor();
            m_bRamble = false;
        }
        #endregion
        /// <summary>
        /// Builds a rows-by-columns grid of 50x50 SVG cells whose top-left corner is at (100,100),
        /// merges them into one table, and makes that table the only selection. For 2 rows and 3
        /// columns, the cells start at x = 100, 150, 200 and y = 100, 150. Counts outside 1..14 add
        /// nothing, though the dialog flag is still reset.
        /// </summary>
        private void table_Click(object sender, System.EventArgs e)
        {
            int currpageIndex = 0;
            // 调用插入表格功能，关闭手写状态
            tracePanel.ocrStopGesture();
            m_bRamble = false;
            ArrayList lstTableID = new ArrayList();//表格矩阵关联的SVGCell

            table tbl = new table();

            float nLeft = 100.0f, nTop = 100.0f;
            float nWidth = 50f, nHeight = 50f;
            if (tbl.ShowDialog() == DialogResult.OK && tbl.m_bTable)
            {
                m_nRow = tbl.rowCount;
                m_nSort = tbl.columnCount;
                if (m_nRow < 15 && m_nSort < 15 && m_nRow > 0 && m_nSort > 0)
                {
                    for (int i = 0; i < m_nRow; i++)
                    {
                        for (int j = 0; j < m_nSort; j++)
                        {
                            #region
                            float x = nLeft + j * nWidth;
                            float y = nTop + i * nHeight;
                            float height = nHeight;
                            float width = nWidth;
                            // Each cell is added under the document's current parent element and
                            // gets its own text child centred in it. For the first cell, the
                            // centre and rotation centre are both (125,125).
                            SVGLib.SvgCell cell = traceBookDoc.m_svg.AddCell(traceBookDoc.m_parentSvgEle);
                            // "f2" gives two decimals using the cloned culture's separator, so 150
                            // becomes "150.00".
                            cell.X = x.ToString("f2", localFormatProvider);
                            cell.Y = y.ToString("f2", localFormatProvider);
                            cell.Height = height.ToString("f2", localFormatProvider);
                            cell.Width = width.ToString("f2", localFormatProvider);
                            // Always uses the first entry of the stroke colour, fill colour and
                            // stroke width arrays.
                            cell.Stroke = traceBookDoc.m_colorStroke[0];
                            cell.Fill = traceBookDoc.m_colorFill[0];
                            cell.StrokeWidth = traceBookDoc.m_widthStroke[0].ToString(localFormatProvider);
                            cell.FinishEleAttr();
                            SVGLib.SvgText text = traceBookDoc.m_svg.AddText(cell);
                            text.nWidth = nWidth;
                            text.nHeight = nHeight;
                            text.m_nXCenter = x + nWidth / 2;
                            text.m_nYCenter = y + nHeight / 2;
                            text.m_nXRotateCenter = x + nWidth / 2;
                            text.m_nYRotateCenter = y + nHeight / 2;
                            text.FinishEleAttr();

                            // The ids are collected in row-major order, one per cell, and this
                            // list is what SvgMerge receives.
                            lstTableID.Add(cell.getInternalId());
                            #endregion
                        }
                    }
                    // The merged table replaces any earlier selection on page 0, because
                    // currpageIndex is never changed from 0.
                    SVGLib.SvgTable t = SVGLib.SvgTable.SvgMerge
                        (traceBookDoc.m_svg, traceBookDoc.m_parentSvgEle, lstTableID);
                    traceBookDoc.ResetSvgSelectFlag(currpageIndex);
                    this.tracePanel.m_lstSelSvgID[currpageIndex].Clear();
                    this.tracePanel.m_lstSelSvgID[currpageIndex].Add(t.getInternalId());
                    tracePanel.Refresh();

                    // Marks the document as modified and enables toolbox button 1 and the
                    // next-page menu item, but only when a table was actually created.
                    traceBookDoc.m_bIsDirty = true;
                    this.toolBox.EnableButton(1, true);
                    this.menuItem_View_NextPage.Enabled = true;
                }
                // Clears the dialog's table flag whether or not the row and column counts passed
                // the range check.
                tbl.m_bTable = false;
            }
            tbl.Dispose();
        }


        #region 设置按钮TimingSet
        /// <summary>
        /// Acts as a toggle. If a process matching "TRACETimeClock" is running, it is killed and
        /// any error from Kill is swallowed. Otherwise the executable is launched from the
        /// application's startup folder.
        /// </summary>
        private void tbUpSetTime_new_Click(object sender, EventArgs e)
        {

            string[] strProcessName = { "TRACETimeClock" };
            ProcessMatch pm = new ProcessMatch(strProcessName);
            Process[] pcs = Process.GetProcesses();
            Process pce = pm.GetMatchedProcess(pcs);
            if (pce != null)
            {
                try
                {
                    pce.Kill();
                }
                catch
                {
                }
                finally
                {
                    pce = null;
                }
            }
            else
            {
                try
                {
                    // The path is the startup directory plus the executable name, so the clock
                    // program must sit beside this application.
                    string sPath = Application.StartupPath + "\\TRACETimeClock.exe";
                    ShellExecute(IntPtr.Zero, "open", sPath, null, null, 5);
                }
                catch (Exception ex)
                {
                    // A launch failure is reported to the user in a message box with the exception
                    // text.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
            }
        }

        #endregion
        #region haveTheRubber
        /// <summary>
        /// Picks eraser mode through two flags: normal leaves both false, region sets
        /// m_bIsRegionRubber, and page sets m_bIsPageRubber. Unlike the three menu handlers below,
        /// this toolbar click leaves the menu check marks unchanged.
        /// </summary>
        private void tb_DownRubber_new_ButtonClick(object sender, EventArgs e)
        {
            m_bIsRegionRubber = false;
            m_bIsPageRubber = false;
            timeLaserPointer.Stop();
            ResetTbDownState(false);
            ToolBarDownRubber(-1);
            // When multi-pen is checked, the form handle and the trace panel target are set again
            // after the tool change, so pen input keeps reaching the panel.
            if (tbUpMultiPen_new.Checked == true)
            {
                SetMultiPenMode(this.Handle);
                SetMultiPenTargetWnd(this.tracePanel.Handle);
            }
        }

        /// <summary>
        /// Region eraser. The three eraser menu items are updated so that only the region item
        /// stays checked.
        /// </summary>
        private void tbDownRubber_new_Region_Click(object sender, EventArgs e)
        {
            m_bIsRegionRubber = true;
            m_bIsPageRubber = false;
            timeLaserPointer.Stop();
            ResetTbDownState(false);
            tbDownRubber_new_Normal.Checked = false;
            tbDownRubber_new_Region.Checked = true;
            toolStripMenuItem4.Checked = false;
            ToolBarDownRubber(-1);
            if (tbUpMultiPen_new.Checked == true)
            {
                SetMultiPenMode(this.Handle);
                SetMultiPenTargetWnd(this.tracePanel.Handle);
            }
        }

        /// <summary>
        /// Normal eraser. Both mode flags are cleared and only the normal menu item is checked.
        /// </summary>
        private void tbDownRubber_new_Normal_Click(object sender, EventArgs e)
        {
            m_bIsRegionRubber = false;
            m_bIsPageRubber = false;
            timeLaserPointer.Stop();
            ResetTbDownState(false);
            tbDownRubber_new_Normal.Checked = true;
            tbDownRubber_new_Region.Checked = false;
            toolStripMenuItem4.Checked = false;
            ToolBarDownRubber(-1);
            if (tbUpMultiPen_new.Checked == true)
            {
                SetMultiPenMode(this.Handle);
                SetMultiPenTargetWnd(this.tracePanel.Handle);
            }
        }
        /// <summary>
        /// Page eraser. Only m_bIsPageRubber is set, and this item becomes the single checked
        /// eraser choice.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            m_bIsRegionRubber = false;
            m_bIsPageRubber = true;
            timeLaserPointer.Stop();
            ResetTbDownState(false);
            tbDownRubber_new_Normal.Checked = false;
            tbDownRubber_new_Region.Checked = false;
            toolStripMenuItem4.Checked = true;
            ToolBarDownRubber(-1);
            if (tbUpMultiPen_new.Checked == true)
            {
                SetMultiPenMode(this.Handle);
                SetMultiPenTargetWnd(this.tracePanel.Handle);
            }
        }
        #endregion
	}//end class MainForm

}//end namespace TraceBook
