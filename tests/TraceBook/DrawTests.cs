/*
 * Drives MainForm as a user would and checks the elements left on the page. Tools are chosen by
 * toolbar field name, and mouse events go to the canvas through the Tool, Drag, Mouse and Click
 * helpers. The pen and highlighter commit their strokes later on a timer, so those tests wait with
 * Pump before they read Elements(). Tool, Drag, Mouse, Pump, Elements and Start, and the fields
 * form, doc and All, come through Board.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SVGLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // Drawing on the board: a tool is chosen with its toolbar button, and mouse events sent to the canvas reach
    // TracePanel's input dispatcher through MainForm's own mouse handlers.
    [Collection("TraceBook MainForm")]
    public class DrawTests : Board
    {
        // A pen stroke is kept as points until the pen's polyline timer commits it to the page.
        SvgModePolyline Stroke(int x0, int y0, int x1, int y1)
        {
            // The count is taken before the drag so that the wait ends when the committed stroke
            // adds one element, not as soon as the page holds any element.
            int before = Elements().Count;
            Drag(x0, y0, x1, y1);
            Pump(3000, () => Elements().Count > before);
            // The new stroke is taken to be the last element. Tests that call Stroke twice get two
            // separate polylines, because each call waits for its own commit.
            return (SvgModePolyline)Elements()[Elements().Count - 1];
        }

        // The stroke's points, less its width nodes and the filler point after each.
        static RectangleF Extent(SvgModePolyline line)
        {
            // Each bound starts at its opposite extreme, so the first kept point sets all four
            // bounds.
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            // Points are space-separated "x,y" pairs. RemoveEmptyEntries stops doubled or trailing
            // spaces from producing empty pairs that would fail to parse.
            string[] pairs = line.Points.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < pairs.Length; i++)
            {
                // A '$' inside a coordinate is read as the decimal point. Parsing uses the
                // invariant culture so the result does not depend on the machine's locale.
                string[] xy = pairs[i].Replace('$', '.').Split(',');
                float x = float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture);
                float y = float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture);
                // A pair whose x is at or above NodeMark is a width node. The extra i++ also skips
                // the filler pair after it. For pairs p0, node, filler, p1, only p0 and p1 are
                // measured.
                if (x >= SvgModePolyline.NodeMark)
                {
                    i++;
                    continue;
                }
                l = Math.Min(l, x); r = Math.Max(r, x);
                t = Math.Min(t, y); b = Math.Max(b, y);
            }
            return RectangleF.FromLTRB(l, t, r, b);
        }

        [Fact]
        public void FreehandStrokeBecomesAPolylineOnThePage()
        {
            Tool("tbDownPen_new");
            SvgModePolyline line = Stroke(100, 100, 200, 150);

            Assert.Single(Elements());
            // The drag from (100,100) to (200,150) must give a box with exactly those corners, so
            // the stored points keep the drag's end positions.
            Assert.Equal(RectangleF.FromLTRB(100, 100, 200, 150), Extent(line));
            Assert.Equal(doc.m_colorStroke[0], line.Stroke);
        }

        // The board painted afresh, as at a repaint.
        static Bitmap Painted(MainForm board)
        {
            // The bitmap matches the panel's client size, and DrawToBitmap renders through the
            // panel's own painting, as a repaint would.
            Bitmap page = new Bitmap(board.tracePanel.Width, board.tracePanel.Height);
            board.tracePanel.DrawToBitmap(page, new Rectangle(Point.Empty, page.Size));
            return page;
        }

        // A mouse click on a toolbar button's face, as its tool strip receives it.
        void Click(string button)
        {
            // The button is found by field name through reflection. Its Bounds are in the tool
            // strip's coordinates, so the click lands 4 pixels in from the left edge at half the
            // button's height.
            ToolStripItem item = (ToolStripItem)typeof(MainForm).GetField(button, All).GetValue(form);
            Point at = new Point(item.Bounds.Left + 4, item.Bounds.Top + item.Bounds.Height / 2);
            // The move comes first with no button held, then the down and the up with the left
            // button, in the order a real click reaches the strip.
            foreach (string handler in new string[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(handler, All, null, new Type[] { typeof(MouseEventArgs) }, null)
                    .Invoke(item.Owner, new object[] { new MouseEventArgs(handler == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        // The pen with the 9 pixel width chosen: its stroke is painted 9 pixels wide at a repaint, and again after
        // the page is saved and opened.
        [Fact]
        public void PenStrokeKeepsItsWidthOnThePageAndInTheFile()
        {
            // A fresh GUID in the name keeps parallel or repeated runs from sharing one file.
            string tbk = Path.Combine(Path.GetTempPath(), "DrawTests_" + Guid.NewGuid().ToString("N") + ".tbk");
            Tool("tbDownPen_new");
            ((ToolStripMenuItem)typeof(MainForm).GetField("menuItemPixel6_new", All).GetValue(form)).PerformClick();
            // The stroke is horizontal at y 200, so its 9 pixel width spans roughly y 195.5 to
            // 204.5.
            Stroke(100, 200, 300, 200);
            // Colors are compared as ARGB values, because Color equality also compares names and
            // known-color state.
            int ink = doc.m_colorStroke[0].ToArgb();
            using (Bitmap page = Painted(form))
            {
                // Pixel y 203 is 3 from the centre line and so inside the 4.5 half width. Pixel y
                // 207 is 7 away, so it must be page white.
                Assert.Equal(ink, page.GetPixel(200, 203).ToArgb());
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(200, 207).ToArgb());
            }
            // The board is disposed after saving so the reopened form owns the window. Start reads
            // the file back and the same two pixels are checked again.
            Assert.True(doc.SaveDocument(tbk));
            form.Dispose();

            using (MainForm opened = Start(tbk))
            {
                using (Bitmap page = Painted(opened))
                {
                    Assert.Equal(ink, page.GetPixel(200, 203).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), page.GetPixel(200, 207).ToArgb());
                }
            }
            File.Delete(tbk);
        }

        // Strokes written before the pen's timer runs out are committed together, as one group.
        [Fact]
        public void StrokesInARowBecomeOneGroup()
        {
            Tool("tbDownPen_new");
            Drag(100, 100, 200, 100);
            Drag(100, 130, 200, 130);
            // Both drags run before the pen's timer fires, so the wait ends on the first element,
            // and that one element must be the group.
            Pump(3000, () => Elements().Count > 0);

            SvgGroup group = Assert.IsType<SvgGroup>(Assert.Single(Elements()));
            Assert.IsType<SvgModePolyline>(group.getChild());
            Assert.IsType<SvgModePolyline>(group.getChild().getNext());
            // A null third sibling shows the group holds exactly the two strokes.
            Assert.Null(group.getChild().getNext().getNext());
        }

        [Fact]
        public void HighlighterStrokeIsATranslucentPolylineOfItsWidth()
        {
            Tool("tbDownBrush_new");
            Drag(100, 300, 300, 300);
            Pump(3000, () => Elements().Count > 0);

            SvgPolyline line = Assert.IsType<SvgPolyline>(Assert.Single(Elements()));
            // The width is compared as text because the polyline stores StrokeWidth as a string.
            Assert.Equal(doc.m_widthStrokeBrush[0].ToString(), line.StrokeWidth);
            Assert.Equal("125", line.StrokeOpacity);
            Assert.Equal(doc.m_colorStrokeBrush[0], line.Stroke);
        }

        // The Rectangle button clicked on its face, as the eraser's below.
        [Fact]
        public void RectangleAndEllipseTakeTheDraggedSize()
        {
            // The rectangle tool is picked by a real strip click, unlike the ellipse, which uses
            // the Tool helper.
            Click("tbDownRect_new");
            Drag(300, 300, 400, 360);
            Tool("tbDownEllipse_new");
            Drag(500, 100, 580, 140);

            ArrayList eles = Elements();
            Assert.Equal(2, eles.Count);
            SvgRect rect = Assert.IsType<SvgRect>(eles[0]);
            // A drag from (300,300) to (400,360) gives centre (350,330) and size 100 by 60. The
            // ellipse drag from (500,100) to (580,140) gives centre (540,120) and size 80 by 40.
            Assert.Equal(new PointF(350, 330), new PointF(rect.m_nXCenter, rect.m_nYCenter));
            Assert.Equal(new SizeF(100, 60), new SizeF(rect.nWidth, rect.nHeight));
            SvgEllipse ellipse = Assert.IsType<SvgEllipse>(eles[1]);
            Assert.Equal(new PointF(540, 120), new PointF(ellipse.m_nXCenter, ellipse.m_nYCenter));
            Assert.Equal(new SizeF(80, 40), new SizeF(ellipse.nWidth, ellipse.nHeight));
        }

        [Fact]
        public void ClickWithoutDragAddsNoShape()
        {
            Tool("tbDownRect_new");
            // Down, move and up all happen at one point, so the dragged size is zero and no shape
            // is created.
            Mouse("OnMouseDown", 300, 300);
            Mouse("OnMouseMove", 300, 300);
            Mouse("OnMouseUp", 300, 300);

            Assert.Empty(Elements());
        }

        [Fact]
        public void SelectedElementMovesWithTheDrag()
        {
            Tool("tbDownRect_new");
            Drag(300, 300, 400, 360);
            Tool("tbDownSelect_new");
            // The drag starts at the rectangle's centre (350,330) and moves by (100,50), so the
            // centre ends at (450,380) and the size stays unchanged.
            Drag(350, 330, 450, 380);

            SvgRect rect = (SvgRect)Elements()[0];
            Assert.Equal(new PointF(450, 380), new PointF(rect.m_nXCenter, rect.m_nYCenter));
            Assert.Equal(new SizeF(100, 60), new SizeF(rect.nWidth, rect.nHeight));
        }

        // With the region zoom button, a drag down-right enlarges the selected element by a fifth, one up-left
        // shrinks it back.
        [Fact]
        public void RegionZoomDragUpLeftShrinksTheSelection()
        {
            Tool("tbDownRect_new");
            Drag(300, 300, 400, 360);
            Tool("tbDownSelect_new");
            // A click without movement selects the rectangle, which the region zoom tool then acts
            // on.
            Mouse("OnMouseDown", 350, 330);
            Mouse("OnMouseUp", 350, 330);
            SvgRect rect = (SvgRect)Elements()[0];
            Tool("tbUpRegionAdd_new");

            // The centre is read again before each drag. Dragging +20,+20 from it scales the
            // element by 1.2: 100 by 60 becomes 120 by 72.
            Drag((int)rect.m_nXCenter, (int)rect.m_nYCenter, (int)rect.m_nXCenter + 20, (int)rect.m_nYCenter + 20);
            // Sizes are rounded because scaling leaves floating-point remainders. The same rect
            // reference shows that the element is changed in place.
            Assert.Equal(new SizeF(120, 72), new SizeF((float)Math.Round(rect.nWidth), (float)Math.Round(rect.nHeight)));
            Drag((int)rect.m_nXCenter, (int)rect.m_nYCenter, (int)rect.m_nXCenter - 20, (int)rect.m_nYCenter - 20);
            Assert.Equal(new SizeF(100, 60), new SizeF((float)Math.Round(rect.nWidth), (float)Math.Round(rect.nHeight)));
        }

        [Fact]
        public void EraserCutsTheStrokeInTwo()
        {
            Tool("tbDownPen_new");
            Stroke(100, 100, 200, 150);
            Click("tb_DownRubber_new");
            // The stroke from (100,100) to (200,150) crosses x 150 at y 125, which lies inside the
            // vertical swipe from y 60 to 190.
            Drag(150, 60, 150, 190);

            ArrayList eles = Elements();
            Assert.Equal(2, eles.Count);
            RectangleF left = Extent((SvgModePolyline)eles[0]), right = Extent((SvgModePolyline)eles[1]);
            // The left piece keeps the start at x 100 and the right piece keeps the end at x 200.
            // Both stop short of the swipe line at 150.
            Assert.Equal(100, left.Left);
            Assert.True(left.Right < 150);
            Assert.True(right.Left > 150);
            Assert.Equal(200, right.Right);
        }

        // Draw > Eraser after the eraser drop-down's Page item is the stroke eraser again: the swipe cuts the stroke
        // and leaves the rest of the page.
        [Fact]
        public void DrawEraserAfterThePageEraserCutsTheStroke()
        {
            Tool("tbDownPen_new");
            Stroke(100, 100, 200, 150);
            Stroke(300, 300, 400, 300);
            ((ToolStripMenuItem)typeof(MainForm).GetField("toolStripMenuItem4", All).GetValue(form)).PerformClick();
            ((ToolStripMenuItem)typeof(MainForm).GetField("menuItem_Draw_Rubber", All).GetValue(form)).PerformClick();
            // Only the first stroke crosses x 150. Three elements means its two halves plus the
            // untouched second stroke at y 300.
            Drag(150, 60, 150, 190);

            Assert.Equal(3, Elements().Count);
        }

        [Fact]
        public void TextTypedIntoTheOverlayBecomesASvgText()
        {
            Tool("tbDownText_new");
            Mouse("OnMouseDown", 100, 400);
            Mouse("OnMouseUp", 100, 400);
            // A click with the text tool opens the rich text overlay instead of adding an element.
            Assert.True(form.richTextBoxEx.Visible);

            // Setting SelectedText inserts at the caret, just as typing would.
            form.richTextBoxEx.richTextBox1.SelectedText = "Hello";
            // A click elsewhere commits the overlay's text as an SvgText and hides the overlay.
            Mouse("OnMouseDown", 300, 500);
            Mouse("OnMouseUp", 300, 500);

            Assert.False(form.richTextBoxEx.Visible);
            SvgText text = Assert.IsType<SvgText>(Assert.Single(Elements()));
            Assert.Equal("Hello", text.getChild().getElementValue());
        }

        // A text on the page double-clicked with the select tool opens in the overlay; what is typed there replaces it
        // when the panel is clicked with the text tool.
        [Fact]
        public void ExistingTextEditedThroughTheOverlayHoldsTheNewText()
        {
            Tool("tbDownText_new");
            Mouse("OnMouseDown", 100, 400);
            Mouse("OnMouseUp", 100, 400);
            form.richTextBoxEx.richTextBox1.SelectedText = "Hello";
            Mouse("OnMouseDown", 300, 500);
            Mouse("OnMouseUp", 300, 500);
            SvgText text = (SvgText)Elements()[0];

            Tool("tbDownSelect_new");
            // The point is 8 pixels left of the text's centre. The screen cursor is moved to the
            // same spot, so cursor position and mouse events agree.
            Point at = new Point((int)text.m_nXCenter - 8, (int)text.m_nYCenter);
            Cursor.Position = form.tracePanel.PointToScreen(at);
            Mouse("OnMouseDown", at.X, at.Y);
            Mouse("OnMouseUp", at.X, at.Y);
            // The double-click is raised directly on the panel through its protected
            // OnDoubleClick.
            typeof(Control).GetMethod("OnDoubleClick", All).Invoke(form.tracePanel, new object[] { EventArgs.Empty });
            Assert.True(form.richTextBoxEx.Visible);
            // The caret goes after the five characters of "Hello", so " World" is appended rather
            // than inserted before it.
            form.richTextBoxEx.richTextBox1.Select(5, 0);
            form.richTextBoxEx.richTextBox1.SelectedText = " World";

            Tool("tbDownText_new");
            Mouse("OnMouseDown", 300, 500);
            Mouse("OnMouseUp", 300, 500);

            Assert.False(form.richTextBoxEx.Visible);
            // the overlay's width wraps the longer text: a tspan per line
            string value = "";
            // The tspan siblings are joined in order, so however the overlay wraps the text, the
            // joined value must equal the full string.
            for (SvgElement span = Assert.IsType<SvgText>(Assert.Single(Elements())).getChild(); span != null; span = span.getNext())
                value += span.getElementValue();
            Assert.Equal("Hello World", value);
        }
    }
}
