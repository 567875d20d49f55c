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
    // Document jobs of the main window: save and open .tbk, auto-save, undo, pages, group, clipboard, drop, export, page picture.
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

        // A main menu item chosen as a user does: its menu opens (its DropDownOpening sets what is enabled), then the click.
        void Click(string menuItem)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)typeof(MainForm).GetField(menuItem, All).GetValue(form);
            ToolStripMenuItem menu = (ToolStripMenuItem)item.OwnerItem;
            menu.ShowDropDown();
            item.PerformClick();
            menu.HideDropDown();
        }

        // The modal windows a menu opens are answered as a user does: a file dialog gets `file` typed in, and each is
        // accepted with its accept or OK button (closed if it has neither).
        Timer Answer(string file)
        {
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!f.Modal)
                        continue;
                    IButtonControl accept = f.AcceptButton;
                    foreach (Control c in f.Controls)
                    {
                        if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                            ((ComboBox)c).Text = file;
                        if (accept == null && c is Button && c.Text == "OK")
                            accept = (Button)c;
                    }
                    if (accept != null)
                        accept.PerformClick();
                    else
                        f.Close();
                    return;
                }
            };
            answer.Start();
            return answer;
        }

        string Shifted(string text)
        {
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] + form.m_nDocEncyptOffset);
            return new string(chars);
        }

        // A rectangle and an ellipse drawn on the page.
        void DrawTwo()
        {
            Tool("tbDownRect_new");
            Drag(100, 100, 200, 160);
            Tool("tbDownEllipse_new");
            Drag(300, 100, 380, 140);
        }

        string Shapes()
        {
            string shapes = "";
            foreach (SvgElement e in Elements())
                shapes += e.GetType().Name + new PointF(e.m_nXCenter, e.m_nYCenter) + e.m_rectBounding.Size + ";";
            return shapes;
        }

        static string[] PagesXml(TraceBookDoc d)
        {
            string[] pages = new string[d.m_SvgList.Count];
            for (int i = 0; i < pages.Length; i++)
                pages[i] = ((SvgDoc)d.m_SvgList[i]).GetXML();
            return pages;
        }

        // Saving writes every page, each character shifted by m_nDocEncyptOffset; opening the file gives them back.
        [Fact]
        public void SavedDocumentOpensWithTheSamePagesAndElements()
        {
            string path = Path.Combine(dir, "two.tbk");
            DrawTwo();
            form.ToolBarUpInsertPage();
            Tool("tbDownRect_new");
            Drag(400, 400, 500, 450);
            // A path whose folder is missing: neither save writes, and the book stays to be saved.
            string missing = Path.Combine(dir, "missing", "two.tbk");
            doc.m_sFileName = missing;
            using (Answer(null))
            {
                Assert.False(doc.SaveDocument());
                Assert.False(doc.SaveDocument(missing));
            }
            Assert.True(doc.m_bIsDirty);
            doc.m_sFileName = path;
            Assert.True(doc.SaveDocument());
            string[] saved = PagesXml(doc);
            Assert.Equal(2, saved.Length);
            Assert.False(doc.m_bIsDirty);
            Assert.Equal(Shifted("<?xml version=\"1.0\"?>\n<TraceBook>\n" + saved[0] + saved[1] + "</TraceBook>"), File.ReadAllText(path));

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
            File.WriteAllText(tmk, Shifted("<?xml version=\"1.0\"?>\n<TraceBookTemple>\n<templates>\n" + doc.m_svg.GetXML() + "</templates>\n</TraceBookTemple>\n"));
            form.ClearSvg();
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

        // Edit > Delete page records the page; undo puts it back in its place with its elements.
        [Fact]
        public void UndoBringsBackADeletedPage()
        {
            DrawTwo();
            string page = doc.m_svg.GetXML();
            form.ToolBarUpInsertPage();
            form.ToolBarUpPrevPage();
            Pump(500, () => form.menuItem_Edit_DeletePage.Enabled);
            Click("menuItem_Edit_DeletePage");
            Assert.Single(doc.m_SvgList);

            Tool("tbUpUndo_new");
            Assert.Equal(2, doc.m_SvgList.Count);
            Assert.Equal(0, form.m_nIndexSvg);
            Assert.Equal(page, ((SvgDoc)doc.m_SvgList[0]).GetXML());
        }

        // Auto-save writes a document without a name to tmp.tbk in the program's folder (offered again at the next start).
        [Fact]
        public void AutoSaveOfAnUnnamedDocumentWritesTmpTbk()
        {
            string tmp = Path.Combine(Application.StartupPath, "tmp.tbk");
            DrawTwo();
            form.AutoSave();
            try
            {
                Assert.Equal(Shifted("<?xml version=\"1.0\"?>\n<TraceBook>\n" + doc.m_svg.GetXML() + "</TraceBook>"), File.ReadAllText(tmp));
            }
            finally
            {
                File.Delete(tmp);
            }
        }

        // Draw > Group puts the selected elements in one group; Draw > Ungroup gives them back.
        [Fact]
        public void GroupThenUngroupRestoresTheElements()
        {
            DrawTwo();
            string before = Shapes();
            Click("menuItem_Edit_SelectAll");
            Click("menuItem_Draw_Merge");
            SvgGroup group = Assert.IsType<SvgGroup>(Assert.Single(Elements()));
            Assert.IsType<SvgRect>(group.getChild());
            Assert.IsType<SvgEllipse>(group.getChild().getNext());

            Click("menuItem_Draw_CancelMerge");
            Assert.Equal(2, Elements().Count);
            Assert.Equal(2, form.tracePanel.m_lstSelSvgID[0].Count);
            Assert.Equal(before, Shapes());
        }

        // Edit > Properties of a selected circle (as a page read from a file holds one) opens its dialog once.
        [Fact]
        public void PropertiesOfASelectedCircleOpenOneDialog()
        {
            SvgCircle circle = doc.m_svg.AddCircle(doc.m_parentSvgEle);
            circle.CX = "200";
            circle.CY = "150";
            circle.R = "40";
            circle.FillOpacity = "255";
            circle.StrokeOpacity = "255";
            circle.FinishEleAttr();
            Tool("tbDownSelect_new");
            Mouse("OnMouseDown", 200, 150);
            Mouse("OnMouseUp", 200, 150);
            Assert.Single(form.tracePanel.m_lstSelSvgID[0]);

            using (CloseDialogs())
                Click("menuItem_Edit_Property");
            Assert.Equal(1, closedDialogs);
        }

        // Copy puts the selected element on the clipboard ("FenmeNo", its XML is followed by its later siblings' XML);
        // paste adds one copy of it alone, moved to the menu point.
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
            // The top left of the copied bounds (the 3-pixel stroke included: 98.5, 98.5) lands on the menu point.
            Assert.Equal(new PointF(552, 332), new PointF(copy.m_nXCenter, copy.m_nYCenter));
        }

        // Select all takes the ruler too, last as it was put on the page last; copy leaves the tool out, and paste
        // adds a copy of each shape, moved together to the menu point.
        [Fact]
        public void CopyWithARulerSelectedPastesTheShapes()
        {
            DrawTwo();
            Tool("tbDownRuler_new");
            Tool("tbDownSelect_new");
            Click("menuItem_Edit_SelectAll");
            ArrayList sel = form.tracePanel.m_lstSelSvgID[0];
            Assert.Equal(3, sel.Count);
            Assert.True(doc.m_svg.GetSvgElement((int)sel[2]).IsTool);
            Click("menuItem_Edit_Copy");
            doc.m_ptCntMenu = new Point(500, 300);
            Click("menuItem_Edit_Paste");

            ArrayList eles = Elements();
            SvgRect copy = Assert.IsType<SvgRect>(eles[eles.Count - 2]);
            Assert.IsType<SvgEllipse>(eles[eles.Count - 1]);
            Assert.Equal(new PointF(552, 332), new PointF(copy.m_nXCenter, copy.m_nYCenter));
        }

        // Format > Fill colour given to a selected shape of a saved book, and nothing else: File > Save writes it.
        [Fact]
        public void FillColourOfASelectedShapeIsSaved()
        {
            string path = Path.Combine(dir, "fill.tbk");
            Tool("tbDownRect_new");
            Drag(100, 100, 200, 160);
            doc.m_sFileName = path;
            Assert.True(doc.SaveDocument());
            Tool("tbDownSelect_new");
            Mouse("OnMouseDown", 150, 130);
            Mouse("OnMouseUp", 150, 130);
            Color before = ((SvgRect)Elements()[0]).Fill;
            using (Answer(null))
                Click("menuItem_Format_CurrentFillColor");
            Color fill = ((SvgRect)Elements()[0]).Fill;
            Assert.NotEqual(before, fill);
            Click("menuItem_Save_File");

            form.Dispose();
            using (MainForm opened = Start(path))
                Assert.Equal(fill.ToArgb(), ((SvgRect)opened.traceBookDoc.m_svg.GetSvgTopGroup().getChild()).Fill.ToArgb());
        }

        // File > Open of a file that is no document shows its message and leaves what a plain start gives: one empty
        // page, which takes a stroke.
        [Fact]
        public void FailedOpenLeavesAnEmptyPageToDrawOn()
        {
            string bad = Path.Combine(dir, "bad.tbk");
            File.WriteAllText(bad, "no document");
            using (Answer(bad))
                Click("menuItem_Open_File");

            Assert.Single(doc.m_SvgList);
            Tool("tbDownPen_new");
            Drag(100, 100, 200, 150);
            Pump(3000, () => Elements().Count > 0);
            Assert.IsType<SvgModePolyline>(Assert.Single(Elements()));
        }

        // File > Open of a page template (.tmk, which the open dialog offers) adds its page after the book's pages.
        [Fact]
        public void OpenedPageTemplateAddsItsPage()
        {
            string tmk = Path.Combine(dir, "two.tmk");
            DrawTwo();
            File.WriteAllText(tmk, Shifted("<?xml version=\"1.0\"?>\n<TraceBookTemple>\n<templates>\n" + doc.m_svg.GetXML() + "</templates>\n</TraceBookTemple>\n"));
            doc.m_sFileName = Path.Combine(dir, "two.tbk");
            Assert.True(doc.SaveDocument());
            using (Answer(tmk))
                Click("menuItem_Open_File");

            Assert.Equal(2, doc.m_SvgList.Count);
            Assert.Equal(2, form.m_nTotalSvg);
            Assert.IsType<SvgEllipse>(((SvgDoc)doc.m_SvgList[1]).GetSvgTopGroup().getChild().getNext());
        }

        // Insert > Picture loads the file the user chose, whatever the case of its path.
        [Fact]
        public void InsertedPictureWithCapitalsInItsPathIsShown()
        {
            string png = Path.Combine(dir, "Pic.png");
            using (Bitmap picture = new Bitmap(64, 48))
                picture.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            using (Answer(png))
                Click("menuItem_Insert_ImageFile");

            SvgImage image = Assert.IsType<SvgImage>(Assert.Single(Elements()));
            Assert.Equal(new SizeF(64, 48), image.m_rectBounding.Size);
        }

        // A picture file dropped on the board becomes an image element of the picture's size.
        [Fact]
        public void DroppedPictureFileBecomesAnImage()
        {
            string png = Path.Combine(dir, "drop.png");
            using (Bitmap picture = new Bitmap(64, 48))
                picture.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { png });
            typeof(Control).GetMethod("OnDragDrop", All).Invoke(form.tracePanel, new object[] { new DragEventArgs(data, 0, 300, 300, DragDropEffects.Copy, DragDropEffects.Copy) });

            SvgImage image = Assert.IsType<SvgImage>(Assert.Single(Elements()));
            Assert.Equal(new SizeF(64, 48), image.m_rectBounding.Size);
            Assert.True(doc.m_bIsDirty);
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

        // File > Export as Word, with Office (here its stand-in) registered as its install does, writes a picture per page.
        [Fact]
        public void ExportToWordWritesAPicturePerPage()
        {
            // The key Office's install writes, and the README's command for the stand-in.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot").Close();
            DrawTwo();
            form.ToolBarUpInsertPage();
            string word = Path.Combine(dir, "Document.doc");
            using (Answer(word))
                Click("menuItem_ExportAs");

            Assert.Equal(2, File.ReadAllText(word).Split(new string[] { "Content-Type: image/jpeg" }, StringSplitOptions.None).Length - 1);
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
