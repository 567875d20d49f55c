// Stand-in for Microsoft.Office.Interop.PowerPoint: an in-process "PowerPoint" whose presentations keep slides of
// pictures; SaveAs writes a single-file web page. No slide show runs. What only a running PowerPoint
// (Marshal.GetActiveObject, absent on Mono) or a presentation Open gave reaches is not stood in for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.StandIn;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideShowPointerType
    {
        ppSlideShowPointerNone = 0,
        ppSlideShowPointerArrow = 1,
        ppSlideShowPointerPen = 2,
        ppSlideShowPointerAlwaysHidden = 3,
        ppSlideShowPointerAutoArrow = 4,
        ppSlideShowPointerEraser = 5
    }

    public enum PpSlideLayout
    {
        ppLayoutTitle = 1,
        ppLayoutText = 2,
        ppLayoutTitleOnly = 11,
        ppLayoutBlank = 12
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsPresentation = 1,
        ppSaveAsHTML = 12,
        ppSaveAsDefault = 11,
        ppSaveAsOpenXMLPresentation = 24
    }

    public interface Application
    {
        Presentations Presentations { get; }
        Presentation ActivePresentation { get; }
        int HWND { get; }
        MsoTriState Visible { get; set; }
        void Quit();
    }

    public interface Presentations : IEnumerable
    {
        int Count { get; }
        Presentation Add(MsoTriState WithWindow);
        Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow);
    }

    public interface Presentation
    {
        Slides Slides { get; }
        PageSetup PageSetup { get; }
        SlideShowWindow SlideShowWindow { get; }
        void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts);
        void Close();
    }

    public interface PageSetup
    {
        float SlideWidth { get; set; }
        float SlideHeight { get; set; }
    }

    public interface Slides : IEnumerable
    {
        int Count { get; }
        Slide this[object Index] { get; }
        Slide Add(int Index, PpSlideLayout Layout);
    }

    public interface Slide
    {
        int SlideIndex { get; }
        Shapes Shapes { get; }
        void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight);
    }

    public interface Shapes
    {
        int Count { get; }
        Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top,
            float Width, float Height);
    }

    public interface Shape
    {
        float Left { get; set; }
        float Top { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale);
        void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale);
    }

    public interface ColorFormat
    {
        int RGB { get; set; }
    }

    public interface SlideShowView
    {
        Slide Slide { get; }
        PpSlideShowPointerType PointerType { get; set; }
        ColorFormat PointerColor { get; }
        void Next();
        void Previous();
        void Exit();
    }

    public interface SlideShowWindow
    {
        SlideShowView View { get; }
        int HWND { get; }
        void Activate();
    }

    public class ApplicationClass : Application, Presentations
    {
        private readonly List<PowerPointPresentation> presentations = new List<PowerPointPresentation>();

        public Presentations Presentations
        {
            get { return this; }
        }

        public Presentation ActivePresentation
        {
            get
            {
                if (presentations.Count == 0)
                    throw new COMException("Application.ActivePresentation : Invalid request.  There is no active presentation.", unchecked((int)0x80048240));
                return presentations[presentations.Count - 1];
            }
        }

        // The stand-in has no window of its own.
        public int HWND
        {
            get { return 0; }
        }

        public MsoTriState Visible { get; set; }

        public int Count
        {
            get { return presentations.Count; }
        }

        public Presentation Add(MsoTriState WithWindow)
        {
            PowerPointPresentation presentation = new PowerPointPresentation(this);
            presentations.Add(presentation);
            return presentation;
        }

        // This stand-in reads no PowerPoint files: it says so as PowerPoint does for a file it can't read.
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            if (!File.Exists(Files.Local(FileName)))
                throw new COMException("PowerPoint can't open the file \"" + FileName + "\": it was not found.", unchecked((int)0x80004005));
            throw new COMException("PowerPoint can't read \"" + FileName + "\": this stand-in reads no PowerPoint files.", unchecked((int)0x80004005));
        }

        public IEnumerator GetEnumerator()
        {
            return presentations.GetEnumerator();
        }

        public void Quit()
        {
            presentations.Clear();
        }

        internal void Close(PowerPointPresentation presentation)
        {
            presentations.Remove(presentation);
        }
    }

    internal class PowerPointPresentation : Presentation, PageSetup, Slides
    {
        private readonly ApplicationClass application;
        private readonly Pages pages = new Pages(720f, 540f, 0f);
        private readonly List<PowerPointSlide> slides = new List<PowerPointSlide>();

        public PowerPointPresentation(ApplicationClass application)
        {
            this.application = application;
        }

        public Slides Slides
        {
            get { return this; }
        }

        public PageSetup PageSetup
        {
            get { return this; }
        }

        public float SlideWidth
        {
            get { return pages.PageWidth; }
            set { pages.PageWidth = value; }
        }

        public float SlideHeight
        {
            get { return pages.PageHeight; }
            set { pages.PageHeight = value; }
        }

        public SlideShowWindow SlideShowWindow
        {
            get { throw new COMException("Presentation.SlideShowWindow : Invalid request.  The presentation isn't in a slide show.", unchecked((int)0x80048240)); }
        }

        public int Count
        {
            get { return slides.Count; }
        }

        // Slides are numbered from 1.
        public Slide this[object Index]
        {
            get
            {
                // Only numbers are accepted. A slide name fails in Convert.ToInt32 with a
                // FormatException here, unlike PowerPoint, whose Slides.Item also takes a slide's
                // name.
                int index = Convert.ToInt32(Index);
                if (index < 1 || index > slides.Count)
                    throw new COMException("Slides.Item : Integer out of range. " + index + " is not in the valid range of 1 to " + slides.Count + ".", unchecked((int)0x80070057));
                return slides[index - 1];
            }
        }

        public Slide Add(int Index, PpSlideLayout Layout)
        {
            if (Index < 1 || Index > slides.Count + 1)
                throw new COMException("Slides.Add : Index out of range.", unchecked((int)0x80070057));
            // Layout is ignored, so a new slide has no placeholders and its Shapes.Count starts at
            // 0 even for ppLayoutTitle. PowerPoint adds the placeholders of the chosen layout.
            List<Picture> page = new List<Picture>();
            pages.List.Insert(Index - 1, page);
            PowerPointSlide slide = new PowerPointSlide(this, page);
            slides.Insert(Index - 1, slide);
            return slide;
        }

        internal int IndexOf(PowerPointSlide slide)
        {
            return slides.IndexOf(slide) + 1;
        }

        public IEnumerator GetEnumerator()
        {
            return slides.GetEnumerator();
        }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            // FileFormat and EmbedTrueTypeFonts are ignored, so ppSaveAsOpenXMLPresentation or
            // ppSaveAsDefault still give a single-file web page here. PowerPoint writes the format
            // asked for.
            pages.SaveAs(FileName);
        }

        public void Close()
        {
            application.Close(this);
        }
    }

    internal class PowerPointSlide : Slide, Shapes
    {
        private readonly PowerPointPresentation presentation;
        private readonly List<Picture> page;

        public PowerPointSlide(PowerPointPresentation presentation, List<Picture> page)
        {
            this.presentation = presentation;
            this.page = page;
        }

        public int SlideIndex
        {
            get { return presentation.IndexOf(this); }
        }

        public Shapes Shapes
        {
            get { return this; }
        }

        public int Count
        {
            get { return page.Count; }
        }

        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top,
            float Width, float Height)
        {
            // LinkToFile and SaveWithDocument are ignored: the picture's bytes are always copied
            // in, whereas PowerPoint keeps only a link when asked to.
            Picture picture = Picture.Load(FileName, Left, Top, Width, Height);
            page.Add(picture);
            return new PowerPointShape(picture);
        }

        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            // Throws NotSupportedException, unlike PowerPoint, which writes an image of the slide
            // to FileName.
            throw new NotSupportedException();
        }
    }

    internal class PowerPointShape : PictureShape, Shape
    {
        public PowerPointShape(Picture picture)
            : base(picture)
        {
        }
    }
}
