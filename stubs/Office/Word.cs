// Stand-in for Microsoft.Office.Interop.Word: an in-process "Word" that keeps the pictures and paragraphs the code
// inserts and saves them as a single-file web page (which Word opens). The rest of the Word interfaces
// (_Application, Window, Shapes, WrapFormat, WdWrapType) are the hand-declared ones in 018's Shape.cs. What only a
// running Word (Marshal.GetActiveObject, absent on Mono) or a document Open gave reaches is not stood in for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.StandIn;

namespace Microsoft.Office.Interop.Word
{
    public enum WdDocumentType
    {
        wdTypeDocument = 0,
        wdTypeTemplate = 1,
        wdTypeFrameset = 2
    }

    public enum WdPrintOutRange
    {
        wdPrintAllDocument = 0,
        wdPrintSelection = 1,
        wdPrintCurrentPage = 2,
        wdPrintFromTo = 3,
        wdPrintRangeOfPages = 4
    }

    public enum WdPrintOutPages
    {
        wdPrintAllPages = 0,
        wdPrintOddPagesOnly = 1,
        wdPrintEvenPagesOnly = 2
    }

    public enum WdPrintOutItem
    {
        wdPrintDocumentContent = 0,
        wdPrintProperties = 1,
        wdPrintComments = 2
    }

    public partial interface _Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
        string ActivePrinter { get; set; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Application : _Application
    {
    }

    public interface Documents : IEnumerable
    {
        Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible);

        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }

    public interface Document
    {
        Shapes Shapes { get; }

        void Activate();

        void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From,
            ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile,
            ref object Collate, ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn,
            ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);

        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
    }

    public interface Range
    {
    }

    public interface InlineShape
    {
    }

    public interface InlineShapes
    {
        InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range);
    }

    public interface Shape
    {
        WrapFormat WrapFormat { get; }
        float Left { get; set; }
        float Top { get; set; }
        void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom Scale);
        void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom Scale);
        void Delete();
    }

    public interface ShapeRange : IEnumerable
    {
        int Count { get; }
    }

    public interface Selection
    {
        Range Range { get; }
        InlineShapes InlineShapes { get; }
        ShapeRange ShapeRange { get; }
        void TypeParagraph();
    }

    public interface Options
    {
        bool AutoCreateNewDrawings { get; set; }
    }

    public class ApplicationClass : Application, Documents, Options
    {
        private readonly List<WordDocument> documents = new List<WordDocument>();
        private WordDocument active;
        private bool autoCreateNewDrawings = true;

        public bool Visible { get; set; }

        public bool ShowStartupDialog { get; set; }

        public string ActivePrinter { get; set; }

        public Documents Documents
        {
            get { return this; }
        }

        public Options Options
        {
            get { return this; }
        }

        public CommandBars CommandBars
        {
            get { return new NoCommandBars(); }
        }

        public Document ActiveDocument
        {
            get { return Active(); }
        }

        public Window ActiveWindow
        {
            get { return Active(); }
        }

        public Selection Selection
        {
            get { return Active(); }
        }

        bool Options.AutoCreateNewDrawings
        {
            get { return autoCreateNewDrawings; }
            set { autoCreateNewDrawings = value; }
        }

        private WordDocument Active()
        {
            if (active == null)
                throw new COMException("This command is not available because no document is open.", unchecked((int)0x800A1098));
            return active;
        }

        /// <summary>
        /// Does nothing in this stub, where Word brings its application window to the front.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Throws in this stub, where Word converts points to screen pixels; PixelsToPoints below
        /// throws the same way instead of converting back.
        /// </summary>
        public float PointsToPixels(float Points, ref object fVertical)
        {
            throw new NotSupportedException();
        }

        public float PixelsToPoints(float Pixels, ref object fVertical)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Template, NewTemplate, DocumentType and Visible are ignored in this stub, which always
        /// starts an empty document and makes it the active one, where Word bases the new document
        /// on the template given.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            active = new WordDocument(this);
            documents.Add(active);
            return active;
        }

        // This stand-in reads no Word files: it says so as Word does for a file it can't open.
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string name = Files.Text(FileName, "");
            if (!File.Exists(Files.Local(name)))
                throw new COMException("Sorry, we couldn't find your file \"" + name + "\".", unchecked((int)0x800A1436));
            throw new COMException("Word can't open \"" + name + "\": this stand-in reads no Word files.", unchecked((int)0x800A1436));
        }

        public IEnumerator GetEnumerator()
        {
            return documents.GetEnumerator();
        }

        /// <summary>
        /// SaveChanges is ignored in this stub, which drops every document unsaved and leaves the
        /// application usable, where Word saves or discards as told and then exits.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            documents.Clear();
            active = null;
        }

        internal void Activate(WordDocument document)
        {
            active = document;
        }
    }

    internal class WordDocument : Document, Window, Selection, InlineShapes, ShapeRange, Range, Shapes
    {
        private readonly ApplicationClass application;
        private readonly Pages pages = new Pages(612f, 792f, 72f);

        public WordDocument(ApplicationClass application)
        {
            this.application = application;
        }

        public Shapes Shapes
        {
            get { return this; }
        }

        public Selection Selection
        {
            get { return this; }
        }

        public Range Range
        {
            get { return this; }
        }

        public InlineShapes InlineShapes
        {
            get { return this; }
        }

        public ShapeRange ShapeRange
        {
            get { return this; }
        }

        /// <summary>
        /// Throws in this stub, where Word gives the number of shapes in the range.
        /// </summary>
        public int Count
        {
            get { throw new NotSupportedException(); }
        }

        public bool DisplayVerticalScrollBar { get; set; }

        public int HorizontalPercentScrolled { get; set; }

        public int VerticalPercentScrolled { get; set; }

        public void Activate()
        {
            application.Activate(this);
        }

        // At the insertion point: the picture flows in the text.
        public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
        {
            // Returns null in this stub and ignores LinkToFile, SaveWithDocument and Range, where
            // Word returns the InlineShape it inserted.
            pages.Flow(Picture.Load(FileName));
            return null;
        }

        /// <summary>
        /// Does nothing in this stub, where Word inserts a new paragraph at the selection.
        /// </summary>
        public void TypeParagraph()
        {
        }

        public Shape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Left,
            ref object Top, ref object Width, ref object Height, ref object Anchor)
        {
            throw new NotSupportedException();
        }

        public IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws in this stub, where Word prints the document.
        /// </summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From,
            ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile,
            ref object Collate, ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn,
            ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// FileFormat and every other option are ignored in this stub, where Word saves in the
        /// format given.
        /// </summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            pages.SaveAs(Files.Text(FileName, "Document.doc"));
        }
    }
}
