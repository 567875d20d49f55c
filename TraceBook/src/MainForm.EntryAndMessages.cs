/*
 * Hosts the application entry point and the main window's message dispatch. Main enforces a single
 * start through a marker file, resolves the document to open and a parent window handle from
 * arguments, the registry or a leftover temporary file, and then runs the form. WndProc turns
 * numeric window messages into tool switches, paste and import actions, document loading, and
 * per-pen mouse events. Pen tool messages go to ProcessHIKey, which picks a pen slot ("round")
 * from the screen X positions stored in m_ptPrevMultiPen by the multi-pen coordinate messages.
 * Each pen slot keeps its own state in traceBookDoc and tracePanel.
 */
namespace TraceBook
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using System.IO;

	using SVGLib;
	using Microsoft.Win32;
	using RichTextBoxExtended;
	using System.Threading;
	using Microsoft.Ink;
	using FenmeNo.BBT.Client.UI;
	public partial class MainForm : System.Windows.Forms.Form,IMainForm
	{
        /// <summary>
        /// 通过Win32_Processor的AddressWidth判断是64位系统还是32位系统：
        /// 64位系统返回true，否则返回false
        /// </summary>
        /// <returns></returns>
        public bool Distinguish64or32System()
        {
            // A WMI query for AddressWidth runs against the local root. Any failure while
            // connecting, querying or reading the property is swallowed, and the method falls
            // through to return false, so an error reads the same as a 32-bit system.
            try
            {

                // This holds the AddressWidth of the last processor the query returns, because
                // each loop pass overwrites it. It stays empty when the query returns nothing, and
                // the comparison below then fails.
                string string_32 = string.Empty;
                //声明连接对象
                System.Management.ConnectionOptions _connOpt = new System.Management.ConnectionOptions();
                //声明管理操作范围
                System.Management.ManagementScope _operateScope = new System.Management.ManagementScope(@"\\localhost", _connOpt);
                //声明查询条件
                System.Management.ObjectQuery _condition = new System.Management.ObjectQuery("select AddressWidth from Win32_Processor");
                //声明查询语句
                using (System.Management.ManagementObjectSearcher _search = new System.Management.ManagementObjectSearcher(_operateScope, _condition))
                using (System.Management.ManagementObjectCollection _Hardinformation = _search.Get())
                {
                    //生成查询
                    foreach (System.Management.ManagementObject _mInformation in _Hardinformation)
                    {
                        //获取CPU所属的系统位数
                        string_32 = _mInformation["AddressWidth"].ToString();
                    }
                }
                // Only the exact text "64" counts as 64-bit. Any other width, or an empty result,
                // leads to false.
                if (string_32 == "64")
                {
                    //当前系统是64位
                    return true;
                }
            }
            catch (Exception _exp)
            {

            	//访问Win32_Processor时可能发生的异常
            }

            //当前系统是32位或访问Win32_Processor时可能发生的异常
            return false;

        }

		/// <summary>
		/// A marker file in the startup folder acts as a crude single-start guard. It is only
		/// honoured while it is younger than 30 seconds, so a file left behind by a crash blocks
		/// new starts for at most that long.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
            //安全验证考虑：
            //允许程序只启动一次；

            //只启动一次：
            //创建文件
            if (File.Exists(Application.StartupPath + "\\book.cof"))
            {
                //时间判断
                DateTime time = File.GetCreationTime(Application.StartupPath + "\\book.cof");
                // The span is now minus the file's creation time. It is negative if the creation
                // time lies in the future, which is why the minute and second checks use Math.Abs.
                TimeSpan span = DateTime.Now.Subtract(time);

                // Example: a file created 20 seconds ago gives 0 days, 0 hours, 0 minutes and 20
                // seconds, so this start quits. At 45 seconds the seconds part exceeds 30, and at
                // 2 minutes the minutes part is nonzero, so in both cases the old file is deleted
                // and replaced.
                if (span.Days == 0 && span.Hours == 0 && Math.Abs(span.Minutes) == 0 && Math.Abs(span.Seconds) <= 30)
                {
                    //不超过30秒就不删除，此程序就退出
                    return;
                }
                else
                {
                    // Removing the stale marker lets File.Create below stamp a fresh creation time
                    // for this run.
                    File.Delete(Application.StartupPath + "\\book.cof");
                }
            }
            // Close is called right away so no open handle is kept on the marker. Only the file's
            // existence and creation time matter.
            File.Create(Application.StartupPath + "\\book.cof").Close();

            // Structured startup parameters are parsed first. The positional argument handling
            // below runs only when this parse yields null.
            FenmeNo.BBT.Client.Application.ApplicationCache.Instance.StartupParameter = FenmeNo.BBT.Client.Application.ApplicationStartupParameter.Parse(args);
           
			try
			{
				// The form is built before its public fields are set, so strFilename and hMainWnd
				// must be assigned before Application.Run shows it.
				MainForm mainForm = new MainForm();
                //add file
                if (FenmeNo.BBT.Client.Application.ApplicationCache.Instance.StartupParameter == null)
                {
                    // With two or more arguments, the first is the file to open and the second is
                    // a parent window handle written as an unsigned decimal number. It goes
                    // through long so values above int.MaxValue still fit into the IntPtr.
                    if (args.Length >= 2)
                    {
                        mainForm.strFilename = args[0];
                        mainForm.hMainWnd = new IntPtr((long)uint.Parse(args[1], localFormatProvider));
                    }
                    else if (args.Length == 1)
                    {


                        // With one argument, only the file is known. The handle stays zero and is
                        // filled from the registry further down.
                        mainForm.strFilename = args[0];

                        //用绝对定位调用方式无法取的父文件句柄，为00000000,以下另取之
                        mainForm.hMainWnd = IntPtr.Zero;
                    }
                    else
                    {
                        // With no arguments, the user is offered tmp.tbk from the startup folder
                        // if that file exists. Answering No leaves the file name empty.
                        mainForm.strFilename = "";
                        mainForm.hMainWnd = IntPtr.Zero;
                        if (File.Exists(Application.StartupPath + "\\tmp.tbk"))
                        {
                            if (MessageBox.Show("Whether to open the saved file?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                mainForm.strFilename = Application.StartupPath + "\\tmp.tbk";
                        }
                    }

                    // This is the fallback for any case that ended with a zero handle. It reads a
                    // DWORD named MainWnd from a key under the current user, and CreateSubKey
                    // creates that key if it is missing.
                    if (mainForm.hMainWnd == IntPtr.Zero)
                    {
                        //父句柄
                        RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really\Tools");
                        // GetValue returns null when the value does not exist, and the code maps
                        // that to IntPtr.Zero.
                        object val = rk.GetValue("MainWnd");
                        rk.Close();
                        IntPtr ptr;
                        if (val != null)
                        {
                            // The registry value is unboxed as int, so it must have been stored as
                            // a 32-bit number.
                            ptr = (IntPtr)(int)(val);
                        }
                        else
                        {
                            ptr = IntPtr.Zero;
                        }
                        mainForm.hMainWnd = ptr;
                    }
                } 
				// This blocks until the main form closes. Only after a normal return is the marker
				// deleted, which frees the next start from the 30-second guard.
				Application.Run(mainForm);

				//退出时删除文件
                File.Delete(Application.StartupPath + "\\book.cof");


			}
			catch(Exception ex)
			{
				// Any exception raised while the form is built or running ends up in this single
				// message box, which shows its source, stack, message and help link.
				MessageBox.Show("Object:" + ex.Source 
                    + "; Stack:" + ex.StackTrace 
                    + "; Desc:" + ex.Message 
                    + "; Help:" + ex.HelpLink);

			}
		}

        /// <summary>
        /// 处理多硬笔通道消息
        /// </summary>
        /// <param name="m"></param>
        public void ProcessHIKey(Message m)
        {
            // While a mouse button is held, an incoming pen message is not applied. It is stored
            // in hiKeyStruct with m_bHaveMsgData set, and the method returns.
            if (m_bMouseDown == true)
            {
                hiKeyStruct.hiKeyMsg = m;
                hiKeyStruct.m_bHaveMsgData = true;
                return;
            }

            Color clr;
            int round = 0;
            int who = 0; //first come in, first win

            // Messages 2251 and 2250 switch the whole form to the brush or line pen style. They
            // update the three pen menu checks to match and call ToolBarDownPolyline with -1
            // rather than with a pen slot.
            if (m.Msg == 2251)
            {
				m_bRamble = false;
                SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
                m_penType = PenType.PenType_Brush;
                this.penMenuDropDown_Brush_new.Checked = true;
                this.penMenuDropDown_Regular_new.Checked = false;
                this.penMenuDropDown_Line_new.Checked = false;
                ToolBarDownPolyline(-1 );

                return;
            }
            else if (m.Msg == 2250)
            {
				m_bRamble = false;
                SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
                m_penType = PenType.PenType_Line;
                this.penMenuDropDown_Line_new.Checked = true;
                this.penMenuDropDown_Regular_new.Checked = false;
                this.penMenuDropDown_Brush_new.Checked = false;
                ToolBarDownPolyline(-1 );
                return;
            }

            // Messages 1224 and 1274 form the eraser pair. The lower number in each message pair
            // marks the "second" pen, and that choice changes how the slot is selected below.
            if (m.Msg == 1224 || m.Msg == 1274)
            {
                
				m_bRamble = false;
                // The slot search in this branch is repeated in the three branches that follow.
                // Without multi-pen mode the slot is always 0. With multi-pen mode it searches
                // slots 1 to 3 and skips any slot whose stored X is below -90.
                bool second = false;
                if (m.Msg == 1224)
                    second = true;

                who = 0; //first come in, first win
                round = who;
                if (tbUpMultiPen_new.Checked)
                {
                    // For the second pen, the slot with the smallest X wins. Slot 1 is replaced
                    // whenever its own X is below -90. Example: X values of 500, 120 and -100 for
                    // slots 1, 2 and 3 give slot 2.
                    if (second)
                    {
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                (m_ptPrevMultiPen[i].X < m_ptPrevMultiPen[round].X || m_ptPrevMultiPen[round].X < -90))
                                round = i;
                        }
                    }
                    else
                    {
                        // For the other pen, the slot with the largest X wins. With the same X
                        // values of 500, 120 and -100, slot 1 wins, so two pens standing side by
                        // side map to different slots.
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                m_ptPrevMultiPen[i].X > m_ptPrevMultiPen[round].X)
                                round = i;
                        }
                    }
				}
				// If the chosen slot is in the middle of an operation, the eraser request is
				// dropped.
				if (this.tracePanel.m_bOperating[round])
				{
					return;
				}
                {
                    // When the rich text editor is visible, the eraser acts as a single backspace:
                    // one key press and release are posted, and focus moves to the editor so the
                    // posted keys take effect.
                    if (this.richTextBoxEx.Visible)
                    {
                        // WM_KEYDOWN / WM_KEYUP, VK_BACK
                        PostMessage(this.richTextBoxEx.richTextBox1.Handle, 0x0100, 8, 0);
                        PostMessage(this.richTextBoxEx.richTextBox1.Handle, 0x0101, 8, 0);
                        this.richTextBoxEx.richTextBox1.Focus();
                        return;
                    }

                    // If the slot has selected elements, erasing deletes them instead of entering
                    // rubber mode.
                    if (this.tracePanel.m_lstSelSvgID[round].Count > 0)
                    {
						this.m_bRamble = false;
                        this.delSelSvgs(round);
                        return;
                    }
					// WParam carries the eraser width. It is stored on the document as
					// m_bRubberWidth, which the document shares across all slots.
					IntPtr pp = m.WParam;
                    int width = pp.ToInt32();

					this.traceBookDoc.m_bRubberWidth = width;

                    // The slot switches into rubber state only if it is not already there.
                    // Multi-pen routing is then re-armed toward tracePanel.
                    if (this.traceBookDoc.m_eDocState[round] != TraceBookDoc.OperationState.STATE_RUBBER)
                    {
                        this.ToolBarDownRubber(round);
                        if (tbUpMultiPen_new.Checked)
                        {
                            SetMultiPenMode(this.Handle);
                            SetMultiPenTargetWnd(tracePanel.Handle);
                        }
                    }
              }
            }
            else if ((m.Msg >= 1225 && m.Msg <= 1228) ||
                     (m.Msg >= 1275 && m.Msg <= 1278))
            {
                // Messages 1225-1228 and 1275-1278 select the regular pen. Because the check is
                // m.Msg < 1229, the 1225-1228 group counts as the second pen.
                m_bRamble = false;
                SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
                m_penType = PenType.PenType_Regular;
                bool second = false;
                if (m.Msg < 1229)
                    second = true;

                tracePanel.ocrStopGesture();

                who = 0; //first come in, first win
                round = who;
                if (tbUpMultiPen_new.Checked)
                {
                    if (second)
                    {
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                (m_ptPrevMultiPen[i].X < m_ptPrevMultiPen[round].X || m_ptPrevMultiPen[round].X < -90))
                                round = i;
                        }
                    }
                    else
                    {
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                m_ptPrevMultiPen[i].X > m_ptPrevMultiPen[round].X)
                                round = i;
                        }
                    }
				}
				// A slot that is currently erasing ignores the request to switch pens.
				if (this.tracePanel.m_bRubber[round])
				{
					return;
				}

                // Before the pen changes, any stroke still being built for this slot is committed.
                // The polyline timer is stopped, and the loop polls every 10 ms until its running
                // flag clears, so the stroke is never created while the timer callback is still
                // working on it.
                if (traceBookDoc.m_eDocState[round] == TraceBookDoc.OperationState.STATE_POLYLINE || traceBookDoc.m_eDocState[round] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                {
                    timerPolyline[round].Stop();

                    while (bMakePolylineTimerRunning[round])
                    {
                        Thread.Sleep(10);
                    }

                    // The panel is redrawn and the thumbnail rebuilt only when
                    // CreatePolylineElement reports that an element was added.
                    if (traceBookDoc.CreatePolylineElement(round))
                    {
                        this.tracePanel.Invalidate();
                        this.MakeThumbnailImage();
                    }
                }

                {
                    // WParam carries the stroke width and LParam a packed 32-bit ARGB colour. The
                    // colour is stored for the slot in every case. The width is stored only when
                    // the slot was already in polyline state at this point.
                    IntPtr pp = m.WParam;
                    int width = pp.ToInt32();
                    pp = m.LParam;
                    clr = Color.FromArgb(pp.ToInt32());

                    this.traceBookDoc.m_colorStroke[round] = clr;
                    if (this.traceBookDoc.m_eDocState[round] == TraceBookDoc.OperationState.STATE_POLYLINE)
                    {
                        this.traceBookDoc.m_widthStroke[round] = width;


                    }

                    // A visible text editor also takes the new colour for its current selection.
                    if (this.richTextBoxEx.Visible)
                    {
                        this.richTextBoxEx.richTextBox1.SelectionColor = clr;
                    }

                    // The slot enters polyline mode once here. If it is still not in a polyline
                    // state, or its polyline is flagged as a brush, the pen is forced to regular
                    // and polyline mode is entered a second time.
                    tracePanel.ocrStartGesture();
                    ToolBarDownPolyline(round);

                    if ((traceBookDoc.m_eDocState[round] != TraceBookDoc.OperationState.STATE_POLYLINE &&
                         traceBookDoc.m_eDocState[round] != TraceBookDoc.OperationState.STATE_MODEPOLYLINE) ||
                        traceBookDoc.m_bPolylineBrush[round])
                    {
                        SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
                        m_penType = PenType.PenType_Regular;
                        this.penMenuDropDown_Regular_new.Checked = true;
                        this.penMenuDropDown_Line_new.Checked = false;
                        this.penMenuDropDown_Brush_new.Checked = false;
                        this.penMenuDropDown_HAND_Regular_new.Checked = false;

                        ToolBarDownPolyline(round);

                        if (tbUpMultiPen_new.Checked)
                        {
                            SetMultiPenMode(this.Handle);
                            SetMultiPenTargetWnd(tracePanel.Handle);
                        }
                    }
                }
            }
            else if (m.Msg == 1229 ||
                     m.Msg == 1279)
            {
				// Messages 1229 and 1279 switch the chosen slot to the selection tool. The request
				// is dropped if that slot is busy with an operation.
				m_bRamble = false;


                bool second = false;
                if (m.Msg == 1229)
                    second = true;

                who = 0; //first come in, first win
                round = who;
                if (tbUpMultiPen_new.Checked)
                {
                    if (second)
                    {
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                (m_ptPrevMultiPen[i].X < m_ptPrevMultiPen[round].X || m_ptPrevMultiPen[round].X < -90))
                                round = i;
                        }
                    }
                    else
                    {
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                m_ptPrevMultiPen[i].X > m_ptPrevMultiPen[round].X)
                                round = i;
                        }
                    }
                }
                if (tracePanel.m_bOperating[round])
                    return;

                ToolBarDownSelect(round);
                
                if (tbUpMultiPen_new.Checked)
                {
                    SetMultiPenMode(this.Handle);
                    SetMultiPenTargetWnd(tracePanel.Handle);
                }
            }
            else if (m.Msg == 1236 || m.Msg == 1286)
            {
				// Messages 1236 and 1286 select the brush pen. Any pending polyline is committed
				// first, in the same way as for the regular pen. Here the thumbnail is rebuilt
				// whatever CreatePolylineElement returns.
				m_bRamble = false;
                SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;

                bool second = false;
                if (m.Msg == 1236)
                    second = true;

                who = 0; //first come in, first win
                round = who;
                if (tbUpMultiPen_new.Checked)
                {
                    if (second)
                    {
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                (m_ptPrevMultiPen[i].X < m_ptPrevMultiPen[round].X || m_ptPrevMultiPen[round].X < -90))
                                round = i;
                        }
                    }
                    else
                    {
                        round = 1;
                        for (int i = 2; i < 4; i++)
                        {
                            if (m_ptPrevMultiPen[i].X >= -90 &&
                                m_ptPrevMultiPen[i].X > m_ptPrevMultiPen[round].X)
                                round = i;
                        }
                    }
                }
                tracePanel.ocrStopGesture();

                if (traceBookDoc.m_eDocState[round] == TraceBookDoc.OperationState.STATE_POLYLINE || traceBookDoc.m_eDocState[round] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                {
                    timerPolyline[round].Stop();

                    while (bMakePolylineTimerRunning[round])
                    {
                        Thread.Sleep(10);
                    }
                    this.traceBookDoc.CreatePolylineElement(round);
                    this.MakeThumbnailImage();
                }

                {
                    // The brush keeps its own per-slot colour and width arrays, separate from the
                    // regular pen's m_colorStroke and m_widthStroke.
                    IntPtr pp = m.WParam;
                    int width = pp.ToInt32();
                    Color color = Color.FromArgb((int)m.LParam);
                   
                    this.traceBookDoc.m_colorStrokeBrush[round] = color;
                    this.traceBookDoc.m_widthStrokeBrush[round] = width;

                    this.ToolBarDownPolylineBrush(round);

                    if (tbUpMultiPen_new.Checked)
                    {
                        SetMultiPenMode(this.Handle);
                        SetMultiPenTargetWnd(tracePanel.Handle);
                    }
                }
            }

        }

		/// <summary>
		/// Messages are handled in two chains. The first chain handles form-level commands; of
		/// those, only 2135 and 2086 return early. The others, such as 2252, 2024, 1801 and 1802,
		/// match nothing in the second chain and so still reach base.WndProc at the end.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// Message 2135 toggles the window: any state other than maximized becomes maximized,
			// and maximized becomes minimized.
			if (m.Msg == 2135)
			{
				if (WindowState != FormWindowState.Maximized)
				{
					WindowState = FormWindowState.Maximized;
				}
				else
				{
					WindowState = FormWindowState.Minimized;
				}
				return;
			}
            else if (m.Msg == 2252)
			{
				// Message 2252 stops the laser pointer timer, sets m_bYingGuangPen on the panel
				// and resets the form to the regular pen.
				timeLaserPointer.Stop();
				tracePanel.m_bYingGuangPen = true;
				m_bRamble = false;
				SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
				m_penType = PenType.PenType_Regular;
				this.penMenuDropDown_Regular_new.Checked = true;
				this.penMenuDropDown_Line_new.Checked = false;
				this.penMenuDropDown_Brush_new.Checked = false;
				this.penMenuDropDown_HAND_Regular_new.Checked = false;

				ToolBarDownPolyline(-1);
            }
            else if (m.Msg == 2024)
            {
                // Message 2024 resets the form to the regular pen without touching the laser
                // pointer state.
                SVGLib.SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
                m_penType = PenType.PenType_Regular;
                this.penMenuDropDown_Regular_new.Checked = true;
                this.penMenuDropDown_Line_new.Checked = false;
                this.penMenuDropDown_Brush_new.Checked = false;

                this.penMenuDropDown_Regular_new.Checked = true;
                this.penMenuDropDown_Line_new.Checked = false;
                this.penMenuDropDown_Brush_new.Checked = false;
                ToolBarDownPolyline(-1);
            }
            else if (m.Msg == 2086)
			{
				// Message 2086 takes a snapshot of the clipboard and enables the three paste
				// commands if it holds any data. It then pastes the current selection.
				this.m_bRamble = false;
				
				m_dataClipboard = Clipboard.GetDataObject();
				if (m_dataClipboard != null)
				{
					//PasteObject.enable
					this.menuItemCntPaste.Enabled = true;
					this.menuItem_Edit_Paste.Enabled = true;
					this.tbUpPast_new.Enabled = true;
				}
				pasteSelSvgs();
				return;
            }
            else if (m.Msg == 1801)
            {
				// Messages 1801 and 1802 turn multi-pen mode on and off. Turning it on routes pen
				// input to tracePanel; turning it off passes a zero handle to SetMultiPenMode.
				m_bRamble = false;
                tbUpMultiPen_new.Checked = true;
                SetMultiPenMode(this.Handle);
                SetMultiPenTargetWnd(tracePanel.Handle);
            }
            else if (m.Msg == 1802)
            {
				m_bRamble = false;
                tbUpMultiPen_new.Checked = false;
                tbUpMultiPen_new.Checked = false;
                SetMultiPenMode(IntPtr.Zero);
            }

           
            // This variable is reused later as a loop counter in the import branch.
            int round = 0;
            if (m.Msg == 33778 ||
                m.Msg == 33779 ||
                m.Msg == 33780)
            {
                // Messages 33778 to 33780 carry one pen event each. WParam packs X in its low 16
                // bits and Y in its high 16 bits. LParam packs the pen number in its high 16 bits
                // and event flags in its low 16 bits. Example: WParam 0x00C80190 gives X 400 and Y
                // 200, and LParam 0x00010002 gives pen 1 with flag 2.
                uint wp = (uint)(int)m.WParam;
                uint lp = (uint)(int)m.LParam;
                int x = ((int)wp) & 0xFFFF;
                int y = (int)(wp >> 16);
                int who = (int)(lp >> 16);
                int msg = ((int)lp) & 0xFFFF;

                // Pen numbers are shifted up by one because slot 0 is the ordinary, non-multi-pen
                // slot. Pens whose slot falls outside m_ptPrevMultiPen are ignored.
                round = who + 1;		// from 0->1, or 1->2

                if (round >= m_ptPrevMultiPen.Length)
                {
                    return;
                }

                // The raw screen position is kept per slot. ProcessHIKey compares these X values
                // to decide which slot a pen tool message belongs to.
                m_ptPrevMultiPen[round].X = x;
                m_ptPrevMultiPen[round].Y = y;

                Point p = new Point(x, y);
                ScreenToClient(tracePanel.Handle, ref p);
                // The flags are checked in the order down (0x0002), up (0x0004), then move
                // (0x0001). Only the first flag that is set is dispatched, as a left-button event
                // in tracePanel client coordinates.
                if ((msg & 0x0002) != 0)
                {
                    MouseEventArgs vcIpp = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
                    tracePanel_MouseDown_Orig(tracePanel, vcIpp, round);
                }
                else if ((msg & 0x0004) != 0)
                {
                    MouseEventArgs vcIpp = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
                    tracePanel_MouseUp_Orig(tracePanel, vcIpp, round);
                }
                else if ((msg & 0x0001) != 0)
                {
                    MouseEventArgs vcIpp = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
                    tracePanel_MouseMove_Orig(tracePanel, vcIpp, round);
                }
            }
			else if (m.Msg == 1124)	// word import
			{
				m_bRamble = false;
				// For message 1124, a WParam of 0 inserts a new page before importing and a WParam
				// of 1 imports onto the current page. LParam decides between reading clipboard
				// text as SVG and pasting the current selection.
				if (m.WParam.ToInt32() == 0)
				{
					this.ToolBarUpInsertPage();
					m_dataClipboard = Clipboard.GetDataObject();

					if (m.LParam != IntPtr.Zero)
					{
						this.traceBookDoc.m_bIsDirty = true;
						string szSvg = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
						// Clipboard text of five characters or fewer is skipped, but the document
						// is still marked dirty and the view is still refreshed.
						if ( (szSvg != null) && (szSvg.Length > 5) )
						{
							traceBookDoc.DocAddSvgImageEle(szSvg);
						}
                        tracePanel.Refresh();
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                        MakeThumbnailImage();
                    }
					else // for cut or copy svg
					{
						// On the paste route, the selections of all four slots (0 to 3) are
						// cleared afterward.
						this.pasteSelSvgs();
						for (round = 0; round < 4; round++)
						{
							this.tracePanel.ResetSelectObjects(round);
						}
					}
				}
				else if (m.WParam.ToInt32() == 1)
				{
					m_dataClipboard = Clipboard.GetDataObject();
					if (m.LParam.ToInt32() > 0)
					{
						this.traceBookDoc.m_bIsDirty = true;
						string szSvg = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
						if ( (szSvg != null) && (szSvg.Length > 5) )
						{
							traceBookDoc.DocAddSvgImageEle(szSvg);
						}
                        tracePanel.Refresh();
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                        MakeThumbnailImage();
					}
					else // for cut or copy svg
					{
						this.pasteSelSvgs();
						for (round = 0; round < 4; round++)
						{
							this.tracePanel.ResetSelectObjects(round);
						}
					}
				}
				// Both import routes end by cleaning up the clipboard and pulling this window to
				// the front.
				cleanupClipboard();
				SwitchToThisWindow(this.Handle, true);
			}
			else if (m.Msg == 1126)
			{
				this.m_bRamble = false;
				LoadTemplate();
            }
            else if ((m.Msg >= 1225 && m.Msg <= 1228) ||
                     (m.Msg >= 1275 && m.Msg <= 1278) ||
                     m.Msg == 1224 ||
                     m.Msg == 1274 ||
                     m.Msg == 1229 ||
                     m.Msg == 1279 ||
                     m.Msg == 1236 ||
                     m.Msg == 1286 ||
					 m.Msg == 2250 ||
					 m.Msg == 2251)
			{
                // All pen tool messages, including 2250 and 2251, are handed to ProcessHIKey and
                // do not reach base.WndProc.
                ProcessHIKey(m);
            }
			else if (m.Msg == 1230)
			{
				this.m_bRamble = false;
				ToolBarUpScreenShade();
			}
			else if (m.Msg == 1231)
			{
				this.m_bRamble = false;
				ToolBarUpSpotLight();
			}
			else if (m.Msg == 1232)
			{
				this.m_bRamble = false;
				ToolBarUpScreenCapture();
			}
			else if (m.Msg == 1233)
			{
				startSwapMouseButton();
			}
                
            else if (m.Msg == 1324)
            {
                // Message 1324 is forwarded unchanged to the panel's media player, and message
                // 1524 is swallowed.
                tracePanel.m_MultiMediaPlayer.MessageLoop(ref m);
                
            }
            else if (m.Msg == 1524)
            {
            }
            else if (m.Msg == 1624)
            {
                //如果已经打开文件则，不进行文件打开操作

                string tmpPath = "";
                // Message 1624 loads a document and template named by the string value File under
                // a key in the current user's registry. The load is skipped entirely if the
                // document or template already has content.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really\JT");
                object val = rk.GetValue("File");
                rk.Close();
                if (val != null)
                {
                    tmpPath = (string)val;
                }
                if (traceBookDoc.m_SvgList.Count > 0 ||
                    traceBookTemple.m_templeSvgList.Count > 0 ||
                    traceBookTemple.m_picElementList.Count > 0)
                    return;

                // add for show TangencePlayer
                this.Cursor = Cursors.WaitCursor;
                // The form is made fully opaque, topmost and visible. Then the window whose handle
                // is stored as HWND under another registry key is hidden, since ShowWindow with 0
                // means SW_HIDE.
                this.Opacity = 1;
                this.TopMost = true;
                this.Show();
                BringWindowToTop(this.Handle);
                rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really\JTPlayer");
                val = rk.GetValue("HWND");
                rk.Close();
                if (val != null)
                {
                    ShowWindow((IntPtr)(int)val, 0);
                } 

                bool bFlag = false;
                // The .TBK file is looked for in the startup folder, with the extension added to
                // the registry name.
                if ((tmpPath.Length > 0) && File.Exists(Application.StartupPath + "\\" + tmpPath + ".TBK"))
                {
                    bFlag = true;
                    string strFilename = Application.StartupPath + "\\" + tmpPath + ".TBK";
                    if (traceBookDoc != null)
                    {
                        ClearSvg();
                        traceBookDoc.OpenDocument(strFilename);
                         
                        int totalPageNumber = traceBookDoc.m_SvgList.Count;
                        if (totalPageNumber > 0)
                        {
                            int i;
                            // Each page in turn becomes the current page, so that
                            // CreateThumbnailImage(i) renders it. The previous page's animation is
                            // stopped before the next page's animation starts.
                            for (i = 0; i < totalPageNumber; i++)
                            {
                                //呈现doc页面文件
                                if (this.traceBookDoc.m_svg != null)
                                {
                                    this.traceBookDoc.m_svg.StopAnimatorImage();
                                }
                                this.traceBookDoc.m_svg = (SvgDoc)traceBookDoc.m_SvgList[i];
                                this.traceBookDoc.m_svg.StartAnimatorImage();
                                this.traceBookDoc.m_nSvgIndex = i;
                                this.traceBookDoc.m_parentSvgEle = traceBookDoc.m_svg.GetSvgTopGroup();
                                this.traceBookDoc.m_parentBackSvgEle = traceBookDoc.m_svg.GetSvgBottomGroup();

                                //生成缩略图
                                this.CreateThumbnailImage(i);

                            }
                            //保存总页数
                            this.m_nTotalSvg = totalPageNumber;
                            // After the loop the last page is still current. SetCurSvg(0) moves
                            // back to the first page, and the index and view are updated only if
                            // that call succeeds.
                            int j = 0;
                            //认当前页设置为第一页
                            if (traceBookDoc.SetCurSvg(j))
                            {
                                this.m_nIndexSvg = j;
                                tracePanel.Refresh();
                            }
                        }
                    }
                }
                // The template loads even when no .TBK exists. In that case an empty document is
                // created first, if it has no pages, so the template has a page to sit under.
                if ((tmpPath.Length > 0) && File.Exists(Application.StartupPath + "\\" + tmpPath + ".TGK"))
                {
                    // 模板中有图片查询并加载
                    if (!bFlag)//为真则表示文档中加载过
                    {
                        if (traceBookDoc.m_SvgList.Count == 0)
                            New();
                    }

                    string strFilename = Application.StartupPath + "\\" + tmpPath + ".TGK";
                        
                    if (traceBookTemple != null)
                    {
                        traceBookTemple.ClearTemplePic();
                        ClearTemplePicSvg();
                        // Example: a template with 3 pages gives m_nTempleTotalSvg 3 and
                        // m_nTempleIndexSvg 2, the index of the last page.
                        int totalPageNumber = 0;
                        traceBookTemple.OpenDocument(strFilename);
                        
                        totalPageNumber = traceBookTemple.m_templeSvgList.Count;
                        if (totalPageNumber > 0)
                        {
                            int i;
                            for (i = 0; i < totalPageNumber; i++)
                            {
                                //呈现doc页面文件
                                this.traceBookTemple.m_templeSvg = (SvgDoc)traceBookTemple.m_templeSvgList[i];
                                this.traceBookTemple.m_templeParentSvgEle = traceBookTemple.m_templeSvg.GetSvgTopGroup();
                                this.traceBookTemple.m_templeBackParentSvgEle = traceBookTemple.m_templeSvg.GetSvgBottomGroup();

                                //生成模板缩略图
                                CreateTempleImage(i);

                            }
                            //保存总页数
                            m_nTempleIndexSvg = totalPageNumber - 1;
                            m_nTempleTotalSvg = totalPageNumber;
                        }
                    }

                }
                // Topmost is cleared only after the window is maximized, raised and repainted, so
                // it stays in front while loading and can be covered afterward.
                this.Cursor = Cursors.Default;
                WindowState = FormWindowState.Maximized;
                BringWindowToTop(this.Handle);

                this.Refresh();
                this.TopMost = false;
            }
            else if (m.Msg == 1724)
            {
                // For message 1724, the m_bTrafficVersion build goes through its exit button
                // handler. Otherwise the application exits only when slot 0's view state is 0.
                if (m_bTrafficVersion)
                {
                    this.OnTBExitBtnClick();
                }
                else
                {
                    if ((int)this.tracePanel.m_ViewState[0] == 0)		// dispatch mode
					{
						Application.Exit();
					}
				}
			}
            else if (m.Msg == 0x0219)	// process DEVICE CHANGE monitor message
            {
                {
                    // WM_DEVICECHANGE does not act at once. It re-arms a 500 ms timer, so a burst
                    // of device messages leads to one check after they settle.
                    timerDeviceState.Interval = 500;
                    timerDeviceState.Enabled = true;
                }
            }
            else if (m.Msg == 0x0006)
            {
            }
            else
            {
                // Only messages not matched above reach the default handling. That includes the
                // form commands from the first chain that did not return, while WM_ACTIVATE
                // (0x0006) is consumed without it.
                base.WndProc(ref m);
            }

		}

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // On WM_KEYDOWN, arrow keys are mapped to the panel's codes 4 to 7. Because keyData
            // includes modifier bits, an arrow pressed with Shift or Ctrl does not match these
            // cases. The key still goes on to base handling afterward.
            if (msg.Msg == 0x0100)
            {
                switch (keyData)
                {
                    case Keys.Up:
                        this.tracePanel.ProcessArrow(4);
                        break;

                    case Keys.Down:
                        this.tracePanel.ProcessArrow(5);
                        break;

                    case Keys.Left:
                        this.tracePanel.ProcessArrow(6);
                        break;

                    case Keys.Right:
                        this.tracePanel.ProcessArrow(7);
                        break;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This override only delegates, so it behaves exactly like the base implementation.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            return base.PreProcessMessage(ref msg);
        }
    }
}
