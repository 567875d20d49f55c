/*
 * Handles the main menu commands: saving the page as an image, exporting and importing documents,
 * clipboard and page editing, formatting, drawing order, tool selection and help. Office import
 * opens the file through Word, Excel or PowerPoint automation and turns each page into a bitmap
 * named TRACEPrint_Page{n}.bmp in the folder m_szBmpSourcePath. Word and Excel print to the
 * TRACEPrint printer and wait on a named event, then read the folder and page count from the
 * registry; PowerPoint exports its slides directly. The import handler then adds each bitmap as a
 * page and deletes the files. Most edit and format handlers work on tracePanel.m_lstSelSvgID, one
 * selection list for each document slot 0 to 3, and the popup handlers set menu enablement from
 * slot 0.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using SVGLib;
using System.Reflection;
using Microsoft.Office.Core;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Application;

namespace TraceBook
{
	public partial class MainForm : System.Windows.Forms.Form , IMainForm
	{
    	/// <summary>
    	/// Renders the current page at the panel's client size and saves it in the format picked
    	/// from the chosen file's extension.
    	/// </summary>
    	private void menuItem_SaveAsPicture_Click(object sender, System.EventArgs e)
		{
			int nWidth = tracePanel.ClientRectangle.Width;
			int nHeight = tracePanel.ClientRectangle.Height;

            Bitmap bitmap = tracePanel.GetBitmap(nWidth, nHeight, m_nIndexSvg, false);
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The dialog title comes from the current language's resource set.
            saveFileDialog.Title = resource.GetString("book_saveasdlg_picture");
            saveFileDialog.Filter = "BMP Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png|TIFF Files (*.tif)|*.tif|All files(*.*)|*.*";
            saveFileDialog.FileName = "";
            saveFileDialog.DefaultExt = ".jpg";
            DialogResult dr = saveFileDialog.ShowDialog();
            if (dr.Equals(DialogResult.OK))
            {
                // Extension matching is case-sensitive; a name that does not end in one of the
                // five lowercase extensions is saved as TIFF, and only that path catches save
                // errors.
                if (saveFileDialog.FileName.EndsWith(".bmp"))
                {
                    bitmap.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                else if (saveFileDialog.FileName.EndsWith(".jpg"))
                {
                    bitmap.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                else if (saveFileDialog.FileName.EndsWith(".gif"))
                {
                    bitmap.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Gif);
                }
                else if (saveFileDialog.FileName.EndsWith(".png"))
                {
                    bitmap.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
                }
                else if (saveFileDialog.FileName.EndsWith(".tif"))
                {
                    bitmap.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Tiff);
                }
                else
                {
                    try
                    {
                        bitmap.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Tiff);
                    }
                    catch (Exception ex){
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
            }

            // The bitmap and the dialog are disposed whether the user confirmed or cancelled.
            bitmap.Dispose();
            saveFileDialog.Dispose();
		}

        /// <summary>
        /// Dispatches on the chosen extension, accepting lowercase or all-uppercase forms. Word,
        /// PowerPoint and Excel targets need an Office install, PDF needs the reader key that
        /// CheckPDF looks for, and HTML needs no check.
        /// </summary>
        private void menuItem_ExportAs_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "PowerPoint (*.ppt)|*.ppt|WORD (*.doc)|*.doc|Excel (*.xls)|*.xls|Adobe Acrobat (*.pdf)|*.pdf|HTML (*.HTML)|*.html";
            dlg.FileName = "Document";
            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                if (dlg.FileName.EndsWith(".html") || dlg.FileName.EndsWith(".HTML"))
					ExportAsHTML(dlg.FileName);
                else if (dlg.FileName.EndsWith(".doc") || dlg.FileName.EndsWith(".DOC"))
                {
                    string officeVersion = "";
                    if (CheckOffice.IsInstalled(out officeVersion))
                        ExportAsWord(dlg.FileName);
                    else
                        System.Windows.Forms.MessageBox.Show("Please install office and try again!", "TRACEBook");
                }
				else if (dlg.FileName.EndsWith(".ppt") || dlg.FileName.EndsWith(".PPT"))
				{
					string retString = "";
					if (CheckOffice.IsInstalled(out retString)) ExportAsPPT(dlg.FileName);
					else System.Windows.Forms.MessageBox.Show("Please install office and try again!", "TRACEBook");
				}
                else if (dlg.FileName.EndsWith(".pdf") || dlg.FileName.EndsWith(".PDF"))
                {
                    if (CheckPDF())
                        ExportAsPDF(dlg.FileName);
                    else
                        System.Windows.Forms.MessageBox.Show("Please install pdf reader!", "TRACEBook");
                }
				else if (dlg.FileName.EndsWith(".xls") || dlg.FileName.EndsWith(".XLS"))
				{
					string officeVersion = "";
		    		if (CheckOffice.IsInstalled(out officeVersion)) ExportAsExcel(dlg.FileName);
					else System.Windows.Forms.MessageBox.Show("Please install office and try again!", "TRACEBook");
				}
            }
        }

        /// <summary>
        /// Returns true only if a reader key under HKEY_LOCAL_MACHINE opens. The key is opened
        /// read-only and closed at once; a registry error is shown and counts as not installed.
        /// </summary>
        private bool CheckPDF()
        {
            bool pdfInstalled = false;
            RegistryKey rLocalMachine = null;
            RegistryKey rAdobeAR = null;

            try
            {
                rLocalMachine = Registry.LocalMachine;
                rAdobeAR = rLocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader", false);
                if (rAdobeAR != null)
                {
                    pdfInstalled = true;
                    rAdobeAR.Close();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return pdfInstalled;
        }

		/// <summary>
		/// Reads the output folder from TRACEPrintPath and the page count from TRACEPrintPageCount
		/// under a current-user key. The path is returned and the count comes back through the out
		/// parameter; Import_Word and Import_Excel call this after their print wait.
		/// </summary>
		public string GetPrintInfo(out int PageCount)
        {
            string szPath = string.Empty;
            RegistryKey rkey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\\\FenmeNo"); //open the key
            //read the key's regdata

            if (rkey == null)
            {
                PageCount = 0;
                return "";
            }

            Object objPath, objPageCount;
            objPath = rkey.GetValue("TRACEPrintPath");
            objPageCount = rkey.GetValue("TRACEPrintPageCount");
            rkey.Close();
            szPath = (string)objPath;
            // The value is unboxed straight to int, so it has to be stored as a DWORD.
            PageCount = (int)objPageCount;
            return szPath;
        }

        /// <summary>
        /// Opens the document in a new Word instance, prints it to the TRACEPrint printer and waits
        /// for the named event, then reads where the page bitmaps were written.
        /// </summary>
        private void Import_Word(string fileName)
        {
            object missing = System.Reflection.Missing.Value;
            object filePath = fileName;
            object readOnly = false;
            object range = WdPrintOutRange.wdPrintAllDocument;
            object pages = WdPrintOutPages.wdPrintAllPages;
            object item = WdPrintOutItem.wdPrintDocumentContent;
            object bg = "";
            object numberOfCopies = (short)1;
            object missVal = (short)0;
            object nullObj = System.Reflection.Missing.Value;
            object falseObj = false;
            Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
            Document doc;
            try
            {
                doc = wordApp.Documents.Open(ref filePath,
                                                                   ref missing, ref readOnly, ref missing, ref missing,
                                                                   ref missing, ref missing, ref missing, ref missing,
                                                                   ref missing, ref missing, ref readOnly, ref missing,
                                                                   ref missing, ref missing, ref missing);

                // The printer is switched before PrintOut so the output goes to TRACEPrint and not
                // to the default printer.
                wordApp.ActivePrinter = "TRACEPrint";

                // Manual-reset event created unsignalled. The wait below returns when
                // Global\\TRACE_VIRTUALPRINT is signalled or after 800000 ms, about 13 minutes.
                // The handle is closed in finally even if printing throws.
                IntPtr ExcelOk = CreateEvent(IntPtr.Zero, true, false, "Global\\TRACE_VIRTUALPRINT");
                try
                {
                    doc.Activate();
                    doc.PrintOut(ref falseObj, ref falseObj, ref range, ref bg, ref nullObj, ref nullObj, ref item, ref numberOfCopies, ref nullObj, ref pages, ref falseObj, ref nullObj, ref nullObj, ref falseObj, ref missVal, ref missVal, ref missVal, ref missVal);
                    WaitForSingleObject(ExcelOk, 800000);
                }
                finally
                {
                    CloseHandle(ExcelOk);
                }
                // Read only after the wait returns; menuItem_Import_Click then looks for the page
                // bitmaps in m_szBmpSourcePath.
                m_szBmpSourcePath = this.GetPrintInfo(out m_nOfficePageCount);

                // Word is quit on the success path here and again in the catch on the error path.
                wordApp.Quit(ref falseObj, ref nullObj, ref nullObj);
                }

                catch (Exception err)
                {
                    wordApp.Quit(ref falseObj, ref nullObj, ref nullObj);
                    System.Windows.Forms.MessageBox.Show("Object:" + err.Source +
                        "; Stack:" + err.StackTrace + "; Desc:" + err.Message +
                        "; Help:" + err.HelpLink);
                }
        }

        /// <summary>
        /// Same print-and-wait sequence as Import_Word, but for the first worksheet only, opened
        /// read-only in a hidden Excel instance.
        /// </summary>
        private void Import_Excel(string fileName)
        {
            object missing = System.Reflection.Missing.Value;
            object falseVal = false;
            object TrueVal = true;
            object Copy = (short)1;
            string Printer = "TRACEPrint";
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
            System.Globalization.CultureInfo oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                excelApp.Visible = false;
                // Excel calls run under the en-US culture; the previous thread culture is saved
                // first and restored in finally, whether or not printing fails.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Workbook book = excelApp.Workbooks.Open(fileName, falseVal, TrueVal,
                                     missing, missing, missing, missing,
                                     missing, missing, missing, missing,
                                     missing, missing, missing, missing);
                // Sheets is 1-based, so index 1 is the first sheet; the other sheets are not
                // printed.
                Worksheet sheet = ((Worksheet)book.Sheets[1]) as Worksheet;

                IntPtr ExcelOk = CreateEvent(IntPtr.Zero, true, false, "Global\\TRACE_VIRTUALPRINT");
                try
                {
                    sheet.PrintOut(missing, missing, Copy, missing, Printer, falseVal, missing, missing);
                    WaitForSingleObject(ExcelOk, 800000);
                }
                finally
                {
                    CloseHandle(ExcelOk);
                }
                m_szBmpSourcePath = this.GetPrintInfo(out m_nOfficePageCount);
                excelApp.Quit();
            }

            catch (Exception err)
            {
                excelApp.Quit();
                System.Windows.Forms.MessageBox.Show(err.Message);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = oldCI;
            }
        }

        /// <summary>
        /// Exports each slide as a bitmap at the panel's current client size. It uses the same
        /// TRACEPrint_Page{n}.bmp names in the temp folder, so menuItem_Import_Click loads them the
        /// same way as printed pages.
        /// </summary>
        private void Import_Ppt(string fileName)
        {
            int x = tracePanel.ClientRectangle.Width;
            int y = tracePanel.ClientRectangle.Height;
            Microsoft.Office.Interop.PowerPoint.Application pptApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            try
            {
                // The presentation is opened read-only and without a window.
                Presentation ppt = pptApp.Presentations.Open(fileName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);

                // 每张幻灯片导出为一张位图，与虚拟打印机的输出同名
                m_szBmpSourcePath = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
                m_nOfficePageCount = ppt.Slides.Count;
                // Slides are numbered from 1 while the files are numbered from 0: slide 1 becomes
                // TRACEPrint_Page0.bmp and slide 2 becomes TRACEPrint_Page1.bmp.
                for (int i = 0; i < m_nOfficePageCount; i++)
                    ppt.Slides[i + 1].Export(m_szBmpSourcePath + "\\TRACEPrint_Page" + i.ToString() + ".bmp", "BMP", x, y);
                ppt.Close();
                pptApp.Quit();
            }

            catch (Exception err)
            {
                pptApp.Quit();
                System.Windows.Forms.MessageBox.Show(err.Message);
            }
        }

		/// <summary>
		/// The Office check comes before the dialog result is tested, so the install message shows
		/// even after the user cancels. After New(), the importer that matches the extension sets
		/// m_szBmpSourcePath.
		/// </summary>
		private void menuItem_Import_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "Word 2003(*.doc)|*.doc|Excel 2003(*.xls)|*.xls|PowerPoint 2003(*.ppt)|*.ppt|Word 2007-2010(*.docx)|*.docx|Excel 2007-2010(*.xlsx)|*.xlsx|PowerPoint 2007-2010(*.pptx)|*.pptx";
			fileDialog.Title = "TRACEBook";
			DialogResult dr = fileDialog.ShowDialog();

			string retString = "";
			if (!CheckOffice.IsInstalled(out retString))
			{
				System.Windows.Forms.MessageBox.Show("Please install office and try again!");
				return;
			}
			if (dr != DialogResult.OK) return;
            New();
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			// The lowercase copy is used only for matching; the importers receive the original
			// name.
			string fileName = fileDialog.FileName.ToLower();
			if( fileName.EndsWith(".doc") || fileName.EndsWith(".docx") )
			{
				Import_Word(fileDialog.FileName);
			}
			else if( fileName.EndsWith(".xls") || fileName.EndsWith("xlsx"))
			{
				// load excel printer.

				Import_Excel(fileDialog.FileName);
			}
			else if( fileName.EndsWith(".ppt") || fileName.EndsWith("pptx") )
			{
                Import_Ppt(fileDialog.FileName);
			}

			// Pages load from TRACEPrint_Page0.bmp upward until the first missing number. Each
			// file is added as an image element with its thumbnail, followed by ToolBarUpNextPage.
			// Example: with files 0, 1 and 3, only pages 0 and 1 are loaded.
			if (File.Exists(m_szBmpSourcePath + "\\TRACEPrint_Page0.bmp"))
			{
				int nCount = 0;
				string fileNameImage = m_szBmpSourcePath + "\\TRACEPrint_Page" + nCount.ToString();
				fileNameImage = fileNameImage + ".bmp";
				while(File.Exists(fileNameImage))
				{
					this.traceBookDoc.DocAddSvgImageEle(fileNameImage);
					this.MakeThumbnailImage(nCount); 
					ToolBarUpNextPage();

					nCount++;

				    fileNameImage = m_szBmpSourcePath + "\\TRACEPrint_Page" + nCount.ToString();
					fileNameImage = fileNameImage + ".bmp";
				}

				// After loading, the first page is made current again and the panel is repainted.
				this.toolBox.EnableButton(0, true);
				this.traceBookDoc.SetCurSvg(0);
				this.tracePanel.Refresh();
			}

			// Deletes the bitmaps with the same stop-at-the-first-gap rule, so a file after a gap
			// is left in place.
			if( File.Exists(m_szBmpSourcePath + "\\TRACEPrint_Page0.bmp"))
			{
				int nCount = 0;
				string fileNameImage = m_szBmpSourcePath + "\\TRACEPrint_Page" + nCount.ToString();
				fileNameImage = fileNameImage + ".bmp";
				while(File.Exists(fileNameImage))
				{
					File.Delete(fileNameImage);
					nCount++;
					fileNameImage = m_szBmpSourcePath + "\\TRACEPrint_Page" + nCount.ToString();
					fileNameImage = fileNameImage + ".bmp";
				}
			}

			this.Cursor = Cursors.Default;
		}

   		private void menuItem_Print_Click(object sender, System.EventArgs e)
		{
			this.Print();
		}

		private void menuItem_Exit_File_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Paste is enabled when the clipboard holds data in any format; clipboard errors are
		/// swallowed.
		/// </summary>
		private void menuItem_Edit_Popup(object sender, System.EventArgs eventArgs)
		{
			int nDoc = 0;

			try
			{
				this.m_dataClipboard = Clipboard.GetDataObject();

				this.menuItem_Edit_Paste.Enabled = false;

				if (this.m_dataClipboard != null)
				{
					string[] strFormats = this.m_dataClipboard.GetFormats();
					if (strFormats.Length > 0)
						this.menuItem_Edit_Paste.Enabled = true;
				}
			}

			catch (System.Exception)
			{
			}

			// Select All and Clear Page need at least one child under the current page's top
			// group.
			if (this.traceBookDoc.m_svg != null 
                && this.traceBookDoc.m_svg.GetSvgTopGroup().getChild() != null)
			{
				this.menuItem_Edit_SelectAll.Enabled = true;
                this.menuItem_Edit_ClearPage.Enabled = true;
            }
            else
            {
                this.menuItem_Edit_SelectAll.Enabled = false;
                this.menuItem_Edit_ClearPage.Enabled = false;
            }

            this.menuItem_Edit_Cut.Enabled = false;
            this.menuItem_Edit_Copy.Enabled = false;
            this.menuItem_Edit_Delete.Enabled = false;

            // Cut, Copy and Delete are enabled by a selection in slot 0 or by selected text in the
            // visible rich text box.
            if (this.tracePanel.m_lstSelSvgID[nDoc].Count > 0)
            {
                this.menuItem_Edit_Cut.Enabled = true;
                this.menuItem_Edit_Copy.Enabled = true;
                this.menuItem_Edit_Delete.Enabled = true;
            }

            if (richTextBoxEx.Visible && richTextBoxEx.richTextBox1.SelectedText.Length > 0)
            {
                this.menuItem_Edit_Cut.Enabled = true;
                this.menuItem_Edit_Copy.Enabled = true;
                this.menuItem_Edit_Delete.Enabled = true;
            }
        }

		private void menuItem_Edit_Cut_Click(object sender, System.EventArgs e)
		{
			// All four slots are put into STATE_TRANSSHAPE before cutting.
			for(int i=0;i<4;i++)
				traceBookDoc.SetDocState(TraceBookDoc.OperationState.STATE_TRANSSHAPE, i);
			this.cutSelSvgs();
		}

		private void menuItem_Edit_Copy_Click(object sender, System.EventArgs e)
		{
			this.copySelSvgs();
		}

		private void menuItem_Edit_Paste_Click(object sender, System.EventArgs e)
		{
			// Re-reading the clipboard enables both paste menu items and the toolbar paste button
			// when data exists, before pasteSelSvgs runs.
			this.m_dataClipboard = Clipboard.GetDataObject();

			if(m_dataClipboard!=null)
			{
				this.menuItemCntPaste.Enabled = true;
				this.menuItem_Edit_Paste.Enabled = true;
				tbUpPast_new.Enabled = true;
			}

			this.pasteSelSvgs();
		}

		private void menuItem_Edit_Delete_Click(object sender, System.EventArgs e)
		{
			// Each slot is switched to STATE_TRANSSHAPE and then has its own selection deleted.
			for (int i=0; i<4; i++)
			{
				traceBookDoc.SetDocState(TraceBookDoc.OperationState.STATE_TRANSSHAPE,i);
				this.delSelSvgs(i);
			}
		}

    	private void menuItem_Edit_SelectAll_Click(object sender, System.EventArgs e)
		{
			this.tracePanel.SetSelAllFlag(false);
		}

        private void menuItem_Edit_ClearPage_Click(object sender, EventArgs e)
        {
            ClearCurSvgPage();
        }

		private void menuItem_Edit_DeletePage_Click(object sender, System.EventArgs e)
		{
			int nDoc = 0;
			if (this.traceBookDoc != null)
			{
                // While slot 0 is drawing polylines, all four polyline timers are stopped. The
                // thread then sleeps in 10 ms steps until bMakePolylineTimerRunning[0] clears,
                // before the page is removed.
                if (this.traceBookDoc.m_eDocState[nDoc] == TraceBookDoc.OperationState.STATE_POLYLINE || this.traceBookDoc.m_eDocState[nDoc] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                {
                    for (int i = 0; i < 4; i++)
                        this.timerPolyline[i].Stop();

                    while (this.bMakePolylineTimerRunning[nDoc])
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }

                // With one page or none the command does nothing, so the last page is never
                // deleted.
                if (this.m_nTotalSvg <= 1)
                {
                    return;
                }

                // DeleteSvg sets nClick by reference to the page that becomes current. The
                // thumbnail is removed at the old index first, then m_nIndexSvg takes the new
                // value and toolbox tab 2 selects it.
                int nClick = this.m_nIndexSvg;
                if (this.traceBookDoc.DeleteSvg(ref nClick))
                {
                    this.traceBookDoc.m_bIsDirty = true;
                    this.DeleteThumbnailImage(this.m_nIndexSvg);

                    this.m_nIndexSvg = nClick;
                    this.m_nTotalSvg--;
                    this.toolBox.SelectTabItem(2, this.m_nIndexSvg);

                    this.tracePanel.Refresh();
                }
			}
		}

    	private void menuItem_View_PrevPage_Click(object sender, System.EventArgs e)
		{
			this.ToolBarUpPrevPage();
		}

    	private void menuItem_View_NextPage_Click(object sender, System.EventArgs e)
		{
			this.ToolBarUpNextPage();
		}

    	private void menuItem_EmptyPage_Insert_Click(object sender, System.EventArgs e)
		{
			this.ToolBarUpInsertPage();
		}

		private void menuItem_ImageFile_Insert_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "All Files (*.*)|*.*|PNG (*.png)|*.png|JPEG (*.jpeg;*.jpg)|*.jpeg;*.jpg|GIF (*.gif)|*.gif|BMP (*.bmp)|*.bmp|EMF (*.emf;*.wmf)|*.emf;*.wmf";
			dlg.FileName = "";
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			DialogResult dr = dlg.ShowDialog();
			if (dr == DialogResult.OK)
			{
                traceBookDoc.m_bIsDirty = true;

                string imgName = dlg.FileName;
				// The extension test runs on a lowercase copy, while the original path goes to
				// DocAddSvgImageEle. A non-negative return means the image was added, which
				// enables toolbox button 1 and Next Page.
				imgName=imgName.ToLower();
				if (!imgName.EndsWith(".jpeg") 
					&& !imgName.EndsWith(".jpg") 
					&& !imgName.EndsWith(".jpeg")
                    && !imgName.EndsWith(".gif") 
					&& !imgName.EndsWith(".bmp") 
					&& !imgName.EndsWith(".emf") 
					&& !imgName.EndsWith(".wmf")
					&& !imgName.EndsWith(".png"))
				{
					System.Windows.Forms.MessageBox.Show("Unknown File Format!", resource.GetString("book_name"), MessageBoxButtons.OK);
				}
                else if (this.traceBookDoc != null)
                {
                    if (this.traceBookDoc.DocAddSvgImageEle(dlg.FileName) >= 0)
                    {
                        this.tracePanel.Invalidate();
                        this.toolBox.EnableButton(1, true);
                        this.menuItem_View_NextPage.Enabled = true;
                    }
                }
            }

			dlg.Dispose();
		}

		private void menuItem_TemplePic_Insert_Click(object sender, System.EventArgs e)
		{
			this.ToolBarUpTemple();
		}

		private void menuItem_PageTemple_Insert_Click(object sender, System.EventArgs e)
		{
            this.OpenPageTemple();
		}

		private void menuItem_Format_Popup(object sender, System.EventArgs e)
		{
			int nDoc = 0;
			// Opacity and lock need a selection in slot 0; with exactly one selected element, the
			// lock item shows that element's IsLocked state.
			if(this.tracePanel.m_lstSelSvgID[nDoc].Count>0) 
			{
				menuItem_Format_Opacity.Enabled = true;
                menuItem_Format_LockText.Enabled = true;
			}
			else
			{
				menuItem_Format_Opacity.Enabled = false;
                menuItem_Format_LockText.Enabled = false;
			}
            if (this.tracePanel.m_lstSelSvgID[nDoc].Count == 1)
            {
                SvgElement tmp = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nDoc][0]);
                menuItem_Format_LockText.Checked = tmp.IsLocked;
            }
		}

		private void menuItem_Format_Font_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the document's font and first stroke color; any error
			// building that font is ignored and the dialog keeps its defaults.
			FontDialog fontDialog = new FontDialog();

			try
			{
				fontDialog.Font = new System.Drawing.Font(this.traceBookDoc.m_FontFamily, (float)this.traceBookDoc.m_nFontSize, this.traceBookDoc.m_nFontStyle);
				fontDialog.Color = this.traceBookDoc.m_colorStroke[0];
			}

			catch (System.Exception error)
			{
				error.GetHashCode();
			}

            this.DialogResult = fontDialog.ShowDialog();

			// On OK the document font is updated first. It is then applied to the rich text box if
			// that box is visible, otherwise to every selected text element in all four slots.
			if (this.DialogResult == DialogResult.OK && this.traceBookDoc != null)
			{
				this.traceBookDoc.m_FontFamily = fontDialog.Font.FontFamily;
				this.traceBookDoc.m_nFontSize = (int)fontDialog.Font.Size;

                try
                {
                    this.traceBookDoc.m_nFontStyle = fontDialog.Font.Style;
                }
                catch (Exception)
                {
                }

                bool bRTBFocused = false;

                if (this.richTextBoxEx.Visible)
                {
                    if (this.richTextBoxEx.richTextBox1.SelectionLength > 0)
                    {
                        updateRTB(fontDialog.Font.FontFamily.Name, (int)fontDialog.Font.Size, this.traceBookDoc.m_colorStroke[0], fontDialog.Font.Italic ? 1 : 0,
                                fontDialog.Font.Bold ? 1 : 0, fontDialog.Font.Underline ? 1 : 0, fontDialog.Font.Strikeout ? 1 : 0);
                    }
                    else
                    {
                        // With no text selected, the font is applied to an appended space, which
                        // is then selected and cut; Cut also puts that space on the clipboard.
                        this.richTextBoxEx.richTextBox1.AppendText(" ");
                        this.richTextBoxEx.richTextBox1.Select(this.richTextBoxEx.richTextBox1.TextLength - 1, 1); 
                        this.richTextBoxEx.richTextBox1.SelectionFont = new System.Drawing.Font(this.traceBookDoc.m_FontFamily, (float)this.traceBookDoc.m_nFontSize, this.traceBookDoc.m_nFontStyle); 
                        this.richTextBoxEx.richTextBox1.Cut(); 
                    }
                    this.richTextBoxEx.richTextBox1.Focus();
                    bRTBFocused = true;
                }

                if (bRTBFocused == false)
                {
                    for (int nDoc = 0; nDoc < 4; nDoc++)
                    {
                        for (int i = 0; i < this.tracePanel.m_lstSelSvgID[nDoc].Count; i++)
                        {
                            SvgElement eleSvg = this.traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nDoc][i]);
                            if (eleSvg.getElementType() == SvgElement.SvgElementType.typeText)
                            {
                                // A Graphics for this form is created for each text element and
                                // disposed after updateFontAttr uses it.
                                using (Graphics g = Graphics.FromHwnd(this.Handle))
                                {
                                ((SvgText)eleSvg).updateFontAttr(fontDialog.Font.FontFamily.Name,
                                (int)fontDialog.Font.Size, fontDialog.Font.Italic ? 1 : 0,
                                fontDialog.Font.Bold ? 1 : 0, fontDialog.Font.Underline ? 1 : 0,
                                fontDialog.Font.Strikeout ? 1 : 0, this.traceBookDoc.m_colorStroke[0], -1,
                                g);
                                }
                            }
                        }
                    }
                    this.tracePanel.Refresh();
                }
            }
		}

		private void menuItem_Format_CurrentColor_Click(object sender, System.EventArgs e)
		{
			this.ToolBarDownShapeColor();
		}

		private void menuItem_Format_CurrentFillColor_Click(object sender, System.EventArgs e)
		{
			this.ToolBarDownFillColor();
		}

		private void menuItem_Format_Opacity_Click(object sender, System.EventArgs e)
		{
			// For each slot: with no selection, that slot's fill color becomes transparent; in
			// STATE_TRANSSHAPE, the selection is recorded for undo before each selected element's
			// fill is cleared.
			for (int i = 0; i < 4; i++)
			{
				if (this.tracePanel.m_lstSelSvgID[i].Count == 0)
					this.traceBookDoc.m_colorFill[i] = Color.Transparent;

				if (this.traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
				{
					int nCount = this.tracePanel.m_lstSelSvgID[i].Count;
					this.traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, this.m_nIndexSvg, this.tracePanel.m_lstSelSvgID[i]);
					for (int j = 0; j < nCount; j++)
					{
						int nID = (int)this.tracePanel.m_lstSelSvgID[i][j];
						SvgElement eleSvg = (SvgElement)this.traceBookDoc.m_svg.GetSvgElement(nID);
						SetTransparent(eleSvg);
					}
				}

			}
			this.tracePanel.Invalidate();
		}

		/// <summary>
		/// Sets Fill to transparent on the listed basic shape types and walks groups recursively
		/// through getChild and getNext; a null element or any other type is left unchanged.
		/// </summary>
		private void SetTransparent(SvgElement eleSvg)
		{
			if (eleSvg != null)
			{
				SvgElement.SvgElementType etype = eleSvg.getElementType();

				if (etype == SvgElement.SvgElementType.typeRect || etype == SvgElement.SvgElementType.typeEllipse  || etype == SvgElement.SvgElementType.typePolygon
                    || etype == SvgElement.SvgElementType.typePolygline    || etype == SvgElement.SvgElementType.typeShapeCircle || etype == SvgElement.SvgElementType.typePath
                    || etype == SvgElement.SvgElementType.typeShapePolygon 
					)
				{
					((SvgBasicShape)eleSvg).Fill = Color.Transparent;
				}
                else if (etype == SvgElement.SvgElementType.typeGroup)
                {
                	SvgElement child = eleSvg.getChild();
				    while (child != null)
					{
                        SetTransparent(child);
						child = child.getNext();
					}
                }
			}
		}

        /// <summary>
        /// Handles both the Format and the context lock items. Checked still holds the old state,
        /// so each element selected in slot 0 gets its inverse as IsLocked.
        /// </summary>
        private void menuItem_LockText_Click(object sender, EventArgs e)
        {
            int nDoc = 0;
            for (int j = 0; j < this.tracePanel.m_lstSelSvgID[nDoc].Count; j++)
            {
                SvgElement ele = this.traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nDoc][j]);
                if (sender == this.menuItem_Format_LockText)
                    ele.IsLocked = !menuItem_Format_LockText.Checked;
                else
                    ele.IsLocked = !menuItemLockText.Checked;
            }
        }

        /// <summary>
        /// Changes the page background by filling the document's background rectangle, then
        /// repaints and rebuilds the thumbnail; with no such rectangle, only the repaint and the
        /// thumbnail run.
        /// </summary>
        private void menuItem_Format_BkColor_Click(object sender, System.EventArgs e)
		{
			if (this.traceBookDoc != null)
			{
				ColorDialog dlg = new ColorDialog();
                DialogResult dr = dlg.ShowDialog();
				if (dr == DialogResult.OK)
				{
                    Color colveretNew = dlg.Color;

					SvgRect svgBkColorRect = this.traceBookDoc.m_svg.GetSvgBkColorRect();
                    if (svgBkColorRect != null)
                    {
                        ((SvgBasicShape)svgBkColorRect).Fill = colveretNew;
                    }

					this.tracePanel.Refresh();
					this.MakeThumbnailImage();
				}
				dlg.Dispose();
			}
		}

		/// <summary>
		/// Cancel Set Background depends only on whether bottom elements exist; the other items
		/// start disabled and are enabled from the slot 0 selection.
		/// </summary>
		private void menuItem_Draw_Popup(object sender, System.EventArgs e)
		{
			int nDoc = 0;
			this.menuItem_Draw_Sort_CancelSetBk.Enabled = this.traceBookDoc.IsExistSvgBottomEles();
			this.menuItem_Draw_Sort_SetBk.Enabled = false;
			this.menuItem_Draw_Sort_LevelDown.Enabled = false;
			this.menuItem_Draw_Sort_LevelUp.Enabled = false;
			this.menuItem_Draw_Merge.Enabled = false;
			this.menuItem_Draw_CancelMerge.Enabled = false;
			this.menuItem_Draw_Sort_SetBottomLevel.Enabled = false;
			this.menuItem_Draw_Sort_SetTopLevel.Enabled = false;

			if(this.tracePanel.m_lstSelSvgID[nDoc].Count > 0) 
			{
				this.menuItem_Draw_Sort_SetBk.Enabled = true;
				this.menuItem_Draw_Sort_LevelDown.Enabled = true;
				this.menuItem_Draw_Sort_LevelUp.Enabled = true;
				this.menuItem_Draw_Sort_SetBottomLevel.Enabled = true;
				this.menuItem_Draw_Sort_SetTopLevel.Enabled = true;
				this.menuItem_Draw_Merge.Enabled = false;
				this.menuItem_Draw_CancelMerge.Enabled = false;

				SvgElement eleSvg;
				for (int i=0;i<this.tracePanel.m_lstSelSvgID[nDoc].Count;i++)
				{
					eleSvg = this.traceBookDoc.m_svg.GetSvgElement((int)this.tracePanel.m_lstSelSvgID[nDoc][i]);
					// Cancel Merge is enabled as soon as one selected element is a group; Merge
					// needs at least two selected elements.
					if (eleSvg.getElementType() == SvgElement.SvgElementType.typeGroup)
					{
						this.menuItem_Draw_CancelMerge.Enabled = true;
						break;
					}
				}
				if(this.tracePanel.m_lstSelSvgID[nDoc].Count>1) 
				{
					this.menuItem_Draw_Merge.Enabled = true;
				}

				// If the selection holds the first element, moving down and to the bottom are
				// disabled; if it holds the last, moving up and to the top are disabled. If either
				// ID is negative, the method returns with all ordering items still enabled.
				int nFirstID = this.traceBookDoc.GetFirstSvgID();
				int nLastID = this.traceBookDoc.GetLastSvgID();
				if (nFirstID < 0 || nLastID < 0)
					return;

				if (this.tracePanel.m_lstSelSvgID[nDoc].Contains(nFirstID))
				{
					this.menuItem_Draw_Sort_SetBottomLevel.Enabled = false;
					this.menuItem_Draw_Sort_LevelDown.Enabled = false;
				}

				if(this.tracePanel.m_lstSelSvgID[nDoc].Contains(nLastID))

				{
					this.menuItem_Draw_Sort_SetTopLevel.Enabled = false;
					this.menuItem_Draw_Sort_LevelUp.Enabled = false;
				}
			}
		}

		private void menuItem_Merge_Draw_Click(object sender, System.EventArgs e)
		{
			if (this.traceBookDoc != null)
			{
				for (int nDoc = 0; nDoc < 4; nDoc++)
				{
					// Runs for all four slots; the merge receives a clone of each selection, while
					// the undo record receives the live list.
					this.traceBookDoc.MergeSvgOper((ArrayList)this.tracePanel.m_lstSelSvgID[nDoc].Clone(), nDoc);
					this.traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleMerge, this.m_nIndexSvg, this.tracePanel.m_lstSelSvgID[nDoc]);
				}

				this.tracePanel.Refresh();
			}
		}

		private void menuItem_CancelMerge_Draw_Click(object sender, System.EventArgs e)
		{
			if (this.traceBookDoc != null)
			{
				for (int nDoc = 0; nDoc < 4; nDoc++)
				{
					// Ungrouping runs for all four slots and records no undo entry, unlike
					// merging.
					this.traceBookDoc.CancelMergeSvgOper((ArrayList)this.tracePanel.m_lstSelSvgID[nDoc].Clone());
				}
				this.tracePanel.Refresh();
			}
		}

		/// <summary>
		/// The Draw menu's ordering and background items forward to the matching context-menu
		/// handlers with the same sender and arguments.
		/// </summary>
		private void menuItem_Draw_Sort_SetTopLevel_Click(object sender, System.EventArgs e)
		{
            menuItemCntTopLevel_Click(sender, e);
		}

		private void menuItem_Draw_Sort_SetBottomLevel_Click(object sender, System.EventArgs e)
		{
            menuItemCntBottomLevel_Click(sender, e);
		}

		private void menuItem_Draw_Sort_LevelUp_Click(object sender, System.EventArgs e)
		{
            menuItemCntPrevLevel_Click(sender, e);
		}

		private void menuItem_Draw_Sort_LevelDown_Click(object sender, System.EventArgs e)
		{
            menuItemCntNextLevel_Click(sender, e);
		}

		private void menuItem_Draw_Sort_SetBk_Click(object sender, System.EventArgs e)
		{
			menuItemCntMakeBK_Click(sender, e);
		}

		private void menuItem_Draw_Sort_CancelSetBk_Click(object sender, System.EventArgs e)
		{
			menuItemCntCancelBK_Click(sender, e);
		}

		private void menuItem_Draw_Pen_Click(object sender, System.EventArgs e)
		{
            // Each drawing tool first stops the laser pointer timer; pen and brush also reset the
            // special pen type to 0 before switching tool with -1.
            this.timeLaserPointer.Stop();

            SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
			this.ToolBarDownPolyline(-1);
		}

        private void menuItem_Draw_Brush_Click(object sender, System.EventArgs e)
        {
            this.timeLaserPointer.Stop();

            SvgSpecialPenTypeClass.SvgSpecialPenType = 0;
            this.ToolBarDownPolylineBrush(-1);
        }

		private void menuItem_Draw_Rubber_Click(object sender, System.EventArgs e)
		{
            // The rubber starts in plain mode, with region and page rubbing both turned off.
            this.m_bIsRegionRubber = false;
            this.m_bIsPageRubber = false;
            this.timeLaserPointer.Stop();
            this.ToolBarDownRubber(-1);
        }

		private void menuItem_Draw_Rectangle_Click(object sender, System.EventArgs e)
		{
            this.timeLaserPointer.Stop();
            this.ToolBarDownRect(TraceBookDoc.OperationState.STATE_RECT);
		}

		private void menuItem_Draw_Ellipse_Click(object sender, System.EventArgs e)
		{
            this.timeLaserPointer.Stop();
            this.ToolBarDownEllipse();
		}

		private void menuItem_Draw_Line_Click(object sender, System.EventArgs e)
		{
            this.timeLaserPointer.Stop();
            this.ToolBarDownLine(TraceBookDoc.OperationState.STATE_LINE);
		}

		private void menuItem_Draw_Text_Click(object sender, System.EventArgs e)
		{
            this.timeLaserPointer.Stop();
            this.ToolBarDownText();
        }

		private void menuItem_Help_About_Click(object sender, System.EventArgs e)
		{
			// Help depends on the UI LCID: 2052 opens help.pdf, 1032 or 8 opens help_greek.chm,
			// and any other opens help_english.chm, all from the startup folder. Only the PDF case
			// checks ShellExecute, whose return value of 32 or less means failure.
			int nLangID = System.Globalization.CultureInfo.CurrentUICulture.LCID;
            
            if (nLangID == 2052)
			{
				//打开中文HELP
				if ( ((IntPtr)(ShellExecute(IntPtr.Zero, "open", "help.pdf", "", System.Windows.Forms.Application.StartupPath, SW_SHOW))).ToInt32() <= 32) 
					System.Windows.Forms.MessageBox.Show("Please make sure you have installed PDFReader!");
            }
			else if(nLangID == 1032 || nLangID == 8)
			{
				//打开希腊语HELP
				ShellExecute(IntPtr.Zero, "open", "help_greek.chm", "", System.Windows.Forms.Application.StartupPath, SW_SHOW);
			}
			else
				ShellExecute(IntPtr.Zero, "open", "help_english.chm", "", System.Windows.Forms.Application.StartupPath, SW_SHOW);
		}

		private void menuItem_About_Click(object sender, System.EventArgs e)
		{
			AboutDialog dlg = new AboutDialog();
			dlg.ShowDialog();
		}

    /// <summary>
    /// Gives the owner-drawn menu item a fixed size of 24 by 30 pixels.
    /// </summary>
    private void menuItemPolygon3_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
    {
			e.ItemWidth  = 24;
			e.ItemHeight = 30;
	    }
	}
}
