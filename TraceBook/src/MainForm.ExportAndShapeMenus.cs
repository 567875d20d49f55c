/*
 * Handles part of the main form's UI: context menus for the picture and template lists, export of
 * the document's pages, owner-drawn line and shape menu items, and small panel and pen-style
 * handlers. Template and picture menus act on traceBookTemple and keep the form's counters
 * m_nTempleIndexSvg, m_nTempleTotalSvg and m_nPicTotalSvg in step with it, setting
 * m_bTempleIsDirty after each change. The export methods share one path: size everything from
 * tracePanel's client area, render each page of traceBookDoc.m_SvgList with tracePanel.GetBitmap,
 * then write the images into HTML, Word, PowerPoint, Excel or PDF. Each shape-menu entry has a
 * MeasureItem handler that sets its size, a DrawItem handler that draws a preview, and a Click
 * handler that selects the drawing state and remembers it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Globalization;
using FenmeNo.BBT.Client.UI;
using ToolBoxLib;
using FenmeNo.BBT.Client.Process;
using FenmeNo.BBT.Client.TBTAgent;
using SVGLib;
using Microsoft.Win32;

namespace TraceBook
{
    public partial class MainForm : System.Windows.Forms.Form, IMainForm 
    {
        #region 插入图片时的菜单事件处理方法

        /// <summary>
        /// Deletes every picture element from the template, but only when the form's picture count
        /// says there is at least one, so an empty list does not mark the template dirty.
        /// </summary>
        private void menuItemCntPDelAll_Click(object sender, EventArgs e) //图片删除全部

        {

            if (traceBookTemple != null)
            {
                if (this.m_nPicTotalSvg <= 0)

                {

                    return;

                }

                traceBookTemple.DeleteAllPicElement();

                traceBookTemple.m_bTempleIsDirty = true;

            }

        }



        /// <summary>
        /// Starts in-place label editing of the selected item in tab 1 of the toolbox; the range
        /// check keeps an index of -1 or a stale index past the list's end from throwing.
        /// </summary>
        private void menuItem_RenameP_Click(object sender, System.EventArgs e) //图片重命名

        {

            ListViewItem tmpItem;

            int itemCount = toolBox.GetTab(1).ListV.Items.Count;

            if (m_nPicIndexSvg >= 0 && m_nPicIndexSvg < itemCount)

            {

                tmpItem = toolBox.GetTab(1).ListV.Items[m_nPicIndexSvg];

                tmpItem.BeginEdit();

            }

        }



        private void menuItem_SortTGK_Click(object sender, System.EventArgs e) //图片排序

        {

            if (traceBookTemple != null)
            {
                traceBookTemple.SortTGK();

            }

        }



        /// <summary>
        /// Runs as the picture context menu opens and enables the two delete entries only while
        /// m_nPicTotalSvg is positive, so they are greyed out on an empty list.
        /// </summary>
        private void contextMenuP_Popup(object sender, System.EventArgs e) //图片菜单条

        {

            if (m_nPicTotalSvg > 0)

            {

                this.menuItemCntPDel.Enabled = true;

                this.menuItemCntPDelAll.Enabled = true;

            }

            else

            {

                this.menuItemCntPDel.Enabled = false;

                this.menuItemCntPDelAll.Enabled = false;

            }

        }

        #endregion



        #region 插入图片

        /// <summary>
        /// Lets the user pick a .tmk file, appends its pages to traceBookTemple.m_templeSvgList,
        /// and builds a toolbox image for each new page; the template counters then point at the
        /// last page added.
        /// </summary>
        public void InsertTemplePic() //添加模板文件

        {

            OpenFileDialog dlgOpenFile = new OpenFileDialog();

            dlgOpenFile.Filter = "TMK Files (*.tmk)|*.tmk";

            dlgOpenFile.FileName = "";

            dlgOpenFile.DefaultExt = ".tmk";

            dlgOpenFile.CheckFileExists = true;

            dlgOpenFile.CheckPathExists = true;

            System.Windows.Forms.DialogResult result = dlgOpenFile.ShowDialog();

            if (result == DialogResult.OK)

            {

                // The extension test is case sensitive and accepts only ".tmk" or ".TMK"; a name
                // such as "a.Tmk" gets the unknown-format message.
                if (!dlgOpenFile.FileName.EndsWith(".tmk") && !dlgOpenFile.FileName.EndsWith(".TMK"))
                {
                    System.Windows.Forms.MessageBox.Show("Unknown Document Format!", resource.GetString("book_name"), System.Windows.Forms.MessageBoxButtons.OK);
                }
                else
                {
                    if (traceBookTemple != null)
                    {
                        // The list count is taken before and after the insert so only the pages
                        // this file added are visited; for example, with 3 pages already loaded
                        // and 2 added, i runs over 3 and 4, the index becomes 4 and the total 5.
                        int beginIndex = traceBookTemple.m_templeSvgList.Count;
                        traceBookTemple.InsertDocument(dlgOpenFile.FileName);

                        int endIndex = traceBookTemple.m_templeSvgList.Count;
                        for (int i = beginIndex; i < endIndex; i++)
                        {
                            // Makes page i the current template and its top group the current
                            // parent before CreateTempleImage(i), so each image is built while
                            // that page is current.
                            traceBookTemple.m_templeSvg = (SvgDoc)traceBookTemple.m_templeSvgList[i];
                            traceBookTemple.m_templeParentSvgEle = traceBookTemple.m_templeSvg.GetSvgTopGroup();
                            CreateTempleImage(i);
                        }
                        m_nTempleIndexSvg = endIndex - 1;
                        m_nTempleTotalSvg = endIndex;
                    }
                }
            }
            // Disposal comes after both branches, so the dialog is released whether the user
            // cancels, picks a bad extension or inserts.
            dlgOpenFile.Dispose();

        }



        #endregion



        #region 插入菜单事件处理方法

        /// <summary>
        /// Inserts template pages and marks the template dirty only if the total changed, so a
        /// cancelled dialog or a rejected file leaves the dirty flag alone.
        /// </summary>
        private void menuItemCntCInsert_Click(object sender, System.EventArgs e)

        {

            int nTempleTotal = m_nTempleTotalSvg;
            InsertTemplePic();

            if (m_nTempleTotalSvg != nTempleTotal)
                traceBookTemple.m_bTempleIsDirty = true;

        }



        /// <summary>
        /// Deletes the selected template page; DeleteTempSvg updates index by reference to the
        /// entry that should be selected next.
        /// </summary>
        private void menuItemCntCDel_Click(object sender, System.EventArgs e) //删除模板

        {

            if (traceBookTemple != null)
            {
                if (this.m_nTempleTotalSvg <= 0)
                {
                    return;
                }

                int index = this.m_nTempleIndexSvg;

                if (traceBookTemple.DeleteTempSvg(ref index))
                {
                    // The toolbox image is removed at the old index before m_nTempleIndexSvg is
                    // overwritten with the new selection; swapping these two lines would remove
                    // the wrong image.
                    DeleteTemplateImage(this.m_nTempleIndexSvg);
                    m_nTempleIndexSvg = index;
                    m_nTempleTotalSvg--;
                    // A negative index after deletion means nothing is left to select, so the
                    // toolbox selection is only moved for 0 or above.
                    if (m_nTempleIndexSvg >= 0)
                    {
                        this.toolBox.SelectTabItem(0, m_nTempleIndexSvg);
                    }

                    traceBookTemple.m_bTempleIsDirty = true;
                }
            }
        }



        /// <summary>
        /// Same guarded label edit as for pictures, but on tab 0 of the toolbox using the template
        /// index.
        /// </summary>
        private void menuItem_RenameC_Click(object sender, System.EventArgs e) //编辑时更改名称

        {

            ListViewItem tmpItem;

            int itemCount = toolBox.GetTab(0).ListV.Items.Count;

            if (m_nTempleIndexSvg >= 0 && m_nTempleIndexSvg < itemCount)

            {
                tmpItem = toolBox.GetTab(0).ListV.Items[m_nTempleIndexSvg];

                tmpItem.BeginEdit();
            }
        }



        private void menuItem_SortTMK_Click(object sender, System.EventArgs e) //模板排序

        {

            if (traceBookTemple != null)
            {

                traceBookTemple.SortTMK();
            }

        }



        /// <summary>
        /// Clears all templates; the form's images and counters are reset only when
        /// DeleteAllTempSvg reports success, and -1 with a total of 0 marks the list as empty.
        /// </summary>
        private void menuItemCntCDelAll_Click(object sender, System.EventArgs e) //删除全部模板

        {

            if (traceBookTemple != null)
            {

                if (m_nTempleTotalSvg <= 0)

                {

                    return;

                }

                if (traceBookTemple.DeleteAllTempSvg())

                {

                    DeleteAllTemplateImage();



                    m_nTempleIndexSvg = -1;

                    m_nTempleTotalSvg = 0;

                    traceBookTemple.m_bTempleIsDirty = true;//模板更改是..标志位

                }

            }

        }



        /// <summary>
        /// Enables the template delete entries only while at least one template page exists, as the
        /// picture menu does for pictures.
        /// </summary>
        private void contextMenuC_Popup(object sender, System.EventArgs e) //菜单选择更改

        {

            if (m_nTempleTotalSvg > 0)

            {

                this.menuItemCntCDel.Enabled = true;

                this.menuItemCntCDelAll.Enabled = true;

            }

            else

            {

                this.menuItemCntCDel.Enabled = false;

                this.menuItemCntCDelAll.Enabled = false;

            }

        }

        #endregion



        #region 导出文档块

        /// <summary>
        /// Writes an HTML page with one img tag per document page and saves each page as a JPEG in
        /// an Images folder beside the HTML file.
        /// </summary>
        private void ExportAsHTML(string filename) //导出为HTML

        {

            // Keeps only the target's folder plus a trailing separator, so picture files go next
            // to the chosen file whatever its name is.
            string sSaveName = System.IO.Path.GetDirectoryName(filename) + System.IO.Path.DirectorySeparatorChar;

            string title = "<html><head><title>TRACEBook</title></head><body>";

            string sImageHeader = "<img src=\"";

            // Every img tag carries a fixed 1000 by 768 size, so browsers scale the pictures to
            // that size whatever the panel size used for rendering was.
            string sImageTail = "\" width=\"1000\" height=\"768\" />";

            string end = "</body></html>";

            StreamWriter sw = File.CreateText(filename);

            sw.Write(title);



            int i;

            Bitmap bitmap;

            // All pages are rendered at the panel's current client size, so the same document
            // exports at different pixel sizes depending on the window size.
            int x = tracePanel.ClientRectangle.Width;

            int y = tracePanel.ClientRectangle.Height;
            this.Cursor = Cursors.WaitCursor;

            // Create directory Images
            Directory.CreateDirectory(sSaveName + "Images");
            for (i = 0; i < traceBookDoc.m_SvgList.Count; i++)
            {
                bitmap = tracePanel.GetBitmap(x, y, i,false);

                // Files are named Page0.jpg, Page1.jpg and so on by zero-based page index, and the
                // tag below uses the same relative path so the HTML works when the folder is moved
                // together with its Images subfolder.
                bitmap.Save(System.IO.Path.Combine(sSaveName + "Images", "Page" + i.ToString() + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);

                sw.Write(sImageHeader + "Images\\Page" + i.ToString() + ".jpg" + sImageTail);

            }

            sw.Write(end);

            sw.Close();

            this.Cursor = Cursors.Default;
        }



        /// <summary>
        /// Builds a Word document through COM automation with one picture per page, each followed
        /// by a paragraph break, and saves it under filename.
        /// </summary>
        private void ExportAsWord(string filename) //导出为word

        {
            string sSaveName = System.IO.Path.GetDirectoryName(filename) + System.IO.Path.DirectorySeparatorChar;

            // Missing.Value is passed for each optional COM argument Word should default; the
            // boolean and format values are boxed into objects because the interop methods take
            // them by reference.
            Object miss = System.Reflection.Missing.Value;

            Object falseObj = false;

            Object trueObj = true;

            Microsoft.Office.Interop.Word._Application wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();

            wordApp.Visible = false;

            Object format = Microsoft.Office.Interop.Word.WdDocumentType.wdTypeDocument; //wordDoc格式

            // Adds a blank document that becomes ActiveDocument, which the later SaveAs acts on.
            wordApp.Documents.Add(ref miss, ref miss, ref format, ref miss);

            int i;
            Bitmap bitmap;
            int x = tracePanel.ClientRectangle.Width;
            int y = tracePanel.ClientRectangle.Height;
            this.Cursor = Cursors.WaitCursor;
            for (i = 0; i < traceBookDoc.m_SvgList.Count; i++)
            {

                bitmap = tracePanel.GetBitmap(x, y, i,false);

                // Each page goes through a temporary JPEG in the target folder because AddPicture
                // takes a file path.
                bitmap.Save(sSaveName + "Page" + i.ToString() + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);

                // The picture is embedded rather than linked (LinkToFile false, SaveWithDocument
                // true), which is why the temporary file can be deleted right after.
                wordApp.Selection.InlineShapes.AddPicture(sSaveName + "Page" + i.ToString() + ".jpg", ref falseObj, ref trueObj, ref miss);

                wordApp.Selection.TypeParagraph();

                File.Delete(sSaveName + "Page" + i.ToString() + ".jpg"); //清除图片

            }

            object wordFormat = Microsoft.Office.Interop.Word.WdDocumentType.wdTypeDocument;
            object wordFalse = false;
            object wordMissing1 = "";
            object wordFalse1 = false;
            object wordMissing2 = "";
            object wordFalse2 = false;
            object wordFilename = filename;
            // Saves in the Word document format to the chosen path; Quit then closes the hidden
            // Word instance started above.
            wordApp.ActiveDocument.SaveAs(ref wordFilename, ref wordFormat, ref wordFalse, ref wordMissing1, ref wordFalse1, ref wordMissing2, ref wordFalse2, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss);
            wordApp.Quit(ref miss, ref miss, ref miss);
            this.Cursor = Cursors.Default;
        }



        /// <summary>
        /// Builds a PowerPoint presentation with one blank slide per page, each filled edge to edge
        /// by that page's picture.
        /// </summary>
        private void ExportAsPPT(string filename) //导出为ppt，每页一张幻灯片

        {
            string sSaveName = System.IO.Path.GetDirectoryName(filename) + System.IO.Path.DirectorySeparatorChar;

            Microsoft.Office.Interop.PowerPoint.Application pptApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();

            Microsoft.Office.Interop.PowerPoint.Presentation ppt = pptApp.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse);

            int i;
            Bitmap bitmap;
            int x = tracePanel.ClientRectangle.Width;
            int y = tracePanel.ClientRectangle.Height;
            // Slide size is in points while the panel is in pixels, so 72/96 converts at 96 pixels
            // per inch; a 1024 by 768 panel gives 768 by 576 point slides.
            ppt.PageSetup.SlideWidth = x * 72f / 96f;
            ppt.PageSetup.SlideHeight = y * 72f / 96f;
            this.Cursor = Cursors.WaitCursor;
            for (i = 0; i < traceBookDoc.m_SvgList.Count; i++)
            {

                bitmap = tracePanel.GetBitmap(x, y, i,false);

                bitmap.Save(sSaveName + "Page" + i.ToString() + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);

                // Slides are inserted at 1-based position i + 1 so they keep page order; the
                // picture is embedded, not linked, and stretched to the full slide.
                ppt.Slides.Add(i + 1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank).Shapes.AddPicture(sSaveName + "Page" + i.ToString() + ".jpg", Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 0, 0, ppt.PageSetup.SlideWidth, ppt.PageSetup.SlideHeight);

                bitmap.Dispose();

                // The temporary JPEG is deleted only after AddPicture has copied it into the
                // presentation.
                File.Delete(sSaveName + "Page" + i.ToString() + ".jpg"); //清除图片

            }

            ppt.SaveAs(filename, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoFalse);
            ppt.Close();
            pptApp.Quit();
            this.Cursor = Cursors.Default;
        }



        /// <summary>
        /// Puts every page as a picture on the first worksheet of a new workbook, stacked top to
        /// bottom with no gap.
        /// </summary>
        private void ExportAsExcel(string filename) //导出为excel，各页自上而下排列

        {
            string sSaveName = System.IO.Path.GetDirectoryName(filename) + System.IO.Path.DirectorySeparatorChar;

            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

            excelApp.Visible = false;

            Microsoft.Office.Interop.Excel.Workbook book = excelApp.Workbooks.Add();

            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)book.Sheets[1];

            int i;
            Bitmap bitmap;
            int x = tracePanel.ClientRectangle.Width;
            int y = tracePanel.ClientRectangle.Height;
            this.Cursor = Cursors.WaitCursor;
            for (i = 0; i < traceBookDoc.m_SvgList.Count; i++)
            {

                bitmap = tracePanel.GetBitmap(x, y, i,false);

                bitmap.Save(sSaveName + "Page" + i.ToString() + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);

                // Pictures are placed at left 0 and top i times the page height in points; with an
                // 800 by 600 panel each picture is 600 by 450 points, and page 2 (i = 1) starts
                // 450 points down, just below page 1.
                sheet.Shapes.AddPicture(sSaveName + "Page" + i.ToString() + ".jpg", Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 0, i * y * 72f / 96f, x * 72f / 96f, y * 72f / 96f);

                bitmap.Dispose();

                File.Delete(sSaveName + "Page" + i.ToString() + ".jpg"); //清除图片

            }

            // Saves and closes the workbook before quitting Excel so the hidden instance has no
            // open workbook left when it shuts down.
            book.SaveAs(filename);
            book.Close();
            excelApp.Quit();
            this.Cursor = Cursors.Default;
        }



        /// <summary>
        /// Writes a PDF whose page size equals the panel's client size with zero margins, adding
        /// one full-page JPEG image per document page; it returns true once the loop finishes.
        /// </summary>
        private bool ExportAsPDF(string filename) //导出成PDF

        {
            int x = tracePanel.ClientRectangle.Width;
            int y = tracePanel.ClientRectangle.Height;
            this.Cursor = Cursors.WaitCursor;
            // The panel's pixel width and height are used directly as PDF units, so an 800 by 600
            // panel gives 800 by 600 unit pages and the image fits without scaling.
            iTextSharp.text.Rectangle pageRect = new iTextSharp.text.Rectangle(x, y);
            iTextSharp.text.Document document = new iTextSharp.text.Document(pageRect, 0, 0, 0, 0);
            iTextSharp.text.pdf.PdfWriter.GetInstance(document, new FileStream(filename, FileMode.Create));
            document.Open();
            Bitmap bitmap = null;
            for (int i = 0; i < traceBookDoc.m_SvgList.Count; i++)
            {
                SvgDoc xDoc = (SvgDoc)traceBookDoc.m_SvgList[i];
                // Takes the fill colour of the page's background rectangle and sets it as the page
                // background, so the area around the picture matches the page's own colour.
                document.PageSize.BackgroundColor = new iTextSharp.text.BaseColor(((SvgBasicShape)xDoc.GetSvgBkColorRect()).Fill.ToArgb());
                bitmap = tracePanel.GetBitmap(x, y, i,false);
                // The bitmap goes through an in-memory JPEG so the image can be built from bytes
                // without a temporary file.
                MemoryStream jpeg = new MemoryStream(); bitmap.Save(jpeg, ImageFormat.Jpeg);
                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(jpeg.ToArray());
                document.Add(img);
                bitmap.Dispose();
            }
            // Closing the document finishes the PDF and writes it out through the writer attached
            // above.
            document.Close();
            this.Cursor = Cursors.Default;
            
            return true;
        }

        #endregion



        #region 画线笔刷大小，颜色重写

        /// <summary>
        /// Each line-style entry is measured as 50 by 14 pixels, enough room for the horizontal
        /// sample line its DrawItem handler draws.
        /// </summary>
        private void menuItem_Line_Line_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemWidth = 50;
            e.ItemHeight = 14;
        }



        /// <summary>
        /// Draws the solid-line preview: the item background in the highlight colour when selected
        /// or white otherwise, then a 4-pixel black line across the middle of the item.
        /// </summary>
        private void menuItem_Line_Line_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            Pen designPen = new Pen(Color.Black, 4);

            // Both end points sit at half the item height, so the sample is a horizontal line
            // spanning the full item width.
            Point pt1 = new Point(e.Bounds.Left, e.Bounds.Top + e.Bounds.Height / 2);

            Point pt2 = new Point(e.Bounds.Right, e.Bounds.Top + e.Bounds.Height / 2);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            e.Graphics.DrawLine(designPen, pt1, pt2);

            designPen.Dispose();
        }



        /// <summary>
        /// Switches the drawing tool to solid lines and keeps that choice in m_prevLineState as the
        /// most recent line kind.
        /// </summary>
        private void menuItem_Line_Line_Click(object sender, System.EventArgs e)
        {

            ToolBarDownLine(TraceBookDoc.OperationState.STATE_LINE);

            m_prevLineState = TraceBookDoc.OperationState.STATE_LINE;

        }



        private void menuItem_Line_DotLine_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {

            e.ItemWidth = 50;

            e.ItemHeight = 14;

        }



        /// <summary>
        /// Same preview as the solid line, but the pen's dash style is set before drawing so the
        /// sample shows a dashed stroke.
        /// </summary>
        private void menuItem_Line_DotLine_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            Pen designPen = new Pen(Color.Black, 4);

            Point pt1 = new Point(e.Bounds.Left, e.Bounds.Top + e.Bounds.Height / 2);

            Point pt2 = new Point(e.Bounds.Right, e.Bounds.Top + e.Bounds.Height / 2);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            designPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            e.Graphics.DrawLine(designPen, pt1, pt2);

            designPen.Dispose();
        }



        private void menuItem_Line_DotLine_Click(object sender, System.EventArgs e)
        {

            ToolBarDownLine(TraceBookDoc.OperationState.STATE_DOT_LINE);

            m_prevLineState = TraceBookDoc.OperationState.STATE_DOT_LINE;

        }



        private void menuItem_Line_Arrow_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {

            e.ItemWidth = 50;

            e.ItemHeight = 14;

        }



        /// <summary>
        /// Draws the arrow preview: a 4-pixel line whose end cap is a filled arrowhead 2 wide and 4
        /// high, widened by 1.5, placed at the right end.
        /// </summary>
        private void menuItem_Line_Arrow_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            Pen designPen = new Pen(Color.Black, 4);

            Point pt1 = new Point(e.Bounds.Left, e.Bounds.Top + e.Bounds.Height / 2);

            Point pt2 = new Point(e.Bounds.Right, e.Bounds.Top + e.Bounds.Height / 2);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            System.Drawing.Drawing2D.AdjustableArrowCap bigArrow = new System.Drawing.Drawing2D.AdjustableArrowCap(2, 4);

            bigArrow.WidthScale = 1.5f;

            bigArrow.Filled = true;

            // The cap is attached only to the end, so the arrowhead appears at the item's right
            // edge and the left end stays plain.
            designPen.CustomEndCap = bigArrow;

            e.Graphics.DrawLine(designPen, pt1, pt2);

            designPen.Dispose();
        }



        private void menuItem_Line_Arrow_Click(object sender, System.EventArgs e)
        {

            ToolBarDownLine(TraceBookDoc.OperationState.STATE_ARROW_LINE);

            m_prevLineState = TraceBookDoc.OperationState.STATE_ARROW_LINE;

        }



        private void menuItem_Line_Brush_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemWidth = 50;

            e.ItemHeight = 14;
        }



        /// <summary>
        /// Draws the brush preview as an 8-pixel-wide band instead of a stroked line, filled with a
        /// small red and blue checkerboard hatch.
        /// </summary>
        private void menuItem_Line_Brush_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            Point pt1 = new Point(e.Bounds.Left, e.Bounds.Top + e.Bounds.Height / 2);

            Point pt2 = new Point(e.Bounds.Right, e.Bounds.Top + e.Bounds.Height / 2);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();

            gPath.AddLine(pt1, pt2);

            Pen pen = new Pen(Color.Black, 8);

            // Widen turns the single line into the outline of an 8-pixel stroke, so FillPath
            // paints a band rather than a hairline.
            gPath.Widen(pen);

            pen.Dispose();

            System.Drawing.Drawing2D.HatchBrush hatch = new System.Drawing.Drawing2D.HatchBrush(

                System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard,

                Color.FromArgb(255, 255, 0, 0),

                Color.FromArgb(255, 0, 0, 255));

            e.Graphics.FillPath(hatch, gPath);

            gPath.Dispose();
        }



        private void menuItem_Line_Brush_Click(object sender, System.EventArgs e)
        {

            ToolBarDownLine(TraceBookDoc.OperationState.STATE_BRUSH_LINE);

            m_prevLineState = TraceBookDoc.OperationState.STATE_BRUSH_LINE;

        }



        #endregion



        #region 几何图形处理

        /// <summary>
        /// Shape entries are measured at 32 by 24 pixels, the box their DrawItem handlers use for
        /// the point offsets below.
        /// </summary>
        private void menuItem_Rectangle_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {

            e.ItemHeight = 24;

            e.ItemWidth = 32;

        }



        /// <summary>
        /// Draws the rectangle preview inset 4 pixels on each side; for a 32 by 24 item at the
        /// origin it runs from (4,4) and is 24 by 16.
        /// </summary>
        private void menuItem_Rectangle_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            Rectangle rect = e.Bounds;

            rect.Inflate(-4, -4);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            Pen blackPen = new Pen(Color.Black, 2);

            // Anti-aliasing is turned on for the shape outline only, after the flat background
            // fill.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            e.Graphics.DrawRectangle(blackPen, rect);

            blackPen.Dispose();

        }



        private void menuItem_Rectangle_Click(object sender, System.EventArgs e)
        {

            ToolBarDownRect(TraceBookDoc.OperationState.STATE_RECT);

            m_prevRectangleState = TraceBookDoc.OperationState.STATE_RECT;

        }



        private void menuItem_Trapezia_Angle_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {

            e.ItemHeight = 24;

            e.ItemWidth = 32;
        }



        /// <summary>
        /// Draws a right-angled trapezoid: the left side is vertical and the top is shorter than
        /// the bottom; in a 32 by 24 item at the origin the corners are (4,4), (4,20), (28,20) and
        /// (12,4).
        /// </summary>
        private void menuItem_Trapezia_Angle_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            PointF[] pt = new PointF[4];

            pt[0].X = (float)(e.Bounds.Left + 4);

            pt[0].Y = (float)(e.Bounds.Top + 4);

            pt[1].X = (float)(e.Bounds.Left + 4);

            pt[1].Y = (float)(e.Bounds.Bottom - 4);

            pt[2].X = (float)(e.Bounds.Right - 4);

            pt[2].Y = (float)(e.Bounds.Bottom - 4);

            pt[3].X = (float)(e.Bounds.Right - 20);

            pt[3].Y = (float)(e.Bounds.Top + 4);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            Pen blackPen = new Pen(Color.Black, 2);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            e.Graphics.DrawPolygon(blackPen, pt);

            blackPen.Dispose();

        }



        private void menuItem_Trapezia_Angle_Click(object sender, System.EventArgs e)
        {

            ToolBarDownRect(TraceBookDoc.OperationState.STATE_TRAPEZIA);

            m_prevRectangleState = TraceBookDoc.OperationState.STATE_TRAPEZIA;

        }



        private void menuItem_Trapezia_Equilateral_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {

            e.ItemHeight = 24;

            e.ItemWidth = 32;

        }



        /// <summary>
        /// Draws an isosceles trapezoid with both slanted sides insetting 12 pixels; in a 32 by 24
        /// item the corners are (14,4), (2,20), (30,20) and (18,4).
        /// </summary>
        private void menuItem_Trapezia_Equilateral_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            PointF[] pt = new PointF[4];

            pt[0].X = (float)(e.Bounds.Left + 14);

            pt[0].Y = (float)(e.Bounds.Top + 4);

            pt[1].X = (float)(e.Bounds.Left + 2);

            pt[1].Y = (float)(e.Bounds.Bottom - 4);

            pt[2].X = (float)(e.Bounds.Right - 2);

            pt[2].Y = (float)(e.Bounds.Bottom - 4);

            pt[3].X = (float)(e.Bounds.Right - 14);

            pt[3].Y = (float)(e.Bounds.Top + 4);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            Pen blackPen = new Pen(Color.Black, 2);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            e.Graphics.DrawPolygon(blackPen, pt);

            blackPen.Dispose();

        }



        private void menuItem_Trapezia_Equilateral_Click(object sender, System.EventArgs e)
        {

            ToolBarDownRect(TraceBookDoc.OperationState.STATE_TRAPEZIA_EQUILATERAL);

            m_prevRectangleState = TraceBookDoc.OperationState.STATE_TRAPEZIA_EQUILATERAL;

        }



        private void menuItem_Parallelogram_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {

            e.ItemHeight = 24;

            e.ItemWidth = 32;

        }



        /// <summary>
        /// Draws a parallelogram whose top and bottom edges are each 16 pixels long and shifted 12
        /// pixels apart; in a 32 by 24 item the corners are (14,2), (2,22), (18,22) and (30,2).
        /// </summary>
        private void menuItem_Parallelogram_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            PointF[] pt = new PointF[4];

            pt[0].X = (float)(e.Bounds.Left + 14);

            pt[0].Y = (float)(e.Bounds.Top + 2);

            pt[1].X = (float)(e.Bounds.Left + 2);

            pt[1].Y = (float)(e.Bounds.Bottom - 2);

            pt[2].X = (float)(e.Bounds.Right - 14);

            pt[2].Y = (float)(e.Bounds.Bottom - 2);

            pt[3].X = (float)(e.Bounds.Right - 2);

            pt[3].Y = (float)(e.Bounds.Top + 2);

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            Pen blackPen = new Pen(Color.Black, 2);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            e.Graphics.DrawPolygon(blackPen, pt);

            blackPen.Dispose();

        }



        private void menuItem_Parallelogram_Click(object sender, System.EventArgs e)
        {

            ToolBarDownRect(TraceBookDoc.OperationState.STATE_PARALLELOGRAM);

            m_prevRectangleState = TraceBookDoc.OperationState.STATE_PARALLELOGRAM;

        }



        private void menuItem_RightAngledTriangle_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {

            e.ItemHeight = 24;

            e.ItemWidth = 32;

        }



        /// <summary>
        /// Draws a right triangle with the right angle at bottom left; in a 32 by 24 item the
        /// corners are (2,2), (2,22) and (30,22).
        /// </summary>
        private void menuItem_RightAngledTriangle_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            PointF[] pt = new PointF[4];

            pt[0].X = (float)(e.Bounds.Left + 2);

            pt[0].Y = (float)(e.Bounds.Top + 2);

            pt[1].X = (float)(e.Bounds.Left + 2);

            pt[1].Y = (float)(e.Bounds.Bottom - 2);

            pt[2].X = (float)(e.Bounds.Right - 2);

            pt[2].Y = (float)(e.Bounds.Bottom - 2);

            // The fourth point repeats the first, so the four-point polygon closes with a
            // zero-length last side and shows as a triangle.
            pt[3] = pt[0];

            if ((e.State & DrawItemState.Selected) != 0)
            {

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

            }

            else
            {

                e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            }

            Pen blackPen = new Pen(Color.Black, 2);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            e.Graphics.DrawPolygon(blackPen, pt);

            blackPen.Dispose();

        }



        /// <summary>
        /// Each shape Click handler selects its drawing state through ToolBarDownRect and stores it
        /// in m_prevRectangleState as the latest shape kind.
        /// </summary>
        private void menuItem_RightAngledTriangle_Click(object sender, System.EventArgs e)
        {

            ToolBarDownRect(TraceBookDoc.OperationState.STATE_RIGHT_ANGLED_TRIANGLE);

            m_prevRectangleState = TraceBookDoc.OperationState.STATE_RIGHT_ANGLED_TRIANGLE;

        }



        #endregion



        #region 群殴小贴士

        /// <summary>
        /// Passes the double click to the panel with 0 as its second argument.
        /// </summary>
        private void tracePanel_DoubleClick(object sender, EventArgs e)
        {
            tracePanel.PanelDoubleClick(e, 0);
        }

        /// <summary>
        /// Registers the panel's window handle each time one is created, and the handler below
        /// unregisters it when it is destroyed, so the registration follows the handle's lifetime.
        /// </summary>
        private void tracePanel_HandleCreated(object sender, EventArgs e)
        {
            RegisterClientWnd(this.tracePanel.Handle);
        }

        private void tracePanel_HandleDestroyed(object sender, EventArgs e)
        {
            UnRegisterClientWnd();
        }



        /// <summary>
        /// Sets the bold and italic toolbar buttons' checked state to match the given flags.
        /// </summary>
        public void SetButtonFontAttribute(bool fBold, bool fItalic)

        {

            if (fBold)

            {

                this.tbDownFontBold_new.Checked = true;

            }

            else

            {

                this.tbDownFontBold_new.Checked = false;

            }

            if (fItalic)

            {

                this.tbDownFontItalic_new.Checked = true;

            }

            else

            {

                this.tbDownFontItalic_new.Checked = false;

            }

        }



        /// <summary>
        /// Parses a number with either '.' or ',' as its separator: the first separator found is
        /// replaced with '$' and the text is parsed with SvgElement.localFormatProvider; text with
        /// neither is parsed unchanged.
        /// </summary>
        public static float ParseFloat(string Value, NumberFormatInfo info)
        {

            float value = 0;

            // '.' is checked before ',', so for a value containing both only the dots are replaced
            // and the commas stay as they are.
            if (Value.IndexOf(".") >= 0)
            {

                value = float.Parse(Value.Replace('.', '$'), SvgElement.localFormatProvider);

            }

            else if (Value.IndexOf(",") >= 0)
            {

                value = float.Parse(Value.Replace(',', '$'), SvgElement.localFormatProvider);

            }

            else
            {

                value = float.Parse(Value, SvgElement.localFormatProvider);

            }

            return value;

        }

        #endregion



        /// <summary>
        /// Returns false at once when m_bTRACEEduActive is off; otherwise, when bSwitched is true,
        /// reloads m_imgTRACEEdu from the image file, scaled to the panel size, and repaints the
        /// panel.
        /// </summary>
        public bool SwitchToTRACEBook(bool bSwitched)

        {
            if (!m_bTRACEEduActive) return false;
            if (bSwitched) 

            {
                // The old image is disposed before it is replaced so its resources are released
                // first.
                if (m_imgTRACEEdu != null)
                    m_imgTRACEEdu.Dispose();
                m_imgTRACEEdu = Image.FromFile("C:\\tmptmptmp.jpg");
                Bitmap m_bitmap = new Bitmap(tracePanel.Width, tracePanel.Height);
                Graphics gWindows = Graphics.FromImage(m_bitmap);
                // Draws the file image stretched to the panel's current width and height, so the
                // stored image matches the panel size from here on.
                gWindows.DrawImage(m_imgTRACEEdu, 0, 0, m_bitmap.Width, m_bitmap.Height);
                // Disposing the image loaded from the file releases it, since Image.FromFile keeps
                // the file open for as long as the image exists.
                m_imgTRACEEdu.Dispose();
                System.IO.MemoryStream ms = new System.IO.MemoryStream(1024 * 200);
                m_bitmap.Save(ms, ImageFormat.Jpeg);
                m_bitmap.Dispose();
                // The stored image is rebuilt from an in-memory JPEG, so it no longer depends on
                // the file; the stream is not disposed because an image made by Image.FromStream
                // needs its stream while it is in use.
                m_imgTRACEEdu = Image.FromStream(ms);
                tracePanel.Refresh();
            }
            return true;
        }


        #region 更改笔的样式
        /// <summary>
        /// Each pen-type entry stores its number, 1 to 7, in the shared static
        /// SvgSpecialPenTypeClass.SvgSpecialPenType and then calls ToolBarDownPolyline(-1); the
        /// number must be set before that call.
        /// </summary>
        private void menuItem_SolidBrushType_Click(object sender, EventArgs e)
        {
            SvgSpecialPenTypeClass.SvgSpecialPenType = 1;
            this.ToolBarDownPolyline(-1);
        }

        private void menuItem_LinearGradientBrushType_Click(object sender, EventArgs e)
        {
            SvgSpecialPenTypeClass.SvgSpecialPenType = 2;
            this.ToolBarDownPolyline(-1);
        }

        private void menuItem_PathGradientBrushType_Click(object sender, EventArgs e)
        {
            SvgSpecialPenTypeClass.SvgSpecialPenType = 3;
            this.ToolBarDownPolyline(-1);
        }

        private void menuItem_HatchBrushType_Click(object sender, EventArgs e)
        {
            SvgSpecialPenTypeClass.SvgSpecialPenType = 4;
            this.ToolBarDownPolyline(-1);
        }

        private void menuItem_TextureBrushType1_Click(object sender, EventArgs e)
        {
            SvgSpecialPenTypeClass.SvgSpecialPenType = 5;
            this.ToolBarDownPolyline(-1);
        }

        private void menuItem_TextureBrushType2_Click(object sender, EventArgs e)
        {
            SvgSpecialPenTypeClass.SvgSpecialPenType = 6;
            this.ToolBarDownPolyline(-1);
        }

        private void menuItem_TextureBrushType3_Click(object sender, EventArgs e)
        {
            SvgSpecialPenTypeClass.SvgSpecialPenType = 7;
            this.ToolBarDownPolyline(-1);
        }
        #endregion

    }
}
