/*
 * Drives the FloatTools screen board by calling the protected mouse handlers of its view through
 * reflection, then checks the polylines the strokes leave in the board's SVG document. xUnit makes
 * a new FloatTools and FreeBoardDoc for each test, with the board shown over a blank 400 by 300
 * bitmap, and Dispose disposes the board's view. The pen tests hand the board to FloatTools
 * through a private field, load pens.xml through the private LoadTemplate and read the private pen
 * array back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using FloatTools;
using SVGLib;
using Xunit;

namespace Tests.FloatTools
{
    // The screen board and the pen dialog of FloatTools, driven as the mouse and the OK button drive them.
    public class FreeBoardTests : IDisposable
    {
        /// <summary>
        /// Takes in non-public instance members, so protected handlers and private fields can be
        /// reached.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        readonly global::FloatTools.FloatTools tools = new global::FloatTools.FloatTools();
        readonly FreeBoardDoc board;

        public FreeBoardTests()
        {
            GC.SuppressFinalize(tools);   // its Dispose ends a running FloatTools (registry, Office bar), which a test has not
            board = new FreeBoardDoc(tools);
            board.Show(new Bitmap(400, 300));
        }

        public void Dispose()
        {
            board.view.Dispose();
        }

        static void Mouse(Form view, string handler, int x, int y)
        {
            // The method is looked up on Control, but Invoke dispatches virtually to the view's
            // own override; the event is one left click with no wheel delta.
            typeof(Control).GetMethod(handler, All).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Down at the first point, a move to each later one, up at the last; with one point this
        /// is a click at that spot.
        /// </summary>
        void Stroke(params Point[] points)
        {
            Mouse(board.view, "OnMouseDown", points[0].X, points[0].Y);
            for (int i = 1; i < points.Length; i++)
                Mouse(board.view, "OnMouseMove", points[i].X, points[i].Y);
            Mouse(board.view, "OnMouseUp", points[points.Length - 1].X, points[points.Length - 1].Y);
        }

        /// <summary>
        /// Only the direct children of the top group are walked, so polylines nested deeper are not
        /// counted.
        /// </summary>
        ArrayList Polylines()
        {
            ArrayList list = new ArrayList();
            for (SvgElement e = board.m_svgDoc.GetSvgTopGroup().getChild(); e != null; e = e.getNext())
                if (e is SvgPolyline)
                    list.Add(e);
            return list;
        }

        /// <summary>
        /// Points are stored relative to m_nXCenter, so each is shifted by it: points at -140 and
        /// 140 with centre 160 give an extent of 20 to 300. Only left and right are filled.
        /// </summary>
        static RectangleF Extent(SvgPolyline p)
        {
            float l = float.MaxValue, r = float.MinValue;
            foreach (PointF pt in p.pointArray)
            {
                l = Math.Min(l, pt.X + p.m_nXCenter);
                r = Math.Max(r, pt.X + p.m_nXCenter);
            }
            return RectangleF.FromLTRB(l, 0, r, 0);
        }

        void DrawLine()
        {
            board.SetDocState(FreeBoardDoc._eDocState.STATE_POLYLINE, 0);
            board.m_colorStroke[0] = Color.Red;
            board.m_widthStroke[0] = 3;
            // A nearly straight red stroke 3 wide from x 20 to 300 at y about 100.
            Stroke(new Point(20, 100), new Point(80, 100), new Point(140, 101), new Point(200, 100), new Point(260, 100), new Point(300, 100));
        }

        [Fact]
        public void StrokeOnTheBoardBecomesARedPolyline()
        {
            DrawLine();

            ArrayList lines = Polylines();
            Assert.Single(lines);
            SvgPolyline line = (SvgPolyline)lines[0];
            Assert.Equal(Color.Red.ToArgb(), line.Stroke.ToArgb());
            Assert.Equal("3", line.StrokeWidth);
            RectangleF extent = Extent(line);
            // The ranges allow a few pixels of shift from how the board records the points.
            Assert.InRange(extent.Left, 15, 25);
            Assert.InRange(extent.Right, 295, 305);
        }

        [Fact]
        public void EraserCutsTheStrokeInTwo()
        {
            DrawLine();
            board.SetDocState(FreeBoardDoc._eDocState.STATE_BRUSH, 0);
            board.view.m_nEraserWidth[0] = 20;

            // One click with a 20-wide eraser at x 160 should cut roughly 150 to 170 out of the
            // line, leaving pieces that end before 150 and start after 170.
            Stroke(new Point(160, 100));

            ArrayList lines = Polylines();
            Assert.Equal(2, lines.Count);
            RectangleF a = Extent((SvgPolyline)lines[0]), b = Extent((SvgPolyline)lines[1]);
            RectangleF left = a.Left < b.Left ? a : b, right = a.Left < b.Left ? b : a;
            Assert.True(left.Right < 150 && right.Left > 170, left + " " + right);
            Assert.Equal(Color.Red.ToArgb(), ((SvgPolyline)lines[1]).Stroke.ToArgb());
        }

        [Fact]
        public void StrokeAfterEveryStrokeIsErasedGoesToTheDocumentsTopGroup()
        {
            DrawLine();
            board.SetDocState(FreeBoardDoc._eDocState.STATE_BRUSH, 0);
            board.view.m_nEraserWidth[0] = 20;
            // An eraser drag along the whole line from 20 to 300 removes every piece of it.
            Stroke(new Point(20, 100), new Point(100, 100), new Point(180, 100), new Point(260, 100), new Point(300, 100));
            Assert.Empty(Polylines());

            // The top group stays in the document, and the next stroke goes into it.
            DrawLine();
            SvgGroup top = board.m_svgDoc.GetSvgTopGroup();
            // The emptied top group stays under the root rather than being removed, and the next
            // stroke is added to that same group.
            Assert.Same(board.m_svgDoc.GetSvgRoot(), top.getParent());
            Assert.Same(top, ((SvgPolyline)Assert.Single(Polylines())).getParent());
        }

        [Fact]
        public void EraserLoopWipesWhatItEncircles()
        {
            board.SetDocState(FreeBoardDoc._eDocState.STATE_POLYLINE, 0);
            Stroke(new Point(150, 150), new Point(165, 150), new Point(180, 151), new Point(200, 150));
            board.SetDocState(FreeBoardDoc._eDocState.STATE_BRUSH, 0);
            board.view.m_nEraserWidth[0] = 20;

            // A rubber trail round the stroke, ending near where it began, then a click inside the loop.
            Stroke(new Point(100, 100), new Point(150, 100), new Point(200, 100), new Point(250, 100), new Point(250, 150),
                new Point(250, 200), new Point(200, 200), new Point(150, 200), new Point(100, 200), new Point(100, 150), new Point(100, 110));
            // The loop stays 50 pixels from the stroke at y 150, more than the eraser's 20, and
            // ends 10 pixels from its start, so the trail alone erases nothing.
            Assert.Single(Polylines());
            // The click at 175,175 lies inside the loop but 25 pixels from the stroke, so only the
            // loop can make it wipe the stroke.
            Stroke(new Point(175, 175));

            Assert.Empty(Polylines());
        }

        [Fact]
        public void PenSetInTheDialogIsSavedToPensXmlAndLoadedBack()
        {
            string pens = Path.Combine(Application.StartupPath, "pens.xml");
            // The dialog writes the real pens.xml beside the application, so its text is kept here
            // and written back in finally.
            string saved = File.ReadAllText(pens);
            try
            {
                // FloatTools works on the board held in this private field.
                typeof(global::FloatTools.FloatTools).GetField("m_docFreeBoard", All).SetValue(tools, board);
                LoadPens(tools, pens);

                tools.doubleClick(2, 0);   // the blue pen's key pressed
                ConfigPanel panel = tools.m_ConfigPanel;
                ((NumericUpDown)panel.Controls["numWidth"]).Value = 9;
                ((Button)panel.Controls["btnOK"]).PerformClick();

                // After OK the dialog is gone from FloatTools.
                Assert.Null(tools.m_ConfigPanel);
                // A second FloatTools loading the file shows the new width reached the disk, not
                // only the first instance's memory.
                var reloaded = new global::FloatTools.FloatTools();
                GC.SuppressFinalize(reloaded);
                typeof(global::FloatTools.FloatTools).GetField("m_docFreeBoard", All).SetValue(reloaded, board);
                SortedList[] pen = LoadPens(reloaded, pens);
                // Key 2 edits the pen at index 1: its width becomes 9 and its color stays blue,
                // while pen 0 and the count of six pens are unchanged.
                Assert.Equal("9", pen[1]["width"]);
                Assert.Equal(Color.Blue.ToArgb().ToString(), pen[1]["color"]);
                Assert.Equal("3", pen[0]["width"]);
                Assert.Equal(6, pen.Length);
            }
            finally
            {
                File.WriteAllText(pens, saved);
            }
        }

        [Fact]
        public void HighlighterKeyInSlideShowPenModeLeavesTheScreenBoardClosed()
        {
            typeof(global::FloatTools.FloatTools).GetField("m_docFreeBoard", All).SetValue(tools, board);
            LoadPens(tools, Path.Combine(Application.StartupPath, "pens.xml"));
            typeof(global::FloatTools.FloatTools).GetField("m_bSupportPPTDraw", All).SetValue(tools, true);
            // With slide-show drawing enabled and this Office option set, the pen is meant for a
            // slide show instead of the screen board.
            tools.nOfficeOption = 1;

            tools.OnDrawScreen(12, 0, false);   // the highlighter's pen goes to the slide show (none runs here)

            Assert.False((bool)typeof(global::FloatTools.FloatTools).GetField("m_bDrawScreenStarted", All).GetValue(tools));
        }

        [Fact]
        public void SpotlightClosedAfterItsRegistryValueIsGoneIsLetGo()
        {
            using (Form spotlight = new Form())
            {
                tools.hWndSpotLight = spotlight.Handle;   // as the spotlight announces its window
                // CreateSubKey opens the key or creates it, and false keeps DeleteValue from
                // throwing when the value is already missing.
                Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really").DeleteValue("Spotlight", false);

                tools.OnSpotLight();

                // OnSpotLight must drop the handle of the spotlight window once the registry value
                // is gone.
                Assert.Equal(IntPtr.Zero, tools.hWndSpotLight);
            }
        }

        /// <summary>
        /// Invokes the private LoadTemplate with the file's AllPen element, then returns the
        /// private pen array, whose SortedLists map keys such as "width" and "color" to text.
        /// </summary>
        static SortedList[] LoadPens(global::FloatTools.FloatTools tools, string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            typeof(global::FloatTools.FloatTools).GetMethod("LoadTemplate", All).Invoke(tools, new object[] { doc["AllPen"], 0 });
            return (SortedList[])typeof(global::FloatTools.FloatTools).GetField("m_arrayPen", All).GetValue(tools);
        }
    }
}
