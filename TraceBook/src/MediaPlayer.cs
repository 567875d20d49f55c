/*
 * Plays a media file through a DirectShow filter graph, either audio only (Setup) or as video
 * drawn inside a WinForms panel (SetupVideoWithRect), with a strip of buttons and trackbars to
 * control it. A graph builder and an RGB24 sample grabber are made on first Init and made again by
 * every Cleanup, so one instance goes through Setup, playback commands and Cleanup over and over.
 * The graph posts its events to the main form as WM_GRAPHNOTIFY, and MessageLoop reads one event
 * per call. A one-second timer keeps the progress bar in step and runs the start/end loop. Frame
 * capture has two steps: PauseAndCaptureImage registers BufferCB, which copies one frame, turns it
 * into a Bitmap and pauses, and GetCapturedImage then waits for that result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DShowNET;
using SVGLib;

namespace TraceBook
{
	public class MediaPlayer : ISampleGrabberCB
	{
		// 图形事件通知消息
		private const int WM_GRAPHNOTIFY = 0x0400 + 300;
		// 通知主窗体进入编辑
		private const uint WM_MEDIA_EDIT = 0x0400 + 1000;

		/// <summary>
		/// The three window styles are passed to put_WindowStyle so the video window becomes a
		/// clipped child of panelVideoFrame.
		/// </summary>
		private const int WS_CHILD = 0x40000000;
		private const int WS_CLIPSIBLINGS = 0x04000000;
		private const int WS_CLIPCHILDREN = 0x02000000;

		/// <summary>
		/// This is the lowest IBasicAudio volume (silence); volumes run from here up to 0, which is
		/// full volume.
		/// </summary>
		private const int MUTE_VOLUME = -10000;
		/// <summary>
		/// The smallest width ArrangeController lets the controller strip have.
		/// </summary>
		private const int MIN_CONTROLLER_WIDTH = 460;

		/// <summary>
		/// Holds the progress percent before clamping, as cClock_Tick last computed it.
		/// </summary>
		private int m_nSum;
		private IGraphBuilder m_graphBuilder;
		private ISampleGrabber m_sampGrabber;
		private IBaseFilter m_baseGrabFlt;
		/// <summary>
		/// Frame format taken from the grabber's connected pin; OnCaptureDone reads its width and
		/// height.
		/// </summary>
		private VideoInfoHeader m_videoInfoHeader;
		/// <summary>
		/// m_bCapture asks BufferCB to keep the next frame, and m_bCaptureDone tells
		/// GetCapturedImage that the frame is ready.
		/// </summary>
		private bool m_bCapture;
		private bool m_bCaptureDone;
		/// <summary>
		/// Receives one raw frame from BufferCB; its size is set from the connected format in
		/// SetupVideoWithRect.
		/// </summary>
		private byte[] m_savedArray;
		private Image m_imageCurrent;
		/// <summary>
		/// Video rectangle as last set; Command(1) uses it to put the controller just below the
		/// video, and OnCaptureDone uses it to scale captures.
		/// </summary>
		private int m_Top;
		private int m_Left;
		private int m_Width;
		private int m_Height;
		/// <summary>
		/// The volume saved before muting, which Command(5) puts back when it unmutes.
		/// </summary>
		private int volumeValue;
		private int nowVolumeValue;
		private IFilterGraph m_objFilterGraph;
		private IBasicAudio m_objBasicAudio;
		private IVideoWindow m_objVideoWindow;
		private IMediaEventEx m_objMediaEventEx;
		private IMediaPosition m_objMediaPosition;
		private IMediaControl m_objMediaControl;
		private bool fPlaying;
		private bool fFullScreen;
		private bool bHaveVideo;
		private double StartTime;
		private double StopTime;
		private Form mainForm;
		private Panel panelVideoFrame;
		private Panel panelVideo;
		private SvgElement m_eleAttached;
		private Button Play;
		private Button Paus;
		private Button Into;
		private Button Back;
		private Button Volumn;
		private Button SPostion;
		private Button EPostion;
		private Button Edit;
		private TrackBar Voice;
		private Button Stop;
		private System.Windows.Forms.Timer cClock;
		private TrackBar Progress;
		public Panel panelMediaController;
		private bool bLoop;
		/// <summary>
		/// Set once a loop start is recorded, so the next EPostion_Click may take an end point.
		/// </summary>
		private bool bStartPositon;
		private double m_posStart;
		private double m_posEnd;
		private bool m_bCanCapture = true;

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

		/// <summary>
		/// With a panel given, it builds the controller, starts the timer and adds the controller
		/// strip to that panel; with null, no controls are made.
		/// </summary>
		public MediaPlayer(Form form, Panel panel) {
			mainForm = form;
			panelVideoFrame = panel;
			if (panel != null) {
				panelVideo = new Panel();
				panelVideo.Visible = false;
				panelVideo.SizeChanged += new EventHandler(panelVideo_SizeChanged);
				panelVideo.Parent = panelVideoFrame;
				bHaveVideo = true;
				InitializeComponent();
				cClock.Start();
				panel.Controls.Add(panelMediaController);
			}
		}

		/// <summary>
		/// A null panel also clears bHaveVideo, so IsPlayVideo and GetCapturedImage report that
		/// there is no video.
		/// </summary>
		public void SetVideoPanel(Panel panel) {
			if (panel != null) {
				panelVideoFrame = panel;
				bHaveVideo = true;
				return;
			}
			panelVideoFrame = null;
			bHaveVideo = false;
		}

		public void SetVideoRect(int left, int top, int width, int height) {
			if (panelVideoFrame != null && m_objVideoWindow != null) {
				m_objVideoWindow.SetWindowPosition(left, top, width, height);
			}
		}

		/// <summary>
		/// Reads one pending graph event without waiting (timeout 0) and frees its parameters. On
		/// playback complete it rewinds to 0 and pauses, which keeps the graph loaded for replay.
		/// Errors, such as having no event interface before Setup, are ignored.
		/// </summary>
		public void MessageLoop(ref Message m) {
			try {
				DsEvCode eventCode;
				int param1, param2;
				m_objMediaEventEx.GetEvent(out eventCode, out param1, out param2, 0);
				m_objMediaEventEx.FreeEventParams(eventCode, param1, param2);
				if (eventCode == DsEvCode.Complete) {
					m_objMediaPosition.put_CurrentPosition(0d);
					m_objMediaControl.Pause();
					if (fFullScreen) {
						fFullScreen = false;
					}
				}
			}
			catch (Exception) {
			}
		}

		public void OnTimedEvent() {
		}

		// 0:中止 1:播放 2:快进 3:后退 4:暂停 5:静音切换
		public void Command(int nCmd) {
			// Every command does nothing until a file has been set up.
			if (!fPlaying) {
				return;
			}
			if (nCmd == 0) {
				if (m_graphBuilder != null) {
					m_graphBuilder.Abort();
					Cleanup();
				}
				return;
			}
			// For video it shows the window and puts the controller below it. For audio only it
			// just runs, at volume 0, which is full volume.
			if (nCmd == 1) {
				if (m_eleAttached != null) {
					m_eleAttached.m_bEmbeddedPlaying = true;
				}
				if (m_objVideoWindow != null) {
					m_objVideoWindow.put_Visible(1);
					m_objMediaControl.Run();
					panelMediaController.Left = m_Left;
					panelMediaController.Top = m_Top + m_Height;
					panelMediaController.Width = m_Width;
					ArrangeController();
					panelMediaController.Visible = true;
					cClock.Start();
					return;
				}
				m_objMediaControl.Run();
				m_objBasicAudio.put_Volume(0);
				return;
			}
			if (nCmd == 2) {
				double duration;
				m_objMediaPosition.get_Duration(out duration);
				double position;
				m_objMediaPosition.get_CurrentPosition(out position);
				// Skips ahead by 1/60 of the length unless that would pass the end. With 120 s:
				// 100 s becomes 102 s, but 119 s is past 118 s and stays where it is.
				if (position < duration * 59d / 60d) {
					position += duration / 60d;
				}
				m_objMediaPosition.put_CurrentPosition(position);
				return;
			}
			if (nCmd == 3) {
				double duration;
				m_objMediaPosition.get_Duration(out duration);
				double position;
				m_objMediaPosition.get_CurrentPosition(out position);
				// Steps back 1/60 of the length only when at least that much has played. With 120
				// s, 1.5 s stays at 1.5 s.
				if (position >= duration / 60d) {
					position -= duration / 60d;
				}
				m_objMediaPosition.put_CurrentPosition(position);
				return;
			}
			if (nCmd == 4) {
				if (m_eleAttached != null) {
					m_eleAttached.m_bEmbeddedPlaying = false;
				}
				m_objMediaControl.Pause();
				return;
			}
			if (nCmd == 5) {
				m_objBasicAudio.get_Volume(out nowVolumeValue);
				// Toggles mute by reading the current volume: any value other than silence is
				// saved and replaced with silence, while silence gets the saved value back.
				if (nowVolumeValue != MUTE_VOLUME) {
					volumeValue = nowVolumeValue;
					m_objBasicAudio.put_Volume(MUTE_VOLUME);
					return;
				}
				m_objBasicAudio.put_Volume(volumeValue);
			}
		}

		// 控制条宽度不足时取最小宽度，再排列按钮和滑杆
		private void ArrangeController() {
			if (panelMediaController.Width <= MIN_CONTROLLER_WIDTH) {
				panelMediaController.Width = MIN_CONTROLLER_WIDTH;
			}
			Edit.Left = panelMediaController.Width - 32;
			EPostion.Left = panelMediaController.Width - 64;
			SPostion.Left = panelMediaController.Width - 96;
			// The fixed-size buttons take 288 px and the rest is split 3:7. At the minimum 460,
			// the volume bar gets 51 px and the progress bar 120 px, placed at Stop.Left+32 and
			// just after that.
			Voice.Width = (panelMediaController.Width - 288) * 3 / 10;
			Progress.Width = (panelMediaController.Width - 288) * 7 / 10;
			Voice.Left = Stop.Left + 32;
			Progress.Left = Stop.Left + 32 + Voice.Width;
			panelMediaController.Height = 41;
		}

		private void AcquireGraphInterfaces() {
			// Runs only when no interfaces are held; Cleanup nulls m_objFilterGraph so the next
			// setup queries the new graph. Each interface is a cast on the graph builder.
			if (m_objFilterGraph == null) {
				m_objFilterGraph = m_graphBuilder as IFilterGraph;
				m_objBasicAudio = m_objFilterGraph as IBasicAudio;
				m_objMediaControl = m_objFilterGraph as IMediaControl;
				m_objMediaEventEx = m_objFilterGraph as IMediaEventEx;
				m_objMediaPosition = m_graphBuilder as IMediaPosition;
			}
		}

		public bool Setup(string filename) {
			if (fPlaying) {
				Cleanup();
			}
			try {
				if (!InitSampleGrabber()) {
					return false;
				}
				m_bCapture = false;
				// RenderFile returns an HRESULT, so a negative value means failure. fPlaying is
				// set first because Cleanup does nothing unless it is true.
				if (m_graphBuilder.RenderFile(filename, filename) < 0) {
					fPlaying = true;
					Cleanup();
					return false;
				}
				AcquireGraphInterfaces();
				// Graph events are posted to the main form's window as WM_GRAPHNOTIFY.
				m_objMediaEventEx.SetNotifyWindow(mainForm.Handle, WM_GRAPHNOTIFY, IntPtr.Zero);
			}
			catch (Exception) {
				if (m_objFilterGraph != null) {
					Marshal.ReleaseComObject(m_objFilterGraph);
					Marshal.ReleaseComObject(m_objBasicAudio);
					Marshal.ReleaseComObject(m_objMediaControl);
					Marshal.ReleaseComObject(m_objMediaEventEx);
					Marshal.ReleaseComObject(m_objMediaPosition);
					m_graphBuilder = null;
				}
				m_objFilterGraph = null;
				m_objBasicAudio = null;
				m_objMediaEventEx = null;
				m_objMediaControl = null;
				m_objMediaPosition = null;
				return false;
			}
			double duration;
			m_objMediaPosition.get_Duration(out duration);
			// The stop time starts as the full length; this path is audio only, so bHaveVideo is
			// cleared.
			StopTime = duration;
			fPlaying = true;
			bHaveVideo = false;
			return true;
		}

		// 建立新的滤镜图和采样抓取器
		private bool CreateGraphAndGrabber() {
			// Both COM objects are made here. The grabber accepts only 24-bit RGB video, and
			// OnCaptureDone relies on that when it reads frames as Format24bppRgb.
			Type comType = Clsid.GetTypeFromCLSID(Clsid.FilterGraph);
			if (comType == null) {
				MessageBox.Show("No IFilterGraph");
				return false;
			}
			m_graphBuilder = (IGraphBuilder)Activator.CreateInstance(comType);

			comType = Clsid.GetTypeFromCLSID(Clsid.SampleGrabber);
			if (comType == null) {
				Marshal.ReleaseComObject(m_graphBuilder);
				MessageBox.Show("No ISampleGrabber");
				return false;
			}
			m_sampGrabber = (ISampleGrabber)Activator.CreateInstance(comType);
			m_baseGrabFlt = (IBaseFilter)m_sampGrabber;

			AMMediaType mediaType = new AMMediaType();
			mediaType.majorType = MediaType.Video;
			mediaType.subType = MediaSubType.RGB24;
			mediaType.formatType = FormatType.VideoInfo;
			m_sampGrabber.SetMediaType(mediaType);
			return true;
		}

		private bool InitSampleGrabber() {
			// The graph is created only the first time; after that, Cleanup's own
			// CreateGraphAndGrabber supplies it. The grabber is added again for each file.
			if (m_graphBuilder == null && !CreateGraphAndGrabber()) {
				return false;
			}
			m_graphBuilder.AddFilter(m_baseGrabFlt, "TRACEBook Sample Grabber");
			return true;
		}

		public void SetPosition(object sender, EventArgs e) {
			if (!fPlaying) {
				return;
			}
			// The timer stops during the seek so a tick can't write an old position back into the
			// trackbar. The value is a percent: 25 on a 200 s file seeks to 50 s.
			cClock.Stop();
			TrackBar trackBar = (TrackBar)sender;
			double percent = trackBar.Value;
			double duration;
			m_objMediaPosition.get_Duration(out duration);
			m_objMediaPosition.put_CurrentPosition(duration * percent / 100d);
			cClock.Start();
		}

		public void SetVolume(object sender, EventArgs e) {
			if (!fPlaying) {
				return;
			}
			TrackBar trackBar = (TrackBar)sender;
			double percent = trackBar.Value;
			// Maps 0–100 linearly onto -10000–0. For example, 50 becomes -5000 and 100 becomes 0.
			double volume = 10000d * percent / 100d;
			m_objBasicAudio.put_Volume((int)(volume + MUTE_VOLUME));
		}

		public bool SetupVideoWithRect(SvgElement svgEle, string filename, int left, int top, int width, int height) {
			if (panelVideoFrame == null) {
				return false;
			}
			if (fPlaying) {
				Cleanup();
			}
			m_eleAttached = svgEle;
			try {
				if (!InitSampleGrabber()) {
					return false;
				}
				m_bCapture = false;
				m_bCanCapture = true;
				// If rendering fails with the grabber in the graph, the grabber is taken out and
				// the file rendered again; capture is then turned off for this file.
				if (m_graphBuilder.RenderFile(filename, filename) < 0) {
					// 抓取器不支持时去掉后重试
					m_graphBuilder.RemoveFilter((IBaseFilter)m_sampGrabber);
					if (m_graphBuilder.RenderFile(filename, filename) < 0) {
						fPlaying = true;
						Cleanup();
						MessageBox.Show("Unsupport video format!");
						return false;
					}
					m_bCanCapture = false;
				}
				if (m_bCanCapture) {
					AMMediaType connectedType = new AMMediaType();
					if (m_sampGrabber.GetConnectedMediaType(connectedType) < 0) {
						m_bCanCapture = false;
					}
					else {
						// The format block belongs to the caller, so it is copied out and freed at
						// once. The buffer holds one image plus 64000 bytes of slack, which
						// BufferCB checks each frame against.
						m_videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(connectedType.formatPtr, typeof(VideoInfoHeader));
						Marshal.FreeCoTaskMem(connectedType.formatPtr);
						connectedType.formatPtr = IntPtr.Zero;
						int imageSize = m_videoInfoHeader.BmiHeader.ImageSize;
						m_savedArray = new byte[imageSize + 64000];
						m_sampGrabber.SetBufferSamples(false);
						m_sampGrabber.SetOneShot(false);
						// Callbacks stay off until PauseAndCaptureImage asks for a frame.
						m_sampGrabber.SetCallback(null, 0);
					}
				}
				AcquireGraphInterfaces();
				if (m_objVideoWindow == null) {
					m_objVideoWindow = m_objFilterGraph as IVideoWindow;
				}
				m_objMediaEventEx.SetNotifyWindow(mainForm.Handle, WM_GRAPHNOTIFY, IntPtr.Zero);
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message);
				if (m_objFilterGraph != null) {
					Marshal.ReleaseComObject(m_objFilterGraph);
					Marshal.ReleaseComObject(m_objVideoWindow);
					Marshal.ReleaseComObject(m_objMediaControl);
					Marshal.ReleaseComObject(m_objMediaEventEx);
					Marshal.ReleaseComObject(m_objMediaPosition);
					m_graphBuilder = null;
				}
				m_objFilterGraph = null;
				m_objVideoWindow = null;
				m_objMediaControl = null;
				m_objMediaEventEx = null;
				m_objMediaPosition = null;
				return false;
			}
			try {
				// Makes the video a clipped child of panelVideoFrame at the given rectangle, and
				// keeps that rectangle for the controller and for captures.
				m_objVideoWindow.put_Owner(panelVideoFrame.Handle);
				m_objVideoWindow.put_WindowStyle(WS_CHILD | WS_CLIPSIBLINGS | WS_CLIPCHILDREN);
				m_objVideoWindow.SetWindowPosition(left, top, width, height);
				m_Width = width;
				m_Height = height;
				m_Left = left;
				m_Top = top;
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message);
				m_objMediaControl.Stop();
				Marshal.ReleaseComObject(m_objFilterGraph);
				Marshal.ReleaseComObject(m_objVideoWindow);
				Marshal.ReleaseComObject(m_objMediaControl);
				Marshal.ReleaseComObject(m_objMediaEventEx);
				Marshal.ReleaseComObject(m_objMediaPosition);
				m_graphBuilder = null;
				m_objFilterGraph = null;
				m_objMediaControl = null;
				m_objVideoWindow = null;
				m_objMediaEventEx = null;
				m_objMediaPosition = null;
				return false;
			}
			double duration;
			m_objMediaPosition.get_Duration(out duration);
			StopTime = duration;
			fPlaying = true;
			bHaveVideo = true;
			return true;
		}

		/// <summary>
		/// Only acts while a file is loaded. It stops the graph, drops every interface, releases
		/// the graph and grabber, then builds new ones so that the next Setup starts from an empty
		/// graph.
		/// </summary>
		public void Cleanup() {
			if (fPlaying) {
				fPlaying = false;
				bLoop = false;
				bStartPositon = false;
				if (m_eleAttached != null) {
					m_eleAttached.m_bEmbeddedPlaying = false;
				}
				m_eleAttached = null;
				if (m_objMediaControl != null) {
					m_objMediaControl.Stop();
				}
				m_graphBuilder.RemoveFilter(m_baseGrabFlt);
				m_objFilterGraph = null;
				m_objVideoWindow = null;
				m_objMediaControl = null;
				m_objMediaEventEx = null;
				m_objMediaPosition = null;
				if (Marshal.IsComObject(m_graphBuilder)) {
					Marshal.ReleaseComObject(m_graphBuilder);
					Marshal.ReleaseComObject(m_sampGrabber);
				}
				CreateGraphAndGrabber();
			}
		}

		/// <summary>
		/// Returns 0 when nothing is loaded.
		/// </summary>
		public double Length() {
			if (fPlaying && m_objMediaPosition != null) {
				double duration;
				m_objMediaPosition.get_Duration(out duration);
				return duration;
			}
			return 0d;
		}

		/// <summary>
		/// The time is kept even without a loaded graph; false means it was not applied.
		/// </summary>
		public bool SetStartTime(double time) {
			StartTime = time;
			if (m_objMediaPosition == null) {
				return false;
			}
			m_objMediaPosition.put_CurrentPosition(time);
			return true;
		}

		public bool SetStopTime(double time) {
			StopTime = time;
			if (m_objMediaPosition == null) {
				return false;
			}
			m_objMediaPosition.put_StopTime(time);
			return true;
		}

		public bool Init() {
			return InitSampleGrabber();
		}

		public bool IsPlaying() {
			return fPlaying;
		}

		public SvgElement GetAttachedElement() {
			return m_eleAttached;
		}

		public bool IsPlayVideo() {
			return fPlaying && bHaveVideo;
		}

		/// <summary>
		/// Builds the controller strip: ten buttons, a volume trackbar that starts at 100 and a
		/// 0–100 progress trackbar. It also sets a 1000 ms timer, and the strip starts hidden.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MediaControl));
			Play = new Button();
			Paus = new Button();
			Into = new Button();
			Back = new Button();
			Volumn = new Button();
			SPostion = new Button();
			EPostion = new Button();
			Edit = new Button();
			Voice = new TrackBar();
			Progress = new TrackBar();
			Stop = new Button();
			panelMediaController = new Panel();
			cClock = new System.Windows.Forms.Timer();
			((ISupportInitialize)Voice).BeginInit();
			((ISupportInitialize)Progress).BeginInit();
			panelMediaController.SuspendLayout();
			//
			// Play
			//
			Play.BackgroundImage = (Image)resources.GetObject("Play.BackgroundImage");
			Play.BackgroundImageLayout = ImageLayout.Center;
			Play.Location = new Point(1, 2);
			Play.Name = "Play";
			Play.Size = new Size(32, 36);
			Play.TabIndex = 0;
			Play.Text = " ";
			Play.UseVisualStyleBackColor = true;
			Play.Click += new EventHandler(Play_Click);
			//
			// Paus
			//
			Paus.BackgroundImage = (Image)resources.GetObject("Paus.BackgroundImage");
			Paus.BackgroundImageLayout = ImageLayout.Center;
			Paus.Location = new Point(32, 2);
			Paus.Name = "Paus";
			Paus.Size = new Size(32, 36);
			Paus.TabIndex = 1;
			Paus.Text = " ";
			Paus.UseVisualStyleBackColor = true;
			Paus.Click += new EventHandler(Paus_Click);
			//
			// Into
			//
			Into.BackgroundImage = (Image)resources.GetObject("Into.BackgroundImage");
			Into.BackgroundImageLayout = ImageLayout.Center;
			Into.Location = new Point(63, 2);
			Into.Name = "Into";
			Into.Size = new Size(32, 36);
			Into.TabIndex = 2;
			Into.Text = " ";
			Into.UseVisualStyleBackColor = true;
			Into.Click += new EventHandler(Into_Click);
			//
			// Back
			//
			Back.BackgroundImage = (Image)resources.GetObject("Back.BackgroundImage");
			Back.BackgroundImageLayout = ImageLayout.Center;
			Back.Location = new Point(94, 2);
			Back.Name = "Back";
			Back.Size = new Size(32, 36);
			Back.TabIndex = 3;
			Back.Text = " ";
			Back.UseVisualStyleBackColor = true;
			Back.Click += new EventHandler(Back_Click);
			//
			// Volumn
			//
			Volumn.BackgroundImage = (Image)resources.GetObject("Volumn.BackgroundImage");
			Volumn.BackgroundImageLayout = ImageLayout.Center;
			Volumn.Location = new Point(125, 2);
			Volumn.Name = "Volumn";
			Volumn.Size = new Size(32, 36);
			Volumn.TabIndex = 4;
			Volumn.Text = " ";
			Volumn.UseVisualStyleBackColor = true;
			Volumn.Click += new EventHandler(Volumn_Click);
			//
			// SPostion
			//
			SPostion.BackgroundImage = (Image)resources.GetObject("SPostion.BackgroundImage");
			SPostion.BackgroundImageLayout = ImageLayout.Center;
			SPostion.Location = new Point(339, 2);
			SPostion.Name = "SPostion";
			SPostion.Size = new Size(32, 36);
			SPostion.TabIndex = 5;
			SPostion.Text = " ";
			SPostion.UseVisualStyleBackColor = true;
			SPostion.Click += new EventHandler(SPostion_Click);
			//
			// EPostion
			//
			EPostion.BackgroundImage = (Image)resources.GetObject("EPostion.BackgroundImage");
			EPostion.BackgroundImageLayout = ImageLayout.Center;
			EPostion.Location = new Point(371, 2);
			EPostion.Name = "EPostion";
			EPostion.Size = new Size(32, 36);
			EPostion.TabIndex = 6;
			EPostion.Text = " ";
			EPostion.UseVisualStyleBackColor = true;
			EPostion.Click += new EventHandler(EPostion_Click);
			//
			// Edit
			//
			Edit.BackgroundImage = (Image)resources.GetObject("Edit.BackgroundImage");
			Edit.BackgroundImageLayout = ImageLayout.Center;
			Edit.Location = new Point(402, 2);
			Edit.Name = "Edit";
			Edit.Size = new Size(32, 36);
			Edit.TabIndex = 7;
			Edit.Text = " ";
			Edit.UseVisualStyleBackColor = true;
			Edit.Click += new EventHandler(Edit_Click);
			//
			// Voice
			//
			Voice.Location = new Point(187, 8);
			Voice.Maximum = 100;
			Voice.Name = "Voice";
			Voice.Size = new Size(50, 45);
			Voice.TabIndex = 8;
			Voice.TickStyle = TickStyle.None;
			Voice.Scroll += new EventHandler(Voice_Scroll);
			Voice.Value = 100;
			//
			// Progress
			//
			Progress.MouseDown += new MouseEventHandler(Progress_MouseDown);
			Progress.MouseUp += new MouseEventHandler(Progress_MouseUp);
			Progress.Location = new Point(259, 8);
			Progress.Maximum = 100;
			Progress.Name = "Progress";
			Progress.Size = new Size(100, 45);
			Progress.TabIndex = 9;
			Progress.TickStyle = TickStyle.None;
			Progress.Scroll += new EventHandler(Progress_Scroll);
			//
			// Stop
			//
			Stop.BackgroundImage = (Image)resources.GetObject("Stop.BackgroundImage");
			Stop.BackgroundImageLayout = ImageLayout.Center;
			Stop.Location = new Point(155, 2);
			Stop.Name = "Stop";
			Stop.Size = new Size(32, 36);
			Stop.TabIndex = 10;
			Stop.Text = " ";
			Stop.UseVisualStyleBackColor = true;
			Stop.Click += new EventHandler(Stop_Click);
			//
			// cClock
			//
			cClock.Interval = 1000;
			cClock.Tick += new EventHandler(cClock_Tick);
			cClock.Enabled = true;
			//
			// panelMediaController
			//
			panelMediaController.BackColor = Color.DimGray;
			panelMediaController.ClientSize = new Size(500, 50);
			panelMediaController.Controls.Add(Progress);
			panelMediaController.Controls.Add(Voice);
			panelMediaController.Controls.Add(Edit);
			panelMediaController.Controls.Add(EPostion);
			panelMediaController.Controls.Add(SPostion);
			panelMediaController.Controls.Add(Volumn);
			panelMediaController.Controls.Add(Back);
			panelMediaController.Controls.Add(Into);
			panelMediaController.Controls.Add(Paus);
			panelMediaController.Controls.Add(Play);
			panelMediaController.Controls.Add(Stop);
			panelMediaController.Visible = false;
			((ISupportInitialize)Voice).EndInit();
			((ISupportInitialize)Progress).EndInit();
			panelMediaController.ResumeLayout(false);
		}

		private void cClock_Tick(object sender, EventArgs e) {
			if (fPlaying && m_objMediaPosition != null) {
				double duration;
				m_objMediaPosition.get_Duration(out duration);
				double position;
				m_objMediaPosition.get_CurrentPosition(out position);
				// With a loop set, playback past the end point jumps back to the start point. The
				// loop is checked only once per second, so it can run up to a second past the end.
				if (bLoop && position > m_posEnd) {
					m_objMediaPosition.put_CurrentPosition(m_posStart);
					position = m_posStart;
				}
				// Rounded percent of the length: 30 s of 120 s gives 25.5, which becomes 25. It is
				// then clamped to the trackbar's 0–100 range.
				int percent = (int)(position / duration * 100d + 0.5);
				m_nSum = percent;
				if (percent < 0) {
					percent = 0;
				}
				if (percent > 100) {
					percent = 100;
				}
				Progress.Value = percent;
			}
		}

		/// <summary>
		/// The timer is paused while the thumb is held so that ticks don't move it under the mouse.
		/// </summary>
		private void Progress_MouseUp(object sender, MouseEventArgs e) {
			cClock.Start();
		}

		private void Progress_MouseDown(object sender, MouseEventArgs e) {
			cClock.Stop();
		}

		private void Play_Click(object sender, EventArgs e) {
			Command(1);
		}

		private void Paus_Click(object sender, EventArgs e) {
			Command(4);
		}

		private void Into_Click(object sender, EventArgs e) {
			Command(2);
		}

		private void Back_Click(object sender, EventArgs e) {
			Command(3);
		}

		private void Volumn_Click(object sender, EventArgs e) {
			Command(5);
		}

		private void Voice_Scroll(object sender, EventArgs e) {
			SetVolume(sender, e);
		}

		private void Edit_Click(object sender, EventArgs e) {
			// SendMessage waits until the main form has handled the edit request.
			SendMessage(mainForm.Handle, WM_MEDIA_EDIT, 0u, 0u);
		}

		/// <summary>
		/// Stop rewinds and pauses instead of stopping the graph, so playback can start again from
		/// the beginning.
		/// </summary>
		private void Stop_Click(object sender, EventArgs e) {
			if (!fPlaying || m_objMediaPosition == null) {
				return;
			}
			Progress.Value = 0;
			m_objMediaPosition.put_CurrentPosition(0d);
			m_objMediaControl.Pause();
		}

		// 设定循环起点
		private void SPostion_Click(object sender, EventArgs e) {
			// Recording a new start point turns off any loop that is running until an end point is
			// chosen.
			if (fPlaying && m_objMediaPosition != null) {
				bLoop = false;
				m_objMediaPosition.get_CurrentPosition(out m_posStart);
				bStartPositon = true;
			}
		}

		// 设定循环终点，终点在起点之后才开始循环
		private void EPostion_Click(object sender, EventArgs e) {
			// The loop starts only if the end comes after the start: start 10 s with end 25 s
			// loops, but end 5 s just discards the start point.
			if (bStartPositon && fPlaying && m_objMediaPosition != null) {
				m_objMediaPosition.get_CurrentPosition(out m_posEnd);
				if (m_posEnd > m_posStart) {
					bLoop = true;
					bStartPositon = false;
					m_objMediaPosition.put_CurrentPosition(m_posStart);
					return;
				}
				bStartPositon = false;
			}
		}

		private void Progress_Scroll(object sender, EventArgs e) {
			SetPosition(sender, e);
		}

		private void panelVideo_SizeChanged(object sender, EventArgs e) {
			if (fPlaying && m_objVideoWindow != null) {
				m_objVideoWindow.SetWindowPosition(0, 0, panelVideo.Width, panelVideo.Height);
			}
		}

		/// <summary>
		/// The left and top arguments are overwritten by GetWindowPosition, so the controller is
		/// placed under the window's actual position, at least 460 px wide.
		/// </summary>
		public void UpdateVideoPlayRect(int left, int top, int width, int height) {
			if (fPlaying && m_objVideoWindow != null) {
				m_objVideoWindow.SetWindowPosition(left, top, width, height);
				m_Width = width;
				m_Height = height;
				int windowWidth, windowHeight;
				m_objVideoWindow.GetWindowPosition(out left, out top, out windowWidth, out windowHeight);
				Point location = new Point(left, top);
				panelMediaController.Left = location.X;
				panelMediaController.Top = location.Y + windowHeight;
				panelMediaController.Width = m_Width;
				ArrangeController();
			}
		}

		/// <summary>
		/// Waits at most about one second (ten 100 ms sleeps) for BufferCB to finish. It then turns
		/// off callbacks and hides the video only if a frame arrived. If none came, the result is
		/// null because PauseAndCaptureImage cleared it.
		/// </summary>
		public Image GetCapturedImage() {
			if (!fPlaying || !bHaveVideo) {
				return null;
			}
			panelMediaController.Visible = false;
			int tries = 0;
			while (!m_bCaptureDone) {
				tries++;
				if (tries > 10) {
					break;
				}
				System.Threading.Thread.Sleep(100);
			}
			m_sampGrabber.SetCallback(null, 0);
			if (m_bCaptureDone) {
				m_objVideoWindow.put_Visible(0);
			}
			m_bCaptureDone = false;
			return m_imageCurrent;
		}

		/// <summary>
		/// m_bCapture is set before the callback is registered so the first buffer delivered is
		/// kept. Passing 1 selects BufferCB over SampleCB.
		/// </summary>
		public bool PauseAndCaptureImage() {
			if (fPlaying && bHaveVideo) {
				m_bCapture = true;
				m_objMediaControl.Run();
				m_imageCurrent = null;
				m_sampGrabber.SetCallback(this, 1);
				return true;
			}
			return false;
		}

		private void OnCaptureDone() {
			int width = m_videoInfoHeader.BmiHeader.Width;
			int height = m_videoInfoHeader.BmiHeader.Height;
			// Rows are padded to 4 bytes: width 641 gives 1923 bytes, padded to 1924.
			int stride = width * 3;
			int padding = stride % 4;
			if (padding != 0) {
				stride += 4 - padding;
			}
			// 位图数据自下而上存放，从最后一行开始并使用负步长
			GCHandle handle = GCHandle.Alloc(m_savedArray, GCHandleType.Pinned);
			try {
				// The array stays pinned while the Bitmap points into it, and the frame is
				// disposed before the handle is freed. The copy is scaled to the video rectangle.
				IntPtr scan0 = new IntPtr(handle.AddrOfPinnedObject().ToInt64() + (long)(height - 1) * stride);
				Bitmap frame = new Bitmap(width, height, -stride, PixelFormat.Format24bppRgb, scan0);
				if (m_imageCurrent != null) {
					m_imageCurrent.Dispose();
				}
				m_imageCurrent = new Bitmap(m_Width, m_Height);
				Graphics graphics = Graphics.FromImage(m_imageCurrent);
				graphics.DrawImage(frame, 0, 0, m_Width, m_Height);
				graphics.Dispose();
				frame.Dispose();
			}
			finally {
				handle.Free();
			}
		}

		/// <summary>
		/// Returns 0 without using the sample; PauseAndCaptureImage registers BufferCB with 1, not
		/// this method.
		/// </summary>
		public int SampleCB(double SampleTime, IMediaSample pSample) {
			return 0;
		}

		public int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen) {
			if (m_bCapture) {
				// Keeps only a buffer longer than 1000 bytes that fits m_savedArray. The image is
				// built before m_bCaptureDone is set, so GetCapturedImage never sees a half-built
				// frame. The graph is then paused on the captured frame.
				if (pBuffer != IntPtr.Zero && BufferLen > 1000 && BufferLen <= m_savedArray.Length) {
					Marshal.Copy(pBuffer, m_savedArray, 0, BufferLen);
					OnCaptureDone();
					m_bCapture = false;
					m_bCaptureDone = true;
					m_objMediaControl.Pause();
				}
				else {
					MessageBox.Show(pBuffer.ToString() + " " + BufferLen.ToString());
				}
			}
			else {
				MessageBox.Show("No Capture");
			}
			return 0;
		}
	}
}
