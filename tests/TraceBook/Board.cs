using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SVGLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // A MainForm per test, never two at once.
    [CollectionDefinition("TraceBook MainForm", DisableParallelization = true)]
    public class MainFormCollection : ICollectionFixture<PlainStart>
    {
    }

    // Main's start without `bbt` arguments: no startup parameter, so the classroom branch of the MainForm stays off.
    public class PlainStart
    {
        public PlainStart()
        {
            FenmeNo.BBT.Client.Application.ApplicationCache.Instance.StartupParameter = FenmeNo.BBT.Client.Application.ApplicationStartupParameter.Parse(new string[0]);
        }
    }

    // A shown MainForm with one empty page, driven as a user does: a tool is chosen with its toolbar button, and
    // mouse events sent to the canvas go through MainForm's own mouse handlers.
    public abstract class Board : IDisposable
    {
        protected const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        protected readonly MainForm form = new MainForm();
        protected readonly TraceBookDoc doc;

        protected Board()
        {
            form.Show();
            Pump(200, () => false);
            doc = form.traceBookDoc;
        }

        public void Dispose()
        {
            form.Dispose();
        }

        // A board started on the file, as the program starts with a file named on its command line.
        protected static MainForm Start(string file)
        {
            MainForm opened = new MainForm();
            typeof(MainForm).GetField("strFilename", All).SetValue(opened, file);
            opened.Show();
            Pump(300, () => false);
            return opened;
        }

        protected static void Pump(int ms, Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end && !done())
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // Closes each modal window that opens, as a user cancelling it does, and counts them in `closedDialogs`.
        protected int closedDialogs;

        protected Timer CloseDialogs()
        {
            Timer close = new Timer();
            close.Interval = 100;
            close.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal)
                    {
                        closedDialogs++;
                        f.Close();
                        return;
                    }
            };
            close.Start();
            return close;
        }

        protected void Tool(string button)
        {
            object item = typeof(MainForm).GetField(button, All).GetValue(form);
            if (item is ToolStripSplitButton)
            {
                ((ToolStripSplitButton)item).PerformButtonClick();
                return;
            }
            // A plain button is handled by its tool strip's ItemClicked, as a click on it raises it.
            ToolStrip strip = ((ToolStripItem)item).Owner;
            typeof(ToolStrip).GetMethod("OnItemClicked", All).Invoke(strip, new object[] { new ToolStripItemClickedEventArgs((ToolStripItem)item) });
        }

        protected void Mouse(string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, All, null, new Type[] { typeof(MouseEventArgs) }, null)
                .Invoke(form.tracePanel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        protected void Drag(int x0, int y0, int x1, int y1)
        {
            Mouse("OnMouseDown", x0, y0);
            for (int i = 1; i <= 10; i++)
                Mouse("OnMouseMove", x0 + (x1 - x0) * i / 10, y0 + (y1 - y0) * i / 10);
            Mouse("OnMouseUp", x1, y1);
        }

        protected ArrayList Elements()
        {
            ArrayList list = new ArrayList();
            for (SvgElement e = doc.m_svg.GetSvgTopGroup().getChild(); e != null; e = e.getNext())
                list.Add(e);
            return list;
        }

    }
}
