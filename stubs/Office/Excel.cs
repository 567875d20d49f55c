// Stand-in for Microsoft.Office.Interop.Excel: an in-process "Excel" whose new workbook keeps the pictures put on its
// one sheet and writes them with SaveAs (MHTML); it reads no Excel files and says so when asked to open one. What only a
// running Excel (Marshal.GetActiveObject, absent on Mono) or a workbook Open gave reaches is not stood in for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.StandIn;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        Window ActiveWindow { get; }
        object ActiveSheet { get; }
        Range Cells { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Add(object Template = null);

        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }

    public interface Workbook
    {
        Sheets Sheets { get; }

        void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null);

        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    public interface Sheets
    {
        object this[object Index] { get; }
    }

    public interface Worksheet
    {
        Shapes Shapes { get; }

        void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter, object PrintToFile,
            object Collate, object PrToFileName);
    }

    public interface Shapes
    {
        Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top,
            float Width, float Height);
    }

    public interface Shape
    {
        void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom Scale);
        void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom Scale);
    }

    public interface Window
    {
        Pane ActivePane { get; }
    }

    public interface Pane
    {
        int ScrollRow { get; set; }
        int ScrollColumn { get; set; }
    }

    public interface Range
    {
        Range this[object RowIndex, object ColumnIndex] { get; }
        object Top { get; }
        object Left { get; }
    }

    // This stand-in reads no Excel files: Open says so. A new workbook has one sheet that holds pictures.
    public class ApplicationClass : Application, Workbooks, Window, Pane
    {
        private ExcelWorkbook active;

        public bool Visible { get; set; }

        public Workbooks Workbooks
        {
            get { return this; }
        }

        public Window ActiveWindow
        {
            get { return active == null ? null : this; }
        }

        public Pane ActivePane
        {
            get { return this; }
        }

        public int ScrollRow { get; set; } = 1;

        public int ScrollColumn { get; set; } = 1;

        public object ActiveSheet
        {
            get { return active; }
        }

        public Range Cells
        {
            // Throws NotSupportedException, unlike Excel, whose Cells gives a Range over every
            // cell of the active sheet.
            get { throw new NotSupportedException(); }
        }

        public Workbook Add(object Template = null)
        {
            active = new ExcelWorkbook(this);
            return active;
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            if (!File.Exists(Files.Local(Filename)))
                throw new COMException("'" + Filename + "' could not be found.", unchecked((int)0x800A03EC));
            throw new COMException("Excel cannot open the file '" + Filename + "': this stand-in reads no Excel files.", unchecked((int)0x800A03EC));
        }

        public void Quit()
        {
            active = null;
        }

        internal void Close(ExcelWorkbook workbook)
        {
            if (active == workbook)
                active = null;
        }
    }

    internal class ExcelWorkbook : Workbook, Sheets, Worksheet, Shapes
    {
        private readonly ApplicationClass application;
        private readonly Pages pages = new Pages(612f, 792f, 0f);

        public ExcelWorkbook(ApplicationClass application)
        {
            this.application = application;
            pages.List.Add(new List<Picture>());
        }

        public Sheets Sheets
        {
            get { return this; }
        }

        // Sheets are numbered from 1; the workbook has one.
        public object this[object Index]
        {
            get
            {
                // Only the number 1 is accepted. A sheet name fails in Convert.ToInt32 with a
                // FormatException here, unlike Excel, which also finds a sheet by its name.
                if (Convert.ToInt32(Index) != 1)
                    throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return this;
            }
        }

        public Shapes Shapes
        {
            get { return this; }
        }

        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top,
            float Width, float Height)
        {
            // LinkToFile and SaveWithDocument are ignored: the picture's bytes are always copied
            // in. Excel keeps only a link when LinkToFile is true and SaveWithDocument is false.
            Picture picture = Picture.Load(Filename, Left, Top, Width, Height);
            pages.List[0].Add(picture);
            return new ExcelShape(picture);
        }

        public void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter, object PrintToFile,
            object Collate, object PrToFileName)
        {
            // Throws NotSupportedException, unlike Excel, which prints the sheet.
            throw new NotSupportedException();
        }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null)
        {
            // FileFormat and every other argument are ignored, so the file is always MHTML
            // whatever format or extension is asked for. Excel writes the format requested.
            pages.SaveAs(Files.Text(Filename, "Book1.xls"));
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // SaveChanges and Filename are ignored, so closing never saves, unlike Excel, which
            // saves when SaveChanges is true.
            application.Close(this);
        }
    }

    internal class ExcelShape : PictureShape, Shape
    {
        public ExcelShape(Picture picture)
            : base(picture)
        {
        }
    }
}
