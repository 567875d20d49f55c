/*
 * The gallery of the tool box: page templates (tab 0, one SvgDoc each) and pictures (tab 1, top
 * elements of one picture document). A gallery is saved as a .tgk file in the form of the .tmk
 * page templates TraceBookDoc writes, followed by the pictures:
 *   <TraceBookTemple><templates><svg/>*</templates><pictures><svg/></pictures></TraceBookTemple>
 * encrypted the same way (every character shifted by the main window's offset), so a .tgk or a
 * .tmk inserts templates, and TraceBookDoc.OpenPageTempleDocument reads the templates of either.
 * The main window draws the template images (CreateTempleImage) after it sets m_templeSvg; the
 * picture images are kept here, in the main window's picture image list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using SVGLib;

namespace TraceBook
{
	public class TraceBookTemple
	{
		public MainForm m_mainForm;

		public ArrayList m_templeSvgList = new ArrayList();	// 模板页 SvgDoc
		public SvgDoc m_templeSvg;							// 当前模板页
		public SvgGroup m_templeParentSvgEle;				// 当前模板页的前景组
		public SvgGroup m_templeBackParentSvgEle;			// 当前模板页的背景组
		public SvgDoc m_svgPicDoc;							// 图片库文档
		public ArrayList m_picElementList = new ArrayList();	// 图片元素的 internal id
		public bool m_bTempleIsDirty;
		public string m_sFileName;
		private string m_sXmlDeclaration = "<?xml version=\"1.0\"?>";
		private const int TAB_PIC = 1;

		public TraceBookTemple(MainForm mainForm)
		{
			m_mainForm = mainForm;
			m_sFileName = "";
			m_bTempleIsDirty = false;
			m_templeSvg = null;
			m_templeParentSvgEle = null;
			m_templeBackParentSvgEle = null;
			NewPicDoc();
		}

		private void NewPicDoc()
		{
			m_svgPicDoc = new SvgDoc();
			m_svgPicDoc.CreateNewDocument();
			m_picElementList.Clear();
		}

		#region 文件
		/// <summary>
		/// Adds the templates and pictures of a .tgk or .tmk file and makes it the gallery's file.
		/// </summary>
		public bool OpenDocument(string fileName)
		{
			if (!InsertDocument(fileName))
			{
				return false;
			}
			m_sFileName = fileName;
			m_bTempleIsDirty = false;
			return true;
		}

		/// <summary>
		/// Adds the templates and pictures of a .tgk or .tmk file to the gallery.
		/// </summary>
		public bool InsertDocument(string fileName)
		{
			bool bOk = false;
			XmlTextReader xmlReader = null;
			StreamReader srTextEncry = null;
			try
			{
				if (m_mainForm.m_bDocEncrypted)
				{
					srTextEncry = File.OpenText(fileName);
					MyStream ms = new MyStream(srTextEncry, m_mainForm.m_nDocEncyptOffset);
					xmlReader = new XmlTextReader(ms);
				}
				else
				{
					xmlReader = new XmlTextReader(fileName);
				}
				xmlReader.WhitespaceHandling = WhitespaceHandling.None;
				xmlReader.Normalization = false;
				xmlReader.XmlResolver = null;
				xmlReader.Namespaces = false;
				xmlReader.MoveToContent();
				if (String.Compare(xmlReader.Name, "TraceBookTemple", true) == 0)
				{
					xmlReader.Read();
					if (String.Compare(xmlReader.Name, "templates", true) == 0 && xmlReader.NodeType == XmlNodeType.Element)
					{
						xmlReader.Read();
						while (String.Compare(xmlReader.Name, "svg", true) == 0)
						{
							SvgDoc svgDoc = LoadSvg(xmlReader.ReadOuterXml());
							if (svgDoc != null)
							{
								m_templeSvgList.Add(svgDoc);
							}
						}
						if (xmlReader.NodeType == XmlNodeType.EndElement)
						{
							xmlReader.Read();
						}
					}
					if (String.Compare(xmlReader.Name, "pictures", true) == 0 && xmlReader.NodeType == XmlNodeType.Element)
					{
						xmlReader.Read();
						while (String.Compare(xmlReader.Name, "svg", true) == 0)
						{
							SvgDoc svgDoc = LoadSvg(xmlReader.ReadOuterXml());
							if (svgDoc != null)
							{
								for (SvgElement ele = svgDoc.GetSvgTopGroup().getChild(); ele != null; ele = ele.getNext())
								{
									SvgElement pic = m_svgPicDoc.CloneElement(m_svgPicDoc.GetSvgTopGroup(), ele);
									if (pic != null)
									{
										m_picElementList.Add(pic.getInternalId());
									}
								}
							}
						}
						UpdatePicTab();
					}
				}
				bOk = true;
			}
			catch (Exception)
			{
				MessageBox.Show("Unknown Document Format!");
			}
			finally
			{
				if (srTextEncry != null)
				{
					srTextEncry.Close();
				}
				if (xmlReader != null)
				{
					xmlReader.Close();
				}
			}
			return bOk;
		}

		private static SvgDoc LoadSvg(string svg)
		{
			if (svg.Length == 0)
			{
				return null;
			}
			SvgDoc svgDoc = new SvgDoc();
			if (svgDoc.LoadFromString(svg) && svgDoc.GetSvgRoot() != null)
			{
				return svgDoc;
			}
			return null;
		}

		public bool SaveAsDocument()
		{
			m_sFileName = "";
			m_bTempleIsDirty = true;
			return SaveDocument();
		}

		/// <summary>
		/// Writes the gallery when it changed, asking for a .tgk file the first time. An empty
		/// gallery that has no file yet has nothing to keep.
		/// </summary>
		public bool SaveDocument()
		{
			if (!m_bTempleIsDirty)
			{
				return false;
			}
			if (m_sFileName == "" && m_templeSvgList.Count <= 0 && m_picElementList.Count <= 0)
			{
				m_bTempleIsDirty = false;
				return true;
			}
			if (m_sFileName == "")
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Title = MainForm.resource.GetString("book_savedlg_title");
				dlg.Filter = "TGK Files (*.tgk)|*.tgk|All Files (*.*)|*.*";
				dlg.DefaultExt = ".tgk";
				dlg.FileName = "Tgk1.tgk";
				DialogResult dr = dlg.ShowDialog();
				if (dr != DialogResult.OK)
				{
					return false;
				}
				m_sFileName = dlg.FileName;
			}

			string sXml = m_sXmlDeclaration + "\n";
			sXml += "<TraceBookTemple>\n";
			sXml += "<templates>\n";
			for (int i = 0; i < m_templeSvgList.Count; i++)
			{
				sXml += ((SvgDoc)m_templeSvgList[i]).GetXML();
			}
			sXml += "</templates>\n";
			sXml += "<pictures>\n";
			if (m_picElementList.Count > 0)
			{
				sXml += m_svgPicDoc.GetXML();
			}
			sXml += "</pictures>\n";
			sXml += "</TraceBookTemple>\n";

			char[] encryptedBuffer = sXml.ToCharArray();
			if (m_mainForm.m_bDocEncrypted)
			{
				for (int i = 0; i < encryptedBuffer.Length; i++)
				{
					encryptedBuffer[i] = (char)(encryptedBuffer[i] + m_mainForm.m_nDocEncyptOffset);
				}
			}

			StreamWriter sw = null;
			try
			{
				sw = File.CreateText(m_sFileName);
				sw.Write(encryptedBuffer);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
			m_bTempleIsDirty = false;
			return true;
		}

		/// <summary>
		/// Empties the gallery (the main window clears its template and picture lists itself).
		/// </summary>
		public void ClearTemplePic()
		{
			m_templeSvgList.Clear();
			m_templeSvg = null;
			m_templeParentSvgEle = null;
			m_templeBackParentSvgEle = null;
			NewPicDoc();
			m_sFileName = "";
			m_bTempleIsDirty = false;
		}
		#endregion

		#region 模板
		public bool SetCurTempleSvg(int nIndex)
		{
			if (nIndex < 0 || nIndex >= m_templeSvgList.Count)
			{
				return false;
			}
			m_templeSvg = (SvgDoc)m_templeSvgList[nIndex];
			m_templeParentSvgEle = m_templeSvg.GetSvgTopGroup();
			m_templeBackParentSvgEle = m_templeSvg.GetSvgBottomGroup();
			return true;
		}

		/// <summary>
		/// Makes a copy of the current page the template at nIndex.
		/// </summary>
		public bool CreateTempSvg(int nIndex)
		{
			SvgDoc page = m_mainForm.traceBookDoc.m_svg;
			if (page == null || nIndex < 0 || nIndex > m_templeSvgList.Count)
			{
				return false;
			}
			SvgDoc svgDoc = LoadSvg(page.GetXML());
			if (svgDoc == null)
			{
				return false;
			}
			svgDoc.GetSvgRoot().Id = "";
			m_templeSvgList.Insert(nIndex, svgDoc);
			SetCurTempleSvg(nIndex);
			return true;
		}

		public bool DeleteTempSvg(ref int nIndex)
		{
			if (nIndex < 0 || nIndex >= m_templeSvgList.Count)
			{
				return false;
			}
			m_templeSvgList.RemoveAt(nIndex);
			if (nIndex >= m_templeSvgList.Count)
			{
				nIndex = m_templeSvgList.Count - 1;
			}
			if (!SetCurTempleSvg(nIndex))
			{
				m_templeSvg = null;
			}
			return true;
		}

		public bool DeleteAllTempSvg()
		{
			m_templeSvgList.Clear();
			m_templeSvg = null;
			m_templeParentSvgEle = null;
			m_templeBackParentSvgEle = null;
			return true;
		}

		/// <summary>
		/// Swaps two templates, as the main window swaps their images and names.
		/// </summary>
		public bool DragDropSvgDoc(int nDrag, int nDrop)
		{
			int nCount = m_templeSvgList.Count;
			if (nDrag < 0 || nDrag >= nCount || nDrop < 0 || nDrop >= nCount)
			{
				return false;
			}
			object drag = m_templeSvgList[nDrag];
			m_templeSvgList[nDrag] = m_templeSvgList[nDrop];
			m_templeSvgList[nDrop] = drag;
			return true;
		}

		/// <summary>
		/// Orders the templates by name and draws the template tab again.
		/// </summary>
		public void SortTMK()
		{
			if (m_templeSvgList.Count < 2)
			{
				return;
			}
			m_templeSvgList.Sort(new TempleNameComparer());
			m_mainForm.DeleteAllTemplateImage();
			for (int i = 0; i < m_templeSvgList.Count; i++)
			{
				SetCurTempleSvg(i);
				m_mainForm.CreateTempleImage(i);
			}
			m_mainForm.m_nTempleIndexSvg = -1;
			m_bTempleIsDirty = true;
		}

		private class TempleNameComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return String.Compare(((SvgDoc)x).GetSvgRoot().Id, ((SvgDoc)y).GetSvgRoot().Id);
			}
		}

		/// <summary>
		/// The current template drawn at the size of the tool box images.
		/// </summary>
		public Image GetTempleImage()
		{
			if (m_templeSvg == null)
			{
				return null;
			}
			int nWidth = m_mainForm.tracePanel.ClientRectangle.Width;
			int nHeight = m_mainForm.tracePanel.ClientRectangle.Height;
			if (nWidth <= 0 || nHeight <= 0)
			{
				nWidth = m_mainForm.traceBookDoc.m_nSvgWidth;
				nHeight = m_mainForm.traceBookDoc.m_nSvgHeight;
			}
			// the elements draw themselves at page scale, so the page is drawn first and then shrunk
			Bitmap page = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics g = Graphics.FromImage(page);
			SvgRect background = m_templeSvg.GetSvgBkColorRect();
			g.Clear((background != null) ? background.Fill : Color.White);
			DrawGroup(g, m_templeSvg.GetSvgBottomGroup());
			DrawGroup(g, m_templeSvg.GetSvgTopGroup());
			g.Dispose();
			Image image = ShrinkImage(page, new RectangleF(0, 0, nWidth, nHeight), false);
			page.Dispose();
			return image;
		}

		private static void DrawGroup(Graphics g, SvgGroup group)
		{
			if (group == null)
			{
				return;
			}
			for (SvgElement ele = group.getChild(); ele != null; ele = ele.getNext())
			{
				if (ele.m_bVisible)
				{
					ele.DrawShape(g);
				}
			}
		}
		#endregion

		#region 图片
		public bool SetCurPicSvg(int nIndex)
		{
			return (m_svgPicDoc != null) && nIndex >= 0 && nIndex < m_picElementList.Count;
		}

		/// <summary>
		/// Copies the selection of the page (or, with nothing selected, all its elements) into the
		/// picture library at nIndex (-1: at the end); several elements become one group.
		/// </summary>
		public bool CreatePicElement(int nIndex)
		{
			TraceBookDoc doc = m_mainForm.traceBookDoc;
			if (doc.m_svg == null)
			{
				return false;
			}
			ArrayList list = new ArrayList();
			foreach (object id in m_mainForm.tracePanel.m_lstSelSvgID[0])
			{
				SvgElement ele = doc.m_svg.GetSvgElement((int)id);
				if (ele != null)
				{
					list.Add(ele);
				}
			}
			if (list.Count == 0)
			{
				for (SvgElement ele = doc.m_svg.GetSvgTopGroup().getChild(); ele != null; ele = ele.getNext())
				{
					list.Add(ele);
				}
			}
			if (list.Count == 0)
			{
				return false;
			}

			SvgElement pic;
			SvgGroup top = m_svgPicDoc.GetSvgTopGroup();
			if (list.Count == 1)
			{
				pic = m_svgPicDoc.CloneElement(top, (SvgElement)list[0]);
			}
			else
			{
				SvgGroup group = m_svgPicDoc.AddGroup(top);
				group.Class = "group";
				foreach (SvgElement ele in list)
				{
					m_svgPicDoc.CloneElement(group, ele);
				}
				group.GetBoundingRect();
				group.SvgEnd();
				pic = group;
			}
			if (pic == null)
			{
				return false;
			}
			AddPic(pic, nIndex);
			return true;
		}

		/// <summary>
		/// Adds a picture file to the picture library, named after the file.
		/// </summary>
		public bool CreatePicFromFile(string fileName)
		{
			SvgImage pSvgImage = m_svgPicDoc.AddImage(m_svgPicDoc.GetSvgTopGroup());
			if (pSvgImage == null)
			{
				return false;
			}
			pSvgImage.EncodeWithString(fileName);
			pSvgImage.X = "0";
			pSvgImage.Y = "0";
			pSvgImage.Width = pSvgImage.imgElement.Width.ToString(MainForm.localFormatProvider);
			pSvgImage.Height = pSvgImage.imgElement.Height.ToString(MainForm.localFormatProvider);
			pSvgImage.FinishEleAttr();
			pSvgImage.Id = Path.GetFileNameWithoutExtension(fileName);
			AddPic(pSvgImage, -1);
			return true;
		}

		private void AddPic(SvgElement pic, int nIndex)
		{
			if (nIndex < 0 || nIndex > m_picElementList.Count)
			{
				nIndex = m_picElementList.Count;
			}
			m_picElementList.Insert(nIndex, pic.getInternalId());
			m_bTempleIsDirty = true;
			UpdatePicTab();
			m_mainForm.m_nPicIndexSvg = nIndex;
			m_mainForm.toolBox.SelectTabItem(TAB_PIC, nIndex);
		}

		public void DeletePicElement(int nIndex)
		{
			if (nIndex < 0 || nIndex >= m_picElementList.Count)
			{
				return;
			}
			m_svgPicDoc.DeleteElement((int)m_picElementList[nIndex]);
			m_picElementList.RemoveAt(nIndex);
			UpdatePicTab();
			if (nIndex >= m_picElementList.Count)
			{
				nIndex = m_picElementList.Count - 1;
			}
			m_mainForm.m_nPicIndexSvg = nIndex;
			if (nIndex >= 0)
			{
				m_mainForm.toolBox.SelectTabItem(TAB_PIC, nIndex);
			}
		}

		public void DeleteAllPicElement()
		{
			NewPicDoc();
			UpdatePicTab();
		}

		/// <summary>
		/// Swaps two pictures, as the main window swaps their images and names.
		/// </summary>
		public bool DragDropSvgPicElement(int nDrag, int nDrop)
		{
			int nCount = m_picElementList.Count;
			if (nDrag < 0 || nDrag >= nCount || nDrop < 0 || nDrop >= nCount)
			{
				return false;
			}
			object drag = m_picElementList[nDrag];
			m_picElementList[nDrag] = m_picElementList[nDrop];
			m_picElementList[nDrop] = drag;
			m_mainForm.m_nPicIndexSvg = nDrop;
			return true;
		}

		/// <summary>
		/// Orders the pictures by name.
		/// </summary>
		public void SortTGK()
		{
			if (m_picElementList.Count < 2)
			{
				return;
			}
			m_picElementList.Sort(new PicNameComparer(m_svgPicDoc));
			UpdatePicTab();
			m_bTempleIsDirty = true;
		}

		private class PicNameComparer : IComparer
		{
			private SvgDoc m_doc;

			public PicNameComparer(SvgDoc doc)
			{
				m_doc = doc;
			}

			public int Compare(object x, object y)
			{
				return String.Compare(m_doc.GetSvgElement((int)x).Id, m_doc.GetSvgElement((int)y).Id);
			}
		}

		/// <summary>
		/// Fills the picture tab of the tool box from the picture library.
		/// </summary>
		private void UpdatePicTab()
		{
			ImageList imageList = m_mainForm.imageListToolBoxPic;
			int count = imageList.Images.Count;
			for (int j = count - 1; j >= 0; j--)
			{
				imageList.Images[j].Dispose();
				imageList.Images.RemoveAt(j);
				m_mainForm.toolBox.RemoveItem(TAB_PIC, j);
			}
			for (int i = 0; i < m_picElementList.Count; i++)
			{
				SvgElement pic = m_svgPicDoc.GetSvgElement((int)m_picElementList[i]);
				imageList.Images.Add(GetPicImage(pic));
				if (pic.Id == null || pic.Id.Length == 0)
				{
					pic.Id = MainForm.resource.GetString("book_toolbox_tgk_title") + (i + 1).ToString(MainForm.localFormatProvider);
				}
				m_mainForm.AddItemToTB(pic.Id, i, TAB_PIC);
			}
			m_mainForm.m_nPicTotalSvg = m_picElementList.Count;
			if (m_mainForm.m_nPicIndexSvg >= m_picElementList.Count)
			{
				m_mainForm.m_nPicIndexSvg = m_picElementList.Count - 1;
			}
		}

		/// <summary>
		/// A picture drawn to fit the tool box image, centred.
		/// </summary>
		private static Image GetPicImage(SvgElement pic)
		{
			RectangleF rect = pic.m_rectBounding;
			rect.Offset(pic.m_nXCenter, pic.m_nYCenter);
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				rect = new RectangleF(0, 0, MainForm.m_nListItemWidth, MainForm.m_nListItemHeight);
			}
			// the element draws itself at page scale, so it is drawn first and then shrunk
			Bitmap page = new Bitmap((int)Math.Max(rect.Right, 1) + 1, (int)Math.Max(rect.Bottom, 1) + 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics g = Graphics.FromImage(page);
			g.Clear(Color.White);
			pic.DrawShape(g);
			g.Dispose();
			Image image = ShrinkImage(page, rect, true);
			page.Dispose();
			return image;
		}

		/// <summary>
		/// The part rect of a drawing at the size of the tool box images, stretched or (bKeepRatio)
		/// fitted and centred.
		/// </summary>
		private static Image ShrinkImage(Image src, RectangleF rect, bool bKeepRatio)
		{
			Bitmap image = new Bitmap(MainForm.m_nListItemWidth, MainForm.m_nListItemHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics g = Graphics.FromImage(image);
			g.Clear(Color.White);
			g.InterpolationMode = InterpolationMode.HighQualityBilinear;
			RectangleF dest = new RectangleF(0, 0, image.Width, image.Height);
			if (bKeepRatio)
			{
				float scale = Math.Min((image.Width - 4) / rect.Width, (image.Height - 4) / rect.Height);
				dest = new RectangleF((image.Width - rect.Width * scale) / 2, (image.Height - rect.Height * scale) / 2, rect.Width * scale, rect.Height * scale);
			}
			g.DrawImage(src, dest, rect, GraphicsUnit.Pixel);
			g.Dispose();
			return image;
		}
		#endregion
	}
}
