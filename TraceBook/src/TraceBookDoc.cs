/*
 * Loads and saves the drawing book held in m_SvgList, a list of SvgDoc pages, and holds the
 * per-slot drawing defaults used while editing. OpenDocument and OpenPageTempleDocument parse a
 * file with an XmlTextReader, reading through MyStream when m_mainForm.m_bDocEncrypted is set, and
 * append each loadable svg element as a page. The save methods write the same layout back, adding
 * m_nDocEncyptOffset to every character when that flag is set. A book file holds a root element,
 * an optional base64 office attachment that OpenDocument extracts and shows in an ImportPPT
 * browser, then one svg element per page. Template files wrap the pages in TraceBookTemple and
 * templates elements, and m_bIsDirty and m_sFileName decide whether SaveDocument writes at all and
 * whether it asks for a path first.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;

using TraceBook.ImportOffice;
using SVGLib;

namespace TraceBook
{
	public partial class TraceBookDoc
	{
		public MainForm m_mainForm;

        /// <summary>
        /// Default canvas size in pixels, 1024 by 768, kept with the other document settings.
        /// </summary>
        public int m_nSvgWidth = 1024;
        public int m_nSvgHeight = 768;
		/// <summary>
		/// Each of these four-slot arrays is filled for slots 0 to 3 by the constructor, so any
		/// index outside 0 to 3 throws.
		/// </summary>
		public ArrayList[] m_polygonAnyList = new ArrayList[4];
		public ArrayList[] m_polygonPointList = new ArrayList[4];
		public GraphicsPath gp = new GraphicsPath();
		
		public Pen pen1;
		public Pen pen2;
		public Pen pen3;

		public Color[] m_colorStroke = new Color[4];//动态绘图，暂时存放颜色值
		public int[] m_widthStroke = new int[4];//动态绘图，暂时存放线宽值				
		public Color[] m_colorFill = new Color[4];
		public FontFamily m_FontFamily;//字体
		public int m_nFontSize;//字体大小
		public FontStyle m_nFontStyle;
		public Color[] m_colorStrokeBrush = new Color[4];//点状画笔
		public int[] m_widthStrokeBrush = new int[4];//点状画笔
		public int m_bRubberWidth;

        public bool[] m_bPolylineBrush = new bool[4];

		public OperationState[] m_eDocState = new OperationState[4];
		public _eDocPolygonSides[] m_eDocPolygonSides = new _eDocPolygonSides[4];
//数据结构
		public ArrayList m_SvgList = new ArrayList();
		public ArrayList m_lstOperations = new ArrayList();

		public ArrayList m_CancelList = new ArrayList();//悔棋指针列表
		public SvgDoc  m_svg;//暂时存放动态SVG对象
		public int m_nSvgIndex;//动态SVG对象在画板SvgList中对应的index
		public SvgElement m_parentSvgEle;//暂时存放背景SVG对象
		public SvgElement m_parentBackSvgEle;//暂时存放背景SVG对象
		/// <summary>
		/// Written as the first line of every saved book and template file.
		/// </summary>
		private string m_sXmlDeclaration;
		/// <summary>
		/// Root element name, written around a book on save and matched case-insensitively as the
		/// root in OpenDocument.
		/// </summary>
		private string m_sXmlDocHeader;
		/// <summary>
		/// An empty string makes SaveDocument() ask for a target file.
		/// </summary>
		public string m_sFileName;
		/// <summary>
		/// SaveDocument() and SaveDocument(string) do nothing while this is false, and both reset
		/// it after writing.
		/// </summary>
		public bool m_bIsDirty;
		public int m_nCancelNum = 0;//可以悔棋的次数
        public Point m_ptCntMenu;
        private SvgPolyline pathObject;
        private SvgElement moveObject;
        private float originRotateAngle;
        private int nStep;
        private int nSteps;
        private bool bFirst = true;
        private bool fDirection = true;

		public TraceBookDoc(MainForm mainForm)
		{
        // Sets the fixed defaults: no file name, clean state, no active page (index -1), Arial 24
        // regular text and a rubber width of 30.
        m_mainForm = mainForm;
        m_sFileName  = "";
        m_bIsDirty   = false;
        m_svg = null;
        m_nSvgIndex= -1;

        m_parentSvgEle = null;
        m_parentBackSvgEle = null;
        m_sXmlDeclaration = "<?xml version=\"1.0\"?>";
        m_sXmlDocHeader = "TraceBook";
        m_FontFamily = new FontFamily("Arial");
        m_nFontSize = 24;
        m_nFontStyle = FontStyle.Regular;
        m_ptCntMenu = Point.Empty;
        // Per-slot defaults: red dot brush of width 150, the shape-transform state, no polygon
        // side count, empty polygon lists and polyline brush off.
        for (int i=0; i<4; i++)
        {
            m_colorStrokeBrush[i] = Color.Red;
            m_widthStrokeBrush[i] = 150;
            m_eDocState[i] = OperationState.STATE_TRANSSHAPE;
            m_eDocPolygonSides[i] = _eDocPolygonSides.POLYGON_SIZE_0;
            m_polygonAnyList[i] = new ArrayList();//存放多边形数组的数组
            m_polygonPointList[i] = new ArrayList();
            m_bPolylineBrush[i] = false;
        }
        // Black 3-pixel strokes with a transparent fill for every slot.
        for (int i=0; i<4; i++)
        {
            m_colorStroke[i] = Color.Black;
            m_colorFill[i] = Color.Transparent;
            m_widthStroke[i] = 3;
        }
        m_bRubberWidth = 30;
		}		
		public bool OpenPageTempleDocument(string fileName)
		{
        try
        {
            // Keeps the template's folder, including the trailing backslash: "C:\books\t.tmk"
            // gives "C:\books\". A name without a backslash gives LastIndexOf -1, so Substring(0,
            // 0) yields an empty path; the catch covers a null name.
            m_mainForm.m_strPathTMK = fileName.Substring(0,fileName.LastIndexOf("\\") + 1);
        }
        catch(Exception e)
        {
            m_mainForm.m_strPathTMK = "";
        }
        bool bOk = false;
        XmlTextReader xmlReader = null;
        String strXmlName;
        string svg;
        StreamReader srTextEncry = null;
        try
        {
            // Encrypted files are read through MyStream with the same offset that the save methods
            // add to each character; plain files are opened directly by the reader.
            if(m_mainForm.m_bDocEncrypted)
            {
                srTextEncry =  File.OpenText(fileName);
                MyStream ms = new MyStream(srTextEncry,m_mainForm.m_nDocEncyptOffset);
                xmlReader = new XmlTextReader(ms);
            }
            else
            {
                xmlReader = new XmlTextReader(fileName);
            }

            // Whitespace nodes are dropped so each Read() lands on the next element, external
            // resources are not resolved and prefixed names are kept as written.
            xmlReader.WhitespaceHandling = WhitespaceHandling.None;
            xmlReader.Normalization = false;
            xmlReader.XmlResolver = null;
            xmlReader.Namespaces = false;
            // Skips the declaration to the root element.
            xmlReader.MoveToContent();
            strXmlName = xmlReader.Name;
            // Only a TraceBookTemple root whose first child is templates loads pages; any other
            // layout still returns true but adds nothing.
            if (String.Compare(strXmlName,"TraceBookTemple",true) == 0)
            {
                xmlReader.Read();
                strXmlName = xmlReader.Name;
                if (String.Compare(strXmlName,"templates",true) == 0)
                {
					xmlReader.Read();
					strXmlName = xmlReader.Name;
					// ReadOuterXml returns the whole svg element and leaves the reader on the node
					// after it, so the loop walks sibling svg elements and stops at the first node
					// with another name.
					while (String.Compare(strXmlName,"svg",true) == 0)
					{
                        svg = xmlReader.ReadOuterXml();
                        if(svg.Length > 0)
                        {
                            SvgDoc svgDoc = new SvgDoc();
                            // A page is added only when it parses and has an svg root, so bad
                            // elements are skipped without ending the load.
                            if(svgDoc.LoadFromString(svg) && svgDoc.GetSvgRoot() != null)
                            {
                                m_SvgList.Add(svgDoc);
                            }
                        }
						strXmlName = xmlReader.Name;
					}
                }
            }
            xmlReader.Close();
            bOk = true;
        }
        catch(Exception e)
        {
            // Any read or parse failure shows this message and leaves the result false; pages
            // added before the failure stay in m_SvgList.
            MessageBox.Show("Unknown Document Format!");
        }
        finally
        {

			// Releases both readers on every path, including after an exception.
			if (srTextEncry != null)
			{
				srTextEncry.Close();
				srTextEncry = null;
			}
			if (xmlReader != null)
           {
           	  xmlReader.Close();
              xmlReader = null;
           }
        }
        return bOk;
    }
   
    public bool OpenDocument (string fileName)
    {
        try
        {
            // Same folder extraction as for templates, stored as the book path: "D:\work\b.tbk"
            // gives "D:\work\".
            m_mainForm.m_strPathTBK = fileName.Substring(0, fileName.LastIndexOf("\\") + 1);
        }
        catch(Exception e)
        {
            m_mainForm.m_strPathTBK = "";
        }
        bool bOk = false;
        m_bIsDirty = false;
        // The loaded file becomes the default save target, so a later SaveDocument() writes back
        // here without asking.
        m_sFileName = fileName;
        XmlTextReader xmlReader = null;
        StreamReader srTextEncry = null;
        try
        {
            // Opening the file first reports a missing or unreadable file and returns false before
            // any parsing; the same reader feeds MyStream when the book is encrypted.
            srTextEncry = File.OpenText(fileName);
        }
        catch(Exception e)
        {
            if (srTextEncry != null)
            {
                srTextEncry.Close();
            }
            srTextEncry = null;
            MessageBox.Show("Failed to load document: "+fileName);
            return bOk;
        }
               
        SvgDoc doc;
        string streamId;
        byte[] buffer;
        FileStream fs;
        ImportPPT pp;
        try
        {
            if(m_mainForm.m_bDocEncrypted)
            {
                MyStream ms = new MyStream(srTextEncry,m_mainForm.m_nDocEncyptOffset);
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
			// Root must match m_sXmlDocHeader case-insensitively; otherwise no pages load but the
			// method still returns true.
			if (String.Compare(xmlReader.Name,"TraceBook",true) == 0)
			{
				xmlReader.Read();

				// An optional office attachment comes right after the root, named by its type; its
				// text is decoded and shown before the pages are read.
				if(String.Compare(xmlReader.Name, "PPT",true) == 0 ||
					String.Compare(xmlReader.Name, "DOC",true) == 0 ||
					String.Compare(xmlReader.Name, "XLS",true) == 0 ||
					String.Compare(xmlReader.Name, "PPTX",true) == 0 ||
					String.Compare(xmlReader.Name, "DOCX",true) == 0 ||
					String.Compare(xmlReader.Name, "XLSX",true) == 0)
				{
                    // The attachment is written to a fixed file in the application folder whose
                    // extension matches the element name, so the viewer can open it by type.
                    streamId = System.Windows.Forms.Application.StartupPath +  "\\" + "FenmeNo.ppt";

					if(String.Compare(xmlReader.Name, "PPT",true) == 0)
					{
                        streamId = System.Windows.Forms.Application.StartupPath + "\\" + "FenmeNo.ppt";
					}
					else if (String.Compare(xmlReader.Name, "DOC",true) == 0)
					{
                        streamId = System.Windows.Forms.Application.StartupPath + "\\" + "FenmeNo.doc";
					}
					else if (String.Compare(xmlReader.Name, "XLS",true) == 0)
					{
                        streamId = System.Windows.Forms.Application.StartupPath + "\\" + "FenmeNo.xls";
					}
					else if (String.Compare(xmlReader.Name, "PPTX",true) == 0)
					{
                        streamId = System.Windows.Forms.Application.StartupPath + "\\" + "FenmeNo.pptx";
					}
					else if (String.Compare(xmlReader.Name, "DOCX",true) == 0)
					{
                        streamId = System.Windows.Forms.Application.StartupPath + "\\" + "FenmeNo.docx";
					}
					else if (String.Compare(xmlReader.Name, "XLSX",true) == 0)
					{
                        streamId = System.Windows.Forms.Application.StartupPath + "\\" + "FenmeNo.xlsx";
					}
					else
					{
						return false;
					}

					xmlReader.Read();

					if (xmlReader.NodeType == XmlNodeType.Text)
					{
						// The element text is base64; the decoded bytes overwrite any earlier file
						// at that path because of FileMode.Create.
						buffer = Convert.FromBase64String(xmlReader.Value);
						fs = new FileStream(streamId,FileMode.Create,FileAccess.Write);
						fs.Write(buffer,0,buffer.Length);
						fs.Close();

						// The viewer takes the trace panel's position and size and its browser is
						// placed inside that panel before the file is shown.
						pp = new ImportPPT();
						pp.Left = m_mainForm.tracePanel.Left;
						pp.Top = m_mainForm.tracePanel.Top;
						pp.Width = m_mainForm.tracePanel.Width;
						pp.Height = m_mainForm.tracePanel.Height;
						m_mainForm.tracePanel.Controls.Add(pp.PPTwebBrowser); 
						pp.ShowPPT(streamId);
						// Moves past the text to the closing tag, then on to the first svg sibling
						// so the page loop starts there.
						xmlReader.Read();
						xmlReader.ReadToNextSibling("svg");
					}
				}

				// Loops while the reader stands on an svg element after each load; an element that
				// fails to load is not added to the list.
				while (String.Compare(xmlReader.Name,"svg",true) == 0)
				{
					doc = new SvgDoc();
                    // Each page reports frame changes to OnFramedChanged and uses the first image
                    // of imageListMisc as its image link target.
                    doc.SetFrameChangedDelegate(new SvgDoc.OnFrameChangedDelegate( OnFramedChanged));
                    doc.SetImageLinkTarge(m_mainForm.imageListMisc.Images[0]);
					if (doc.LoadFromXML(xmlReader) && doc.GetSvgRoot() != null)
					{
						m_SvgList.Add(doc);
						float width = MainForm.ParseFloat(doc.GetSvgRoot().Width, MainForm.localFormatProvider);
						float height = MainForm.ParseFloat(doc.GetSvgRoot().Height, MainForm.localFormatProvider);
					}
				}
			}
			xmlReader.Close();
			xmlReader =  null;
			srTextEncry.Close();
			srTextEncry = null;
			bOk = true;
			// Once any page is loaded, tool button 0 is turned off and button 1 on.
			if(m_SvgList.Count > 0)
			{
				m_mainForm.toolBox.EnableButton(0,false);
				m_mainForm.toolBox.EnableButton(1,true);
			}
		}
		catch(Exception e)
		{
			// The message includes the exception's stack trace and text; pages already added stay
			// in the list.
			MessageBox.Show("Unknown Document Format! \n" + e.StackTrace + "\n" + e.Message);
		}
		finally
		{
			if (srTextEncry != null)
			{
				srTextEncry.Close();
				srTextEncry = null;
			}
			if (xmlReader != null)
			{
				xmlReader.Close();
				xmlReader =  null;			
			}
        }
        return bOk;
    }

    public bool SaveAsDocument()
    {
        // Clearing the name forces the save dialog, and setting the dirty flag keeps
        // SaveDocument() from returning early.
        this.m_sFileName = "";
        this.m_bIsDirty  = true;
        bool bOk = SaveDocument();		
        return bOk;
    }
    public bool SaveDocument()
    {        
        // Nothing is written for a clean book or one with no pages; both cases return false.
        if (!m_bIsDirty)
            return false;
        
        if (m_SvgList.Count <= 0)
            return false;
        
        if (m_sFileName == "")
        {
            // The dialog proposes Tbk.tbk; a cancel returns false and keeps m_sFileName empty.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = MainForm.resource.GetString("book_savedlg_title");
            dlg.Filter = "TBK Files (*.tbk)|*.tbk|All Files (*.*)|*.*";
            dlg.DefaultExt = ".tbk";			
            string str0 = "Tbk";
            dlg.FileName =  str0 + ".tbk";

            DialogResult dr = dlg.ShowDialog();
            if (dr != DialogResult.OK)
                return false;
            this.m_sFileName = dlg.FileName;
        }

        string sXml = "";
        // Output order is declaration, root start tag, optional attachment, one svg element per
        // page, root end tag, each written as soon as it is built.
        sXml  = this.m_sXmlDeclaration+"\n";
        sXml += "<"+this.m_sXmlDocHeader+">"+"\n";
        char[] encryptedBuffer = sXml.ToCharArray();
        if (this.m_mainForm.m_bDocEncrypted)
        {
            // Each character is shifted up by the offset: with an offset of 3, '<' (code 60) is
            // written as '?' (code 63). Every later part of the file gets the same shift.
            for(int i = 0; i < encryptedBuffer.Length;i++)
            {
                encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
            }
        }
        StreamWriter sw = null;
		try
		{
        	sw = File.CreateText(this.m_sFileName);
        	sw.Write(encryptedBuffer);
		}
		catch(Exception e)
		{
			MessageBox.Show(e.Message);
			if (sw != null)
			{
				sw.Close();
			}
			return false;
		}
        
        // The attachment is embedded only when the main form has one and the file still exists on
        // disk.
        if(m_mainForm.m_bHasPPTFile == true  && File.Exists(m_mainForm.m_sPPTFileName))
        {

            string file_name = m_mainForm.m_sPPTFileName;
            // The case-insensitive extension picks the element name that OpenDocument looks for;
            // any other extension ends the save with false.
            if(file_name.EndsWith(".ppt", true, null))
            {
                sXml = "<PPT>";
            }
            else if(file_name.EndsWith(".doc", true, null))
            {
                sXml = "<DOC>";
            }
            else if(file_name.EndsWith(".xls", true, null))
            {
                sXml = "<XLS>";
            }
            else if(file_name.EndsWith(".pptx", true, null))
            {
                sXml = "<PPTX>";
            }
            else if(file_name.EndsWith(".docx", true, null))
            {
                sXml = "<DOCX>";
            }
            else if(file_name.EndsWith(".xlsx", true, null))
            {
                sXml = "<XLSX>";
            }
            else
            {
                return false;
            }

            // FileShare.ReadWrite lets the attachment be read while another program has it open
            // for writing.
            FileStream fStream = new FileStream(m_mainForm.m_sPPTFileName,FileMode.Open,
					FileAccess.Read,FileShare.ReadWrite);		

            byte[] buffer = new byte[fStream.Length];
            fStream.Read(buffer ,0,(int)(fStream.Length));
            fStream.Close();

            // The whole file is base64-encoded so it fits as element text, which OpenDocument
            // decodes with Convert.FromBase64String.
            string strBase64 = Convert.ToBase64String(buffer,0,buffer.Length); 
            sXml += strBase64;
             // Closing tag chosen by the same extension test as the opening tag.
             if(file_name.EndsWith(".ppt", true, null))
            {
                sXml += "</PPT>" + "\n";
            }
            else if(file_name.EndsWith(".doc", true, null))
            {
                sXml += "</DOC>" + "\n";
            }
            else if(file_name.EndsWith(".xls", true, null))
            {
                sXml += "</XLS>" + "\n";
            }
            else if(file_name.EndsWith(".pptx", true, null))
            {
                sXml += "</PPTX>" + "\n";
            }
            else if(file_name.EndsWith(".docx", true, null))
            {
                sXml += "</DOCX>" + "\n";
            }
            else if(file_name.EndsWith(".xlsx", true, null))
            {
                sXml += "</XLSX>" + "\n";
            }
            else
            {
                return false;
            }

            encryptedBuffer = sXml.ToCharArray();
            if (this.m_mainForm.m_bDocEncrypted)
            {
                for(int i = 0; i < encryptedBuffer.Length;i++)
                {
                    encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
                }
            }
            try
            {
            	sw.Write(encryptedBuffer);
            }
            catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		
		int svgCount = m_SvgList.Count;
		for(int i = 0; i < svgCount; i++)
		{
			try
			{
                // Each page serialises itself with GetXML and the text is shifted like the header
                // when encryption is on.
                sXml = ((SvgDoc)m_SvgList[i]).GetXML();
                encryptedBuffer = sXml.ToCharArray();
                if (this.m_mainForm.m_bDocEncrypted)
                {
                    for(int j = 0; j < encryptedBuffer.Length;j++)
                    {
                        encryptedBuffer[j] = (char)(encryptedBuffer[j] + this.m_mainForm.m_nDocEncyptOffset);
                    }
                }
            }
            catch(Exception ex)
            {
            }
            try
            {
            	sw.Write(encryptedBuffer);
            }
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		// Closes the root element named by m_sXmlDocHeader, shifted like the rest of the file.
		sXml = "</" + this.m_sXmlDocHeader + ">";
		encryptedBuffer = sXml.ToCharArray();
		if (this.m_mainForm.m_bDocEncrypted)
		{
			for(int i = 0; i < encryptedBuffer.Length;i++)
			{
				encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
			}
		}        
		try
		{
        	sw.Write(encryptedBuffer);
        	sw.Close();
		}
		catch(Exception e)
		{
			MessageBox.Show(e.Message);
		}
		finally
		{
			if (sw != null)
			{
				sw.Close();
			}
		}
		// Reached even if a write above showed an error, so the book is marked clean and the call
		// returns true.
		this.m_bIsDirty = false;		
        return true;
    }
    /// <summary>
    /// Writes the same layout as SaveDocument() to the given path without a dialog and without
    /// changing m_sFileName, so later saves still go to the book's own file.
    /// </summary>
    public bool SaveDocument(string sAutoFile)
    {
        if (!m_bIsDirty)
            return false;
        
        if (m_SvgList.Count <= 0)
            return false;

        string sXml = "";
        sXml  = this.m_sXmlDeclaration+"\n";
        sXml += "<"+this.m_sXmlDocHeader+">"+"\n";
        char[] encryptedBuffer = sXml.ToCharArray();
        if (this.m_mainForm.m_bDocEncrypted)
        {
            for(int i = 0; i < encryptedBuffer.Length;i++)
            {
                encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
            }
        }
        StreamWriter sw = null;
		try
		{
        	sw = File.CreateText(sAutoFile);
        	sw.Write(encryptedBuffer);
		}
		catch(Exception e)
		{
			MessageBox.Show(e.Message);
			if (sw != null)
			{
				sw.Close();
			}
			return false;
		}
        
        // Embeds the attachment exactly as SaveDocument() does, using the same element names.
        if(m_mainForm.m_bHasPPTFile == true  && File.Exists(m_mainForm.m_sPPTFileName))
        {

            string file_name = m_mainForm.m_sPPTFileName;
            if(file_name.EndsWith(".ppt", true, null))
            {
                sXml = "<PPT>";
            }
            else if(file_name.EndsWith(".doc", true, null))
            {
                sXml = "<DOC>";
            }
            else if(file_name.EndsWith(".xls", true, null))
            {
                sXml = "<XLS>";
            }
            else if(file_name.EndsWith(".pptx", true, null))
            {
                sXml = "<PPTX>";
            }
            else if(file_name.EndsWith(".docx", true, null))
            {
                sXml = "<DOCX>";
            }
            else if(file_name.EndsWith(".xlsx", true, null))
            {
                sXml = "<XLSX>";
            }
            else
            {
                return false;
            }

            FileStream fStream = new FileStream(m_mainForm.m_sPPTFileName,FileMode.Open,
					FileAccess.Read,FileShare.ReadWrite);		

            byte[] buffer = new byte[fStream.Length];
            fStream.Read(buffer ,0,(int)(fStream.Length));
            fStream.Close();

            string strBase64 = Convert.ToBase64String(buffer,0,buffer.Length); 
            sXml += strBase64;
             if(file_name.EndsWith(".ppt", true, null))
            {
                sXml += "</PPT>" + "\n";
            }
            else if(file_name.EndsWith(".doc", true, null))
            {
                sXml += "</DOC>" + "\n";
            }
            else if(file_name.EndsWith(".xls", true, null))
            {
                sXml += "</XLS>" + "\n";
            }
            else if(file_name.EndsWith(".pptx", true, null))
            {
                sXml += "</PPTX>" + "\n";
            }
            else if(file_name.EndsWith(".docx", true, null))
            {
                sXml += "</DOCX>" + "\n";
            }
            else if(file_name.EndsWith(".xlsx", true, null))
            {
                sXml += "</XLSX>" + "\n";
            }
            else
            {
                return false;
            }

            encryptedBuffer = sXml.ToCharArray();
            if (this.m_mainForm.m_bDocEncrypted)
            {
                for(int i = 0; i < encryptedBuffer.Length;i++)
                {
                    encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
                }
            }
            try
            {
            	sw.Write(encryptedBuffer);
            }
            catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		
		// Pages are written in list order, the same order OpenDocument adds them back.
		int svgCount = m_SvgList.Count;
		for(int i = 0; i < svgCount; i++)
		{
			try
			{
                sXml = ((SvgDoc)m_SvgList[i]).GetXML();
                encryptedBuffer = sXml.ToCharArray();
                if (this.m_mainForm.m_bDocEncrypted)
                {
                    for(int j = 0; j < encryptedBuffer.Length;j++)
                    {
                        encryptedBuffer[j] = (char)(encryptedBuffer[j] + this.m_mainForm.m_nDocEncyptOffset);
                    }
                }
            }
            catch(Exception ex)
            {
            }
            try
            {
            	sw.Write(encryptedBuffer);
            }
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		sXml = "</" + this.m_sXmlDocHeader + ">";
		encryptedBuffer = sXml.ToCharArray();
		if (this.m_mainForm.m_bDocEncrypted)
		{
			for(int i = 0; i < encryptedBuffer.Length;i++)
			{
				encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
			}
		}        
		try
		{
        	sw.Write(encryptedBuffer);
        	sw.Close();
		}
		catch(Exception e)
		{
			MessageBox.Show(e.Message);
		}
		finally
		{
			if (sw != null)
			{
				sw.Close();
			}
		}
		// Clears the dirty flag, so a later SaveDocument() returns false until the book changes
		// again.
		this.m_bIsDirty = false;		
		return true;
    }
    /// <summary>
    /// Saves every page of the book as a template file, building the whole text in memory before
    /// the file is created.
    /// </summary>
    public bool SaveAsTemple()
    {
			if (m_SvgList.Count <= 0)
					return false;
			
			SaveFileDialog saveFileDlg = new SaveFileDialog();
			saveFileDlg.Title = MainForm.resource.GetString("book_saveasdlg_tmk_title");
			saveFileDlg.Filter = "TMK Files (*.tmk)|*.tmk|All Files (*.*)|*.*";
			saveFileDlg.DefaultExt = ".tmk";			
			// The dialog proposes Tmk1.tmk; a cancel returns false and nothing is written.
			saveFileDlg.FileName =  "Tmk1.tmk";

			DialogResult dr = saveFileDlg.ShowDialog();
			if (dr != DialogResult.OK)
			{
					return false;
			}

			string sFileName = saveFileDlg.FileName;
			string sXml = "";
			sXml = m_sXmlDeclaration + "\n";
			// Template layout that OpenPageTempleDocument reads back: TraceBookTemple root,
			// templates child, then the pages.
			sXml += "<TraceBookTemple>\n";
			sXml += "<templates>\n";
			int svgCount = m_SvgList.Count;
			for(int i = 0; i < svgCount; i++)
			{
					sXml += ((SvgDoc)m_SvgList[i]).GetXML();//整个文档中的画布都存储进去了
			}
			sXml += "</templates>\n";
			sXml += "</TraceBookTemple>\n";

			char[] encryptedBuffer = sXml.ToCharArray();
			// Applies the same per-character shift as book files, so templates load only with the
			// same offset setting.
			if (this.m_mainForm.m_bDocEncrypted)
			{
					for(int i = 0; i < encryptedBuffer.Length;i++)
					{
							encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
					}
			}

			StreamWriter sw = null;
			try
			{
					sw = File.CreateText(sFileName);
					sw.Write(encryptedBuffer);
					sw.Close();
			}
			catch
			{
					return false;
			}
			finally
			{
					if (sw != null)
					{
							sw.Close();
					}
			}

			return true;
	}

    /// <summary>
    /// Saves only the page in m_svg as a template; with m_svg null the file still gets written with
    /// an empty templates element.
    /// </summary>
    public bool SaveAsPageTempleDocument()
    {
        if (m_SvgList.Count <= 0)
            return false;
        
        SaveFileDialog saveFileDlg = new SaveFileDialog();
        saveFileDlg.Title = MainForm.resource.GetString("book_saveasdlg_tmk_title");
        saveFileDlg.Filter = "TMK Files (*.tmk)|*.tmk|All Files (*.*)|*.*";
        saveFileDlg.DefaultExt = ".tmk";			
        saveFileDlg.FileName =  "Tmk1.tmk";

        DialogResult dr = saveFileDlg.ShowDialog();
        if (dr != DialogResult.OK)
        {
            return false;
        }

        string sFileName = saveFileDlg.FileName;
        string sXml = "";
        sXml = m_sXmlDeclaration + "\n";
        sXml += "<TraceBookTemple>\n";
        sXml += "<templates>\n";
        if(m_svg != null)
        {
            sXml +=  m_svg.GetXML();
        }
        sXml += "</templates>\n";
        sXml += "</TraceBookTemple>\n";
  
        char[] encryptedBuffer = sXml.ToCharArray();
        // Same per-character shift as the other save methods when encryption is on.
        if (this.m_mainForm.m_bDocEncrypted)
        {
            for(int i = 0; i < encryptedBuffer.Length;i++)
            {
                encryptedBuffer[i] = (char)(encryptedBuffer[i] + this.m_mainForm.m_nDocEncyptOffset);
            }
        }

        StreamWriter sw = null;
        try
        {
            sw = File.CreateText(sFileName);
            sw.Write(encryptedBuffer);
            sw.Close();
        }
        catch
        {
            return false;
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
            }
        }

        return true;
    }
}
}
