/*
 * Opens a PowerPoint file as a new book: PowerPoint (through COM) exports every slide as a
 * picture of the canvas's size, and each picture becomes the background of one page, added the
 * way the main window adds a converted PPT page (AddPptBackground) and turned over with its
 * next-page command. The exported pictures are deleted once they are on their pages.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace TraceBook.ImportPowerPoint
{
	public class PPTAnalyzer
	{
		private MainForm m_mainForm;
		private PowerPoint.Application m_pptApp;
		private PowerPoint.Presentation m_presentation;

		public PPTAnalyzer(MainForm mainForm)
		{
			m_mainForm = mainForm;
		}

		public void LoadPresentation(string fileName)
		{
			try
			{
				m_pptApp = new PowerPoint.ApplicationClass();
				m_presentation = m_pptApp.Presentations.Open(fileName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
			}
			catch (Exception err)
			{
				m_presentation = null;
				MessageBox.Show(err.Message, "TRACEBook");
			}
		}

		public void AnalyzePresentations()
		{
			if (m_presentation == null)
			{
				return;
			}

			m_mainForm.New();

			int nSlides = m_presentation.Slides.Count;
			int nWidth = m_mainForm.tracePanel.Width;
			int nHeight = m_mainForm.tracePanel.Height;
			string strPath = Path.GetTempPath();
			m_mainForm.Cursor = Cursors.WaitCursor;
			for (int i = 1; i <= nSlides; i++)
			{
				string fileImage = Path.Combine(strPath, "TRACEPpt_Slide" + i.ToString() + ".png");
				m_presentation.Slides[i].Export(fileImage, "PNG", nWidth, nHeight);
				m_mainForm.AddPptBackground(fileImage);
				m_mainForm.MakeThumbnailImage(m_mainForm.traceBookDoc.m_nSvgIndex);
				File.Delete(fileImage);
				if (i < nSlides)
				{
					m_mainForm.ToolBarUpNextPage();
				}
			}
			m_mainForm.Cursor = Cursors.Default;

			// back to the first slide's page
			if (nSlides > 0)
			{
				m_mainForm.OnTBClick((int)ToolBoxLib.PanelIndex.TAB_THUMBNAIL, 0);
				m_mainForm.toolBox.SelectTabItem((int)ToolBoxLib.PanelIndex.TAB_THUMBNAIL, 0);
			}
		}

		public void ClosePowerPoint()
		{
			if (m_presentation != null)
			{
				m_presentation.Close();
				m_presentation = null;
			}
			if (m_pptApp != null)
			{
				m_pptApp.Quit();
				m_pptApp = null;
			}
		}
	}
}
