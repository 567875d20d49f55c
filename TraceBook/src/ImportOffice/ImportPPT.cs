/*
 * Shows the Office file a .tbk carries (PPT, DOC, XLS and their 2007 forms) in a web browser
 * control laid over the canvas. The main window creates one in a field initializer, so nothing
 * is built until the browser is first asked for; Show and Hide only toggle it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook.ImportOffice
{
	public class ImportPPT
	{
		public int Left;
		public int Top;
		public int Width;
		public int Height;
		private WebBrowser m_webBrowser;

		public ImportPPT()
		{
		}

		/// <summary>
		/// The browser that shows the file, created on first use.
		/// </summary>
		public WebBrowser PPTwebBrowser
		{
			get
			{
				if (m_webBrowser == null)
				{
					m_webBrowser = new WebBrowser();
					m_webBrowser.Bounds = new Rectangle(Left, Top, Width, Height);
				}
				return m_webBrowser;
			}
		}

		public void ShowPPT(string fileName)
		{
			PPTwebBrowser.Bounds = new Rectangle(Left, Top, Width, Height);
			PPTwebBrowser.Navigate(fileName);
			PPTwebBrowser.Visible = true;
		}

		public void Show()
		{
			if (m_webBrowser != null)
			{
				m_webBrowser.Visible = true;
				m_webBrowser.BringToFront();
			}
		}

		public void Hide()
		{
			if (m_webBrowser != null)
			{
				m_webBrowser.Visible = false;
			}
		}
	}
}
