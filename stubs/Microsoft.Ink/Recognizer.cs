// Stand-in for Microsoft.Ink recognizers: no handwriting recognizer is installed here, so recognition reports failure.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Ink
{
    public enum RecognitionStatus
    {
        NoError = 0,
        ProcessFailed = 2
    }

    public class Recognizers
    {
        // The default recognizer for a language; there is one for every language, and none of them recognizes anything.
        public Recognizer GetDefaultRecognizer(int lcid)
        {
            return new Recognizer();
        }
    }

    public class Recognizer
    {
        internal Recognizer()
        {
        }

        public RecognizerContext CreateRecognizerContext()
        {
            return new RecognizerContext();
        }
    }

    public class RecognizerContext : IDisposable
    {
        private Strokes strokes;
        private string factoid = "DEFAULT";

        public string Factoid
        {
            get { return factoid; }
            set { factoid = value; }
        }

        public Strokes Strokes
        {
            get { return strokes; }
            set { strokes = value; }
        }

        // Nothing is recognized: no result, and the status says the recognition process failed.
        public RecognitionResult Recognize(out RecognitionStatus recognitionStatus)
        {
            recognitionStatus = RecognitionStatus.ProcessFailed;
            return null;
        }

        public void Dispose()
        {
            strokes = null;
        }
    }

    public class RecognitionResult
    {
        private readonly RecognitionAlternates alternates = new RecognitionAlternates();

        public RecognitionAlternates GetAlternatesFromSelection(int selectionStart, int selectionLength, int maximumAlternates)
        {
            return alternates;
        }
    }

    public class RecognitionAlternate
    {
        private readonly string text;

        internal RecognitionAlternate(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class RecognitionAlternates : IEnumerable
    {
        internal readonly List<RecognitionAlternate> list = new List<RecognitionAlternate>();

        public RecognitionAlternatesEnumerator GetEnumerator()
        {
            return new RecognitionAlternatesEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public class RecognitionAlternatesEnumerator : IEnumerator
        {
            private readonly RecognitionAlternates alternates;
            private int index = -1;

            public RecognitionAlternatesEnumerator(RecognitionAlternates alternates)
            {
                this.alternates = alternates;
            }

            public RecognitionAlternate Current
            {
                get { return alternates.list[index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                if (index < alternates.list.Count)
                    index++;
                return index < alternates.list.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }
    }
}
