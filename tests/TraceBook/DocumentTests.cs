using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SVGLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // Document jobs of the main window: save and open .tbk, undo, group, clipboard, export, save as picture.
    [Collection("TraceBook MainForm")]
    public class DocumentTests : Board, IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "DocumentTests_" + Guid.NewGuid().ToString("N"));

        public DocumentTests()
        {
            Directory.CreateDirectory(dir);
        }

        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(dir, true);
        }

        void Click(string menuItem)
        {
            object item = typeof(MainForm).GetField(menuItem, All).GetValue(form);
            if (item is MenuItem)
                ((MenuItem)item).PerformClick();
            else
                ((ToolStripMenuItem)item).PerformClick();
        }

        // A rectangle and an ellipse drawn on the page.
        void DrawTwo()
        {
            Tool("tbDownRect_new");
            Drag(100, 100, 200, 160);
            Tool("tbDownEllipse_new");
            Drag(300, 100, 380, 140);
        }

        static string[] PagesXml(TraceBookDoc d)
        {
            string[] pages = new string[d.m_SvgList.Count];
            for (int i = 0; i < pages.Length; i++)
                pages[i] = ((SvgDoc)d.m_SvgList[i]).GetXML();
            return pages;
        }

        MainForm Start(string file)
        {
            MainForm opened = new MainForm();
            typeof(MainForm).GetField("strFilename", All).SetValue(opened, file);
            opened.Show();
            Pump(300, () => false);
            return opened;
        }

        // Ctrl+S writes every page, each character shifted by m_nDocEncyptOffset; opening the file gives them back.
        [Fact]
        public void SavedDocumentOpensWithTheSamePagesAndElements()
        {
            string path = Path.Combine(dir, "two.tbk");
            DrawTwo();
            form.ToolBarUpInsertPage();
            Tool("tbDownRect_new");
            Drag(400, 400, 500, 450);
            doc.m_sFileName = path;
            form.Save();
            string[] saved = PagesXml(doc);
            Assert.Equal(2, saved.Length);
            Assert.False(doc.m_bIsDirty);

            char[] text = File.ReadAllText(path).ToCharArray();
            for (int i = 0; i < text.Length; i++)
                text[i] = (char)(text[i] - form.m_nDocEncyptOffset);
            Assert.Equal("<?xml version=\"1.0\"?>\n<TraceBook>\n" + saved[0] + saved[1] + "</TraceBook>", new string(text));

            form.Dispose();
            using (MainForm opened = Start(path))
            {
                Assert.Equal(saved, PagesXml(opened.traceBookDoc));
                Assert.Equal(2, opened.m_nTotalSvg);
                Assert.IsType<SvgEllipse>(((SvgDoc)opened.traceBookDoc.m_SvgList[0]).GetSvgTopGroup().getChild().getNext());
            }
        }

        // A file of another kind (a page template) is not taken as a document, nor a document as a template.
        [Fact]
        public void FileOfAnotherKindGivesNoPages()
        {
            string tbk = Path.Combine(dir, "one.tbk");
            DrawTwo();
            Assert.True(doc.SaveDocument(tbk));
            int pages = doc.m_SvgList.Count;

            Assert.True(doc.OpenPageTempleDocument(tbk));
            Assert.Equal(pages, doc.m_SvgList.Count);

            string tmk = Path.Combine(dir, "one.tmk");
            File.WriteAllText(tmk, File.ReadAllText(tbk).Replace("TraceBook", "TraceBookTemple"));
            doc.ClearSvg();
            Assert.True(doc.OpenDocument(tmk));
            Assert.Empty(doc.m_SvgList);
        }

        // The undo button takes back the last element drawn.
        [Fact]
        public void UndoRemovesTheAddedElement()
        {
            DrawTwo();
            SvgElement rect = (SvgElement)Elements()[0];
            Tool("tbUpUndo_new");

            Assert.Same(rect, Assert.Single(Elements()));
        }

        // Draw > Group puts the selected elements in one group; Draw > Ungroup gives them back.
        [Fact]
        public void GroupThenUngroupRestoresTheElements()
        {
            DrawTwo();
            string before = doc.m_svg.GetSvgTopGroup().getChild().GetXML();
            Click("menuItem_Edit_SelectAll");
            Click("menuItem_Draw_Merge");
            SvgGroup group = Assert.IsType<SvgGroup>(Assert.Single(Elements()));
            Assert.IsType<SvgRect>(group.getChild());
            Assert.IsType<SvgEllipse>(group.getChild().getNext());

            Click("menuItem_Draw_CancelMerge");
            Assert.Equal(2, Elements().Count);
            Assert.Equal(before, doc.m_svg.GetSvgTopGroup().getChild().GetXML());
        }

        // Copy puts the selected element on the clipboard ("FenmeNo"); paste adds one copy of it, moved to the menu point.
        [Fact]
        public void CopyAndPasteAddsACopy()
        {
            DrawTwo();
            Tool("tbDownSelect_new");
            Mouse("OnMouseDown", 150, 130);
            Mouse("OnMouseUp", 150, 130);
            Assert.Single(form.tracePanel.m_lstSelSvgID[0]);
            Click("menuItem_Edit_Copy");
            doc.m_ptCntMenu = new Point(500, 300);
            Click("menuItem_Edit_Paste");

            ArrayList eles = Elements();
            Assert.Equal(3, eles.Count);
            SvgRect copy = Assert.IsType<SvgRect>(eles[2]);
            Assert.Equal(new SizeF(100, 60), new SizeF(copy.nWidth, copy.nHeight));
            Assert.Equal(new PointF(550, 330), new PointF(copy.m_nXCenter, copy.m_nYCenter));
        }

        // Export as HTML writes one picture of the board's size per page and a page that shows them.
        [Fact]
        public void ExportHtmlWritesOneImagePerPage()
        {
            DrawTwo();
            form.ToolBarUpInsertPage();
            string html = Path.Combine(dir, "Document.html");
            typeof(MainForm).GetMethod("ExportAsHTML", All).Invoke(form, new object[] { html });

            Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "Images")).Length);
            using (Image page = Image.FromFile(Path.Combine(dir, "Images", "Page1.jpg")))
                Assert.Equal(form.tracePanel.ClientRectangle.Size, page.Size);
            Assert.Equal(2, File.ReadAllText(html).Split(new string[] { "<img " }, StringSplitOptions.None).Length - 1);
        }

        // Save page as picture: the picture of the current page, of the board's size, with its elements.
        [Fact]
        public void PagePictureHasThePageSize()
        {
            DrawTwo();
            Size size = form.tracePanel.ClientRectangle.Size;
            string png = Path.Combine(dir, "page.png");
            using (Bitmap bitmap = form.tracePanel.GetBitmap(size.Width, size.Height, form.m_nIndexSvg, false))
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);

            using (Bitmap page = new Bitmap(png))
            {
                Assert.Equal(size, page.Size);
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(20, 20).ToArgb());
                Assert.Equal(doc.m_colorStroke[0].ToArgb(), page.GetPixel(100, 130).ToArgb());
            }
        }
    }
}
