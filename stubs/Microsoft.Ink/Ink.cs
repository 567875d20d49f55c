// Stand-in for Microsoft.Ink (Tablet PC ink): ink holds the strokes it is given; strokes keep their points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Ink
{
    public class Stroke
    {
        private readonly Point[] points;

        internal Stroke(Point[] points)
        {
            this.points = (Point[])points.Clone();
        }

        public Point[] GetPoints()
        {
            return (Point[])points.Clone();
        }
    }

    public class Strokes : IEnumerable, IDisposable
    {
        internal readonly List<Stroke> list;

        internal Strokes(List<Stroke> list)
        {
            this.list = list;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public void Dispose()
        {
        }

        public StrokesEnumerator GetEnumerator()
        {
            return new StrokesEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public class StrokesEnumerator : IEnumerator
        {
            private readonly Stroke[] items;
            private int index = -1;

            public StrokesEnumerator(Strokes strokes)
            {
                items = strokes.list.ToArray();
            }

            public Stroke Current
            {
                get { return items[index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                if (index < items.Length)
                    index++;
                return index < items.Length;
            }

            public void Reset()
            {
                index = -1;
            }
        }
    }

    public class Ink
    {
        private readonly List<Stroke> strokes = new List<Stroke>();

        // All strokes of this ink, as a live collection.
        public Strokes Strokes
        {
            get { return new Strokes(strokes); }
        }

        // An empty collection that belongs to this ink but holds none of its strokes.
        public Strokes CreateStrokes()
        {
            return new Strokes(new List<Stroke>());
        }

        public Stroke CreateStroke(Point[] points)
        {
            Stroke stroke = new Stroke(points);
            strokes.Add(stroke);
            return stroke;
        }

        public void DeleteStrokes()
        {
            strokes.Clear();
        }
    }
}
