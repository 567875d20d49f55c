/*
 * Checks that SvgDoc reads and writes the program's own SVG form, where '$' is the decimal mark
 * and U+00F0-F4 stand for < > & and spaces, and that editing an element changes its geometry and
 * can be undone. Round-trip tests load a page with Load, save it with GetXML, and compare both
 * texts element by element through Elements, with numbers made comparable by Norm. Editing tests
 * build a one-rect document with NewRect and call pan, stretch or rotate, each followed by SvgEnd
 * to write the attributes back, then check that a GetMayModifyAttribute snapshot restores them.
 * Other tests cover hit testing, drawing offsets through LeftmostRed, and malformed values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using SVGLib;
using Xunit;

namespace Tests.SVGLib
{
    public class SvgDocTests
    {
        /// <summary>
        /// Picture data for the page's image href; the first test expects the loaded picture to
        /// measure 4 x 3.
        /// </summary>
        const string Png4x3 = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAYAAAC09K7GAAAADElEQVQImWNgIBkAAAAzAAHSQ7HjAAAAAElFTkSuQmCC";

        // A page as the program writes it: '$' decimal marks, text with < > & and spaces as U+00F0-F4.
        static readonly string Page = "<svg width=\"1280\" height=\"1024\">\n" +
            "<g class=\"background\"><rect x=\"0\" y=\"0\" width=\"50\" height=\"50\" fill=\"Blue\"/></g>\n" +
            "<g class=\"foreground\">\n" +
            "<rect x=\"10\" y=\"20\" width=\"100\" height=\"50\" fill=\"Red\" stroke=\"#102030\" stroke-width=\"2$5\" fill-opacity=\"128\"/>\n" +
            "<circle cx=\"300\" cy=\"200\" r=\"40\" stroke=\"Green\"/>\n" +
            "<ellipse cx=\"400\" cy=\"200\" width=\"80\" height=\"40\"/>\n" +
            "<arc cx=\"500\" cy=\"200\" width=\"80\" height=\"40\" startangle=\"30\" sweepangle=\"120\"/>\n" +
            "<pie cx=\"600\" cy=\"200\" width=\"80\" height=\"40\" startangle=\"10\" sweepangle=\"200\"/>\n" +
            "<line x1=\"10\" y1=\"300\" x2=\"110\" y2=\"350\" linestyle=\"arrow\" endarrow=\"normal\"/>\n" +
            "<path d=\"M\u00F410\u00F410\u00F4L\u00F420\u00F420\"/>\n" +
            "<polygon points=\"100,400\u00F4150,450\u00F450,450\"/>\n" +
            "<trapezia x=\"200\" y=\"400\" width=\"100\" height=\"60\" trapeziatype=\"parallelogram\"/>\n" +
            "<polyline points=\"10,500\u00F420,510\u00F430,505\" dashstyle=\"dot\" startcap=\"flat\"/>\n" +
            "<solidpolyline points=\"10,600\u00F420,610\u00F430,605\"/>\n" +
            "<lineargradientpolyline points=\"110,600\u00F4120,610\u00F4130,605\"/>\n" +
            "<texturecolorpolyline points=\"210,600\u00F4220,610\u00F4230,605\"/>\n" +
            "<redyellowbluepolyline points=\"310,600\u00F4320,610\u00F4330,605\"/>\n" +
            "<modepolyline points=\"410,600\u00F4420,610\u00F4430,605\"/>\n" +
            "<image x=\"5\" y=\"6\" width=\"40\" height=\"30\" opacity=\"200\" xlink:href=\"data:image/png;base64," + Png4x3 + "\"/>\n" +
            "<text cx=\"700\" cy=\"300\" width=\"80\" height=\"20\"><tspan x=\"0\" y=\"20\" font-family=\"Arial\" font-size=\"12\" " +
            "font-style=\"italic\" underline=\"underline\" fill=\"Navy\">a\u00F4\u00F0b\u00F1\u00F4\u00F2\u00F4c</tspan></text>\n" +
            "<g><rect x=\"800\" y=\"20\" width=\"10\" height=\"10\"/></g>\n" +
            "<Table cx=\"900\" cy=\"500\"><Cell x=\"850\" y=\"450\" width=\"100\" height=\"100\"/></Table>\n" +
            "</g>\n</svg>";

        // Element names, attributes and text of an XML text, in document order.
        static List<KeyValuePair<string, Dictionary<string, string>>> Elements(string xml)
        {
            // Each entry pairs an element name with its attributes; text content goes into the
            // dictionary of the element read last, under the key "#text", so the tspan's text sits
            // beside its attributes.
            var list = new List<KeyValuePair<string, Dictionary<string, string>>>();
            // Namespaces = false lets the undeclared xlink prefix through as part of a plain
            // attribute name, where a namespace-aware reader would refuse it;
            // WhitespaceHandling.None drops the line breaks between elements.
            var reader = new XmlTextReader(new StringReader(xml)) { Namespaces = false, WhitespaceHandling = WhitespaceHandling.None };
            while (reader.Read())
            {
                // Text is stored on the latest element added, which for these pages is the element
                // that holds the text.
                if (reader.NodeType == XmlNodeType.Text)
                    list[list.Count - 1].Value["#text"] = reader.Value;
                if (reader.NodeType != XmlNodeType.Element)
                    continue;
                string name = reader.Name;
                var attrs = new Dictionary<string, string>();
                // While the reader sits on an attribute, Name and Value belong to that attribute,
                // so the loop collects every attribute of the current element.
                for (bool ok = reader.MoveToFirstAttribute(); ok; ok = reader.MoveToNextAttribute())
                    attrs[reader.Name] = reader.Value;
                list.Add(new KeyValuePair<string, Dictionary<string, string>>(name, attrs));
            }
            return list;
        }

        // Numbers compared by value, so "10" and "10$00" are the same.
        static string Norm(string value)
        {
            // Each number, with '.' or '$' as decimal mark, is parsed and printed back in
            // invariant form, so "40$00" becomes "40", "2$5" becomes "2.5" and
            // "rotate(30$00,127$50,97$50)" becomes "rotate(30,127.5,97.5)"; text that is no number
            // is left as it is.
            return Regex.Replace(value, @"-?\d+([.$]\d+)?",
                m => double.Parse(m.Value.Replace('$', '.'), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Asserting on LoadFromString makes a page that fails to parse fail the test here rather
        /// than at a later cast.
        /// </summary>
        static SvgDoc Load(string xml)
        {
            var doc = new SvgDoc();
            Assert.True(doc.LoadFromString(xml));
            return doc;
        }

        [Fact]
        public void PageWithEveryKindOfElement_WrittenBackWithSameElementsAndAttributes()
        {
            SvgDoc doc = Load(Page);
            string saved = doc.GetXML();

            var input = Elements(Page);
            var output = Elements(saved);
            // The name sequences must be equal, so no element may be dropped, added or reordered
            // when saved.
            Assert.Equal(input.ConvertAll(e => e.Key), output.ConvertAll(e => e.Key));
            // Every attribute of the input must reappear with the same value on the element at the
            // same index; the output may carry extra attributes. The element and attribute names
            // are put into both strings so a failure shows which one differs, and a missing
            // attribute compares as an empty value.
            for (int i = 0; i < input.Count; i++)
                foreach (var attr in input[i].Value)
                    Assert.Equal(input[i].Key + " " + attr.Key + "=" + Norm(attr.Value),
                        input[i].Key + " " + attr.Key + "=" + (output[i].Value.ContainsKey(attr.Key) ? Norm(output[i].Value[attr.Key]) : null));

            // The values reach the objects: text decoded, enum and colour attributes, the picture.
            SvgDoc again = Load(saved);
            // A second load and save must give the same text, so the written form is stable after
            // one pass.
            Assert.Equal(saved, again.GetXML());
            // The top group's first child is the foreground's red rect, not the rect of the
            // background group.
            var rect = (SvgRect)again.GetSvgTopGroup().getChild();
            Assert.Equal(Color.Red.ToArgb(), rect.Fill.ToArgb());
            Assert.Equal(128, rect.m_nFillOpacity);
            // The stroke width was written "2$5" and is read as 2.5.
            Assert.Equal(2.5f, rect.nStrokeWidth);
            SvgElement ele = rect;
            SvgTSpan span = null;
            SvgImage image = null;
            // Walks the top group's children through getNext until null; children of nested groups
            // are not visited.
            for (; ele != null; ele = ele.getNext())
            {
                if (ele is SvgText && ele.getChild() is SvgTSpan)
                    span = (SvgTSpan)ele.getChild();
                if (ele is SvgImage)
                    image = (SvgImage)ele;
                if (ele is SvgTrapezia)
                    Assert.Equal(SvgAttribute.SvgTrapeziaType.parallelogram, ((SvgTrapezia)ele).Type);
                if (ele is SvgLine)
                    Assert.Equal(SvgAttribute.SvgLineStyle.arrow, ((SvgLine)ele).LineStyle);
            }
            // The page text a, F4, F0, b, F1, F4, F2, F4, c decodes to "a <b> & c", showing F4 is
            // a space, F0 '<', F1 '>' and F2 '&'.
            Assert.Equal("a <b> & c", span.Value);
            Assert.Equal(SvgAttribute.SvgFontStyle.italic, span.FontStyle);
            Assert.Equal(new Size(4, 3), image.imgElement.Size);
            Assert.Equal(200, image.nOpacity);
        }

        [Fact]
        public void PathDataPointListsAndStrokeCentres_LoadAsWritten()
        {
            // Pairs after a move are lines, curves are skipped, points may be split by spaces alone, and
            // strokes that carry a centre keep their points as written.
            SvgDoc doc = Load("<svg width=\"1280\" height=\"1024\"><g class=\"foreground\">" +
                "<path d=\"M\u00F410\u00F410\u00F420\u00F430\"/>" +
                "<path d=\"M\u00F40\u00F40\u00F4C\u00F41\u00F41\u00F42\u00F42\u00F43\u00F43\u00F4C\u00F44\u00F44\u00F45\u00F45\u00F46\u00F46\"/>" +
                "<polygon points=\"100\u00F4400\u00F4150\u00F4450\u00F450\u00F4450\"/>" +
                "<solidpolyline cx=\"20\" cy=\"605\" points=\"10,600\u00F420,610\u00F430,605\"/>" +
                "<redyellowbluepolyline cx=\"320\" cy=\"605\" points=\"310,600\u00F4320,610\u00F4330,605\"/>" +
                "</g></svg>");
            // The first path M 10 10 20 30 gives one line from (10,10) to (20,30); the test
            // expects the loader to set its centre to (5, 10).
            var path = (SvgPath)doc.GetSvgTopGroup().getChild();
            Assert.Equal(new[] { 5f, 10f }, new[] { path.m_nXCenter, path.m_nYCenter });
            // Two getNext calls step over the second path, whose C segments are skipped, to the
            // polygon; its six space-separated numbers must still form three points.
            var polygon = (SvgPolygon)path.getNext().getNext();
            Assert.Equal(3, polygon.pointArray.Length);
            // Strokes that carry cx and cy must save their points unchanged, compared as numbers
            // through Norm.
            var saved = Elements(doc.GetXML());
            Assert.Equal(Norm("10,600\u00F420,610\u00F430,605"), Norm(saved.Find(e => e.Key == "solidpolyline").Value["points"]));
            Assert.Equal(Norm("310,600\u00F4320,610\u00F4330,605"), Norm(saved.Find(e => e.Key == "redyellowbluepolyline").Value["points"]));
        }

        static SvgRect NewRect(SvgDoc doc)
        {
            // CreateNewDocument resets the document, so the rect added next is the only element of
            // the top group.
            doc.CreateNewDocument();
            SvgRect rect = doc.AddRect(doc.GetSvgTopGroup());
            rect.X = "10";
            rect.Y = "20";
            rect.Width = "100";
            rect.Height = "50";
            // FinishEleAttr turns the string attributes into the numeric fields; the centre
            // becomes (10 + 100/2, 20 + 50/2) = (60, 45), as the snapshot test checks.
            rect.FinishEleAttr();
            return rect;
        }

        [Fact]
        public void MovedStretchedRotated_NewGeometry_SnapshotRestoresIt()
        {
            SvgRect rect = NewRect(new SvgDoc());
            // Snapshot of the attributes an edit may change, taken before any edit.
            string snapshot = rect.GetMayModifyAttribute();

            rect.SvgPan(30, 40);
            // SvgEnd writes the numeric fields back as strings with two decimals and '$': 10 + 30
            // gives "40$00", 20 + 40 gives "60$00".
            rect.SvgEnd();
            Assert.Equal(new[] { "40$00", "60$00" }, new[] { rect.X, rect.Y });
            // After the pan the rect spans 40-140 by 60-110, so its bottom-right scale handle is
            // at (140, 110); moving it to (190, 135) grows the size by (50, 25) while the top-left
            // corner stays.
            rect.SvgStretch(new PointF(190, 135));      // scale handle dragged by (50, 25)
            rect.SvgEnd();
            Assert.Equal(new[] { "40$00", "60$00", "150$00", "75$00" }, new[] { rect.X, rect.Y, rect.Width, rect.Height });
            // The right edge sits at 40 + 150 = 190, so dragging to 215 widens the rect by 25 to
            // 175.
            rect.SvgWEStretch(new PointF(215, 100));    // right edge dragged by 25
            rect.SvgEnd();
            Assert.Equal("175$00", rect.Width);
            rect.SvgAngleRotate(30);
            rect.SvgEnd();
            // The rotation turns about the centre (40 + 175/2, 60 + 75/2) = (127.5, 97.5).
            Assert.Equal("rotate(30$00,127$50,97$50)", rect.Transform);

            rect.SetMayModifyAttribute(snapshot);
            // Restoring the snapshot brings back the strings exactly as first set, without the
            // '$00' form, and an empty transform.
            Assert.Equal(new[] { "10", "20", "100", "50", "" }, new[] { rect.X, rect.Y, rect.Width, rect.Height, rect.Transform });
            // The numeric fields are rebuilt too: centre (60, 45), width 100 and no rotation.
            Assert.Equal(new[] { 60f, 45f, 100f, 0f }, new[] { rect.m_nXCenter, rect.m_nYCenter, rect.nWidth, rect.m_nRotateAngle });
        }

        [Fact]
        public void ImageAndText_MovedAndRefonted_SnapshotRestoresThem()
        {
            var doc = new SvgDoc();
            doc.CreateNewDocument();
            SvgImage image = doc.AddImage(doc.GetSvgTopGroup());
            image.EncodeWithImage(new Bitmap(20, 10));
            image.X = "5";
            image.Y = "6";
            image.FinishEleAttr();
            // No width or height was set, so the size comes from the 20 x 10 picture.
            Assert.Equal(new[] { 20f, 10f }, new[] { image.nWidth, image.nHeight });
            string imageSnapshot = image.GetMayModifyAttribute();
            image.SvgPan(10, 10);
            image.SvgEnd();
            Assert.Equal(new[] { "15$00", "16$00" }, new[] { image.X, image.Y });
            // Setting nX directly and calling SvgEnd writes only X from it; Y keeps the panned 16.
            image.nX = 0;                               // placed by its corner, as the page fill does
            image.SvgEnd();
            Assert.Equal(new[] { "0$00", "16$00" }, new[] { image.X, image.Y });
            image.SetMayModifyAttribute(imageSnapshot);
            // The snapshot holds the position before the pan, so the centre is (5 + 20/2, 6 +
            // 10/2) = (15, 11).
            Assert.Equal(new[] { 15f, 11f }, new[] { image.m_nXCenter, image.m_nYCenter });

            // A picture file with two frames keeps them and joins the page's animator.
            string gifFile = Path.Combine(Path.GetTempPath(), "svglib-" + System.Guid.NewGuid() + ".gif");
            // The picture goes to a uniquely named temporary file, which is deleted right after
            // EncodeWithString, so everything that follows works without the file.
            File.WriteAllBytes(gifFile, System.Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH/C05FVFNDQVBFMi4wAwEAAAAh+QQACgAAACwA" +
                "AAAAAQABAAACAkQBACH5BAAKAAAALAAAAAABAAEAAAICRAEAOw=="));
            SvgImage gif = doc.AddImage(doc.GetSvgTopGroup());
            gif.EncodeWithString(gifFile);
            File.Delete(gifFile);
            gif.FinishEleAttr();
            // Only the picture from the file is marked animated, not the single bitmap;
            // StopAnimatorImage ends the animation before the text part.
            doc.StartAnimatorImage();
            Assert.Equal(new[] { true, false }, new[] { gif.m_bAnimator, image.m_bAnimator });
            doc.StopAnimatorImage();

            SvgText text = doc.AddText(doc.GetSvgTopGroup());
            SvgTSpan span = doc.AddTSpan(text);
            span.X = "0";
            span.Y = "20";
            span.FontFamily = "Arial";
            span.FontSize = "12";
            span.Value = "abc";
            span.FinishEleAttr();
            // Size, centre and rotate centre are set by hand, and SvgEnd then FinishEleAttr bring
            // the attributes in line with them before the snapshot.
            text.nWidth = 40;
            text.nHeight = 20;
            text.m_nXCenter = text.m_nXRotateCenter = 100;
            text.m_nYCenter = text.m_nYRotateCenter = 50;
            text.SvgEnd();
            text.FinishEleAttr();
            string textSnapshot = text.GetMayModifyAttribute();
            // The asserts show this call sets the tspan's family to Times New Roman and its weight
            // to bold.
            text.updateFontAttr("Times New Roman", -1, 1, 1, -1, -1, Color.Red, -1, null);
            Assert.Equal(SvgAttribute.SvgFontWeight.bold, span.FontWeight);
            Assert.Equal("Times New Roman", span.FontFamily);
            text.SetMayModifyAttribute(textSnapshot);
            // The restored text element itself has an empty family, normal weight and black fill;
            // an empty family is compared as null.
            Assert.Equal(new object[] { null, SvgAttribute.SvgFontWeight.normal, Color.Black.ToArgb() },
                new object[] { text.FontFamily == "" ? null : text.FontFamily, text.FontWeight, text.Fill.ToArgb() });
        }

        [Fact]
        public void TableHoldingAGroup_RotatesWithIt()
        {
            // The table holds a cell and a nested group, and rotating must reach past the group:
            // the call returns true and the angle is kept after SvgEnd.
            SvgDoc doc = Load("<svg width=\"1280\" height=\"1024\"><g class=\"foreground\"><Table cx=\"900\" cy=\"500\">" +
                "<Cell x=\"850\" y=\"450\" width=\"100\" height=\"100\"/><g><rect x=\"800\" y=\"20\" width=\"10\" height=\"10\"/></g></Table></g></svg>");
            var table = (SvgTable)doc.GetSvgTopGroup().getChild();
            Assert.True(table.SvgAngleRotate(30));
            table.SvgEnd();
            Assert.Equal(30f, table.m_nRotateAngle);
        }

        // The leftmost column of the bitmap in which the element paints red.
        static int LeftmostRed(SvgElement element)
        {
            // A new bitmap starts fully transparent with zero colour channels, so only pixels the
            // element paints red pass the test; columns are scanned left to right, giving -1 when
            // nothing red is drawn.
            using (var bitmap = new Bitmap(300, 200))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    element.DrawShape(g);
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).R > 200 && bitmap.GetPixel(x, y).G < 50)
                            return x;
            }
            return -1;
        }

        [Fact]
        public void TranslatedEllipse_DrawnShiftedOnceAndKeepsItsTranslationWhenSaved()
        {
            var ellipse = (SvgEllipse)Load("<svg width=\"1280\" height=\"1024\"><g class=\"foreground\">" +
                "<ellipse cx=\"100\" cy=\"100\" width=\"40\" height=\"40\" fill=\"Red\" transform=\"translate(50$00,0$00)\"/></g></svg>").GetSvgTopGroup().getChild();
            // The ellipse's left edge is at 100 - 40/2 = 80; shifted once by 50 it is at 130, so
            // 180 would mean the translation was applied twice. The range allows for smoothed
            // edges.
            Assert.InRange(LeftmostRed(ellipse), 129, 131);

            // SvgEnd must leave the translation in the transform as loaded.
            ellipse.SvgEnd();
            Assert.Equal("translate(50$00,0$00)", ellipse.Transform);

            ellipse.SvgAngleRotate(30);                // turned and back to upright
            ellipse.SvgAngleRotate(-30);
            ellipse.SvgEnd();
            Assert.InRange(LeftmostRed(ellipse), 129, 131);

            // The scale handle is at the shifted bottom-right corner (120 + 50, 120) = (170, 120);
            // dragging it to (190, 140) enlarges the ellipse but keeps its left edge at 130.
            ellipse.SvgStretch(new PointF(190, 140));  // scale handle dragged by (20, 20)
            ellipse.SvgEnd();
            Assert.InRange(LeftmostRed(ellipse), 129, 131);
        }

        [Fact]
        public void ShowOrderOrModeThatIsNoNumber_IsRefusedAndTheOldValueStays()
        {
            SvgRect rect = NewRect(new SvgDoc());
            rect.OrderOfShow = "2";
            // A value that is no number throws FormatException and the previous value stays.
            Assert.Throws<System.FormatException>(() => rect.OrderOfShow = "a");
            Assert.Equal("2", rect.OrderOfShow);
            rect.ShowMode = "1";
            Assert.Throws<System.FormatException>(() => rect.ShowMode = "fly");
            Assert.Equal("1", rect.ShowMode);
            rect.FinishEleAttr();
        }

        [Fact]
        public void SearchPoint_FindsBodyBordersHandlesAndPivot()
        {
            // The rect spans 10-110 by 20-70.
            SvgRect rect = NewRect(new SvgDoc());     // centre (60, 45), 100 x 50
            Assert.Equal(SvgElement.PointPosition.ppSelect, rect.SearchPoint(new PointF(60, 45)));
            // A point far outside an unselected rect hits nothing.
            Assert.Equal(SvgElement.PointPosition.ppUndefined, rect.SearchPoint(new PointF(500, 500)));

            rect.m_bSelected = true;
            // Once selected, the centre becomes the pivot, and a point elsewhere in the body still
            // selects.
            Assert.Equal(SvgElement.PointPosition.ppSelect, rect.SearchPoint(new PointF(30, 35)));
            Assert.Equal(SvgElement.PointPosition.ppRotateCenter, rect.SearchPoint(new PointF(60, 45)));
            // The rotate handle lies 27.5 above the top edge at 20; the scale handle lies 7.5
            // beyond the bottom-right corner (110, 70); the border hits are the midpoints of the
            // right and bottom edges.
            Assert.Equal(SvgElement.PointPosition.ppRotate, rect.SearchPoint(new PointF(60, -7.5f)));
            Assert.Equal(SvgElement.PointPosition.ppScale, rect.SearchPoint(new PointF(117.5f, 77.5f)));
            Assert.Equal(SvgElement.PointPosition.ppRightBorder, rect.SearchPoint(new PointF(110, 45)));
            Assert.Equal(SvgElement.PointPosition.ppBottomBorder, rect.SearchPoint(new PointF(60, 70)));

            rect.SvgAngleRotate(90);                    // the rotate handle turns to the right side
            // The rotate handle was 45 - (-7.5) = 52.5 above the centre; turned by 90 degrees it
            // lies 52.5 to the right, at (112.5, 45).
            Assert.Equal(SvgElement.PointPosition.ppRotate, rect.SearchPoint(new PointF(112.5f, 45)));

            // A filled pie past half a turn: 200 to 290 degrees, hit at 245 degrees.
            var pie = (SvgPie)Load("<svg width=\"1280\" height=\"1024\"><g class=\"foreground\">" +
                "<pie cx=\"600\" cy=\"200\" width=\"80\" height=\"80\" startangle=\"200\" sweepangle=\"90\" fill=\"Red\"/></g></svg>").GetSvgTopGroup().getChild();
            // The point is 20 from the centre (600, 200) at 245 degrees, measured clockwise from
            // the x axis with y down: 20 cos 245 = -8.5 and 20 sin 245 = -18.1.
            Assert.Equal(SvgElement.PointPosition.ppSelect, pie.SearchPoint(new PointF(591.5f, 181.9f)));
        }

        [Fact]
        public void MalformedAttributeValues_ReadAsTheirDefaults()
        {
            SvgDoc doc = Load("<svg width=\"1280\" height=\"1024\"><g class=\"foreground\">" +
                "<polyline points=\"10,500\u00F420,510\" dashstyle=\"wavy\" startcap=\"\" stroke=\"no-such-colour\" fill=\"\" lock=\"yes\"/>" +
                "</g></svg>");
            var line = (SvgPolyline)doc.GetSvgTopGroup().getChild();
            Assert.Equal(SvgAttribute.SvgPenDashStyle.solid, line.PenDashStyle);   // unknown enum text: first entry
            Assert.Equal(SvgAttribute.SvgPenLineCap.flat, line.PenStartLineCap);
            Assert.Equal(Color.Black.ToArgb(), line.Stroke.ToArgb());             // unreadable colour
            Assert.Equal(Color.Transparent, line.Fill);                            // empty colour
            Assert.False(line.IsLocked);                                           // lock that is no number
            // Saving writes the default dash style, not the unknown text that was read.
            Assert.Contains("dashstyle=\"solid\"", doc.GetXML());
        }
    }
}
