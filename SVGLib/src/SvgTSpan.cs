/*
 * Represents a tspan text run and does two jobs. FinishEleAttr turns the X, Y and FontSize
 * attribute strings into numeric positions and a GDI+ Font. When the root's convert flag is set,
 * it also rescales the position and writes it back to X and Y. DrawShape uses those positions and
 * that font to draw the run, offset by its text parent's size, so FinishEleAttr has to run first.
 * Finialize releases the font.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using SVGLib;
using System.Xml.XPath;

namespace SVGLib
{
    public class SvgTSpan : SvgText
    {
        //Element property
        public float xPos;
        public float yPos;
        /// <summary>
        /// Whole font size taken from FontSize; it stays 0 when FontSize is empty.
        /// </summary>
        public int nFontSize;
        /// <summary>
        /// Built only when FontSize is non-empty and disposed in Finialize, so it can remain null.
        /// </summary>
        public Font tspanFont;
        [DllImport("TraceMiscTools.dll", EntryPoint = "GetTextExtent", ExactSpelling = true, SetLastError = true)]
        internal static extern uint GetTextExtent(IntPtr hDC, string text, IntPtr hFont);
        [DllImport("Gdi32.dll", EntryPoint = "SetTextAlign", ExactSpelling = true, SetLastError = true)]
        internal static extern uint SetTextAlign(IntPtr hdc, uint fMode);
        [DllImport("Gdi32.dll", EntryPoint = "TextOut", ExactSpelling = true, SetLastError = true)]
        internal static extern bool TextOut(IntPtr hdc, int nXStart, int nYStart, string lpString, int cbString);
        public SvgTSpan(SvgDoc doc)
            : base(doc)
        {
            Init();
        }
        /// <summary>
        /// Sets the element name and type that identify this element as a tspan, and clears the
        /// derived fields until FinishEleAttr fills them.
        /// </summary>
        private void Init()
        {
            xPos = 0.0f;
            yPos = 0.0f;
            nFontSize = 0;
            initLink();
            m_strElementName = "tspan";
            m_ElementType = SvgElementType.typeTSpan;
            tspanFont = null;
        }
        public override void FinishEleAttr()
        {
            if (this.X.Length > 0)
            {
                xPos = SvgDoc.ParseFloat(X, localFormatProvider);
            }
            if (Y.Length > 0)
            {
                yPos = SvgDoc.ParseFloat(Y, localFormatProvider);
            }
            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float xratio = m_doc.GetSvgRoot().m_nXRatio;
                float yratio = m_doc.GetSvgRoot().m_nYRatio;
                // This equals (xPos + m_nXDiff) * xratio - m_nXDiff; for example, xPos 5, m_nXDiff
                // 10 and ratio 2 give 5*2 + (20 - 10) = 20.
                xPos = xPos * xratio + (m_nXDiff * xratio - m_nXDiff);
                yPos = yPos * yratio;
                // Writes the scaled values back with two decimals so the attributes match the
                // numeric fields.
                X = xPos.ToString("f2", localFormatProvider);
                Y = yPos.ToString("f2", localFormatProvider);
            }

            if (FontSize.Length > 0)
            {
                string szPt = "pt";
                // TrimEnd removes any trailing 'p' or 't' characters, so "12pt" becomes "12".
                // Convert.ToInt32 then rounds ties to even, so 12.5 becomes 12.
                nFontSize = Convert.ToInt32(SvgDoc.ParseFloat(FontSize.TrimEnd(szPt.ToCharArray()), localFormatProvider), localFormatProvider);
                System.Drawing.FontStyle szStyle = System.Drawing.FontStyle.Regular;
                if (this.FontStyle == SvgAttribute.SvgFontStyle.italic)
                {
                    szStyle = szStyle | System.Drawing.FontStyle.Italic;
                }
                if (this.FontWeight == SvgAttribute.SvgFontWeight.bold)
                {
                    szStyle = szStyle | System.Drawing.FontStyle.Bold;
                }
                if (this.Underline == SvgAttribute.SvgFontUnderline.underline)
                {
                    szStyle = szStyle | System.Drawing.FontStyle.Underline;
                }
                if (this.Strikeout == SvgAttribute.SvgFontStrikeout.strikeout)
                {
                    szStyle = szStyle | System.Drawing.FontStyle.Strikeout;
                }
                // These two families always get Bold or Italic added, and each returns early so
                // the general constructor below is skipped.
                if (this.FontFamily.StartsWith("Aharoni"))
                {
                    tspanFont = new Font(FontFamily, nFontSize, szStyle | System.Drawing.FontStyle.Bold);
                    return;
                }
                if (this.FontFamily.StartsWith("Monotype Corsiva"))
                {
                    tspanFont = new Font(FontFamily, nFontSize, szStyle | System.Drawing.FontStyle.Italic);
                    return;
                }
                tspanFont = new Font(this.FontFamily, nFontSize, szStyle);
            }
        }
        /// <summary>
        /// Draws only when the element is visible and its parent is a text element; otherwise
        /// nothing is drawn.
        /// </summary>
        public override void DrawShape(Graphics g)
        {
            if (m_bVisible == false)
            {
                return;
            }

            SvgElement szParent = getParent();
            if (szParent != null)
            {
                if (szParent.getElementType() == SvgElementType.typeText)
                {
                    SvgText szTextParent = (SvgText)szParent;
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Far;
                    format.FormatFlags = StringFormatFlags.NoClip;

                    // Row height is 1.41 times the font size; for example, size 10 gives 14.1.
                    float nRowHeight = (float)nFontSize * 1.41f;

                    float szWidth = g.MeasureString(m_strElementValue, tspanFont).Width;
                    // Left edge is xPos - 0.25*size - parentWidth/2; for example, xPos 100, size
                    // 10 and width 40 give 77.5. With LineAlignment Far, the text sits at the
                    // bottom of this rectangle, about yPos.
                    RectangleF rectF = new RectangleF(xPos - (float)nFontSize * 0.25f - szTextParent.nWidth / 2, yPos - nRowHeight - szTextParent.nHeight / 2, szWidth, nRowHeight + (float)nFontSize * 0.5f);

                    // A transparent fill falls back to black text instead of drawing nothing.
                    if (Fill != Color.Transparent)
                    {
                        using (SolidBrush szBrush = new SolidBrush(Fill))
                            g.DrawString(m_strElementValue, tspanFont, szBrush, rectF, format);
                    }
                    else
                    {
                        using (SolidBrush szBrush = new SolidBrush(Color.Black))
                            g.DrawString(m_strElementValue, tspanFont, szBrush, rectF, format);
                    }
                    format.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs the base cleanup first, then releases the font if FinishEleAttr created one.
        /// </summary>
        public override void Finialize()
        {
            base.Finialize();
            if (tspanFont != null)
            {
                tspanFont.Dispose();
            }
        }
    }
}
