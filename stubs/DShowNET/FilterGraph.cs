// Stand-in for the DirectShow filter graph and sample grabber: a renderer without decoders. It opens the file it is
// given, keeps the position (a clock while running), stop time, volume and video window placement, and posts
// EC_COMPLETE to the notify window when the clock reaches the stop time. It delivers no samples.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace DShowNET
{
    public class FilterGraph : IGraphBuilder, IMediaControl, IMediaPosition, IMediaEventEx, IBasicAudio, IVideoWindow
    {
        private const int S_OK = 0;
        private const int E_ABORT = unchecked((int)0x80004004);
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
        private const int VFW_E_CANNOT_RENDER = unchecked((int)0x80040218);

        private readonly object sync = new object();
        private readonly List<IBaseFilter> filters = new List<IBaseFilter>();
        private readonly Queue<DsEvCode> events = new Queue<DsEvCode>();
        private string fileName;
        private double duration;
        private double position;
        private double stopTime;
        private bool running;
        private DateTime runStarted;
        private System.Threading.Timer endTimer;
        private int volume;
        private IntPtr notifyWindow;
        private int notifyMessage;
        private IntPtr notifyParam;
        private IntPtr owner;
        private int windowStyle;
        private int visible;
        private int left, top, width, height;

        /// <summary>
        /// The filters are only kept in the list: RenderFile never connects them, so a
        /// SampleGrabber added here gets nothing, whereas real DirectShow's RenderFile tries
        /// filters already in the graph when it builds the chain.
        /// </summary>
        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            lock (sync)
                filters.Add(pFilter);
            return S_OK;
        }

        public int RemoveFilter(IBaseFilter pFilter)
        {
            lock (sync)
                return filters.Remove(pFilter) ? S_OK : VFW_E_NOT_FOUND;
        }

        public int RenderFile(string lpcwstrFile, string lpcwstrPlayList)
        {
            if (string.IsNullOrEmpty(lpcwstrFile))
                return E_INVALIDARG;
            string path = lpcwstrFile.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                return VFW_E_NOT_FOUND;
            double length;
            try
            {
                length = ReadDuration(path);
            }
            catch (IOException)
            {
                return VFW_E_CANNOT_RENDER;
            }
            lock (sync)
            {
                fileName = path;
                duration = length;
                position = 0d;
                // For any file but a RIFF WAVE the length is 0, so the stop time is 0 too and Run
                // posts EC_COMPLETE at once, whereas a real DirectShow graph plays the decoded
                // media to its end first.
                stopTime = length;
                running = false;
            }
            return S_OK;
        }

        // The length in seconds where the file header tells it (RIFF WAVE); 0 where this renderer can't tell.
        private static double ReadDuration(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                if (reader.BaseStream.Length < 12 || Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
                    return 0d;
                reader.ReadInt32();
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
                    return 0d;
                int byteRate = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (id == "fmt " && size >= 16)
                    {
                        reader.ReadBytes(8);
                        byteRate = reader.ReadInt32();
                        reader.ReadBytes(size - 12);
                    }
                    else if (id == "data")
                        return byteRate > 0 ? (double)size / byteRate : 0d;
                    else
                        reader.BaseStream.Seek(size + (size & 1), SeekOrigin.Current);
                }
                return 0d;
            }
        }

        public int Abort()
        {
            return S_OK;
        }

        public int Run()
        {
            lock (sync)
            {
                if (!running)
                {
                    running = true;
                    runStarted = DateTime.Now;
                }
                ScheduleEnd();
            }
            return S_OK;
        }

        public int Pause()
        {
            lock (sync)
                Halt();
            return S_OK;
        }

        public int Stop()
        {
            lock (sync)
                Halt();
            return S_OK;
        }

        private void Halt()
        {
            position = Now();
            running = false;
            ScheduleEnd();
        }

        private double Now()
        {
            double now = position;
            if (running)
                now += (DateTime.Now - runStarted).TotalSeconds;
            return Math.Min(now, stopTime);
        }

        // While running, the stream ends at the stop time: then EC_COMPLETE goes to the notify window.
        private void ScheduleEnd()
        {
            if (endTimer != null)
            {
                endTimer.Dispose();
                endTimer = null;
            }
            if (!running)
                return;
            double remaining = Math.Max(0d, stopTime - Now());
            endTimer = new System.Threading.Timer(OnEnd, null, (long)(remaining * 1000d), System.Threading.Timeout.Infinite);
        }

        private void OnEnd(object state)
        {
            IntPtr hwnd;
            int msg;
            IntPtr param;
            lock (sync)
            {
                if (!running)
                    return;
                // The timer may fire a moment early: then it waits for the rest.
                if (Now() < stopTime)
                {
                    ScheduleEnd();
                    return;
                }
                events.Enqueue(DsEvCode.Complete);
                hwnd = notifyWindow;
                msg = notifyMessage;
                param = notifyParam;
            }
            if (hwnd != IntPtr.Zero)
                PostMessage(hwnd, msg, param);
        }

        /// <summary>
        /// Posts through the internal XplatUI of Mono's Windows Forms, found by reflection; where
        /// that type is absent, as in .NET Framework's Windows Forms, nothing is posted, whereas
        /// the real filter graph posts the notify message with Win32 PostMessage.
        /// </summary>
        private static void PostMessage(IntPtr hwnd, int msg, IntPtr param)
        {
            Type xplatUI = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msgType = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo post = xplatUI == null || msgType == null ? null : xplatUI.GetMethod("PostMessage",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null,
                new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            if (post != null)
                post.Invoke(null, new object[] { hwnd, Enum.ToObject(msgType, msg), param, IntPtr.Zero });
        }

        public int get_Duration(out double pLength)
        {
            lock (sync)
                pLength = duration;
            return S_OK;
        }

        public int put_CurrentPosition(double llTime)
        {
            lock (sync)
            {
                position = Math.Max(0d, Math.Min(llTime, duration));
                runStarted = DateTime.Now;
                ScheduleEnd();
            }
            return S_OK;
        }

        public int get_CurrentPosition(out double pllTime)
        {
            lock (sync)
                pllTime = Now();
            return S_OK;
        }

        public int put_StopTime(double llTime)
        {
            lock (sync)
            {
                position = Now();
                runStarted = DateTime.Now;
                stopTime = Math.Max(0d, Math.Min(llTime, duration));
                ScheduleEnd();
            }
            return S_OK;
        }

        /// <summary>
        /// msTimeout is ignored: with no event queued this returns E_ABORT at once, whereas real
        /// DirectShow waits up to that many milliseconds for an event to arrive.
        /// </summary>
        public int GetEvent(out DsEvCode lEventCode, out int lParam1, out int lParam2, int msTimeout)
        {
            lParam1 = 0;
            lParam2 = 0;
            lock (sync)
            {
                if (events.Count == 0)
                {
                    lEventCode = DsEvCode.None;
                    return E_ABORT;
                }
                lEventCode = events.Dequeue();
            }
            return S_OK;
        }

        public int FreeEventParams(DsEvCode lEvCode, int lParam1, int lParam2)
        {
            return S_OK;
        }

        public int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData)
        {
            lock (sync)
            {
                notifyWindow = hwnd;
                notifyMessage = lMsg;
                notifyParam = lInstanceData;
            }
            return S_OK;
        }

        // DirectShow volume in hundredths of a decibel, -10000 (silence) to 0 (full).
        public int put_Volume(int lVolume)
        {
            if (lVolume < -10000 || lVolume > 0)
                return E_INVALIDARG;
            volume = lVolume;
            return S_OK;
        }

        public int get_Volume(out int plVolume)
        {
            plVolume = volume;
            return S_OK;
        }

        public int put_Visible(int visibleMode)
        {
            visible = visibleMode;
            return S_OK;
        }

        public int put_WindowStyle(int windowStyle)
        {
            this.windowStyle = windowStyle;
            return S_OK;
        }

        public int put_Owner(IntPtr owner)
        {
            this.owner = owner;
            return S_OK;
        }

        public int SetWindowPosition(int left, int top, int width, int height)
        {
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
            return S_OK;
        }

        public int GetWindowPosition(out int left, out int top, out int width, out int height)
        {
            left = this.left;
            top = this.top;
            width = this.width;
            height = this.height;
            return S_OK;
        }
    }

    // The sample grabber keeps the type and callback it is given; with no decoder upstream it is never connected
    // and calls no callback.
    public class SampleGrabber : ISampleGrabber, IBaseFilter
    {
        private const int S_OK = 0;
        private const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);

        private AMMediaType mediaType;
        private ISampleGrabberCB callback;
        private int callbackMethod;
        private bool oneShot;
        private bool bufferSamples;

        public int SetOneShot(bool OneShot)
        {
            oneShot = OneShot;
            return S_OK;
        }

        public int SetMediaType(AMMediaType pmt)
        {
            mediaType = pmt;
            return S_OK;
        }

        public int GetConnectedMediaType(AMMediaType pmt)
        {
            return VFW_E_NOT_CONNECTED;
        }

        public int SetBufferSamples(bool BufferThem)
        {
            bufferSamples = BufferThem;
            return S_OK;
        }

        public int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback)
        {
            callback = pCallback;
            callbackMethod = WhichMethodToCallback;
            return S_OK;
        }
    }
}
