/*
 * Places a file on the whiteboard panel according to its extension. Images become SVG image
 * elements on the current page, Flash movies play in an embedded player, and video and audio
 * become linked SVG elements with media playback. Lesson files open, convert or insert whole
 * documents, and any other file is handed to the shell. Incoming screen points are converted to
 * panel client coordinates first. Entry points that may be called from other threads re-enter
 * themselves on the UI thread through Invoke. Linked media are reported outward through the
 * ObjectAdded and ObjectRemoved events, whose handler lists are updated with compare-and-swap
 * loops.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources; 
using SVGLib;
using FenmeNo.BBT.Client.UI;
using System.Globalization;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.TBTAgent;
namespace TraceBook
{
    /// <summary>
    /// TracePanel 班班通白板业务相关的自定义控件
    /// 拥有TraceBookDoc，以及相关绘图与白板业务的方法、事件
    /// </summary>
    public partial class TracePanel : Panel,ITRACEPanel
    {
        #region 绘图控制码


        /// <summary>
        /// Each recognition range value occupies its own bit, so several can be combined with |
        /// into one mask.
        /// </summary>
        public static uint RECOG_RANGE_NUMBER = 0x0001;
        public static uint RECOG_RANGE_UPPERCASE = 0x0002;
        public static uint RECOG_RANGE_LOWERCASE = 0x0004;
        public static uint RECOG_RANGE_INTERPUNCTION = 0x0008;
        public static uint RECOG_RANGE_GESTURE = 0x0010;
        public static uint RECOG_RANGE_ADAPTATION = 0x10000000;
        /// <summary>
        /// Upper and lower case combined: 0x0002 | 0x0004 = 0x0006. Static initializers run in
        /// textual order, so this must stay above RECOG_RANGE_ALL, which reads it.
        /// </summary>
        public static uint RECOG_RANGE_SYMBOL = RECOG_RANGE_UPPERCASE | RECOG_RANGE_LOWERCASE;
        /// <summary>
        /// Every range bit above OR-ed together: 0x0001 | 0x0006 | 0x0008 | 0x0010 | 0x10000000 =
        /// 0x1000001F. If this line moved above RECOG_RANGE_SYMBOL, that field would still be 0
        /// when read here.
        /// </summary>
        public static uint RECOG_RANGE_ALL = RECOG_RANGE_NUMBER | RECOG_RANGE_SYMBOL | RECOG_RANGE_INTERPUNCTION | RECOG_RANGE_GESTURE | RECOG_RANGE_ADAPTATION;
        public static uint DG_GESTURE_NUM = 36;
        public static uint DG_ZERO = 0;
        public static uint DG_SPACE = 0x20;
        public static uint DG_ENTER = (uint)0x0d;
        public static uint DG_BACKSPACE = 0x08;
        public static uint DG_DELETE = 30;
        public struct jtWordsModelRecResult
        {
            public ushort wWords;
            public uint dwDis;
        }
         /// <summary>
        /// 枚举:手写消息,共7种类型
        /// </summary>
        public enum HZPARAM
        {
            /// <summary>
            /// Members take consecutive values from 0, so PARAM_LANGUAGE is 6. Inserting or
            /// reordering members changes the number of every later member.
            /// </summary>
            PARAM_CANDNUMB = 0,
            PARAM_RECORANG,
            PARAM_DISPCODE,
            PARAM_FULLHALF,
            PARAM_DEFGESTURE,
            PARAM_SPEEDUP,
            PARAM_LANGUAGE
        }
        /// <summary>
        /// 枚举:手写语言
        /// </summary>
        public enum HWRECOG_LANUAGE
        {
                HWRECOG_LANUAGE_SIMPLIFIED_CHINESE,      //简体中文
                HWRECOG_LANUAGE_TRADITIONAL_CHINESE,    //繁体中文
                HWRECOG_LANUAGE_ENGLISH,                                 //英文
                HWRECOG_LANUAGE_PORTUGUESE,                         //葡萄牙文
                HWRECOG_LANUAGE_GESTURE,           		      //手势
                HWRECOG_LANUAGE_DEFAULT
        }
        /// <summary>
        /// 结构体:分词
        /// </summary>
		public struct jtSplitCharRect
		{
			public short left;
			public short top;
			public short right;
			public short bottom;
		}
        public struct jtSplitCharBox
        {
            public TracePanel.jtSplitCharRect CB_bound;
            public byte IsMerged;// if it's merged by singleCharBoxMerge
            public int nPos;// if it's merged by singleCharBoxMerge,its nPos = CB_bound.left
            public int nstrIdxFirst;//start index of boxes,each box may have several strokes
            public int nstrIdxLast;//end index  of boxes
            public int nstrNum;//total number of boxes
        }
        public enum HWRLanguage:int
        { 
            /// <summary>
            /// Numbered consecutively from 0, so HWR_LANGUAGE_UYGHUR is 32. Each member's numeric
            /// value depends on its position in the list.
            /// </summary>
            HWR_LANGUAGE_BELORUSSIAN=0,    //白俄罗斯语
            HWR_LANGUAGE_BULGARIAN,         //保加利亚语
            HWR_LANGUAGE_CROATIAN,            //克罗地亚语
            HWR_LANGUAGE_CZECHISH,            //捷克语
            HWR_LANGUAGE_DENISH,              //丹麦语
            HWR_LANGUAGE_DUTCH,              //荷兰语
            HWR_LANGUAGE_ENGLISH,            //英语
            HWR_LANGUAGE_ESTONIAN,            //爱沙尼亚语
            HWR_LANGUAGE_FINNISH,             //芬兰语
            HWR_LANGUAGE_FRENCH,               //法语
            HWR_LANGUAGE_GERMAN,              //德语
            HWR_LANGUAGE_GREEK,               //希腊语
            HWR_LANGUAGE_HUNGARIAN,          //匈牙利语
            HWR_LANGUAGE_IRISH,               //爱尔兰语
            HWR_LANGUAGE_ITALIAN,             //意大利语
            HWR_LANGUAGE_LATVIAN,             //拉脱维亚语
            HWR_LANGUAGE_LITHUANIAN,          //立陶宛语
            HWR_LANGUAGE_LUXEMBURG,           //卢森堡语
            HWR_LANGUAGE_MALTESE,             //马耳他语
            HWR_LANGUAGE_NORWEGIAN,           //挪威语
            HWR_LANGUAGE_POLISH,              //波兰语
            HWR_LANGUAGE_PORTUGUESE,          //葡萄牙语
            HWR_LANGUAGE_ROMANIAN,            //罗马尼亚语
            HWR_LANGUAGE_RUSSIAN,              //俄语
            HWR_LANGUAGE_SLOVAKIAN,           //斯洛伐克语
            HWR_LANGUAGE_SLOVENIAN,           //斯洛文尼亚语
            HWR_LANGUAGE_SPANISH,             //西班牙语
            HWR_LANGUAGE_SWEDISH,              //瑞典语
            HWR_LANGUAGE_TURKISH,              //土耳其语
            HWR_LANGUAGE_UKRAINIAN,            //乌克兰语
            HWR_LANGUAGE_VIETNAMESE,          //越南语
            HWR_LANGUAGE_ARABIC,               //阿拉伯语
            HWR_LANGUAGE_UYGHUR                 //维吾尔语
        };  
      
        /// <summary>
        /// 枚举:操作模式
        /// </summary>
        public enum OperationMode
        {
               /// <summary>
               /// STATE_IDLE is pinned to 0 and the rest follow in order, up to STATE_MATHTOOL at
               /// 10.
               /// </summary>
               STATE_IDLE=0,
               STATE_SELECT,
               STATE_PAN,
               STATE_STRETCH,
               STATE_ROTATE,
               STATE_OCR,
               STATE_ROTATECENTER,  
               STATE_SIZEWE,
               STATE_SIZENS,
               STATE_DRAGHOTPOINT,
               STATE_MATHTOOL 
        };
        #endregion

        /// <summary>
        /// 添加资源
        /// 统一定义班班通资源为：视频、音频、图片、FLASH
        /// </summary>
        /// <param name="str_Path">资源路径</param>
        /// <param name="size">大小</param>
        /// <param name="location">位置</param>
        public void AddResources(string str_Path, Size size, Point location)
        {
            // The incoming location is in screen coordinates and is converted to panel client
            // coordinates, on the UI thread if needed. Elements and players are placed at the
            // client point. The video branch also passes the unconverted screen point to
            // XunHuanSvgSearch.
            Point ptLocation = SetPointToClient(location);
            try
            {
                string file = str_Path.Substring(str_Path.IndexOf(Path.DirectorySeparatorChar));
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            // An empty path, or a path to a file that does not exist, ends the call without any
            // feedback.
            if (str_Path == null || str_Path.Length <= 0)
            {
                return;
            }
            if (!File.Exists(str_Path))
            {
                return;
            }
            // Image extensions are compared on the lower-cased path, so any letter case matches.
            if (str_Path.ToLower().EndsWith(".png")
                || str_Path.ToLower().EndsWith(".jpeg")
                || str_Path.ToLower().EndsWith(".jpg")
                || str_Path.ToLower().EndsWith(".gif")
                || str_Path.ToLower().EndsWith(".bmp")
                || str_Path.ToLower().EndsWith(".emf")
                || str_Path.ToLower().EndsWith(".wmf")
                )
            {
                // A negative return from DocAddSvgImageEle is treated as failure. Only on success
                // is the panel repainted, the document flagged as modified and toolbox button 1
                // enabled.
                if(this.m_docTraceBook != null && m_docTraceBook.DocAddSvgImageEle(str_Path,ptLocation.X,ptLocation.Y) >= 0)
                {
                    this.Invalidate();
                    this.m_mainForm.traceBookDoc.m_bIsDirty = true;
                    m_mainForm.toolBox.EnableButton(1, true);
                }


            }
            else if(str_Path.EndsWith(".swf")||str_Path.EndsWith(".SWF"))
            {
                // The Flash player control is parented to this panel, stretched to the full panel
                // size, placed at the client point and started from frame 0.
                this.Controls.Add(this.m_FlashPlayer);
                this.m_FlashPlayer.axShockwaveFlash1.Movie = str_Path;
                this.m_FlashPlayer.axShockwaveFlash1.EmbedMovie = false;
                this.m_FlashPlayer.Width = this.Width;
                this.m_FlashPlayer.Height = this.Height;
                this.m_FlashPlayer.Location = ptLocation;
                this.m_FlashPlayer.Show();
                this.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                this.m_FlashPlayer.axShockwaveFlash1.GotoFrame(0);
                this.m_FlashPlayer.axShockwaveFlash1.Play();

            }
            else if (str_Path.EndsWith(".wmv")
                || str_Path.EndsWith(".WMV")
                || str_Path.EndsWith(".avi")
                || str_Path.EndsWith(".AVI")
                || str_Path.EndsWith(".dat")
                || str_Path.EndsWith(".DAT")
                || str_Path.EndsWith(".mpg")
                || str_Path.EndsWith(".MPG")
                || str_Path.EndsWith(".asf")
                || str_Path.EndsWith(".ASF")
                || str_Path.EndsWith(".mp4")
                 || str_Path.EndsWith(".mp4")
                 || str_Path.ToLower().EndsWith(".rmvb")
                 || str_Path.ToLower().EndsWith(".mkv")
                )
            {
                int svgPage = 0;
                this.m_docTraceBook.XunHuanSvgSearch(location, ref svgPage);
                // 向当前页添加视频Svg元素
                int svgIndex = this.m_docTraceBook.DocAddSvgEle(ptLocation, size, 2);
                SvgElement ve = this.m_docTraceBook.m_svg.GetSvgElement(svgIndex);
                // The path is stored as the element's link target, and the ObjectAdded handlers
                // receive the stored value read back from the element.
                ve.SetLinkTarget(str_Path);
                if (!string.IsNullOrEmpty(ve.GetLinkTarget()) && d != null)
                {
                    d(this, ve.GetLinkTarget());
                }
                // The media player is bound to the new element and to the same rectangle, then
                // sent command 1. Refresh repaints synchronously before the document is flagged as
                // modified.
                this.m_MultiMediaPlayer.SetupVideoWithRect(ve, str_Path, ptLocation.X, ptLocation.Y, size.Width, size.Height);
                this.m_MultiMediaPlayer.Command(1);
                this.Refresh();
                this.m_mainForm.traceBookDoc.m_bIsDirty = true;
                m_mainForm.toolBox.EnableButton(1, true);
            }
            else if (str_Path.ToLower().EndsWith(".wav")
                    || str_Path.ToLower().EndsWith(".mp3")
                    || str_Path.ToLower().EndsWith(".mid"))
            {
                // Audio gets a fixed 100 by 75 element of type 1, the value of resourcetype.Audio;
                // the caller's size is not used in this branch.
                int svgIndex = this.m_docTraceBook.DocAddSvgEle(ptLocation, new Size(100,75), 1);
                SvgElement svge = this.m_docTraceBook.m_svg.GetSvgElement(svgIndex);
                // The dialog's LinkAdded and LinkRemoved events are forwarded to this panel's
                // ObjectAdded and ObjectRemoved handlers, so links changed inside the dialog are
                // reported as well.
                SetVoice setVoiceLink = new SetVoice(str_Path, this.m_mainForm);
                setVoiceLink.LinkAdded += m_mainForm_LinkAdded;
                setVoiceLink.LinkRemoved += m_mainForm_LinkRemoved;
                // The dialog's player is reset and loaded with the file so that its Length can
                // supply the default stop time.
                setVoiceLink.m_MultiMediaPlayer.Cleanup();
                setVoiceLink.m_MultiMediaPlayer.Setup(str_Path);
                setVoiceLink.SetVoiceTarget(str_Path);
                // The zero start time is built with the current culture's decimal separator, for
                // example "0,0" under a comma culture. This matches the separator used for the
                // stop time on the next line.
                setVoiceLink.SetStartTime("0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
                setVoiceLink.SetStopTime(setVoiceLink.m_MultiMediaPlayer.Length().ToString(NumberFormatInfo.CurrentInfo));
                // Only an OK result with an existing element applies the dialog's values. In every
                // case the dialog is disposed afterwards.
                if (setVoiceLink.ShowDialog() == DialogResult.OK && svge != null)
                {
                    svge.SetVoice(setVoiceLink.getVoice());
                    svge.SetVoiceStart(setVoiceLink.GetStartTime().ToString(MainForm.localFormatProvider));
                    svge.SetVoiceStop(setVoiceLink.GetStopTime().ToString(MainForm.localFormatProvider));
                   
                    // An empty voice reports the original path through ObjectRemoved. A non-empty
                    // voice, which may differ from str_Path, is reported through ObjectAdded.
                    if (string.IsNullOrEmpty(setVoiceLink.getVoice()) && !string.IsNullOrEmpty(str_Path))
                    {
                        if(f!=null)
                        {
                            f(this, str_Path);
                        }
                    }
                    else if(!string.IsNullOrEmpty(setVoiceLink.getVoice()))
                    {
                        if (d != null)
                        {
                            d(this, setVoiceLink.getVoice());
                        }
                    }

                    this.Refresh();
                    this.m_mainForm.traceBookDoc.m_bIsDirty = true;
                    m_mainForm.toolBox.EnableButton(1, true);
                }
                setVoiceLink.Dispose();

            }
            else if (str_Path.ToLower().EndsWith(".tgk"))
            {
                // Files with this extension are passed whole to the template component and are not
                // placed on the page.
                this.m_mainForm.traceBookTemple.InsertDocument(str_Path);
            }
            else if (str_Path.ToLower().EndsWith(".tbk") ||
                    str_Path.ToLower().EndsWith(".tbt"))
            {
                // 打开班班通tbt/tbk文件
                if (str_Path.ToLower().EndsWith(".tbk"))
                {
                    // For .tbk, the companion .tbt name is the file's base name, with its leading
                    // backslash, under the directory manager's TBT folder. For C:\a\lesson.tbk the
                    // last backslash is at 4 and the last dot at 11. Substring(4, 7) then gives
                    // \lesson, so the TBT path ends in \lesson.tbt.
                    ApplicationCache.Instance.CurrentTBKFile = str_Path;
                    string tbtDocName = str_Path.Substring(str_Path.LastIndexOf("\\"), str_Path.LastIndexOf(".")-str_Path.LastIndexOf("\\")) + ".tbt";
                    ApplicationCache.Instance.CurrentTBTFile = ApplicationCache.Instance.DirectoryManager.TBTFilePath+tbtDocName;

                    OpenTBK(str_Path);
                }
                else
                {
                    // For .tbt, the companion .tbk sits beside it with only the extension swapped.
                    // parseTBT builds that file and returns null on failure, in which case nothing
                    // is opened.
                    ApplicationCache.Instance.CurrentTBTFile = str_Path;
                    ApplicationCache.Instance.CurrentTBKFile = str_Path.Substring(0, str_Path.LastIndexOf(".")) + ".tbk";
                    string tbkFileName = parseTBT(str_Path);
                   
                    if (tbkFileName != null)
                        OpenTBK(tbkFileName);
                }
                 
            }
            else
            {
                // Executables on OS version 5.3 or later are started with the runas verb, which
                // requests elevation. Every other file, and executables on older versions, use the
                // default verb for the file type.
                Version v = System.Environment.OSVersion.Version;
                if (str_Path.ToLower().EndsWith(".exe") && (v.Major > 5 || (v.Major == 5 && v.Minor >= 3)))
                {
                    ShellExecute(IntPtr.Zero, "runas", str_Path, "", "", 5);
                }
                else
                {
                    ShellExecute(IntPtr.Zero, null, str_Path, "", "", 5);
                }
            }
        }

        /// <summary>
        /// 班班通面板左上角的坐标
        /// 考虑到MainForm内部包含班班通面板容器，所以考虑计算其坐标
        /// </summary>
        public Point PanelLocation
        {
            get
            {
                // Location is relative to the parent's client area, so the parent converts it to
                // screen coordinates; the panel must have a parent when this is read.
                return this.Parent.PointToScreen(this.Location);
            }
        }

        /// <summary>
        /// 返回班班通桌面的中心点的绝对坐标
        /// </summary>
        public Point PanelCenter
        {
            get
            {
                // PanelLocation is evaluated twice, once per axis. For a panel at screen (100, 50)
                // with size 800 by 600, the result is (500, 350).
                int middlepointx = PanelLocation.X + this.Width / 2;
                int middlepointy = PanelLocation.Y + this.Height / 2;
                return new Point(middlepointx, middlepointy);
            }
        }

        #region ITracePanel 成员

        # region 字段
        /// <summary>
        /// 委托
        /// </summary>
        private delegate void DrawObjectdelegate(string file, Point location, Size size);
        #endregion

        /// <summary>
        /// 在播放区绘制指定文件
        /// </summary>
        /// <param name="file">文件路径</param>
        /// <param name="location">绘制起点</param>
        /// <param name="size">绘制尺寸</param>
        public void DrawObject(string file, Point location, Size size)
        {
            // Calls from other threads are marshalled to the UI thread with a blocking Invoke that
            // re-enters this method, so AddResources always runs on the UI thread.
            if (this.InvokeRequired)
            {
                DrawObjectdelegate obj = new DrawObjectdelegate(DrawObject);
                this.Invoke(obj, new object[] { file, location, size });
                return;
            }
            AddResources(file, size, location);

        }

        /// <summary>
        /// 添加链接资源
        /// </summary>
        public event TRACEPanelObjectDrawingEventHandler ObjectAdded
        {
            add
            {
                // To subscribe without a lock, the handler is combined into a snapshot of the list
                // and published with CompareExchange. If another thread replaced the list in
                // between, current differs from the snapshot and the loop retries on the newer
                // list.
                TRACEPanelObjectDrawingEventHandler current = d;
                TRACEPanelObjectDrawingEventHandler previous;
                do
                {
                    previous = current;
                    TRACEPanelObjectDrawingEventHandler value2 = (TRACEPanelObjectDrawingEventHandler)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref d, value2, previous);
                }
                while ((object)current != (object)previous);
            }
            remove
            {
                TRACEPanelObjectDrawingEventHandler current = d;
                TRACEPanelObjectDrawingEventHandler previous;
                do
                {
                    previous = current;
                    // Same retry loop as add, but using Delegate.Remove. Removing a handler that
                    // is not subscribed leaves the list unchanged.
                    TRACEPanelObjectDrawingEventHandler value2 = (TRACEPanelObjectDrawingEventHandler)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref d, value2, previous);
                }
                while ((object)current != (object)previous);
            }
        }

        /// <summary>
        /// 移除链接资源
        /// </summary>
        public event TRACEPanelObjectDrawingEventHandler ObjectRemoved
        {
            add
            {
                // Same compare-and-swap pattern as ObjectAdded, applied to the ObjectRemoved
                // handler list.
                TRACEPanelObjectDrawingEventHandler current = f;
                TRACEPanelObjectDrawingEventHandler obj;
                do
                {
                    obj = current;
                    TRACEPanelObjectDrawingEventHandler objnew = (TRACEPanelObjectDrawingEventHandler)System.Delegate.Combine(obj, value);
                    current = System.Threading.Interlocked.CompareExchange(ref f, objnew, obj);
                }
                while ((object)current != (object)obj);
            }
            remove
            {
                TRACEPanelObjectDrawingEventHandler current = f;
                TRACEPanelObjectDrawingEventHandler obj;
                do
                {
                    obj = current;
                    TRACEPanelObjectDrawingEventHandler objnew = (TRACEPanelObjectDrawingEventHandler)System.Delegate.Remove(obj, value);
                    current = System.Threading.Interlocked.CompareExchange(ref f, objnew, obj);
                }
                while ((object)current != (object)obj);
            }
        }

        /// <summary>
        /// 判断文件是否已经插入
        /// </summary>
        public bool Exists(string filePath)
        {
            // Null or empty paths are never reported as inserted.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            bool isExsit = false;
            // Scans every page, but only the direct children of each page's top group. Elements
            // nested deeper, or in the bottom group, are not compared.
            for (int i = 0; i < this.m_docTraceBook.m_SvgList.Count; ++i)
            {
                SvgDoc doc = (SvgDoc)m_docTraceBook.m_SvgList[i];
                SvgGroup tgSvg = doc.GetSvgTopGroup();
                if (tgSvg != null)
                {
                    SvgElement child = tgSvg.getChild();
                    for (; child != null; child = child.getNext())
                    {
                        // A match on either the link target or the voice path counts. The scan
                        // continues after a match, and the result stays true.
                        if (child.GetLinkTarget() == filePath || child.GetVoice() == filePath)
                        {
                            isExsit = true;
                        }
                    }
                }

            }
            return isExsit;
        }
        private delegate void SaveToTBKdelegate(string tbkFile);
        /// <summary>
        /// Svg数据保存成当前所映射的班班通课件
        /// </summary>
        /// <param name="tbkFile">当前映射的tbk课件路径</param>
        public void SaveToTBK(string tbkFile)
        {
            // Marshalled to the UI thread like DrawObject. The document's file name and dirty flag
            // are set before MainForm.Save runs.
            if (this.InvokeRequired)
            {
                SaveToTBKdelegate save = new SaveToTBKdelegate(SaveToTBK);
                this.Invoke(save, new object[] { tbkFile });
                return;
            }
            this.m_mainForm.traceBookDoc.m_sFileName = tbkFile;
            this.m_mainForm.traceBookDoc.m_bIsDirty = true;
            (this.m_mainForm).Save();
        }

        /// <summary>
        /// 打开课件
        /// </summary>
        private delegate void OpenTBKdelegate(string tbkFile);
        public void OpenTBK(string tbkFile)
        {
            if (this.InvokeRequired)
            {
                OpenTBKdelegate tbk = new OpenTBKdelegate(OpenTBK);
                this.Invoke(tbk, new object[] { tbkFile });
                return;
            }


            // ClearSvg runs before opening, whether or not OpenDocument then succeeds.
            this.m_mainForm.ClearSvg();

            if (this.m_docTraceBook != null)
            {
                if (this.m_docTraceBook.OpenDocument(tbkFile))
                {
                    int nSvgCount = this.m_docTraceBook.m_SvgList.Count;
                    if (nSvgCount > 0)
                    {
                        // Each page in turn becomes the current page. The previous page's image
                        // animation is stopped, the new one is started, and the page's index and
                        // top and bottom groups are set before its thumbnail is made.
                        for (int i = 0; i < nSvgCount; ++i)
                        {
                            if (this.m_docTraceBook.m_svg != null)
                            {
                                this.m_docTraceBook.m_svg.StopAnimatorImage();
                            }
                            this.m_docTraceBook.m_svg = (SvgDoc)this.m_docTraceBook.m_SvgList[i];
                            this.m_docTraceBook.m_svg.StartAnimatorImage();
                            this.m_docTraceBook.m_nSvgIndex = i;
                            this.m_docTraceBook.m_parentSvgEle = this.m_docTraceBook.m_svg.GetSvgTopGroup();
                            this.m_docTraceBook.m_parentBackSvgEle = this.m_docTraceBook.m_svg.GetSvgBottomGroup();
                            this.m_mainForm.CreateThumbnailImage(i);
                        }
                        // After the loop the last page is current. SetCurSvg(0) switches back to
                        // the first page, and only if that succeeds are the form's page index and
                        // the display updated.
                        this.m_mainForm.m_nTotalSvg = nSvgCount;
                        int nSaveSvgIndex = 0;
                        if (this.m_docTraceBook.SetCurSvg(nSaveSvgIndex))
                        {
                            this.m_mainForm.m_nIndexSvg = nSaveSvgIndex;
                            this.Refresh();
                        }
                    }
                    // The title and dirty flag are set even when the opened document has no pages.
                    this.m_mainForm.Text = MainForm.resource.GetString("book_name") + " -- " + tbkFile;
                    this.m_mainForm.traceBookDoc.m_bIsDirty = true;
                }
            }
        }

        /// <summary>
        /// 获得主窗体
        /// </summary>
        public IMainForm MainFormRef
        {
            get { return this.m_mainForm; }
        }

        void m_mainForm_LinkAdded(object sender, string filePath)
        {
            // Forwards with the original sender, so handlers see the dialog that raised the event
            // rather than this panel.
            if (this.d != null)
            {
                this.d(sender, filePath);
            }
        }

        void m_mainForm_LinkRemoved(object sender, string filePath)
        {
            if (this.f != null)
            {
                this.f(sender, filePath);
            }
        }

        #region ITRACEPanel Members

        /// <summary>
        /// These explicit interface members pass straight through to the control's own Height,
        /// Width, DragDrop and DragOver.
        /// </summary>
        int ITRACEPanel.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        int ITRACEPanel.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        event DragEventHandler ITRACEPanel.DragDrop
        {
            add
            {
                this.DragDrop += value;
            }
            remove
            {
                this.DragDrop -= value;
            }
        }
        event DragEventHandler ITRACEPanel.DragOver
        {
            add
            {
                this.DragOver += value;
            }
            remove
            {
                this.DragOver -= value;
            }
        }
        #endregion
      
        #endregion
        /// <summary>
        /// Audio is 1 and Video is 2, the same numbers AddResources passes to DocAddSvgEle as
        /// element types.
        /// </summary>
        public enum resourcetype { Audio = 1, Video = 2 };

        private static string parseTBT(string tbtFile)
        {
            // Because the method is static, the busy indicator is reached through the application
            // cache's explorer panel rather than this instance. HideCircle in finally runs on both
            // success and failure.
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            // Only the last extension is replaced: D:\x\a.tbt becomes D:\x\a.tbk.
            string tbkFileName = tbtFile.Substring(0, tbtFile.LastIndexOf(".")) + ".tbk";
            try
            {
                // Constructing the provider does the conversion, and its linked resource list
                // replaces the application's resource list. Any exception shows a message box and
                // yields null.
                TBTFileFormatProvider tbtProvider = new TBTFileFormatProvider(tbtFile, tbkFileName);
                ApplicationCache.Instance.ResourceManager.ResourceList = tbtProvider.LinkedResourceList;
            }
            catch 
            {
                MessageBox.Show("无法分析班班通课件！");
                return null;
            }
            finally
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            }
            return tbkFileName;
        }

        private delegate Point PointToClientdelegate(Point location);

        private Point SetPointToClient(Point location)
        {
            Point pointInClient = new Point();
            // Off the UI thread, the method re-invokes itself through Invoke and unboxes the
            // returned Point. On the UI thread it converts directly.
            if (this.InvokeRequired)
            {
                PointToClientdelegate tpc = new PointToClientdelegate(SetPointToClient);
                pointInClient  = (Point)this.Invoke(tpc, new object[] { location });
            }
            else
            {
                pointInClient = this.PointToClient(location);
            }
            
            return pointInClient;
        }
    }
}
