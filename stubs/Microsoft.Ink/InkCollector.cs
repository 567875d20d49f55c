// Stand-in for Microsoft.Ink.InkCollector: attaches to a control and keeps its settings; with no gesture
// recognizer here it never raises Gesture or SystemGesture.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Ink
{
    public enum CollectionMode
    {
        InkOnly = 0,
        GestureOnly = 1,
        InkAndGesture = 2
    }

    public enum ApplicationGesture
    {
        AllGestures = 0,
        Triangle = 0xF002,
        Square = 0xF003,
        Star = 0xF004,
        Circle = 0xF020,
        Up = 0xF058,
        Down = 0xF059
    }

    public class Gesture
    {
        private readonly ApplicationGesture id;

        public Gesture(ApplicationGesture id)
        {
            this.id = id;
        }

        public ApplicationGesture Id
        {
            get { return id; }
        }
    }

    public class InkCollectorGestureEventArgs : EventArgs
    {
        private readonly Gesture[] gestures;

        public InkCollectorGestureEventArgs(Gesture[] gestures)
        {
            this.gestures = gestures;
        }

        public Gesture[] Gestures
        {
            get { return gestures; }
        }
    }

    public class InkCollectorSystemGestureEventArgs : EventArgs
    {
    }

    public delegate void InkCollectorGestureEventHandler(object sender, InkCollectorGestureEventArgs e);

    public delegate void InkCollectorSystemGestureEventHandler(object sender, InkCollectorSystemGestureEventArgs e);

    public class DrawingAttributes
    {
        public float Width = 53f;
        public bool AntiAliased = true;
        public bool FitToCurve;
        public Color Color = Color.Black;
        public bool IgnorePressure;
        public byte Transparency;
    }

    public class InkCollector : IDisposable
    {
        private Control control;
        private bool enabled;
        private Cursor cursor;
        private readonly System.Collections.Generic.Dictionary<ApplicationGesture, bool> gestureStatus =
            new System.Collections.Generic.Dictionary<ApplicationGesture, bool>();

        public CollectionMode CollectionMode = CollectionMode.InkOnly;
        public DrawingAttributes DefaultDrawingAttributes = new DrawingAttributes();

        public event InkCollectorGestureEventHandler Gesture;
        public event InkCollectorSystemGestureEventHandler SystemGesture;

        public InkCollector(Control attachedControl)
        {
            control = attachedControl;
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        public void SetGestureStatus(ApplicationGesture gesture, bool listen)
        {
            gestureStatus[gesture] = listen;
        }

        public void Dispose()
        {
            enabled = false;
            control = null;
            Gesture = null;
            SystemGesture = null;
        }
    }
}
