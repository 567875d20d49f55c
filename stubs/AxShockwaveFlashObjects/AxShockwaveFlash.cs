// Stand-in for AxShockwaveFlashObjects.AxShockwaveFlash (the Flash Player ActiveX control): there is no Flash player
// here, so the control keeps the movie, frame and play state it is given and shows the movie's name.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public class AxShockwaveFlash : Control, ISupportInitialize
    {
        private string movie = "";
        private bool playing;
        private int frameNum;

        public AxShockwaveFlash()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        public string Movie
        {
            get { return movie; }
            set
            {
                movie = value;
                frameNum = 0;
                playing = true;
                Invalidate();
            }
        }

        public bool EmbedMovie { get; set; }

        public bool Menu { get; set; }

        public int ScaleMode { get; set; }

        /// <summary>
        /// Only sets the flag and repaints; unlike the real Flash control, no frames advance, so
        /// the frame number shown stays where Movie or GotoFrame left it.
        /// </summary>
        public void Play()
        {
            playing = true;
            Invalidate();
        }

        public void Stop()
        {
            playing = false;
            Invalidate();
        }

        public void GotoFrame(int FrameNum)
        {
            frameNum = FrameNum;
            Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(movie))
                return;
            string text = Path.GetFileName(movie.Replace('\\', '/')) + (playing ? " #" + frameNum : " (stopped)");
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
