using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using SVGLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // The main window's other jobs: full screen, tables, the note panel, the clock.
    [Collection("TraceBook MainForm")]
    public class WindowTests : Board
    {
        // In full screen an element with a show order stays hidden until Next reveals it; the next Next turns the page.
        [Fact]
        public void FullScreenNextRevealsElementsBeforeTurningThePage()
        {
            Tool("tbDownRect_new");
            Drag(100, 100, 200, 150);
            SvgElement rect = (SvgElement)Assert.Single(Elements());
            rect.m_nOrderOfShow = 1;
            SvgDoc page = doc.m_svg;

            Tool("tbUpSlideShow_new");
            Assert.True(form.m_bFulLScreenMode);
            Assert.Equal(0, form.tracePanel.m_nCurrentOrderOfShow);

            form.OnTBNextBtnClick();
            Assert.Equal(1, form.tracePanel.m_nCurrentOrderOfShow);
            Assert.Same(page, doc.m_svg);

            form.OnTBNextBtnClick();
            Assert.NotSame(page, doc.m_svg);
        }

        // Insert > Table, answered 2 rows by 3 columns in the table dialog, puts one table of 6 cells on the page,
        // 3 across and 2 down.
        [Fact]
        public void InsertedTableHasACellPerRowAndColumn()
        {
            Timer answer = new Timer();
            answer.Interval = 50;
            answer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is table)
                    {
                        answer.Stop();
                        NumericUpDown[] n = Array.ConvertAll(new string[] { "numericRows", "numericColumns" },
                            name => (NumericUpDown)typeof(table).GetField(name, All).GetValue(f));
                        n[0].Value = 2;
                        n[1].Value = 3;
                        ((Button)f.AcceptButton).PerformClick();
                        return;
                    }
                }
            };
            answer.Start();
            typeof(MainForm).GetMethod("table_Click", All).Invoke(form, new object[] { null, EventArgs.Empty });
            answer.Dispose();

            SvgTable t = Assert.IsType<SvgTable>(Assert.Single(Elements()));
            int cells = 0;
            var xs = new System.Collections.Generic.HashSet<float>();
            var ys = new System.Collections.Generic.HashSet<float>();
            for (SvgElement e = t.getChild(); e != null; e = e.getNext())
                if (e is SvgCell)
                {
                    cells++;
                    xs.Add(e.m_nXCenter);
                    ys.Add(e.m_nYCenter);
                }
            Assert.Equal(6, cells);
            // 3 columns side by side, 2 rows one under the other
            Assert.Equal(3, xs.Count);
            Assert.Equal(2, ys.Count);
        }

        // The note button shows the note panel; a stroke written on it becomes a polyline of the note's own page.
        [Fact]
        public void NotePanelShownByItsButtonTakesAStroke()
        {
            Tool("ts_tracenote");
            Assert.True(form.traceNote.Visible);

            MethodInfo on = null;
            foreach (string handler in new string[] { "OnMouseDown", "OnMouseMove", "OnMouseMove", "OnMouseUp" })
            {
                on = typeof(Control).GetMethod(handler, All, null, new Type[] { typeof(MouseEventArgs) }, null);
                int x = handler == "OnMouseDown" ? 50 : handler == "OnMouseUp" ? 150 : 100;
                on.Invoke(form.traceNote, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 80, 0) });
            }

            Assert.NotNull(form.traceNote.m_docTraceBook.m_svg.GetSvgTopGroup().getChild());
        }

        // The clock's process, found by TraceBook's own ProcessMatch (FloatTools.exe holds the same class).
        static Process Clock()
        {
            Type match = typeof(MainForm).Assembly.GetType("ProcessMatch");
            object matcher = Activator.CreateInstance(match, new object[] { new string[] { "TRACEClock" } });
            return (Process)match.GetMethod("GetMatchedProcess").Invoke(matcher, new object[] { Process.GetProcesses() });
        }

        // The clock button starts TRACEClock; a second press stops it.
        [Fact]
        public void ClockButtonTogglesTheClock()
        {
            Assert.Null(Clock());
            try
            {
                Tool("tbDownClock_new");
                Pump(10000, () => Clock() != null);
                Assert.NotNull(Clock());

                Tool("tbDownClock_new");
                Pump(5000, () => Clock() == null);
                Assert.Null(Clock());
            }
            finally
            {
                Process p = Clock();
                if (p != null)
                    p.Kill();
            }
        }
    }
}
