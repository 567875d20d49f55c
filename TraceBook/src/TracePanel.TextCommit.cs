/*
 * Turns the rich text editor's content into an SVG text element when editing ends.
 * RichTextLostFocus removes the element being re-edited, inserts a new text element at the same
 * place in the tree or inside a table cell, and records undo entries for both steps. It then walks
 * the characters and groups consecutive ones with the same font and color into runs. A new line
 * starts at a newline or when a run would exceed the editor's width. Each run becomes a tspan with
 * its own x, y and font attributes. Line heights, the overall size and the element's center all
 * come from GetTextLength measurements.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using SVGLib;
using FenmeNo.BBT.Client.UI;
namespace TraceBook
{
    public partial class TracePanel : Panel, ITRACEPanel
    {
        #region ITRACEPanel Members

        /// <summary>
        /// this function will be used to process RightTextLost event for richTextBox object 
        /// is from the NewText RichTextBox
        /// </summary>
        /// <param name="nSvgID">the nSvgID is pased in order to re-load original text for edititng </param>
        public void RichTextLostFocus(int nSvgID)
        {

            SvgElement NewSvgParent, prevChild, SvgEle;
            float fAngle = 0.0f;
            bool fLockText = false;
            String strLinkTarget = "";

            NewSvgParent = null;
            prevChild = null;
            // A non-negative id means an existing element is being re-edited. A negative id
            // creates fresh text with no rotation, no lock and an empty link.
            if (nSvgID >= 0)
            {
                SvgEle = m_docTraceBook.m_svg.GetSvgElement(nSvgID);
                if (SvgEle != null)
                {
                    // The parent and previous sibling are saved so the replacement can be inserted
                    // at the same position in the tree.
                    NewSvgParent = SvgEle.getParent();
                    prevChild = SvgEle.getPrevious();
                    ArrayList svgIDList = new ArrayList(1);
                    svgIDList.Add(nSvgID);
                    // The delete undo entry is recorded before the old element is removed, and
                    // only text elements are actually deleted.
                    m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleDelete, m_mainForm.m_nIndexSvg, svgIDList);

                    fAngle = SvgEle.m_nRotateAngle;
                    if (SvgEle.getElementType() == SvgElement.SvgElementType.typeText)
                    {
                        fLockText = ((SvgText)SvgEle).fLockText;
                        m_docTraceBook.m_svg.DeleteElement(SvgEle);
                    }
                }
                // These editor values override what was just read from the element, whether or not
                // the element was found.
                fAngle = m_mainForm.richTextBoxEx.m_fRotataAngle;
                fLockText = m_mainForm.richTextBoxEx.m_bLocked;
                strLinkTarget = m_mainForm.richTextBoxEx.m_strLinkTarget;
            }

            // An empty editor returns here, after the old element has already been deleted, so
            // clearing all the text removes it from the page.
            if (m_mainForm.richTextBoxEx.richTextBox1.TextLength <= 0) return;

            //add a new text SVG
            if (NewSvgParent != null)
                SvgEle = m_docTraceBook.m_svg.AddText(NewSvgParent, prevChild);
            else
                SvgEle = m_docTraceBook.m_svg.AddText(m_docTraceBook.m_parentSvgEle);

            // When the editor was over a table cell, the new text is detached from where AddText
            // put it and becomes the cell's single child. The cell and table references are then
            // cleared, so a later commit does not target this cell.
            if (m_mainForm.richTextBoxEx.m_svgCell != null)
            {
                SvgEle.unlinkElement();
                m_mainForm.richTextBoxEx.m_svgCell.setChild(null);
                m_mainForm.richTextBoxEx.m_svgCell.setChild(SvgEle);
                m_mainForm.richTextBoxEx.m_svgCell = null;
                m_mainForm.richTextBoxEx.m_svgTable = null;
            }

            ArrayList svgIDList1 = new ArrayList(1);
            svgIDList1.Add(SvgEle.getInternalId());
            // The add undo entry uses the new element's internal id and the form's current page
            // index.
            m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, svgIDList1);

            m_docTraceBook.m_bIsDirty = true;

            SvgEle.m_bRotated = false;
            if (SvgEle == null) return;

            //set the attributeeveryElement

            SvgElement.SvgElementType NewEleType = SvgEle.getElementType();
            //display visible text
            if (NewEleType == SvgElement.SvgElementType.typeText)
            {
                // Width-based line breaks are tested against the editor width minus 16.
                int nTextWidth = m_mainForm.richTextBoxEx.Width - 16; //text display width
                int nTextHeight = m_mainForm.richTextBoxEx.Height;

                SvgEle.m_bVisible = true;
                Font oneFont, elementFont;
                Color ElementColor, newColor;
                String newFontFamily = "", elementFontFamily = ""; 
                String elementFontSize = "";
                int prevFontHeight = -1, newFontHeight = -1;

                ArrayList return_value = new ArrayList();
                RectangleF rect1 = RectangleF.Empty;
                RectangleF rect2 = RectangleF.Empty;

                // One Graphics from this panel is used for every measurement and is disposed after
                // the loop.
                System.Drawing.Graphics graphics = this.CreateGraphics();

                string onleStr = "";
                int nTextLength = m_mainForm.richTextBoxEx.richTextBox1.TextLength;
                float offsetx = 0, offsety = 0, maxoffsetx = 0;
                // The first character fixes the starting run font and color, which are also
                // written on the element itself as its defaults.
                m_mainForm.richTextBoxEx.richTextBox1.Select(0, 1);
                onleStr = m_mainForm.richTextBoxEx.richTextBox1.SelectedText;
                oneFont = m_mainForm.richTextBoxEx.richTextBox1.SelectionFont;
                ElementColor = m_mainForm.richTextBoxEx.richTextBox1.SelectionColor;

                elementFont = oneFont;
                newColor = ElementColor;
                // prevFontHeight holds the height of the tallest font seen on the current line.
                // Each tspan's Y is the line top plus this height.
                prevFontHeight = oneFont.Height;

                ((SvgText)SvgEle).FontFamily = elementFont.FontFamily.Name;
                ((SvgText)SvgEle).FontSize = elementFont.Size.ToString(MainForm.localFormatProvider);
                if (elementFont.Italic)
                {
                    ((SvgText)SvgEle).FontStyle = SvgAttribute.SvgFontStyle.italic;
                }
                else
                {
                    ((SvgText)SvgEle).FontStyle = SvgAttribute.SvgFontStyle.normal;
                }
                if (elementFont.Bold)
                {
                    ((SvgText)SvgEle).FontWeight = SvgAttribute.SvgFontWeight.bold;
                }
                else
                {
                    ((SvgText)SvgEle).FontWeight = SvgAttribute.SvgFontWeight.normal;
                }

                if (elementFont.Underline)
                {
                    ((SvgText)SvgEle).Underline = SvgAttribute.SvgFontUnderline.underline;
                }
                else
                {
                    ((SvgText)SvgEle).Underline = SvgAttribute.SvgFontUnderline.none;
                }
                if (elementFont.Strikeout)
                {
                    ((SvgText)SvgEle).Strikeout = SvgAttribute.SvgFontStrikeout.strikeout;
                }
                else
                {
                    ((SvgText)SvgEle).Strikeout = SvgAttribute.SvgFontStrikeout.none;
                }

                ((SvgText)SvgEle).Fill = newColor;

                // A single character becomes one tspan at x 0, one line height down.
                if (nTextLength == 1)
                {
                    SvgTSpan newTspan0 = m_docTraceBook.m_svg.AddTSpan(SvgEle);
                    elementFontFamily = elementFont.FontFamily.Name;
                    elementFontSize = elementFont.Size.ToString(MainForm.localFormatProvider);
                    if (newTspan0 != null)
                    {
                        ((SvgText)newTspan0).X = offsetx.ToString(MainForm.localFormatProvider);
                        ((SvgText)newTspan0).Y = (offsety + prevFontHeight).ToString(MainForm.localFormatProvider);
                        ((SvgText)newTspan0).Fill = newColor;
                        ((SvgText)newTspan0).FontFamily = elementFontFamily;
                        ((SvgText)newTspan0).FontSize = elementFontSize;
                        if (elementFont.Italic)
                        {
                            ((SvgText)newTspan0).FontStyle = SvgAttribute.SvgFontStyle.italic;
                        }
                        else
                        {
                            ((SvgText)newTspan0).FontStyle = SvgAttribute.SvgFontStyle.normal;
                        }
                        if (elementFont.Bold)
                        {
                            ((SvgText)newTspan0).FontWeight = SvgAttribute.SvgFontWeight.bold;
                        }
                        else
                        {
                            ((SvgText)newTspan0).FontWeight = SvgAttribute.SvgFontWeight.normal;
                        }

                        if (elementFont.Underline)
                        {
                            ((SvgText)newTspan0).Underline = SvgAttribute.SvgFontUnderline.underline;
                        }
                        else
                        {
                            ((SvgText)newTspan0).Underline = SvgAttribute.SvgFontUnderline.none;
                        }
                        if (elementFont.Strikeout)
                        {
                            ((SvgText)newTspan0).Strikeout = SvgAttribute.SvgFontStrikeout.strikeout;
                        }
                        else
                        {
                            ((SvgText)newTspan0).Strikeout = SvgAttribute.SvgFontStrikeout.none;
                        }

                        ((SvgText)newTspan0).Value = onleStr;
                        ((SvgText)newTspan0).FinishEleAttr();
                    }
                    maxoffsetx = offsetx + GetTextLength(onleStr, oneFont, graphics);
                }
                else if (nTextLength > 1)
                {
                    // Loop invariant: the pending run is Text[nHeadIndex, i), and every character
                    // in it has font elementFont and color newColor, because a run is closed
                    // whenever the format changes. firstTspan is the first tspan written on the
                    // current line.
                    SvgTSpan firstTspan = null;
                    int nHeadIndex = 0;
                    // Character 0 already starts the run, so the scan begins at 1. Each step
                    // compares character i against the format of character i - 1.
                    for (int i = 1; i <= nTextLength - 1; i++)
                    {
                        m_mainForm.richTextBoxEx.richTextBox1.Select(i, 1);
                        onleStr = m_mainForm.richTextBoxEx.richTextBox1.SelectedText;
                        oneFont = m_mainForm.richTextBoxEx.richTextBox1.SelectionFont;
                        ElementColor = m_mainForm.richTextBoxEx.richTextBox1.SelectionColor;

                        // Element-level attributes keep only what all characters share. A
                        // differing family or size is cleared to null, and a differing style or
                        // weight becomes unknown. Underline and strikeout are not reset here.
                        if (!oneFont.Equals(elementFont))
                        {
                            if (!oneFont.FontFamily.Equals(elementFont.FontFamily))
                                ((SvgText)SvgEle).FontFamily = null;
                            if (oneFont.Size != elementFont.Size)
                                ((SvgText)SvgEle).FontSize = null;
                            if (oneFont.Italic != elementFont.Italic)
                                ((SvgText)SvgEle).FontStyle = SvgAttribute.SvgFontStyle.FontUnknown;
                            if (oneFont.Bold != elementFont.Bold)
                                ((SvgText)SvgEle).FontWeight = SvgAttribute.SvgFontWeight.FontWeightUnknown;
                        }
                        // A mixed color leaves the element's own fill transparent, and each tspan
                        // carries its real color.
                        if (!ElementColor.Equals(newColor))
                            ((SvgText)SvgEle).Fill = Color.Transparent;



                        Boolean bTextBreak = false;
                        // Despite its name, newFontFamily holds run text here. The pending run is
                        // measured in the run's font to test whether it fits on the line.
                        newFontFamily = m_mainForm.richTextBoxEx.richTextBox1.Text.Substring(nHeadIndex, i - nHeadIndex);
                        float textSelectLength = GetTextLength(newFontFamily, elementFont, graphics);
                        // Example: with a width of 200, offsetx 150 and a run measuring 60, 150 +
                        // 60 exceeds 200, so the run is closed and character i starts the next
                        // line.
                        if (onleStr == "\n" || (nTextWidth < offsetx + textSelectLength))
                        {
                            bTextBreak = true;
                        }

                        // A run is written when the line breaks, when the format changes, or when
                        // the last character is reached.
                        if (bTextBreak || !oneFont.Equals(elementFont) || ElementColor != newColor || i == (nTextLength - 1))
                        {
                            // If the last character differs in format or forces a break, the
                            // pending run and the last character are written as two tspans.
                            // Otherwise the run is extended to include it and written as one.
                            if (i == (nTextLength - 1))//the last one character   画最后一个字节
                            {
                                // A trailing newline is not split off; it falls through to the
                                // single-tspan case below.
                                if (onleStr != "\n")
                                {
                                    if (bTextBreak || !oneFont.Equals(elementFont) || !ElementColor.Equals(newColor))
                                    {
                                        // A taller font joining the same line raises the line
                                        // height. Every tspan already on the line, found by
                                        // following getNext from firstTspan, is then moved to the
                                        // new Y.
                                        if (!bTextBreak && !elementFont.Equals(oneFont))
                                        {
                                            if (prevFontHeight < oneFont.Height)
                                            {
                                                prevFontHeight = oneFont.Height;
                                                for (SvgTSpan prevSpan = firstTspan; prevSpan != null; prevSpan = (SvgTSpan)prevSpan.getNext())
                                                {
                                                    ((SvgText)prevSpan).Y = (offsety + prevFontHeight).ToString(MainForm.localFormatProvider);
                                                    (prevSpan).FinishEleAttr();
                                                }
                                            }
                                        }

                                        newFontFamily = m_mainForm.richTextBoxEx.richTextBox1.Text.Substring(nHeadIndex, i - nHeadIndex);
                                        // Tabs are stored as spaces.
                                        newFontFamily = newFontFamily.Replace('\t', ' ');
                                        elementFontFamily = elementFont.FontFamily.Name;
                                        elementFontSize = elementFont.Size.ToString(MainForm.localFormatProvider);

                                        SvgTSpan newTspan2 = m_docTraceBook.m_svg.AddTSpan(SvgEle);
                                        if (newTspan2 != null)
                                        {
                                            ((SvgText)newTspan2).X = offsetx.ToString(MainForm.localFormatProvider);
                                            ((SvgText)newTspan2).Y = (offsety + prevFontHeight).ToString(MainForm.localFormatProvider);
                                            ((SvgText)newTspan2).Fill = newColor;
                                            ((SvgText)newTspan2).FontFamily = elementFontFamily;
                                            ((SvgText)newTspan2).FontSize = elementFontSize;
                                            if (elementFont.Italic)
                                            {
                                                ((SvgText)newTspan2).FontStyle = SvgAttribute.SvgFontStyle.italic;
                                            }
                                            else
                                            {
                                                ((SvgText)newTspan2).FontStyle = SvgAttribute.SvgFontStyle.normal;
                                            }
                                            if (elementFont.Bold)
                                            {
                                                ((SvgText)newTspan2).FontWeight = SvgAttribute.SvgFontWeight.bold;
                                            }
                                            else
                                            {
                                                ((SvgText)newTspan2).FontWeight = SvgAttribute.SvgFontWeight.normal;
                                            }

                                            if (elementFont.Underline)
                                            {
                                                ((SvgText)newTspan2).Underline = SvgAttribute.SvgFontUnderline.underline;
                                            }
                                            else
                                            {
                                                ((SvgText)newTspan2).Underline = SvgAttribute.SvgFontUnderline.none;
                                            }
                                            if (elementFont.Strikeout)
                                            {
                                                ((SvgText)newTspan2).Strikeout = SvgAttribute.SvgFontStrikeout.strikeout;
                                            }
                                            else
                                            {
                                                ((SvgText)newTspan2).Strikeout = SvgAttribute.SvgFontStrikeout.none;
                                            }
                                            ((SvgText)newTspan2).Value = newFontFamily;


                                            (newTspan2).FinishEleAttr();
                                        }
                                        // The pending run's width advances x before the last
                                        // character is placed.
                                        offsetx = offsetx + GetTextLength(newFontFamily, elementFont, graphics);


                                        //the new character
                                        onleStr = m_mainForm.richTextBoxEx.richTextBox1.Text.Substring(i, 1);

                                        float selectTextLength = GetTextLength(onleStr, oneFont, graphics);
                                        // maxoffsetx tracks the widest extent reached on any line,
                                        // and here it includes the last character.
                                        if (offsetx + selectTextLength > maxoffsetx) maxoffsetx = offsetx + selectTextLength;

                                        // If the last character did not fit, it starts a new line
                                        // at x 0, one old line height down. The new line's height
                                        // is that character's own font height.
                                        if (bTextBreak == true)
                                        {
                                            offsetx = 0;
                                            offsety = offsety + prevFontHeight;
                                            prevFontHeight = oneFont.Height;
                                        }

                                        newFontFamily = m_mainForm.richTextBoxEx.richTextBox1.Text.Substring(i, 1);
                                        newFontFamily = newFontFamily.Replace('\t', ' ');
                                        elementFontFamily = oneFont.FontFamily.Name;
                                        elementFontSize = oneFont.Size.ToString(MainForm.localFormatProvider);

                                        // The last character gets its own tspan in its own font
                                        // and color.
                                        SvgTSpan lastTspan = m_docTraceBook.m_svg.AddTSpan(SvgEle);
                                        if (lastTspan != null)
                                        {
                                            ((SvgText)lastTspan).X = offsetx.ToString(MainForm.localFormatProvider);
                                            ((SvgText)lastTspan).Y = (offsety + prevFontHeight).ToString(MainForm.localFormatProvider);
                                            ((SvgText)lastTspan).Fill = ElementColor;
                                            ((SvgText)lastTspan).FontFamily = elementFontFamily;
                                            ((SvgText)lastTspan).FontSize = elementFontSize;
                                            if (oneFont.Italic)
                                            {
                                                ((SvgText)lastTspan).FontStyle = SvgAttribute.SvgFontStyle.italic;
                                            }
                                            else
                                            {
                                                ((SvgText)lastTspan).FontStyle = SvgAttribute.SvgFontStyle.normal;
                                            }
                                            if (oneFont.Bold)
                                            {
                                                ((SvgText)lastTspan).FontWeight = SvgAttribute.SvgFontWeight.bold;
                                            }
                                            else
                                            {
                                                ((SvgText)lastTspan).FontWeight = SvgAttribute.SvgFontWeight.normal;
                                            }

                                            if (oneFont.Underline)
                                            {
                                                ((SvgText)lastTspan).Underline = SvgAttribute.SvgFontUnderline.underline;
                                            }
                                            else
                                            {
                                                ((SvgText)lastTspan).Underline = SvgAttribute.SvgFontUnderline.none;
                                            }
                                            if (oneFont.Strikeout)
                                            {
                                                ((SvgText)lastTspan).Strikeout = SvgAttribute.SvgFontStrikeout.strikeout;
                                            }
                                            else
                                            {
                                                ((SvgText)lastTspan).Strikeout = SvgAttribute.SvgFontStrikeout.none;
                                            }
                                            ((SvgText)lastTspan).Value = newFontFamily;

                                            (lastTspan).FinishEleAttr();
                                        }
                                        // Leaves the loop; i is already the last index.
                                        break;
                                    }
                                }
                                // With the same format and no width break, or with a final
                                // newline, Text[nHeadIndex..i] inclusive is written with the run
                                // format.
                                onleStr = m_mainForm.richTextBoxEx.richTextBox1.Text.Substring(nHeadIndex, i - nHeadIndex + 1);
                                onleStr = onleStr.Replace('\t', ' ');

                                newFontFamily = elementFont.FontFamily.Name;
                                elementFontSize = elementFont.Size.ToString(MainForm.localFormatProvider);

                                // The width of this final run is measured in the last character's
                                // font.
                                if (offsetx + GetTextLength(onleStr, oneFont, graphics) > maxoffsetx)
                                {
                                    maxoffsetx = offsetx + GetTextLength(onleStr, oneFont, graphics);
                                }

                                SvgTSpan newTspan = m_docTraceBook.m_svg.AddTSpan(SvgEle);
                                if (newTspan != null)
                                {
                                    ((SvgText)newTspan).X = offsetx.ToString(MainForm.localFormatProvider);
                                    ((SvgText)newTspan).Y = (offsety + prevFontHeight).ToString(MainForm.localFormatProvider);
                                ((SvgText)newTspan).Fill = newColor;
                                    ((SvgText)newTspan).FontFamily = newFontFamily;
                                    ((SvgText)newTspan).FontSize = elementFontSize;
                                    if (elementFont.Italic)
                                    {
                                        ((SvgText)newTspan).FontStyle = SvgAttribute.SvgFontStyle.italic;
                                    }
                                    else
                                    {
                                        ((SvgText)newTspan).FontStyle = SvgAttribute.SvgFontStyle.normal; ;
                                    }
                                    if (elementFont.Bold)
                                    {
                                        ((SvgText)newTspan).FontWeight = SvgAttribute.SvgFontWeight.bold;
                                    }
                                    else
                                    {
                                        ((SvgText)newTspan).FontWeight = SvgAttribute.SvgFontWeight.normal;

                                    }

                                    if (elementFont.Underline)
                                    {
                                        ((SvgText)newTspan).Underline = SvgAttribute.SvgFontUnderline.underline;
                                    }
                                    else
                                    {
                                        ((SvgText)newTspan).Underline = SvgAttribute.SvgFontUnderline.none;
                                    }
                                    if (elementFont.Strikeout)
                                    {
                                        ((SvgText)newTspan).Strikeout = SvgAttribute.SvgFontStrikeout.strikeout;
                                    }
                                    else
                                    {
                                        ((SvgText)newTspan).Strikeout = SvgAttribute.SvgFontStrikeout.none;
                                    }

                                    ((SvgText)newTspan).Value = onleStr;

                                    (newTspan).FinishEleAttr();
                                    }

                                break;
                            }
                            // A newline closes the run together with itself, so the newline is
                            // stored in the tspan text. For any other cause, character i is left
                            // out and starts the next run.
                            if (onleStr == "\n")
                            {
                                newFontFamily = m_mainForm.richTextBoxEx.richTextBox1.Text.Substring(nHeadIndex, i - nHeadIndex + 1);
                            }
                            else
                            {
                                newFontFamily = m_mainForm.richTextBoxEx.richTextBox1.Text.Substring(nHeadIndex, i - nHeadIndex);
                            }

                            newFontFamily = newFontFamily.Replace('\t', ' ');

                            elementFontFamily = elementFont.FontFamily.Name;
                            elementFontSize = elementFont.Size.ToString(MainForm.localFormatProvider);

                            SvgTSpan newTspan3 = m_docTraceBook.m_svg.AddTSpan(SvgEle);
                            if (newTspan3 != null)
                            {
                                ((SvgText)newTspan3).X = offsetx.ToString(MainForm.localFormatProvider);
                                ((SvgText)newTspan3).Y = (offsety + prevFontHeight).ToString(MainForm.localFormatProvider);
                                ((SvgText)newTspan3).Fill = newColor;
                                ((SvgText)newTspan3).FontFamily = elementFontFamily;
                                ((SvgText)newTspan3).FontSize = elementFontSize;
                                if (elementFont.Italic)
                                {
                                    ((SvgText)newTspan3).FontStyle = SvgAttribute.SvgFontStyle.italic;
                                }
                                else
                                {
                                    ((SvgText)newTspan3).FontStyle = SvgAttribute.SvgFontStyle.normal;
                                }
                                if (elementFont.Bold)
                                {
                                    ((SvgText)newTspan3).FontWeight = SvgAttribute.SvgFontWeight.bold;
                                }
                                else
                                {
                                    ((SvgText)newTspan3).FontWeight = SvgAttribute.SvgFontWeight.normal;
                                }

                                if (elementFont.Underline)
                                {
                                    ((SvgText)newTspan3).Underline = SvgAttribute.SvgFontUnderline.underline;
                                }
                                else
                                {
                                    ((SvgText)newTspan3).Underline = SvgAttribute.SvgFontUnderline.none;
                                }
                                if (elementFont.Strikeout)
                                {
                                    ((SvgText)newTspan3).Strikeout = SvgAttribute.SvgFontStrikeout.strikeout;
                                }
                                else
                                {
                                    ((SvgText)newTspan3).Strikeout = SvgAttribute.SvgFontStrikeout.none;
                                }

                                ((SvgText)newTspan3).Value = newFontFamily;

                                (newTspan3).FinishEleAttr();

                                // Remembered so that a taller font later on this line can move
                                // this tspan and its following siblings.
                                if (firstTspan == null)
                                    firstTspan = newTspan3;
                            }

                            // On a break, the line's width updates maxoffsetx, x returns to 0, y
                            // moves down by the line height, and the new line takes the height of
                            // character i's font. For the text a, b, newline, c, d in one 20-pixel
                            // font, the first tspan holds a, b and the newline at y 20. The second
                            // holds c and d at y 40, and the total height is 40.
                            if (bTextBreak == true)
                            {
                                if (offsetx + GetTextLength(newFontFamily, elementFont, graphics) > maxoffsetx)
                                {
                                    maxoffsetx = offsetx + GetTextLength(newFontFamily, elementFont, graphics);
                                }

                                offsetx = 0;
                                offsety = offsety + prevFontHeight;
                                prevFontHeight = oneFont.Height;
                                firstTspan = null;

                            }
                            else
                            {
                                // Without a break, the run's width advances x, and a taller next
                                // font lifts the line height as described above.
                                offsetx = offsetx + GetTextLength(newFontFamily, elementFont, graphics);
                                if (!elementFont.Equals(oneFont))
                                {
                                    if (prevFontHeight < oneFont.Height)
                                    {
                                        prevFontHeight = oneFont.Height;
                                        for (SvgTSpan prevSpan = firstTspan; prevSpan != null; prevSpan = (SvgTSpan)prevSpan.getNext())
                                        {
                                            ((SvgText)prevSpan).Y = (offsety + prevFontHeight).ToString(MainForm.localFormatProvider);
                                            (prevSpan).FinishEleAttr();
                                        }
                                    }
                                }
                            }

                            // After a newline the next run starts past it; otherwise character i
                            // starts the new run.
                            if (onleStr == "\n") nHeadIndex = i + 1;
                            else nHeadIndex = i;

                        }
                        // Character i's format becomes the run format for the next step, whether
                        // or not a run was written.
                        elementFont = oneFont;
                        newColor = ElementColor;
                    }
                 }
                 graphics.Dispose();


                // Total height is the top of the last line plus its height, and the width is the
                // widest line seen.
                int nTextHeight1 = (int)offsety + prevFontHeight;
                 ((SvgText)SvgEle).nWidth = maxoffsetx;
                 ((SvgText)SvgEle).nHeight = nTextHeight1;
                // Both the center and the rotation center are set to the middle of the text,
                // taking the editor's location plus 8 as its top-left corner.
                SvgEle.m_nXCenter = m_mainForm.richTextBoxEx.Location.X + 8 + maxoffsetx / 2;
                SvgEle.m_nYCenter = m_mainForm.richTextBoxEx.Location.Y + 8 + nTextHeight1 / 2;
                SvgEle.m_nXRotateCenter = m_mainForm.richTextBoxEx.Location.X + 8 + maxoffsetx / 2;
                SvgEle.m_nYRotateCenter = m_mainForm.richTextBoxEx.Location.Y + 8 + nTextHeight1 / 2;


                SvgEle.SvgEnd();
                // Lock, angle and link target come from the saved values, and a non-zero angle
                // marks the element as rotated.
                SvgEle.FinishEleAttr();
                ((SvgText)SvgEle).fLockText = fLockText;
                (((SvgElement)SvgEle)).m_nRotateAngle = fAngle;
                (((SvgElement)SvgEle)).Target = strLinkTarget;

                if (((SvgText)SvgEle).m_nRotateAngle != 0)
                {
                    SvgEle.m_bRotated = true;
                }

                ((SvgText)(SvgEle)).SvgEnd();
                this.Refresh();
            }

        }

        // 文字在指定字体下的显示宽度，与SvgTSpan绘制时的测量方式一致
        private float GetTextLength(string str, Font font, Graphics graphics)
        {
            // MeasureString with its default format adds a little padding. Widths of runs summed
            // separately can therefore exceed one measurement of the joined text.
            return graphics.MeasureString(str, font).Width;
        }
        #endregion
    }
}
