/*
 * Turns pen input on the panel into document content and keeps selection state for it. Recognized
 * gestures become SVG ellipses, rectangles or polygons sized to the gesture's bounding box. Ink
 * collected in ocrInk is handed to ocrContext, or for Portuguese to the HZ recognizer, and the
 * best result is posted into the main form's rich text box as WM_IME_CHAR messages. ocrSetting
 * must run first to choose the recognizer and context, ocrStart empties ocrInk before new strokes,
 * and ocrEnd, driven by ocrTimer_Tick, recognizes, inserts the text and clears the ink. The
 * selection helpers work on the per-pen lists in m_lstSelSvgID.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.Ink;
using System.Runtime.InteropServices;
using FenmeNo.BBT.Client.UI;

namespace TraceBook
{
    public partial class TracePanel : Panel, ITRACEPanel
    {
        /// <summary>
        /// Maps the first recognized gesture to an action: Circle, Square, Star and Triangle add a
        /// shape that fills rectGesture, while Down and Up only restart m_timerGestureOperation.
        /// The shape cases share one tail: apply stroke colour, fill and width from index 0 of the
        /// document's arrays, finish the element, repaint, mark the document dirty, enable toolbox
        /// button 1 and the Next Page menu item, and rebuild the thumbnail.
        /// </summary>
        private void ocrInkCollector_Gesture(object sender, InkCollectorGestureEventArgs e)
        {
            string strTemp = "";
            // The gesture id is stored before any case can return early, so m_Gesture reflects the
            // last gesture even when no shape gets drawn.
            m_Gesture = e.Gestures[0].Id;
            switch(e.Gestures[0].Id)
            {
                case ApplicationGesture.Circle:
                    // While MainForm.m_bCleverPen is set, no shape is created for this gesture.
                    if (MainForm.m_bCleverPen)
                        return;
                    // The element is added to the current parent before the null check, so a null
                    // return leaves nothing to style and skips the repaint and dirty flag.
                    SVGLib.SvgEllipse ellipseNew = m_docTraceBook.m_svg.AddEllipse(m_docTraceBook.m_parentSvgEle);
                    int tempX = rectGesture.Left;
                    int tempY = rectGesture.Top;
                    int tempWidth = rectGesture.Width;
                    int tempHeight = rectGesture.Height;
                    float cx, cy;
                    float rx, ry;
                    if (ellipseNew == null)
                        return;
                    // The centre halves the width and height as ints while the radii halve them as
                    // floats, so a box at Left 10 and 101 wide gives cx 60 and rx 50.5.
                    cx = tempX + tempWidth / 2;
                    cy = tempY + tempHeight / 2;
                    rx = (float)tempWidth / 2;
                    ry = (float)tempHeight / 2;
                    // Each number is written with two decimals through
                    // MainForm.localFormatProvider, so 60 becomes "60.00" with that provider's
                    // decimal separator.
                    ellipseNew.CX = cx.ToString("f2", MainForm.localFormatProvider);
                    ellipseNew.CY = cy.ToString("f2", MainForm.localFormatProvider);
                    ellipseNew.RX = rx.ToString("f2", MainForm.localFormatProvider);
                    ellipseNew.RY = ry.ToString("f2", MainForm.localFormatProvider);
                    ellipseNew.Width = tempWidth.ToString("f2", MainForm.localFormatProvider);
                    ellipseNew.Height = tempHeight.ToString("f2", MainForm.localFormatProvider);
                    ellipseNew.Stroke = m_docTraceBook.m_colorStroke[0];
                    ellipseNew.Fill = m_docTraceBook.m_colorFill[0];
                    ellipseNew.StrokeWidth = m_docTraceBook.m_widthStroke[0].ToString(MainForm.localFormatProvider);
                    ellipseNew.FinishEleAttr();
                    Refresh();
                    m_docTraceBook.m_bIsDirty = true;
                    m_mainForm.toolBox.EnableButton(1, true);
                    m_mainForm.menuItem_View_NextPage.Enabled = true;
                    m_mainForm.MakeThumbnailImage();
                    break;

                case ApplicationGesture.Down:
                    // Down and Up create no element; they only restart the gesture timer with a
                    // 300 ms interval, and whatever follows is left to that timer's handler.
                    m_timerGestureOperation.Interval = 300;
                    m_timerGestureOperation.Start();
                    break;

                case ApplicationGesture.Square:
                    if (MainForm.m_bCleverPen)
                        return;
                    // The rectangle takes the gesture box's top-left corner and size unchanged, so
                    // Left 20, Top 30, 100 by 50 gives x "20.00", y "30.00", width "100.00",
                    // height "50.00".
                    SVGLib.SvgRect rect = m_docTraceBook.m_svg.AddRect(m_docTraceBook.m_parentSvgEle);
                    tempX = rectGesture.Left;
                    tempY = rectGesture.Top;
                    tempWidth = rectGesture.Width;
                    tempHeight = rectGesture.Height;
                    if (rect == null)
                        return;
                    float x, y, width, height;
                    x = (float)tempX;
                    y = (float)tempY;
                    width = (float)tempWidth;
                    height = (float)tempHeight;
                    rect.X = x.ToString("f2", MainForm.localFormatProvider);
                    rect.Y = y.ToString("f2", MainForm.localFormatProvider);
                    rect.Width = width.ToString("f2", MainForm.localFormatProvider);
                    rect.Height = height.ToString("f2", MainForm.localFormatProvider);
                    rect.Stroke = m_docTraceBook.m_colorStroke[0];
                    rect.Fill = m_docTraceBook.m_colorFill[0];
                    rect.StrokeWidth = m_docTraceBook.m_widthStroke[0].ToString(MainForm.localFormatProvider);
                    rect.FinishEleAttr();
                    Refresh();
                    m_docTraceBook.m_bIsDirty = true;
                    m_mainForm.toolBox.EnableButton(1, true);
                    m_mainForm.menuItem_View_NextPage.Enabled = true;
                    m_mainForm.MakeThumbnailImage();
                    break;

                case ApplicationGesture.Star:
                    if (MainForm.m_bCleverPen)
                        return;
                    SVGLib.SvgPolygon polyNew = m_docTraceBook.m_svg.AddPolygon(m_docTraceBook.m_parentSvgEle);
                    tempX = rectGesture.Left;
                    tempY = rectGesture.Top;
                    tempWidth = rectGesture.Width;
                    tempHeight = rectGesture.Height;

                    if (polyNew == null)
                        return;
                    // The star is a five-point polygon whose points are placed by fixed fractions
                    // of the gesture box, starting at the top middle; for a box at 0,0 of 100 by
                    // 100 the first two points are "50.00,0.00" and "20.61,90.45".
                    x = (float)tempX;
                    y = (float)tempY;
                    float lx, ly;
                    lx = x + (float)tempWidth / 2;
                    ly = y;
                    // Each point is appended as "x,y" plus a space, which yields the
                    // space-separated list that Points takes.
                    strTemp += lx.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly.ToString("f2", MainForm.localFormatProvider) + " ";
                    lx = x + (float)(0.206107 * (float)tempWidth);
                    ly = y + (float)(0.904508 * (float)tempHeight);
                    strTemp += lx.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly.ToString("f2", MainForm.localFormatProvider) + " ";
                    lx = x + (float)(0.975528 * (float)tempWidth);
                    ly = y + (float)(0.345492 * (float)tempHeight);
                    strTemp += lx.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly.ToString("f2", MainForm.localFormatProvider) + " ";
                    lx = x + (float)(0.024472 * (float)tempWidth);
                    ly = y + (float)(0.345492 * (float)tempHeight);
                    strTemp += lx.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly.ToString("f2", MainForm.localFormatProvider) + " ";
                    lx = x + (float)(0.793893 * (float)tempWidth);
                    ly = y + (float)(0.904508 * (float)tempHeight);
                    strTemp += lx.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly.ToString("f2", MainForm.localFormatProvider) + " ";

                    // Trim removes the space left after the last point.
                    strTemp = strTemp.Trim();
                    polyNew.Points = strTemp;
                    polyNew.Stroke = m_docTraceBook.m_colorStroke[0];
                    polyNew.Fill = m_docTraceBook.m_colorFill[0];
                    polyNew.StrokeWidth = m_docTraceBook.m_widthStroke[0].ToString(MainForm.localFormatProvider);
                    polyNew.FinishEleAttr();
                    Refresh();
                    m_docTraceBook.m_bIsDirty = true;
                    m_mainForm.toolBox.EnableButton(1, true);
                    m_mainForm.menuItem_View_NextPage.Enabled = true;
                    m_mainForm.MakeThumbnailImage();
                    break;

                case ApplicationGesture.Triangle:
                    if (MainForm.m_bCleverPen)
                        return;
                    SVGLib.SvgPolygon polyNew1 = m_docTraceBook.m_svg.AddPolygon(m_docTraceBook.m_parentSvgEle);
                    tempX = rectGesture.Left;
                    tempY = rectGesture.Top;
                    tempWidth = rectGesture.Width;
                    tempHeight = rectGesture.Height;

                    if (polyNew1 == null)
                        return;
                    x = (float)tempX;
                    y = (float)tempY;
                    float lx1, ly1;
                    // The apex sits at the top middle, using integer halving of the width, and the
                    // base runs along the box bottom, so a box at 0,0 of 100 by 80 gives
                    // "50.00,0.00 0.00,80.00 100.00,80.00".
                    lx1 = x + tempWidth / 2;
                    ly1 = y;
                    strTemp += lx1.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly1.ToString("f2", MainForm.localFormatProvider) + " ";
                    lx1 = x;
                    ly1 = y + (float)tempHeight;
                    strTemp += lx1.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly1.ToString("f2", MainForm.localFormatProvider) + " ";
                    lx1 = x + (float)tempWidth;
                    ly1 = y + (float)tempHeight;
                    strTemp += lx1.ToString("f2", MainForm.localFormatProvider) + "," +
                        ly1.ToString("f2", MainForm.localFormatProvider) + " ";

                    strTemp = strTemp.Trim();
                    polyNew1.Points = strTemp;
                    polyNew1.Stroke = m_docTraceBook.m_colorStroke[0];
                    polyNew1.Fill = m_docTraceBook.m_colorFill[0];
                    polyNew1.StrokeWidth = m_docTraceBook.m_widthStroke[0].ToString(MainForm.localFormatProvider);
                    polyNew1.FinishEleAttr();
                    Refresh();
                    m_docTraceBook.m_bIsDirty = true;
                    m_mainForm.toolBox.EnableButton(1, true);
                    m_mainForm.menuItem_View_NextPage.Enabled = true;
                    m_mainForm.MakeThumbnailImage();
                    break;

                case ApplicationGesture.Up:
                    m_timerGestureOperation.Interval = 300;
                    m_timerGestureOperation.Start();
                    break;
            }
        }
        /// <summary>
        /// Switches recognition mode. The gesture language only starts gesture handling and
        /// returns, leaving the recognizer and context as they were. Any other language stops
        /// gestures, picks a recognizer, replaces ocrContext with one built from it and sets its
        /// factoid.
        /// </summary>
        public void ocrSetting(HWRECOG_LANUAGE LangIdx, int InputScope)
        {
            if (LangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
            {
                ocrInitGesture();
                return;
            }
            ocrStopGesture();
            Recognizers recogAll = new Recognizers();
            try
            {
                // Default and Simplified Chinese both use the current culture's LCID, and
                // Traditional Chinese and English use fixed locale IDs. No branch covers
                // Portuguese, so in that case ocrRecog keeps its previous value.
                if (LangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_DEFAULT)
                    ocrRecog = recogAll.GetDefaultRecognizer(System.Globalization.CultureInfo.CurrentCulture.LCID);
                else if (LangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_SIMPLIFIED_CHINESE)
                    ocrRecog = recogAll.GetDefaultRecognizer(System.Globalization.CultureInfo.CurrentCulture.LCID);
                else if (LangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_TRADITIONAL_CHINESE)
                    ocrRecog = recogAll.GetDefaultRecognizer(0x0404);
                else if (LangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_ENGLISH)
                    ocrRecog = recogAll.GetDefaultRecognizer(0x0409);
            }
            catch (System.Exception)
            {
                // If the lookup throws, the recognizer for the English locale ID is used and the
                // main form's language index is set to English, which keeps later checks of
                // m_ocrLangIdx in line with the recognizer actually in use.
                ocrRecog = recogAll.GetDefaultRecognizer(0x0409);
                m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_ENGLISH;
            }
            // The old context is disposed before it is replaced, so ocrContext must already hold a
            // context when this method runs.
            ocrContext.Dispose();
            ocrContext = ocrRecog.CreateRecognizerContext();

            if (LangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_ENGLISH)
            {
                // Input scopes 1 to 4 narrow recognition only when the language is English; scope
                // 1 is a regular expression that allows only digits, +, -, x, X, /, = and
                // parentheses, and every other scope or language gets "DEFAULT".
                if (InputScope == 1)
                    ocrContext.Factoid = "(1|2|3|4|5|6|7|8|9|0|\\+|-|x|X|/|=|\\(|\\))*";
                else if (InputScope == 2)
                    ocrContext.Factoid = "(!IS_DIGITS)";
                else if (InputScope == 3)
                    ocrContext.Factoid = "(!IS_NUMBER)";
                else if (InputScope == 4)
                    ocrContext.Factoid = "(!IS_ONECHAR)";
                else
                    ocrContext.Factoid = "DEFAULT";
            }
            else
                ocrContext.Factoid = "DEFAULT";
            // For Portuguese the HZ recognizer is also configured, and getBestOCRResults sends
            // Portuguese ink to it rather than to ocrContext.
            if (LangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_PORTUGUESE)
            {
                HZSetParam(HZPARAM.PARAM_RECORANG, RECOG_RANGE_SYMBOL);
                HZSetParam(HZPARAM.PARAM_LANGUAGE, 21);
            }
        }
        /// <summary>
        /// Returns the flag set by SetOCRState; nothing else in this file changes it.
        /// </summary>
        public bool IsOCRRunning()
        {
            return bOcrRunning;
        }
        public void SetOCRState(bool state)
        {
            bOcrRunning = state;
        }
        
        /// <summary>
        /// Empties ocrInk by disposing the current Strokes collection, deleting those strokes and
        /// creating a new collection, so recognition only sees strokes added after this call.
        /// </summary>
        public void ocrStart()
        {
            if (ocrInk.Strokes != null)
            {
                ocrInk.Strokes.Dispose();
                ocrInk.DeleteStrokes();
                ocrInk.CreateStrokes();
            }
            else
                ocrInk.CreateStrokes();
        }
        /// <summary>
        /// Puts the clicked item's text on the clipboard and pastes it into the rich text box, so
        /// it replaces whatever the clipboard held before.
        /// </summary>
        private void menuItemResult_Click(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            Clipboard.SetDataObject(item.Text);
            m_mainForm.richTextBoxEx.richTextBox1.Paste();
        }
        /// <summary>
        /// Recognizes the pending ink and types the best result into the rich text box. It returns
        /// true only after posting, and false when there is no ink, the box is hidden or
        /// recognition fails. Every path that reaches the strokes deletes them, except a failed
        /// recognition, which keeps them.
        /// </summary>
        public bool ocrEnd()
        {
            const int WM_IME_CHAR = 0x0286;
            if (ocrInk.Strokes != null && ocrInk.Strokes.Count > 0
                && m_mainForm.richTextBoxEx.Visible)
            {
                // Asks for one candidate, so only strBestResults[0] is used below.
                string[] strBestResults = getBestOCRResults(1);
                if (strBestResults == null)
                    return false;
                ocrInk.Strokes.Dispose();
                ocrInk.DeleteStrokes();
                m_mainForm.richTextBoxEx.richTextBox1.SelectionColor = m_docTraceBook.m_colorStroke[0];

                // The result is converted from UTF-16 to the system default code page, and the
                // byte count decides how characters are split into WM_IME_CHAR codes.
                byte[] bytesUnicode = System.Text.Encoding.Unicode.GetBytes(strBestResults[0]);
                byte[] bytesDefault = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, bytesUnicode);
                uint msgCode = 0;

                // 对于中文，并且所有字符都可以转成ANSI编码，由windows(DEFAULT)编码时
                if (bytesDefault.Length == strBestResults[0].Length * 2)
                {
                    // Each character became two bytes here, so pairs are posted with the first
                    // byte in the high half; two characters give four bytes and two messages.
                    for (int i = 0; i < bytesDefault.Length; i += 2)
                    {
                        msgCode = ((uint)bytesDefault[i]) << 8;
                        msgCode += bytesDefault[i + 1];
                        PostMessage(m_mainForm.richTextBoxEx.richTextBox1.Handle, WM_IME_CHAR, msgCode, 0);
                    }
                }

                // 对于其它不能转成ANSI编码的字符，逐个转换
                // 对于英文、数字有两种情况：1.由于bytesDefault 是统一合并编码的，两个数字字符会组合成一个汉字的编码，会出现下面的循环方式, 故使用相等进行判断。
                //                        2. 英文字符会部分转换错误，如 `一 -> ”“，因为WINDOWS(DEFAULT)编码有这种“不当转换”现象，故以上循环处理不恰当
                else if (bytesDefault.Length == strBestResults[0].Length)
                {
                    for (int i = 0; i < bytesDefault.Length; i++)
                    {
                        // Each character became one byte, so each byte is posted as its own
                        // message.
                        msgCode = bytesDefault[i];
                        PostMessage(m_mainForm.richTextBoxEx.richTextBox1.Handle, WM_IME_CHAR, msgCode, 0);
                    }
                }
                else
                {
                    // Mixed single- and double-byte output: a byte of 128 or more is read as a
                    // lead byte and joined with the next byte, so bytes 0x41, 0xB0, 0xA1 post two
                    // messages, 0x41 and 0xB0A1.
                    for (int i = 0; i < bytesDefault.Length; i++)
                    {
                        msgCode = bytesDefault[i];
                        if (msgCode >= 128) // 如果是汉字，从for循环的i位置和i+1位置取值（合并编码）
                        {
                            msgCode = ((uint)bytesDefault[i]) << 8;
                            msgCode += bytesDefault[i + 1];
                            i++;// 取i位置和i+1位置的值组成 汉字编码后，跳过i+1次循环(下一次循环时，i+1正好)
                        }
                        PostMessage(m_mainForm.richTextBoxEx.richTextBox1.Handle, WM_IME_CHAR, msgCode, 0);
                    }
                }
                return true;
            }
            else
            {
                // With no usable ink, or with the text box hidden, any strokes are still deleted
                // so they do not reach the next recognition.
                if (ocrInk.Strokes != null)
                {
                    ocrInk.Strokes.Dispose();
                    ocrInk.DeleteStrokes();
                }
                return false;
            }
        }
        /// <summary>
        /// Recognizes the polylines in pen 0's selection instead of freshly drawn ink and returns
        /// up to count alternates, from 0 to 6. It rebuilds ocrInk from the selected elements, so
        /// any pending ink is lost.
        /// </summary>
        public string[] getOcrElementResult(int count)
        {
            int pen = 0;
            if (count < 0 || count > 6) return null;
            ocrStart();
            for (int i = 0; i < m_lstSelSvgID[pen].Count; i++)
            {
                SVGLib.SvgElement svgEle = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[pen][i]);
                ocrAddElementStrokes(svgEle);
            }
            // A selection with no polylines gives no strokes and returns null before the
            // recognizer runs.
            if (ocrInk.Strokes.Count == 0)
                return null;
            ocrContext.Strokes = ocrInk.Strokes;
            RecognitionStatus status;
            RecognitionResult rresult = ocrContext.Recognize(out status);
            if (rresult == null)
                return null;
            // The range 0 to -1 takes alternates for the whole ink.
            RecognitionAlternates alternates = rresult.GetAlternatesFromSelection(0, -1, count);
            if (alternates == null) 
                return null;

            RecognitionAlternates.RecognitionAlternatesEnumerator enumerator = alternates.GetEnumerator();
            string[] res = new string[count];
            enumerator.Reset();
            // If there are fewer alternates than count, the loop stops early and the remaining
            // entries stay null.
            for (int i = 0; i < count; i++)
            {
                if (!enumerator.MoveNext())
                    break;
                res[i] = enumerator.Current.ToString();
            }
            // ocrEnd runs with the same strokes still in ocrInk, so the top result is also typed
            // into the rich text box when it is visible, and the strokes are cleared.
            ocrEnd();
            return res;
        }
        /// <summary>
        /// Collects polyline strokes from an element: a polyline itself, polylines directly in a
        /// group, and polylines in groups nested one level inside it. Deeper groups and all other
        /// element types add nothing.
        /// </summary>
        private void ocrAddElementStrokes(SVGLib.SvgElement svgEle)
        {
            if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typeGroup)
            {
                // add child element
                for (SVGLib.SvgElement svgEleChild = svgEle.getChild(); svgEleChild != null;
                    svgEleChild = svgEleChild.getNext())
                {
                    if (svgEleChild.getElementType() == SVGLib.SvgElement.SvgElementType.typeGroup)
                    {
                        for (SVGLib.SvgElement ele = svgEleChild.getChild(); ele != null;
                            ele = ele.getNext())
                        {
                            if (ele.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline)
                            {
                                ocrAddElementStroke(ele);
                            }
                        }
                    }
                    else if (svgEleChild.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline)
                    {
                        ocrAddElementStroke(svgEleChild);
                    }
                }
            }
            else if (svgEle.getElementType() == SVGLib.SvgElement.SvgElementType.typePolygline)
            {
                ocrAddElementStroke(svgEle);
            }
        }
        /// <summary>
        /// Converts one polyline to an ink stroke by offsetting each stored point by the element's
        /// m_nXCenter0 and m_nYCenter0 and truncating to ints; a point at 3.7,2.2 with offsets 100
        /// and 50 becomes 103,52.
        /// </summary>
        private void ocrAddElementStroke(SVGLib.SvgElement ele)
        {
            SVGLib.SvgPolyline polyline = (SVGLib.SvgPolyline)ele;
            Point[] pts = new Point[polyline.pointArray.Length];

            int left = (int)ele.m_nXCenter0;
            int top = (int)ele.m_nYCenter0;
            int index = 0;
            for (int i = 0; i < pts.Length; i++)
            {
                pts[index] = new Point((int)polyline.pointArray0[i].X + left, (int)polyline.pointArray0[i].Y + top);
                index++;
            }
            ocrInk.CreateStroke(pts);
        }
        private void ocrAddOneStroke(Point[] ptArray)
        {
            ocrInk.CreateStroke(ptArray);
        }
        /// <summary>
        /// Returns exactly count best results, or null when count is outside 0 to 6 or the
        /// recognizer gives fewer candidates. Portuguese ink goes to HZCharacterRecognize2 and each
        /// result is one character; other languages use the alternates of ocrContext.
        /// </summary>
        private string[] getBestOCRResults(int count)
        {
            if (count < 0 || count > 6) return null;
            string[] res = new string[count];
            if (res == null)
                return null;
            if (m_mainForm.m_ocrLangIdx == HWRECOG_LANUAGE.HWRECOG_LANUAGE_PORTUGUESE)
            {
                Strokes.StrokesEnumerator strokesEnum = ocrInk.Strokes.GetEnumerator();
                int nStrokesCount = ocrInk.Strokes.Count;
                strokesEnum.Reset();
                strokesEnum.MoveNext();
                int strokesSizeInShort = 0;
                // The HZ buffer holds X,Y pairs as shorts, ends each stroke with -1,0 and ends the
                // whole ink with -1,-1; strokes of 3 and 2 points use 6+2+4+2+2 = 16 shorts.
                short[] pBuf = new short[1024 * 8];
                int i;
                for (i = 0; i < nStrokesCount; i++)
                {
                    Stroke stroke_new = strokesEnum.Current;
                    Point[] pts = stroke_new.GetPoints();
                    // The 4 spare shorts cover this stroke's end marker and the final end marker;
                    // a stroke that does not fit, and every stroke after it, is left out.
                    if (strokesSizeInShort + pts.Length * 2 + 4 > pBuf.Length)
                        break;
                    for (int j = 0; j < pts.Length; j++)
                    {
                        pBuf[strokesSizeInShort++] = (short)(pts[j].X);
                        pBuf[strokesSizeInShort++] = (short)(pts[j].Y);
                    }
                    pBuf[strokesSizeInShort++] = -1;
                    pBuf[strokesSizeInShort++] = 0;
                    strokesEnum.MoveNext();
                }
                pBuf[strokesSizeInShort++] = -1;
                pBuf[strokesSizeInShort++] = -1;
                // Only the used part of the buffer is copied to the unmanaged block hMem passed to
                // the recognizer.
                Marshal.Copy(pBuf, 0, hMem, strokesSizeInShort);
                int resCount = HZCharacterRecognize2(hMem, hMemResult, hMemResultDistance);
                if (resCount < count)
                    return null;
                char[] results = new char[resCount];
                // The recognizer's result count is the number of characters read back from
                // hMemResult, and the first count of them each become a one-character string.
                Marshal.Copy(hMemResult, results, 0, resCount);
                for (i = 0; i < count; i++)
                {
                    res[i] = new string(results, i, 1);
                }
            }
            else
            {
                ocrContext.Strokes = ocrInk.Strokes;
                RecognitionStatus status;
                RecognitionResult rresult = ocrContext.Recognize(out status);
                if (rresult == null) return null;
                RecognitionAlternates alternates = rresult.GetAlternatesFromSelection(0, -1, count);
                if (alternates == null) return null;

                RecognitionAlternates.RecognitionAlternatesEnumerator enumerator = alternates.GetEnumerator();
                enumerator.Reset();
                for (int i = 0; i < count; i++)
                {
                    // Unlike getOcrElementResult, running out of alternates here makes the whole
                    // call return null.
                    if (!enumerator.MoveNext())
                        return null;
                    res[i] = enumerator.Current.ToString();
                }
            }
            return res;
        }
        /// <summary>
        /// Repaints only when ocrEnd actually typed text, so a tick with no ink causes no redraw.
        /// </summary>
        private void ocrTimer_Tick(object sender, EventArgs e)
        {
            if (ocrEnd() == true)
                Refresh();
        }

        /// <summary>
        /// Adds a grey image element the size of the panel at 0,0. The temporary bitmap is disposed
        /// after SvgEnd, and localFillImage then refers to the element's imgElement.
        /// </summary>
        public void PanelFillPage()
        {
            localFillImage = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(localFillImage);
            g.Clear(Color.Gray);
            g.Dispose();

            int idxEle = m_docTraceBook.DocAddSvgImageEle(localFillImage);
            SVGLib.SvgImage imgEle = (SVGLib.SvgImage)m_docTraceBook.m_svg.GetSvgElement(idxEle);
            imgEle.nX = 0;
            imgEle.nY = 0;
            imgEle.SvgEnd();
            localFillImage.Dispose();
            localFillImage = imgEle.imgElement;
        }

        /// <summary>
        /// Clears the selected flag on each of the pen's selected elements that still resolves to
        /// an element, then empties the pen's list; it does nothing when there is no SVG document
        /// or the list is already empty.
        /// </summary>
        public void ResetSelectObjects(int indexPen)
        {
            if (m_docTraceBook.m_svg == null || m_lstSelSvgID[indexPen].Count <= 0)
                return;
            SVGLib.SvgElement svgEle = null;
            foreach (int selectedId in m_lstSelSvgID[indexPen])
            {
                svgEle = m_docTraceBook.m_svg.GetSvgElement(selectedId);
                if (svgEle != null)
                    svgEle.m_bSelected = false;
            }
            m_lstSelSvgID[indexPen].Clear();
        }

        // 全选：bFlag为true时连同背景层一起选中（选中整页），否则只选前景层图素
        public void SetSelAllFlag(bool bFlag)
        {
            // Select-all works on pen 0 only; its flags and list are reset first so the new
            // selection does not mix with the old one.
            int indexPen = 0;
            m_docTraceBook.ResetSvgSelectFlag(indexPen);
            m_lstSelSvgID[indexPen].Clear();
            m_docTraceBook.SetSvgRangeSelectAll(bFlag, ref m_lstSelSvgID[indexPen]);
            m_bSelAllFlag = bFlag;
            // Copy, Cut and Delete on both the toolbar and the Edit menu are enabled only when at
            // least one element was selected.
            bool bSelected = m_lstSelSvgID[indexPen].Count > 0;
            m_mainForm.tbUpCopy_new.Enabled = bSelected;
            m_mainForm.tbUpCut_new.Enabled = bSelected;
            m_mainForm.tbUpDel_new.Enabled = bSelected;
            m_mainForm.menuItem_Edit_Copy.Enabled = bSelected;
            m_mainForm.menuItem_Edit_Cut.Enabled = bSelected;
            m_mainForm.menuItem_Edit_Delete.Enabled = bSelected;
            this.Refresh();
        }

        // 翻页前清除各笔的选中状态
        public void CancelSelFlags()
        {
            // Resets pens 0 to 3, so m_lstSelSvgID must have at least four lists; the select-all
            // flag is cleared as well.
            for (int i = 0; i < 4; i++)
            {
                m_docTraceBook.ResetSvgSelectFlag(i);
                ResetSelectObjects(i);
            }
            m_bSelAllFlag = false;
        }
    }
}
