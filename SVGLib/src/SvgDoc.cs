/*
 * Keeps an SVG drawing as a tree of SvgElement objects under an SvgRoot, and also registers every
 * element in a hash table keyed by an increasing internal id. The root normally holds three parts:
 * a background rectangle, a group with class "background" and a group with class "foreground". The
 * loaders spot these among the root's direct children, and AddNeedSvgElement creates any that are
 * still missing. Loading walks XML nodes with an XmlTextReader: it creates each element through
 * AddElement by tag name, copies its attributes, and moves the current parent down on start tags
 * and up on end tags. Saving writes only the root's tags around those three parts. Other methods
 * clone, delete, reorder and insert elements, and drive a list of animated SvgImage objects
 * through ImageAnimator, drawing them by display order.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
namespace SVGLib
{
    /// <summary>
    /// SVG一整个文档，由<svg>标签包围的元素或者某个元素集合
    /// </summary>
    public class SvgDoc
    {
        /// <summary>
        /// Callback with no arguments and no result. OnFrameChanged invokes it each time
        /// ImageAnimator reports that an animated image has moved to a new frame.
        /// </summary>
        public delegate void OnFrameChangedDelegate();
        
        /// <summary>
        /// Root of the tree. It is null until CreateNewDocument runs, a load reads an "svg" tag, or
        /// AddElement is asked for "svg". AddElement(SvgElement, SvgElement) does nothing while it
        /// is null.
        /// </summary>
        public SvgRoot m_root;
        /// <summary>
        /// A direct child of the root, sized 100% by 100% so it covers the root whatever the root's
        /// size. GetXML writes it only when its fill differs from Color.White.
        /// </summary>
        private SvgRect m_bkColorRect;//背景矩形,当Page32的时候为背景色
        /// <summary>
        /// Group whose class is "background". The loaders set it only from a direct child of the
        /// root whose class matches without regard to case.
        /// </summary>
        private SvgGroup m_bottomGroup;//直接包含在底层(BOTTOM层)图形组中
        /// <summary>
        /// Group whose class is "foreground". It is the default parent for XML fragments inserted
        /// by the string overloads of AddElement, and the group that SvgOrderElement and
        /// GetMaxLevelOfShow walk.
        /// </summary>
        private SvgGroup m_topGroup;//直接包含在Web层(WEB层)图形组中
        /// <summary>
        /// Maps each boxed internal id to its element. Every element made through AddElement lands
        /// here, whether or not it is still linked into the tree. DeleteElement removes entries,
        /// and id-attribute lookups scan this table rather than the tree.
        /// </summary>
        public Hashtable m_elements;//文档中的所有元素，注意元素的存储不依赖于树形结构(某些独立浮动元素)
        /// <summary>
        /// Each registered element takes the current value, and then the counter is incremented, so
        /// ids inside one document are never reused after a delete. Creating or loading a document
        /// resets it to 1, so a new root gets id 1.
        /// </summary>
        public int m_nNextId;//用于标识文档元素的，增量
        /// <summary>
        /// Rebuilt as "&lt;?xml " + value + "?&gt;" from the reader's declaration node by
        /// LoadFromString and LoadFromXML; LoadFromFile skips that node.
        /// </summary>
        private String m_sXmlDeclaration;//文件类型声明(<?xml )
        private String m_sXmlDocType;// <!DocType...
        public static Size m_szScreen;
        /// <summary>
        /// Static, so it is shared by every document. SetImageLinkTarge fills it only while it is
        /// still null.
        /// </summary>
        static public Image imgLinkTarget = null; // image loaded by link in application.
        /// <summary>
        /// Set by SetFrameChangedDelegate; OnFrameChanged calls it only when it is not null.
        /// </summary>
        private OnFrameChangedDelegate OnLocalFrameChanged = null;   // 图像动画的frame改变时触发的事件

        /// <summary>
        /// SvgImage objects registered by AddImageIntoAnimator. The start, stop, reset and draw
        /// methods walk it in insertion order.
        /// </summary>
        private ArrayList m_arrayAnimatorImage = new ArrayList(); // 存放带有动画支持的图像列表
        /// <summary>
        /// A handler returns null to decline a tag name, and OnCreateElement then asks the next
        /// handler.
        /// </summary>
        public delegate SvgElement OnCreateElementHandler(SvgDoc doc, SvgElement parent, string strName);
        /// <summary>
        /// Static, so handlers registered once serve every SvgDoc instance; they are tried in
        /// registration order.
        /// </summary>
        private static ArrayList lstCreateElementCallback = new ArrayList();
        /// <summary>
        /// Leaves the document without a root, so nothing can be attached until CreateNewDocument
        /// or a load runs.
        /// </summary>
        public SvgDoc()
        {
            m_root = null;
            m_topGroup = null;
            m_bottomGroup = null;
            m_bkColorRect = null;
            m_nNextId = 1;
            m_elements = new Hashtable();       
        }
        
        //
	    // 建立新文档
	    //
        public SvgRoot CreateNewDocument()
        {
            // Discards the old tree and table and restarts the counter, so the new root always
            // gets internal id 1.
            if (m_root != null)
            {
                m_root = null;
                m_topGroup = null;
                m_bottomGroup = null;
                m_bkColorRect = null;
                m_nNextId = 1;
                m_elements.Clear();
            }
            // The root is registered by hand because AddElement(SvgElement, SvgElement) returns at
            // once while m_root is still null.
            m_root = new SvgRoot(this);
            m_root.setInternalId(m_nNextId++);
            m_elements.Add(m_root.getInternalId(), m_root);
            // The root takes the primary screen's pixel size as text; for example, a 1920 by 1080
            // screen gives Width "1920" and Height "1080".
            m_root.Width = Screen.PrimaryScreen.Bounds.Width.ToString(); 
            m_root.Height = Screen.PrimaryScreen.Bounds.Height.ToString(); 
            m_root.ShowScreenShade = 0;
            m_root.ShowSpotLight = 0;

            // The three parts are created in the order rectangle, "background" group, "foreground"
            // group. AddSvgBackRect and AddSvgBottomGroup move items up among siblings to keep
            // this same order when they add a part later.
            m_bkColorRect = new SvgRect(this);
            this.AddElement(m_root, m_bkColorRect);
            m_bkColorRect.X = "0";
            m_bkColorRect.Y = "0";
            m_bkColorRect.Height = "100%";
            m_bkColorRect.Width = "100%";
            m_bkColorRect.Fill = Color.White;
            m_bkColorRect.StrokeWidth = "0";     
            // FinishEleAttr runs only after all the attribute setters, the same order the loaders
            // keep after copying attributes.
            m_bkColorRect.FinishEleAttr();

            m_bottomGroup = new SvgGroup(this);
            this.AddElement(m_root, m_bottomGroup);
            // The class value is what the loaders match later to find this group again in a saved
            // file.
            m_bottomGroup.SetAttributeValue(SvgAttribute.SvgAttributeType.attrStyle_Class, "background");

            m_topGroup = new SvgGroup(this);
            this.AddElement(m_root, m_topGroup);
            m_topGroup.SetAttributeValue(SvgAttribute.SvgAttributeType.attrStyle_Class, "foreground");

            return m_root;
        }

        /// <summary>
        /// 从给定的Xml字符串中加载一个SVG文档
        /// </summary>
        /// <param name="sXmlCont">给定的Xml字符串</param>
        /// <returns></returns>
        public bool LoadFromString(String sXmlCont)
        {
            // DelAllElements finalizes every registered element before the table is cleared and
            // the layer fields are nulled. Parts of the previous document therefore can't be
            // picked up as this document's layers.
            if (m_root != null)
            {
                this.DelAllElements();
                m_root = null;
                m_topGroup = null;
                m_bottomGroup = null;
                m_bkColorRect = null;
                m_nNextId = 1;
                m_elements.Clear();
            }
            bool bRet = true;

            try
            {
                // The reader skips whitespace nodes, doesn't normalize, and has no XmlResolver, so
                // no external DTD or entity is fetched. Namespaces are off, so a prefixed name
                // such as xlink:href arrives as one plain attribute name.
                XmlTextReader reader = new XmlTextReader(new StringReader(sXmlCont));
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.Normalization = false;
                reader.XmlResolver = null;
                reader.Namespaces = false;
                // Tracks the element that is currently open. It is null before the first start
                // tag, so the outermost element is created with no parent.
                SvgElement parent = null;
                try
                {
                    // Reading stops at the end of the input or right after an element could not be
                    // created.
                    while (reader.Read() && bRet != false)
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // AddElement returns null only for a name it doesn't know when
                                // there is no parent, or when every protractor handler declines
                                // with no parent. Either case fails the load.
                                SvgElement elem = AddElement(parent, reader.Name);
                                if (elem == null)
                                    bRet = false;
                                else
                                {
                                    // The new element becomes the parent of the nodes that follow.
                                    // A self-closing tag such as <rect/> produces no EndElement
                                    // node, so the parent steps back up at once.
                                    parent = elem;
                                    if (reader.IsEmptyElement && parent != null)
                                        parent = parent.getParent();
                                    // An "svg" tag always yields an SvgRoot from AddElement, so
                                    // the cast holds. m_bConvert is set only on roots read from
                                    // XML.
                                    if (reader.Name == "svg")
                                        ((SvgRoot)elem).m_bConvert = true;
                                    // Attributes are copied by name in document order, and
                                    // FinishEleAttr runs once all of them are set.
                                    bool ok = reader.MoveToFirstAttribute();
                                    while (ok)
                                    {
                                        elem.SetAttributeValue(reader.Name, reader.Value);
                                        ok = reader.MoveToNextAttribute();
                                    }
                                    elem.FinishEleAttr();

                                    // Only direct children of the root are candidates. A group
                                    // with class "background" or "foreground" in any letter case
                                    // becomes a layer. Any rectangle directly under the root
                                    // becomes the background rectangle, and a later one replaces
                                    // an earlier one.
                                    if (m_root != null && elem.getParent() == m_root)
                                    {
                                        if (elem.getElementType() == SvgElement.SvgElementType.typeGroup)
                                        {
                                            if (String.Compare(((SvgGroup)elem).Class, "background", true) == 0)
                                                m_bottomGroup = (SvgGroup)elem;
                                            else if (String.Compare(((SvgGroup)elem).Class, "foreground", true) == 0)
                                                m_topGroup = (SvgGroup)elem;
                                        }
                                        else if (elem.getElementType() == SvgElement.SvgElementType.typeRect)
                                        {
                                            m_bkColorRect = (SvgRect)elem;
                                        }
                                    }
                                }
                                break;
                            // Text goes to the element that is currently open, after characters
                            // 240 to 244 are replaced by <, >, &, newline and space. For example,
                            // "a" followed by character 243 and then "b" becomes "a", a line
                            // break, "b".
                            case XmlNodeType.Text:
                                if (parent != null)
                                {
                                    String strInput = reader.Value;
                                    char[] toRead = strInput.ToCharArray();

                                    for (int i = 0; i < toRead.Length; i++)
                                    {
                                        if (toRead[i] == 240)
                                            toRead[i] = '<';
                                        if (toRead[i] == 241)
                                            toRead[i] = '>';
                                        if (toRead[i] == 242)
                                            toRead[i] = '&';
                                        if (toRead[i] == 243)
                                            toRead[i] = '\n';
                                        if (toRead[i] == 244)
                                            toRead[i] = ' ';
                                    }
                                    parent.setElementValue(new String(toRead));
                                }
                                break;
                            // Only the declaration's content is given by the reader, so the full
                            // processing instruction is rebuilt around it.
                            case XmlNodeType.XmlDeclaration:
                                m_sXmlDeclaration = "<?xml " + reader.Value + "?>";
                                break;
                            // Each end tag moves the parent back up one level, mirroring the step
                            // down taken on the matching start tag.
                            case XmlNodeType.EndElement:
                                if (parent != null)
                                    parent = parent.getParent();
                                break;
                        }
                    }
                }
                catch (XmlException xe)
                {
                    MessageBox.Show(xe.Message + " \nStack" + xe.StackTrace);
                    bRet = false;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message +"\nStack"+ e.StackTrace);
                    bRet = false;
                }
                finally
                {
                    reader.Close();
                }
            }
            catch
            {
                bRet = false;
            }
            // These steps run even after a failed load: missing parts are added, the rectangles of
            // top-level groups are recomputed, and the root is finished if one exists, so a partly
            // read file still ends with all three parts.
            AddNeedSvgElement();
            ResetGroupRect();
            if (m_root != null)
                m_root.Finish();
            return bRet;
        }

        /// <summary>
        /// 从XmlTextReader中加载SVG文档
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <returns></returns>
        public bool LoadFromXML(XmlTextReader reader)
        {
            // Same teardown as the other loaders, so none of the old document's elements can be
            // picked up as layers.
            if (m_root != null)
            {
                this.DelAllElements();
                m_root = null;
                m_topGroup = null;
                m_bottomGroup = null;
                m_bkColorRect = null;
                m_nNextId = 1;
                m_elements.Clear();
            }
            bool bRet = true;

            try
            {
                // The caller owns the reader; it is neither configured nor closed here. Reading
                // starts on whatever node the reader already sits on, which is expected to be the
                // svg start tag.
                bool bFirst = true;
                SvgElement parent = null;
                try
                {
                    // The loop goes on while this is the first node, the name isn't "svg", or the
                    // node is an end tag. It therefore stops if a second svg start tag turns up
                    // after the first, and that nested document is left for the caller.
                    while ((bFirst || String.Compare(reader.Name, "svg", true) != 0 || reader.NodeType == XmlNodeType.EndElement)
                        && bRet != false)
                    {
                        // On the closing svg tag, one more node is read so the caller's reader
                        // ends up on the node after this document.
                        if (String.Compare(reader.Name, "svg", true) == 0 && reader.NodeType == XmlNodeType.EndElement)
                        {
                            reader.Read();
                            break;
                        }
                        bFirst = false;
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                SvgElement elem = AddElement(parent, reader.Name);
                                if (elem == null)
                                    bRet = false;
                                else
                                {
                                    parent = elem;
                                    if (reader.IsEmptyElement && parent != null)
                                        parent = parent.getParent();
                                    if (reader.Name == "svg")
                                        ((SvgRoot)elem).m_bConvert = true;
                                    for (bool ok = reader.MoveToFirstAttribute(); ok; ok = reader.MoveToNextAttribute())
                                    {
                                        elem.SetAttributeValue(reader.Name, reader.Value);
                                    }
                                    elem.FinishEleAttr();

                                    if (m_root != null && elem.getParent() == m_root)
                                    {
                                        if (elem.getElementType() == SvgElement.SvgElementType.typeGroup)
                                        {
                                            if (String.Compare(((SvgGroup)elem).Class, "background", true) == 0)
                                                m_bottomGroup = (SvgGroup)elem;
                                            else if (String.Compare(((SvgGroup)elem).Class, "foreground", true) == 0)
                                                m_topGroup = (SvgGroup)elem;
                                        }
                                        else if (elem.getElementType() == SvgElement.SvgElementType.typeRect)
                                        {
                                            m_bkColorRect = (SvgRect)elem;
                                        }
                                    }
                                }
                                break;
                            case XmlNodeType.Text:
                                if (parent != null)
                                {
                                    String strInput = reader.Value;
                                    char[] toRead = strInput.ToCharArray();

                                    for (int i = 0; i < toRead.Length; i++)
                                    {
                                        if (toRead[i] == 240)
                                            toRead[i] = '<';
                                        if (toRead[i] == 241)
                                            toRead[i] = '>';
                                        if (toRead[i] == 242)
                                            toRead[i] = '&';
                                        if (toRead[i] == 243)
                                            toRead[i] = '\n';
                                        if (toRead[i] == 244)
                                            toRead[i] = ' ';
                                    }
                                    parent.setElementValue(new String(toRead));
                                }
                                break;
                            case XmlNodeType.XmlDeclaration:
                                m_sXmlDeclaration = "<?xml " + reader.Value + "?>";
                                break;
                            case XmlNodeType.EndElement:
                                if (parent != null)
                                    parent = parent.getParent();
                                break;
                            case XmlNodeType.Attribute:
                                break;
                            case XmlNodeType.EndEntity:
                                break;
                        }
                        // The read comes at the end of the loop because the first pass handles the
                        // node the reader was already on when it was handed in.
                        if (!reader.Read())
                            break;
                    }
                }
                catch (XmlException xe)
                {
                    MessageBox.Show(xe.StackTrace + "\n" + xe.Message);
                    bRet = false;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.StackTrace + "\n" + e.Message);
                    bRet = false;
                }
            }
            catch (Exception e)
            {
                bRet = false;
                MessageBox.Show(e.StackTrace + e.Message);
            }
            // As in LoadFromString, missing parts are added and group rectangles are reset whether
            // or not the read succeeded.
            AddNeedSvgElement();
            ResetGroupRect();
            if (m_root != null)
                m_root.Finish();
            return bRet;
        }

        /// <summary>
        /// 从文件中加载SVG文档
        /// </summary>
        /// <param name="sFilename">文件</param>
        /// <returns></returns>
        public bool LoadFromFile(String sFilename)
        {
            // Same teardown as the other loaders before reading the file.
            if (m_root != null)
            {
                this.DelAllElements();
                m_root = null;
                m_topGroup = null;
                m_bottomGroup = null;
                m_bkColorRect = null;
                m_nNextId = 1;
                m_elements.Clear();
            }
            bool bRet = true;

            try
            {
                // Opens the file by path, with the same reader settings as LoadFromString. The
                // reader is closed in the finally block whether or not reading succeeds.
                XmlTextReader reader = new XmlTextReader(sFilename);
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.Normalization = false;
                reader.XmlResolver = null;
                reader.Namespaces = false;
                SvgElement parent = null;
                try
                {
                    while (reader.Read() && bRet != false)
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                SvgElement elem = AddElement(parent, reader.Name);
                                if (elem == null)
                                    bRet = false;
                                else
                                {
                                    parent = elem;
                                    if (reader.IsEmptyElement && parent != null)
                                        parent = parent.getParent();
                                    if (reader.Name == "svg")
                                        ((SvgRoot)elem).m_bConvert = true;
                                    bool ok = reader.MoveToFirstAttribute();
                                    while (ok)
                                    {
                                        elem.SetAttributeValue(reader.Name, reader.Value);
                                        ok = reader.MoveToNextAttribute();
                                    }
                                    elem.FinishEleAttr();

                                    if (m_root != null && elem.getParent() == m_root)
                                    {
                                        if (elem.getElementType() == SvgElement.SvgElementType.typeGroup)
                                        {
                                            if (String.Compare(((SvgGroup)elem).Class, "background", true) == 0)
                                                m_bottomGroup = (SvgGroup)elem;
                                            else if (String.Compare(((SvgGroup)elem).Class, "foreground", true) == 0)
                                                m_topGroup = (SvgGroup)elem;
                                        }
                                        else if (elem.getElementType() == SvgElement.SvgElementType.typeRect)
                                        {
                                            m_bkColorRect = (SvgRect)elem;
                                        }
                                    }
                                }
                                break;
                            case XmlNodeType.Text:
                                if (parent != null)
                                {
                                    String strInput = reader.Value;
                                    char[] toRead = strInput.ToCharArray();

                                    for (int i = 0; i < toRead.Length; i++)
                                    {
                                        if (toRead[i] == 240)
                                            toRead[i] = '<';
                                        if (toRead[i] == 241)
                                            toRead[i] = '>';
                                        if (toRead[i] == 242)
                                            toRead[i] = '&';
                                        if (toRead[i] == 243)
                                            toRead[i] = '\n';
                                        if (toRead[i] == 244)
                                            toRead[i] = ' ';
                                    }
                                    parent.setElementValue(new String(toRead));
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if (parent != null)
                                    parent = parent.getParent();
                                break;
                            case XmlNodeType.EndEntity:
                                break;
                            // The XML declaration is ignored here, so m_sXmlDeclaration keeps its
                            // old value after a file load.
                            case XmlNodeType.XmlDeclaration:
                                break;
                        }
                    }
                }
                catch (XmlException xe)
                {
                    // Only the message text is shown, and the load is marked as failed.
                    MessageBox.Show(xe.Message);
                    bRet = false;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    bRet = false;
                }
                finally
                {
                    reader.Close();
                }
            }
            catch
            {
                bRet = false;
            }
            // Completes the document the same way as the other loaders, so callers always get the
            // three parts after a call.
            AddNeedSvgElement();
            ResetGroupRect();
            if (m_root != null)
                m_root.Finish();
            return bRet;
        }

        /// <summary>
        /// 存储文档到文件
        /// </summary>
        /// <param name="sFilename"></param>
        /// <returns></returns>
        public bool SaveToFile(String sFilename)
        {
            // Works in two stages. If the file can't be created, the error is shown and false is
            // returned. If writing fails, false is returned with no dialog. File.CreateText
            // replaces an existing file.
            bool bCreate = false;
            StreamWriter writer = null;
            try
            {
                writer = File.CreateText(sFilename);
                bCreate = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            if (!bCreate)
            {
                return false;
            }
            try
            {
                // The whole document is built in memory by GetXML and then written in one call.
                writer.Write(GetXML());
                writer.Close();
            }
            catch
            {
                try
                {
                    writer.Close();
                }
                catch
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// 将文档存储到Xml字符串
        /// </summary>
        /// <returns>xml字符串</returns>
        public String GetXML()
        {
            // With no document, the result is an empty string, and SaveToFile then writes an empty
            // file.
            if (m_root == null)
                return "";
            // The output is the root's open tag, up to three parts, and the root's close tag. Any
            // other direct children of the root are not written. Each part is written alone, as
            // an element's GetXML would also write the siblings after it.
            String sXml = m_root.OpenXMLTag();
            try
            {
                // Color equality in System.Drawing also compares whether a colour is a named one,
                // so a fill made from white's ARGB values still counts as different and is
                // written.
                if (m_bkColorRect != null && m_bkColorRect.Fill != Color.White)
                {
                    String sKidXML = m_bkColorRect.GetTagXml();
                    sXml += sKidXML;
                }

                // A layer with no children is left out. AddNeedSvgElement recreates it on the next
                // load, so round trips keep working.
                if(m_bottomGroup != null && m_bottomGroup.getChild() != null)
                {
                    String sKidXML = m_bottomGroup.OpenXMLTag() + m_bottomGroup.getChild().GetXML() + m_bottomGroup.CloseXMLTag();
                    sXml += sKidXML;
                }
                if (m_topGroup != null && m_topGroup.getChild() != null)
                {
                    String sKidXML = m_topGroup.OpenXMLTag() + m_topGroup.getChild().GetXML() + m_topGroup.CloseXMLTag();
                    sXml += sKidXML;
                }
            }
            catch(Exception e)
            {
                MessageBox.Show(e.StackTrace);
            }
            sXml += m_root.CloseXMLTag();

            return sXml;
        }

        /// <summary>
        /// 通过内部Id获取文件中的SvgElement
        /// </summary>
        /// <param name="nInternalId">内部Id</param>
        /// <returns>查找到的SvgElement, null表示未找到</returns>
        public SvgElement GetSvgElement(int nInternalId)
        {
            // An id that was never issued, or whose element was deleted, gives null.
            if(!m_elements.ContainsKey(nInternalId))
                return null;
            return (SvgElement)m_elements[nInternalId];
        }

        /// <summary>
        /// 获取文档的Svg根节点
        /// </summary>
        /// <returns>文档的Svg根节点</returns>
        public SvgRoot GetSvgRoot()
        {
            return m_root;
        }

        /// <summary>
        /// 获取文档中Web槽的所属组
        /// </summary>
        /// <returns></returns>
        public SvgGroup GetSvgTopGroup()
        {
            return m_topGroup;
        }

        /// <summary>
        /// 获取文档中底层(Bottom槽)的所属组
        /// </summary>
        /// <returns></returns>
        public SvgGroup GetSvgBottomGroup()
        {
            return m_bottomGroup;
        }


        /// <summary>
        /// 添加文档中底层(Bottom槽)的所属组
        /// </summary>
        /// <returns></returns>
        public bool AddSvgBottomGroup()
        {
            // Creates the group only if it is missing. The upward move runs on every call while a
            // foreground group exists, so each call shifts the group one place earlier among its
            // siblings unless it is already first.
            if (m_bottomGroup == null)
            {
                m_bottomGroup = new SvgGroup(this);
                this.AddElement(m_root, m_bottomGroup);
                m_bottomGroup.SetAttributeValue(SvgAttribute.SvgAttributeType.attrStyle_Class, "background");
            }
            if (m_topGroup != null)
                ElementPositionUp(m_bottomGroup);

            return true;
        }


        /// <summary>
        /// 添加文档中Web槽的所属组
        /// </summary>
        /// <returns></returns>
        public bool AddSvgTopGroup ()
        {
            // Unlike the other Add methods for the three parts, this one never moves the group.
            if (m_topGroup == null)
            {
                m_topGroup = new SvgGroup(this);
                this.AddElement(m_root, m_topGroup);
                m_topGroup.SetAttributeValue(SvgAttribute.SvgAttributeType.attrStyle_Class, "foreground");
            }
            return true;
        }


        /// <summary>
        /// 添加文档中背景矩形
        /// </summary>
        /// <returns></returns>
        public bool AddSvgBackRect()
        {
            // Builds the same full-size white rectangle as CreateNewDocument when none exists.
            if (m_bkColorRect == null)
            {
                m_bkColorRect = new SvgRect(this);
                this.AddElement(m_root, m_bkColorRect);
                m_bkColorRect.X = "0";
                m_bkColorRect.Y = "0";
                m_bkColorRect.Height = "100%";
                m_bkColorRect.Width = "100%";
                m_bkColorRect.Fill = Color.White;
                m_bkColorRect.StrokeWidth = "0";     
                m_bkColorRect.FinishEleAttr(); 
            }

            // The rectangle moves up once for each layer that exists. For example, siblings
            // [bottom, top, rect] become [bottom, rect, top] and then [rect, bottom, top].
            if (m_topGroup != null)
                ElementPositionUp(m_bkColorRect);
            if (m_bottomGroup != null)
                ElementPositionUp(m_bkColorRect);
            return true;
        }


        /// <summary>
        /// 获取文档中背景矩形
        /// </summary>
        /// <returns></returns>
        public SvgRect GetSvgBkColorRect()
        {
            return m_bkColorRect;
        }

        /// <summary>
        /// 克隆事件
        /// </summary>
        public static event ObjClonedEventHandler ObjCloned;

        /// <summary>
        /// 根据Id(Svg:id属性)获取文件中的SvgElement
        /// </summary>
        /// <param name="sId">Id</param>
        /// <returns></returns>
        public SvgElement GetSvgElement(String sId)
        {
            // Scans every registered element in the table's order, which Hashtable doesn't define.
            // If two elements share an id attribute, which one is returned isn't fixed. The result
            // is null when none matches.
            SvgElement svg = null;
            IDictionaryEnumerator it = m_elements.GetEnumerator();
            bool ok = it.MoveNext();
            while (ok)
            {
                String sElementId = "";
                SvgElement ele = (SvgElement)it.Value;
                sElementId = ele.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrCore_Id);
                if (sElementId == sId)
                {
                    svg = ele;
                    break;
                }
                ok = it.MoveNext();
            }
            return svg;  
        }

        /// <summary>
        /// 插入一个标尺元素
        /// </summary>
        /// <param name="parent">标尺元素的父元素(多半设置为null,此时为默认的Top层)</param>
        /// <returns></returns>
        public SvgRuler AddRuler(SvgElement parent)
        {
            // A null parent attaches the ruler to the root, as AddElement(SvgElement, SvgElement)
            // does for any element.
            SvgRuler ruler = new SvgRuler(this);
            AddElement(parent, ruler);
            return ruler;
        }

        /// <summary>
        /// 插入一个三角函数元素
        /// </summary>
        /// <param name="parent">三角函数的父元素(多半设置为null,此时为默认的Top层)</param>
        /// <returns></returns>
        public SvgTriangle AddTriangle(SvgElement parent)
        {
            // Same as AddRuler: the triangle is registered and attached under the given parent, or
            // under the root when the parent is null.
            SvgTriangle tri = new SvgTriangle(this);
            AddElement(parent, tri);
            return tri;
        }

        /// <summary>
        /// 插入一个Svg标签
        /// </summary>
        /// <param name="parent">Svg标签的父元素</param>
        /// <param name="sName">Svg标签的名称,如: rect</param>
        /// <returns></returns>
        public SvgElement AddElement(SvgElement parent, String sName)
        {
            // Chooses the element class from the exact, case-sensitive tag name. An "svg" tag
            // replaces m_root with a new root registered under the next id; the previous root is
            // not removed from the table.
            SvgElement elem = null;
            if (sName == "svg")
            {
                m_root = new SvgRoot(this);
                m_root.setInternalId(m_nNextId++);
                m_elements.Add(m_root.getInternalId(), m_root);
                elem = m_root;
            }
            else if (sName == "desc")
            {//描述
                elem = AddDesc(parent);
            }
            else if (sName == "text")
            {//文本
                elem = AddText(parent);
            }
            else if (sName == "tspan")
            {//提示文本
                elem = AddTSpan(parent);
            }
            else if (sName == "g")
            {//组
                elem = AddGroup(parent);
            }
            else if (sName == "rect")
            {
                elem = AddRect(parent);
            }
            else if (sName == "Table")
            {
                elem = AddTable(parent);
            }
            else if (sName == "Cell")
            {
                elem = AddCell(parent);
            }
            else if (sName == "circle")
            {
                elem = AddCircle(parent);
            }
            else if (sName == "ellipse")
            {
                elem = AddEllipse(parent);
            }
            else if (sName == "arc")
            {
                elem = AddArc(parent);
            }
            else if (sName == "pie")
            {
                elem = AddPie(parent);
            }
            else if (sName == "line")
            {
                elem = AddLine(parent);
            }
            else if (sName == "path")
            {
                elem = AddPath(parent);
            }
            else if (sName == "polygon")
            {
                elem = AddPolygon(parent);
            }
            else if (sName == "trapezia")
            {
                elem = AddTrapezia(parent);
            }
            else if (sName == "polyline")
            {
                elem = AddPolyline(parent);
            }
            else if (sName == "modepolyline")
            {
                elem = AddModePolyline(parent);
            }
            else if (sName == "image")
            {
                elem = AddImage(parent);
            }
            else if (sName == "solidpolyline")
            {
                elem = AddSolidPolyline(parent);
            }
            else if (sName == "lineargradientpolyline")
            {
                elem = AddLinearGradientPolyline(parent);
            
            }
            else if (sName == "texturecolorpolyline")
            {
                elem = AddTextureColorPolyline( parent);
            }
            else if (sName == "redyellowbluepolyline")
            {
                elem = AddRedYellowBluePolyline(parent);
            }
            else if (sName == "Svg_MathTools_Protractor")
            {
                elem = OnCreateElement(parent, sName);
            }
            else if (parent != null)
            {
                elem = AddUnsupported(parent, sName);
            }

            // ObjCloned is static, so it fires for elements of every document. It is raised on
            // every call, with elem possibly null.
            if (ObjCloned != null)
            {
                ObjCloned(elem);
            }
            return elem;
        }
        /// <summary>
        /// Handlers are only appended. The same handler added twice is asked twice.
        /// </summary>
        public static void AddCreateElementCallback(OnCreateElementHandler myHander)
        {
            lstCreateElementCallback.Add(myHander);
        }
        private SvgElement OnCreateElement(SvgElement parent, string strName)
        {
            // The first handler that returns a non-null element wins. If all decline, the tag is
            // kept as an unsupported element when there is a parent, and null is returned
            // otherwise.
            SvgElement element = null;
            foreach (OnCreateElementHandler myHander in lstCreateElementCallback)
            {
                element = myHander(this, parent, strName);
                if (element != null)
                {
                    return element;
                }
            }
            if (parent != null)
            {
                element = AddUnsupported(parent, strName);
            }
            return element;
        }
        /// <summary>
        /// Keeps the given tag name so an element this class doesn't model can still sit in the
        /// tree.
        /// </summary>
        public SvgUnsupported AddUnsupported(SvgElement parent, String sName)
        {
            SvgUnsupported e = new SvgUnsupported(this, sName);
            AddElement(parent, e);
            return e;
        }
        /// <summary>
        /// Each AddXxx method below builds its element type and passes it to AddElement(SvgElement,
        /// SvgElement). That assigns the next internal id, registers the element, and attaches it
        /// under the parent, or under the root when the parent is null.
        /// </summary>
        public SvgDesc AddDesc(SvgElement parent)
        {
            SvgDesc e = new SvgDesc(this);
            AddElement(parent, e);
            return e;
        }
   
        public SvgGroup AddGroup(SvgElement parent)
        {
            SvgGroup e = new SvgGroup(this);
            AddElement(parent, e);
            return e;
        }

        public SvgCell AddCell(SvgElement parent)
        {
            SvgCell e = new SvgCell(this);
            AddElement(parent, e);
            return e;
        }

        public SvgTable AddTable(SvgElement parent)
        {
            SvgTable e = new SvgTable(this);
            AddElement(parent, e);
            return e;
        }

        public SvgText AddText(SvgElement parent)
        {
            SvgText e = new SvgText(this);
            AddElement(parent, e);
            return e;
        }

        /// <summary>
        /// Uses the private overload, so the new text is placed next to previous rather than
        /// attached through the parent.
        /// </summary>
        public SvgText AddText(SvgElement parent, SvgElement previous)
        {
            SvgText e = new SvgText(this);
            AddElement(parent, e, previous);
            return e;
        }
        public SvgTSpan AddTSpan(SvgElement parent)
        {
            SvgTSpan e = new SvgTSpan(this);
            AddElement(parent, e);
            return e;
        }

        public SvgRect AddRect(SvgElement parent)
        {
            SvgRect e = new SvgRect(this);
            AddElement(parent, e);
            return e;
        }

        public SvgCircle AddCircle(SvgElement parent)
        {
            SvgCircle e = new SvgCircle(this);
            AddElement(parent, e);
            return e;
        }

        public SvgArc AddArc(SvgElement parent)
        {
            SvgArc e = new SvgArc(this);
            AddElement(parent, e);
            return e;
        }

        public SvgPie AddPie(SvgElement parent)
        {
            SvgPie e = new SvgPie(this);
            AddElement(parent, e);
            return e;
        }

        public SvgEllipse AddEllipse(SvgElement parent)
        {
            SvgEllipse e = new SvgEllipse(this);
            AddElement(parent, e);
            return e;
        }

        public SvgLine AddLine(SvgElement parent)
        {
            SvgLine e = new SvgLine(this);
            AddElement(parent, e);
            return e;
        }

        public SvgPath AddPath(SvgElement parent)
        {
            SvgPath e = new SvgPath(this);
            AddElement(parent, e);
            return e;
        }

        public SvgPolygon AddPolygon(SvgElement parent)
        {
            SvgPolygon e = new SvgPolygon(this);
            AddElement(parent, e);
            return e;
        }

        public SvgTrapezia AddTrapezia(SvgElement parent)
        {
            SvgTrapezia e = new SvgTrapezia(this);
            AddElement(parent, e);
            return e;
        }

        public SvgPolyline AddPolyline(SvgElement parent)
        {
            SvgPolyline e = new SvgPolyline(this);
            AddElement(parent, e);
            return e;
        }

        public SvgSolidPolyline AddSolidPolyline(SvgElement parent)
        {
            SvgSolidPolyline e = new SvgSolidPolyline(this);
            AddElement(parent, e);
            return e;
        }

        public SvgLinearGradientPolyline AddLinearGradientPolyline(SvgElement parent)
        {
            SvgLinearGradientPolyline e = new SvgLinearGradientPolyline(this);
            AddElement(parent, e);
            return e;
        }

        public SvgTextureColorPolyline AddTextureColorPolyline(SvgElement parent)
        {
            SvgTextureColorPolyline e = new SvgTextureColorPolyline(this);
            AddElement(parent, e);
            return e;
        }

        public SvgRedYellowBluePolyline AddRedYellowBluePolyline(SvgElement parent)
        {
            SvgRedYellowBluePolyline e = new SvgRedYellowBluePolyline(this);
            AddElement(parent, e);
            return e;
        }

        public SvgModePolyline AddModePolyline(SvgElement parent)
        {
            SvgModePolyline e = new SvgModePolyline(this);
            AddElement(parent, e);
            return e;
        }

        /// <summary>
        /// The overloads that take prev place the new element next to prev through setPrevious; the
        /// parent is used only when prev is null.
        /// </summary>
        public SvgPolyline AddPolyline(SvgElement parent, SvgElement prev)
        {
            SvgPolyline e = new SvgPolyline(this);
            AddElement(parent, e, prev);
            return e;
        }
        public SvgSolidPolyline AddSolidPolyline(SvgElement parent, SvgElement prev)
        {
            SvgSolidPolyline e = new SvgSolidPolyline(this);
            AddElement(parent, e, prev);
            return e;
        }
        public SvgLinearGradientPolyline AddLinearGradientPolyline(SvgElement parent, SvgElement prev)
        {
            SvgLinearGradientPolyline e = new SvgLinearGradientPolyline(this);
            AddElement(parent, e, prev);
            return e;
        }
        public SvgTextureColorPolyline AddTextureColorPolyline(SvgElement parent, SvgElement prev)
        {
            SvgTextureColorPolyline e = new SvgTextureColorPolyline(this);
            AddElement(parent, e, prev);
            return e;
        }
        public SvgRedYellowBluePolyline AddRedYellowBluePolyline(SvgElement parent, SvgElement prev)
        {
            SvgRedYellowBluePolyline e = new SvgRedYellowBluePolyline(this);
            AddElement(parent, e, prev);
            return e;
        }

        public SvgModePolyline AddModePolyline(SvgElement parent, SvgElement prev)
        {
            SvgModePolyline e = new SvgModePolyline(this);
            AddElement(parent, e, prev);
            return e;
        }
        public SvgImage AddImage(SvgElement parent)
        {
            SvgImage e = new SvgImage(this);
            AddElement(parent, e);
            return e;
        }
        /// <summary>
        /// Inserts the fragment into the foreground group. The result is null when that group
        /// doesn't exist.
        /// </summary>
        public SvgElement AddElement(string xmlstring)
        {
            SvgElement parent = GetSvgTopGroup();
            return AddElement(parent, xmlstring, null);
        }
        
        /// <summary>
        /// 插入一个SVG单元
        /// </summary>
        /// <param name="parent">插入元素的父元素</param>
        /// <param name="xmlstring">插入的SVG单元标签(字符串形式)</param>
        /// <returns></returns>
        public SvgElement AddElement (SvgElement parent, string xmlstring, String dummy)
        {
            // Parses a fragment and creates each start tag under the element currently open,
            // starting from the given parent. For example, "<g><rect/><line/></g>" puts g under
            // the parent and rect and line under g, and returns g.
            SvgElement elem = parent;
            SvgElement returnElem = null;

            if (elem == null)
            {
                return null;
            }

            bool bRet = true;
            ErrH err = new ErrH("SvgDoc", "LoadFromString");

            try
            {
                XmlTextReader reader = new XmlTextReader(new StringReader(xmlstring));
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.Normalization = false;
                reader.XmlResolver = null;
                reader.Namespaces = false;
                // Marks the first start tag. Its element, even a null one, is what the method
                // returns. In "<rect/><rect/>" both rectangles are added to the parent, but only
                // the first is returned.
                bool first = true;
                try
                {
                    while (reader.Read() && bRet != false)
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                SvgElement addedElem = AddElement(elem, reader.Name);
                                if (first)
                                {
                                    returnElem = addedElem;
                                    first = false;
                                }

                                // A failed create stops the loop. Elements already added stay in
                                // the tree and in the table.
                                if (addedElem == null)
                                {
                                    err.Log("Svg element cannot be added. Name: " + reader.Name, ErrH._LogPriority.Warning);
                                    bRet = false;
                                }
                                else
                                {
                                    // Same walk as the loaders: step down into each new element
                                    // and step back out at once for self-closing tags.
                                    elem = addedElem;
                                    if (reader.IsEmptyElement && elem != null)
                                    {
                                        elem = elem.getParent();
                                    }
                                    bool ok = reader.MoveToFirstAttribute();
                                    while (ok)
                                    {
                                        addedElem.SetAttributeValue(reader.Name, reader.Value);
                                        ok = reader.MoveToNextAttribute();
                                    }
                                    addedElem.FinishEleAttr();
                                }

                                break;
                            case XmlNodeType.Text:
                                // Text is mapped with the same 240 to 244 character replacement as
                                // the loaders and given to the element that is open.
                                if (elem != null)
                                {
                                    String strInput = reader.Value;
                                    char[] toRead = strInput.ToCharArray();

                                    for (int i = 0; i < toRead.Length; i++)
                                    {
                                        if (toRead[i] == 240)
                                            toRead[i] = '<';
                                        if (toRead[i] == 241)
                                            toRead[i] = '>';
                                        if (toRead[i] == 242)
                                            toRead[i] = '&';
                                        if (toRead[i] == 243)
                                            toRead[i] = '\n';
                                        if (toRead[i] == 244)
                                            toRead[i] = ' ';
                                    }
                                    elem.setElementValue(new String(toRead));
                                }

                                break;
                            case XmlNodeType.EndElement:
                                if (elem != null)
                                {
                                    elem = elem.getParent();
                                }
                                break;
                            case XmlNodeType.Attribute:
                                break;
                        }
                    }
                }
                catch (XmlException xe)
                {
                    err.LogException(xe);
                    err.LogParameter("Line Number", xe.LineNumber.ToString());
                    err.LogParameter("Line Position", xe.LinePosition.ToString());
                    bRet = false;
                }
                catch (Exception e)
                {
                    err.LogException(e);
                    bRet = false;
                }
                finally
                {
                    reader.Close();
                }
            }
            catch
            {
                err.LogUnhandledException();
                bRet = false;
            }

            // A returned group gets its bounding rectangle recomputed from the children just
            // added.
            if (returnElem != null && returnElem.getElementType() == SvgElement.SvgElementType.typeGroup)
            {
                ((SvgGroup)returnElem).GetBoundingRect();
            }
            return returnElem;
        }

        /// <summary>
        /// 将一个xml片段平移给定的x,y增量并插入到给定的文档中(文档为TopGroup)
        /// </summary>
        /// <param name="xmlstring">插入的SVG单元标签(字符串形式)</param>
        /// <param name="x">平移</param>
        /// <param name="y">平移</param>
        public void AddElement(string xmlstring , int x, int y)
        {
            // Same parse as AddElement(SvgElement, string, String), always into the foreground
            // group, followed by a move of the result.
            SvgElement parent = GetSvgTopGroup();

            SvgElement returnElem = null;

            if (parent == null)
            {
                return;
            }

            bool bRet = true;
            bool first = true;
            // first records the element of the fragment's first start tag. It is the only element
            // moved at the end.
            ErrH err = new ErrH("SvgDoc", "LoadFromString");

            try
            {
                XmlTextReader reader = new XmlTextReader(new StringReader(xmlstring));
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.Normalization = false;
                reader.XmlResolver = null;
                reader.Namespaces = false;
                try
                {
                    while (reader.Read() && bRet != false)
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                SvgElement addedElem = AddElement(parent, reader.Name);
                                if (first == true)
                                {
                                    first = false;
                                    returnElem = addedElem;
                                }
                                if (addedElem == null)
                                {
                                    err.Log("Svg element cannot be added. Name: " + reader.Name, ErrH._LogPriority.Warning);
                                    bRet = false;
                                }
                                else
                                {
                                    parent = addedElem;
                                    if (reader.IsEmptyElement && parent != null)
                                    {
                                        parent = parent.getParent();
                                    }
                                    bool ok = reader.MoveToFirstAttribute();
                                    while (ok)
                                    {
                                        addedElem.SetAttributeValue(reader.Name, reader.Value);
                                        ok = reader.MoveToNextAttribute();
                                    }
                                    addedElem.FinishEleAttr();
                                }

                                break;
                            case XmlNodeType.Text:
                                if (parent != null)
                                {
                                    String strInput = reader.Value;
                                    char[] toRead = strInput.ToCharArray();

                                    for (int i = 0; i < toRead.Length; i++)
                                    {
                                        if (toRead[i] == 240)
                                            toRead[i] = '<';
                                        if (toRead[i] == 241)
                                            toRead[i] = '>';
                                        if (toRead[i] == 242)
                                            toRead[i] = '&';
                                        if (toRead[i] == 243)
                                            toRead[i] = '\n';
                                        if (toRead[i] == 244)
                                            toRead[i] = ' ';
                                    }
                                    parent.setElementValue(new String(toRead));
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if (parent != null)
                                {
                                    parent = parent.getParent();
                                }
                                break;
                            case XmlNodeType.Attribute:
                                break;
                        }
                    }
                }
                catch (XmlException xe)
                {
                    err.LogException(xe);
                    err.LogParameter("Line Number", xe.LineNumber.ToString());
                    err.LogParameter("Line Position", xe.LinePosition.ToString());
                    bRet = false;
                }
                catch (Exception e)
                {
                    err.LogException(e);
                    bRet = false;
                }
                finally
                {
                    reader.Close();
                }
            }
            catch
            {
                err.LogUnhandledException();
                bRet = false;
            }

            // Only the first top-level element is moved. For x = 10 and y = -5, SvgPan(10, -5) is
            // applied to it and SvgEnd completes the move; any further top-level elements in the
            // fragment are not moved.
            if (returnElem != null)
            {
                if (returnElem.getElementType() == SvgElement.SvgElementType.typeGroup)
                {
                    ((SvgGroup)returnElem).GetBoundingRect();
                }
                returnElem.SvgPan(x, y);
                returnElem.SvgEnd();
            }
        }

        /// <summary>
        /// 插入一个元素,并不改变该插入元素的属性
        /// </summary>
        /// <param name="parent">插入元素的父元素</param>
        /// <param name="eleToAdd">插入的元素</param>
        public void AddElement(SvgElement parent, SvgElement eleToAdd)
        {
            // Does nothing without an element or a root, so elements can't be registered before a
            // document exists. Ids increase strictly, so the table's Add never meets a duplicate
            // key.
            if (eleToAdd == null || m_root == null)
                return;
            SvgElement par = m_root;
            if (parent != null)
                par = parent;
            eleToAdd.setInternalId(m_nNextId++);
            m_elements.Add(eleToAdd.getInternalId(), eleToAdd);
            eleToAdd.setParent(par);
        }


        /// <summary>
        /// 插入一个元素,并不改变该插入元素的属性
        /// </summary>
        /// <param name="parent">插入元素的父元素</param>
        /// <param name="eleToAdd">插入的元素</param>
        /// <param name="prev">插入元素的前一个兄弟元素</param>
        private void AddElement(SvgElement parent, SvgElement eleToAdd, SvgElement prev)
        {
            // When prev is given, the element is placed through setPrevious(prev) and the parent
            // argument is not used.
            if (eleToAdd == null || m_root == null)
                return;
            SvgElement par = m_root;
            if (parent != null)
                par = parent;
            eleToAdd.setInternalId(m_nNextId++);
            m_elements.Add(eleToAdd.getInternalId(), eleToAdd);
            if (prev != null)
            {
                eleToAdd.setPrevious(prev);
            }
            else
            {
                eleToAdd.setParent(par);
            }
        }

        /// <summary>
        /// 克隆一个元素,将clone元素插入
        /// </summary>
        /// <param name="parent">插入元素的父元素</param>
        /// <param name="eleToClone">需要克隆的元素</param>
        /// <returns></returns>
        public SvgElement CloneElement (SvgElement parent, SvgElement eleToClone )
        {
            // Picks an id not yet in use. The original is normally registered under its own id, so
            // a copy of "shape" becomes "shape_1", or "shape_2" if "shape_1" exists. An empty id
            // stays empty.
            String sIdOld = eleToClone.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrCore_Id);
            String sIdNew = sIdOld;
            if (sIdOld != "")
            {
                int nNo = 1;
                while (GetSvgElement(sIdNew) != null)
                {
                    sIdNew = sIdOld + "_" + nNo.ToString();
                    nNo++;
                }
            }
            // The copy is created from the tag name, so its class follows the same dispatch as
            // loading. Attributes are copied before the new id overrides the old one.
            SvgElement cloned = this.AddElement(parent, eleToClone.getElementName());
            cloned.CloneAttributeList(eleToClone);
            if (sIdNew != "")
                cloned.SetAttributeValue(SvgAttribute.SvgAttributeType.attrCore_Id, sIdNew);
            // Children are copied recursively under the copy in sibling order; the first child is
            // handled before the loop, and the loop covers the rest.
            SvgElement childOld = eleToClone.getChild();

            if (childOld != null)
            {
                CloneElement(cloned, childOld);
                childOld = childOld.getNext();
                for (; childOld != null; childOld = childOld.getNext())
                {
                    SvgElement newEle = CloneElement(cloned, childOld);
                    
                }
            }
            cloned.FinishEleAttr();
            return cloned;
        }

        /// <summary>
        /// 克隆一个元素,将clone元素插入
        /// </summary>
        /// <param name="parent">插入元素的父元素</param>
        /// <param name="nIndex">索引</param>
        /// <param name="eleToClone">需要克隆的元素</param>
        /// <returns></returns>
        public SvgElement CloneElement(SvgElement parent, int nIndex, SvgElement eleToClone)
        {
            // Same id renaming as the other CloneElement: an existing id gets the first free "_n"
            // suffix.
            String sIdOld = eleToClone.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrCore_Id);
            String sIdNew = sIdOld;
            if (sIdOld != "")
            {
                int nNo = 1;
                while (GetSvgElement(sIdNew) != null)
                {
                    sIdNew = sIdOld + "_" + nNo.ToString();
                    nNo++;
                }
            }
            // The copy and its children are built exactly as in the other CloneElement; only the
            // placement below differs.
            SvgElement cloned = this.AddElement(parent, eleToClone.getElementName());
            cloned.CloneAttributeList(eleToClone);
            if (sIdNew != "")
                cloned.SetAttributeValue(SvgAttribute.SvgAttributeType.attrCore_Id, sIdNew);
            SvgElement childOld = eleToClone.getChild();

            if (childOld != null)
            {
                CloneElement(cloned, childOld);
                childOld = childOld.getNext();
                for (; childOld != null; childOld = childOld.getNext())
                {
                    SvgElement newEle = CloneElement(cloned, childOld);
                }
            }
            cloned.FinishEleAttr();

            // The copy is detached from where AddElement put it, so it is never linked in two
            // places.
            cloned.unlinkElement();

            // Walks nIndex steps over the parent's current children, after the copy has been
            // detached from them. For example, with children A, B, C and nIndex 2,
            // prevElement ends at B and the copy goes after B. With nIndex 0, the copy goes before
            // the first child.
            SvgElement prevElement = null;

            SvgElement kid = parent.getChild();

            for (int i = 0; i < nIndex; i++)
            {
                prevElement = kid;
                if (kid == null)
                    break;
                kid = kid.getNext();
            }

            if (prevElement != null)
            {
                cloned.setPrevious(prevElement);
            }
            else if (kid != null)
            {
                cloned.setNext(kid);
            }
            else
            {
                // Reached when the walk ran past the end of the list or the parent has no
                // children; the copy is then attached through setParent.
                cloned.setParent(parent);
            }
            return cloned;
        }



        /// <summary>
        /// 删除给定的元素
        /// </summary>
        /// <param name="ele">给定元素</param>
        /// <returns></returns>
        public bool DeleteElement (SvgElement ele)
        {
            // An element without a parent, such as the root, can't be deleted and gives false.
            if (ele == null)
                return false;
            SvgElement par = ele.getParent();
            if (par == null)
                return false;
            // The element is detached first. Each recursive call detaches one child, so getChild
            // is read again on every pass until it returns null, deleting the subtree depth-first.
            ele.unlinkElement();
            for (SvgElement kid = ele.getChild(); kid != null; kid = ele.getChild())
            {
                DeleteElement(kid);
            }
            // After its subtree is gone, the element is finalized and dropped from the table; its
            // id is not reused.
            ele.Finialize();
            m_elements.Remove(ele.getInternalId());
            return true;
        }
        /// <summary>
        /// 删除给定内部Id对应的元素
        /// </summary>
        /// <param name="nInternalId"></param>
        /// <returns></returns>
        public bool DeleteElement(int nInternalId)
        {
            // An unknown id gives null, so the call returns false.
            return DeleteElement(GetSvgElement(nInternalId));
        }
        /// <summary>
        /// 删除给定Id对应的元素
        /// </summary>
        /// <param name="sId"></param>
        /// <returns></returns>
        public bool DeleteElement(String sId)
        {
            // Uses the first match of the id-attribute scan, so with duplicate ids the element
            // deleted isn't fixed.
            return DeleteElement(GetSvgElement(sId));
        }
        /// <summary>
        /// 在同级元素中移动一个元素,使其上升一级
        /// </summary>
        /// <param name="ele">待移动的元素</param>
        /// <returns></returns>
        public bool ElementPositionUp (SvgElement ele)
        {
            // Swaps the element with its previous sibling. For example, [A, B, C] with C moved up
            // becomes [A, C, B]. The first child can't move, and the call returns false.
            SvgElement par = ele.getParent();
            if (par == null)
                return false;
            if(IsFirstChild(ele))
                return false;
            SvgElement before = ele.getPrevious();
            ele.unlinkElement();
            ele.setNext(before);
            return true;
        }
        /// <summary>
        /// 提升元素的层次
        /// </summary>
        /// <param name="ele">需要处理的元素</param>
        /// <returns></returns>
        public bool ElementLevelUp(SvgElement ele)
        {
            // Takes the element out of its parent and puts it right after that parent in the
            // grandparent's list. Children of a parentless element, such as the root's, can't rise
            // further.
            SvgElement par = ele.getParent();
            if (par == null)
                return false;
            if (par.getParent() == null)
                return false;
            ele.unlinkElement();
            ele.setPrevious(par);
            return true;
        }
        public bool ElementPositionExchange(int nSmallNo, int nBigNo, int nSmallID, int nBigID)
        {
            // nSmallNo and nBigNo are sibling positions, with the elements given by internal id.
            // For example, [a, S, b, c, B] with positions 1 and 4 gives a count of 3. S moves down
            // twice to [a, b, c, S, B], then B moves up three times to [a, B, b, c, S], so the two
            // have swapped places.
            int nCount = nBigNo - nSmallNo;
            if (nCount <= 0)
                return false;
            SvgElement eleSmall = GetSvgElement(nSmallID);
            SvgElement eleBig = GetSvgElement(nBigID);
            if ((eleSmall == null) || (eleBig == null))
                return false;

            // The small element moves one step less because the big element's last upward step
            // passes over it.
            for (int i = 0; i < nCount - 1; i++)
                ElementPositionDown(eleSmall);
            for (int i = 0; i < nCount; i++)
                ElementPositionUp(eleBig);

            return true;
        }
        /// <summary>
        /// 在同级元素中移动一个元素, 改变元素的上下关系
        /// </summary>
        /// <param name="ele">待移动的元素</param>
        /// <returns></returns>
        public bool ElementPositionDown(SvgElement ele)
        {
            // Swaps the element with its next sibling. For example, [A, B, C] with A moved down
            // becomes [B, A, C]. The last sibling can't move, and the call returns false.
            SvgElement par = ele.getParent();
            if (par == null)
                return false;
            if (IsLastSibling(ele))
                return false;
            SvgElement before = ele.getNext();
            ele.unlinkElement();
            ele.setPrevious(before);
            return true;
        }

        /// <summary>
        /// 删除文档中的所有元素
        /// </summary>
        public void DelAllElements()
        {
            // Finalizes every registered element and empties the table. m_root, the layer fields
            // and the counter are left unchanged, and the loaders reset them right after.
            IDictionaryEnumerator it = m_elements.GetEnumerator();
            bool ok = it.MoveNext();
            while (ok)
            {
                SvgElement ele = (SvgElement)it.Value;                              
                ele.Finialize();
                ok = it.MoveNext();
            }
            m_elements.Clear();
        }


        /// <summary>
        /// 给定的元素是否是父元素中的第一个子元素
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        private bool IsFirstChild(SvgElement ele)
        {
            // Compares internal ids rather than references. The result is false when there is no
            // parent or the parent has no children.
            if (ele.getParent() == null )
                return false;
            if (ele.getParent().getChild() == null)
                return false;
            return ele.getInternalId() == ele.getParent().getChild().getInternalId();
        }

        /// <summary>
        /// 给定的元素是否是父元素中的最后一个子元素
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        private bool IsLastSibling(SvgElement ele)
        {
            // The result is true only when the element has no next sibling.
            SvgElement last = GetLastSibling(ele);
            if (last == null)
                return false;
            return ele.getInternalId() == last.getInternalId();
        }
        public SvgElement GetLastSibling(SvgElement ele)
        {
            // Follows only the next links, so it returns the last sibling after ele, or ele itself
            // when nothing follows it; it never returns null for a non-null input.
            if (ele == null)
                return null;
            SvgElement theParent = ele;
            for (; theParent.getNext() != null; theParent = theParent.getNext())
            {
            }
            return theParent;
        }

        /// <summary>
        /// 添加需要的Svg元素,加入程序加载之后,Svg文档即完整
        /// </summary>
        public void AddNeedSvgElement()
        {
            // Order matters. The rectangle is added first, then the background group, then the
            // foreground group, and each Add method moves its new item up past the parts already
            // present. For example, a file holding only the foreground group ends as rectangle,
            // background group, foreground group when new children land after their siblings.
            if (m_bkColorRect == null)
            {
                AddSvgBackRect();
            }
            if (m_bottomGroup == null)
            {
                AddSvgBottomGroup();
            }
            if (m_topGroup == null)
            {
                AddSvgTopGroup();
            }
        }

        /// <summary>
        /// 根据每个孩子元素的位置信息，重新设置每个组元素的WindowRect属性。以后暂不使用左上角的左表为参照点
        /// </summary>
        public void ResetGroupRect()
        {
            // Only groups that are direct children of the two layers are visited here.
            if (m_bottomGroup != null)
            {
                SvgElement kid = m_bottomGroup.getChild();
                for (; kid != null; kid = kid.getNext())
                {
                    SvgElement.SvgElementType type = kid.getElementType();
                    switch (type)
                    {
                        case SvgElement.SvgElementType.typeGroup:
                            ((SvgGroup)kid).GetBoundingRect();
                            break;
                        default:
                            break;
                    }
                }
            }

            if (m_topGroup != null)
            {
                SvgElement kid = m_topGroup.getChild();
                for (; kid != null; kid = kid.getNext())
                {
                    SvgElement.SvgElementType type = kid.getElementType();
                    switch (type)
                    {
                        case SvgElement.SvgElementType.typeGroup:
                            ((SvgGroup)kid).GetBoundingRect();
                            break;
                        default:
                            break;
                    }
                }
            }

        }
        /// <summary>
        /// 设置ImageLinkTarge静态变量,返回是否成功
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public  bool SetImageLinkTarge(System.Drawing.Image img)
        {
            // Only the first image is kept. Later calls return false until the static field is set
            // back to null.
            if (imgLinkTarget != null) return false;
            imgLinkTarget = img;
            return true;
        }
        /// <summary>
        /// 设置frame改变时的响应事件脚本
        /// </summary>
        /// <param name="func">响应事件脚本,脚本应该没有参数输入,没有返回值</param>
        public void SetFrameChangedDelegate(OnFrameChangedDelegate func)
        {
            // Replaces any earlier callback; passing null turns notifications off.
            OnLocalFrameChanged = func;
        }
        /// <summary>
        /// frame改变事件的响应代理
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public void OnFrameChanged(Object o, EventArgs e)
        {
            // Matches EventHandler so it can be handed to ImageAnimator. ImageAnimator raises it
            // from its own thread, so a callback that touches Windows Forms controls must marshal
            // to the UI thread.
            if (OnLocalFrameChanged != null)
                OnLocalFrameChanged();
        }

        /// <summary>
        /// 将图像插入动态图像序列,返回是否成功
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public bool AddImageIntoAnimator(SvgImage img)
        {
            // There is no duplicate check. The image is only queued and marked as not playing;
            // StartAnimatorImage begins the playback.
            m_arrayAnimatorImage.Add(img);
            img.m_bAnimator = false;
            return true;
        }

        /// <summary>
        /// 开始播放动态图像序列中的一个图像,返回是否成功,需要首先指定觉得事件响应脚本
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public bool StartAnimatorImage(SvgImage img)
        {
            // The image doesn't have to be in the list. ImageAnimator only animates images with
            // more than one frame, and others are left unchanged.
            img.m_bAnimator = true;
            System.Drawing.ImageAnimator.Animate(img.imgElement, new EventHandler(this.OnFrameChanged));
            return true;
        }

        /// <summary>
        /// 停止播放动态图像序列中的一个图像
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public bool StopAnimatorImage(SvgImage img)
        {
            img.m_bAnimator = false; 	 
            // A new delegate for the same method on this object compares equal to the one passed
            // to Animate, so StopAnimate finds and removes it.
            System.Drawing.ImageAnimator.StopAnimate(img.imgElement, new EventHandler(this.OnFrameChanged));
            return false;
        }

        /// <summary>
        /// 开始播放动态图像序列中的所有图像,返回是否成功,需要首先指定觉得事件响应脚本
        /// </summary>
        /// <returns></returns>
        public bool StartAnimatorImage()
        {
            // Starts every queued image, each bound to this document's OnFrameChanged.
            for (int i = 0; i < m_arrayAnimatorImage.Count; i++)
            {
                SvgImage img = (SvgImage)m_arrayAnimatorImage[i];
                img.m_bAnimator = true;
                System.Drawing.ImageAnimator.Animate(img.imgElement, new EventHandler(this.OnFrameChanged));
            }
            return true;
        }

        /// <summary>
        /// 停止播放动态图像序列中的所有图像,返回是否成功
        /// </summary>
        /// <returns></returns>
        public bool StopAnimatorImage()
        {
            // Stops every queued image but keeps it in the list, so StartAnimatorImage can play it
            // again.
            for (int i = 0; i < m_arrayAnimatorImage.Count; i++)
            {
                SvgImage img = (SvgImage)m_arrayAnimatorImage[i];
                System.Drawing.ImageAnimator.StopAnimate(img.imgElement, new EventHandler(this.OnFrameChanged));
                img.m_bAnimator = false;
            }
            return true ;
        }


        /// <summary>
        /// 如果图像在动态图像序列中,则将其删除,否则返回错误.
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public bool DelImageFromAnimator(SvgImage img)
        {
            // Removes only the first entry for which Equals holds, after stopping its animation.
            for (int i = 0; i < m_arrayAnimatorImage.Count; i++)
            {
                if (m_arrayAnimatorImage[i].Equals(img))
                {
                    System.Drawing.ImageAnimator.StopAnimate(img.imgElement, new EventHandler(this.OnFrameChanged));
                    m_arrayAnimatorImage.RemoveAt(i);
                    img.m_bAnimator = false;
                    return true;//删除成功
                }
            }
            return false;//序列中没找到
        }


        /// <summary>
        /// 重置动态图像序列,返回是否成功
        /// </summary>
        /// <returns></returns>
        public bool ResetAnimatorImage()
        {
            // Stops every queued image and then empties the list, so later starts have nothing to
            // play until images are added again.
            for (int i = 0; i < m_arrayAnimatorImage.Count; i++)
            {
                SvgImage img = (SvgImage)m_arrayAnimatorImage[i];
                System.Drawing.ImageAnimator.StopAnimate(img.imgElement, new EventHandler(this.OnFrameChanged));
                img.m_bAnimator = false;
            }
            m_arrayAnimatorImage.Clear();
            return true;
        }

        /// <summary>
        /// 画动态图像序列中的图像,按照图像的OrderofShow属性确定哪些图像显示
        /// </summary>
        /// <param name="g"></param>
        /// <param name="nCurrentOrderOfShow"></param>
        /// <returns></returns>
        public bool DrawAnimatorImage(Graphics g , int nCurrentOrderOfShow)
        {
            // Draws each queued image whose OrderOfShow parses to a number at or below
            // nCurrentOrderOfShow. A non-numeric OrderOfShow throws, ends the loop for the
            // remaining images, and shows a dialog, but true is still returned.
            try
            {
                for (int i = 0; i < m_arrayAnimatorImage.Count; i++)
                {
                    SvgImage img = (SvgImage)m_arrayAnimatorImage[i];
                    if (int.Parse(img.OrderOfShow) <= nCurrentOrderOfShow)
                    {
                        // For a rotated image, the origin first shifts by the centre minus the
                        // rotation centre, then the rotation is applied, then the shift to the
                        // rotation centre, so the image turns about its rotation centre.
                        if (img.m_bRotated)
                        {
                            g.TranslateTransform(img.m_nXCenter - img.m_nXRotateCenter, img.m_nYCenter - img.m_nYRotateCenter);
                            g.RotateTransform(img.m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                            g.TranslateTransform(img.m_nXRotateCenter, img.m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
                        }
                        else
                        {
                            // Without rotation, the origin moves to the image centre. For a centre
                            // of (100, 50) and a size of 40 by 20, the image is drawn at (-20,
                            // -10), covering 80 to 120 across and 40 to 60 down.
                            g.TranslateTransform(img.m_nXCenter, img.m_nYCenter);
                        }

                        try
                        {
                            // imgDraw is drawn at its own size, while imgElement is scaled to
                            // nWidth by nHeight. A drawing error skips only that image.
                            if (img.fUseImgDraw)
                            {
                                g.DrawImage(img.imgDraw, -img.nWidth / 2f, -img.nHeight / 2f);
                            }
                            else
                            {
                                g.DrawImage(img.imgElement, -img.nWidth / 2f, -img.nHeight / 2f, img.nWidth, img.nHeight );
                            }
                        }
                        catch(Exception )
                        {
                            //get null value in img.imgElement!
                        }
                        // Resets the transform after each image, which also discards any transform
                        // the caller had set on g.
                        g.ResetTransform();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return true;
        }

        /// <summary>
        /// 将一个具有区域性的字符串转换为数字
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static float ParseFloat(String Value , System.Globalization.NumberFormatInfo info)
        {
            // A '.' or a ',' is swapped for '$' before parsing with
            // SvgElement.localFormatProvider, so "1.5" and "1,5" both reach the parser as "1$5".
            // Text with neither is parsed as given.
            float ret = 0;
            if (Value.IndexOf(".") >= 0)
                ret = float.Parse(Value.Replace('.', '$'), SvgElement.localFormatProvider);
            else if (Value.IndexOf(",") >= 0)
                ret = float.Parse(Value.Replace(',', '$'), SvgElement.localFormatProvider);
            else
                ret = float.Parse(Value, SvgElement.localFormatProvider);  
            return ret;
        }

        /// <summary>
        /// 对TopGroup的直接子元素进行排序
        /// </summary>
        /// <param name="lstSvgID">有序的SvgElement的InternalId列表</param>
        public void SvgOrderElement(System.Collections.IList lstSvgID)
        {
            // Reorders the list, not the tree. Ids found among the foreground group's children are
            // swapped to the front in tree order. For example, children 7, 3, 9 and list [9, 3, 7]
            // give [7, 3, 9]. Ids not in the tree end up behind, and entries must be boxed ints.
            SvgElement child = m_topGroup.getChild();
            int nCountSorted = 0;
            for (; child != null; child = child.getNext())
            {
                int nInterId = child.getInternalId();
                for(int j=0;j<lstSvgID.Count;j++)
                {
                    if (nInterId == (int)lstSvgID[j])
                    {
                        if (j != nCountSorted)
                        {
                            lstSvgID[j] = (int)lstSvgID[nCountSorted];
                            lstSvgID[nCountSorted] = nInterId;
                        }
                        nCountSorted++;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Same field as GetSvgTopGroup, typed as SvgElement.
        /// </summary>
        public SvgElement getSvgTopGroup()
        {
            return m_topGroup;
        }

        /// <summary>
        /// 获取TopGroup直接子元素中最大的显示层次
        /// </summary>
        /// <returns></returns>
        public int GetMaxLevelOfShow()
        {
            // Reads m_nOrderOfShow of the foreground group's direct children only. The result is 0
            // when there are no children or none is above 0.
            int nMaxOrderOfShow = 0;
            SvgElement child = getSvgTopGroup().getChild();
            for (; child != null; child = child.getNext())
            {
                if (child.m_nOrderOfShow > nMaxOrderOfShow)
                    nMaxOrderOfShow = child.m_nOrderOfShow;
            }
            return nMaxOrderOfShow;
        }
    }
}
