using System;
using System.Reflection;
using System.Windows.Forms;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // The program's start: Main creates the MainForm and Application.Run shows it; showing it runs HandleCreated
    // (device check, tool box tabs, UI strings) and Load (opens the file named on the command line, or one new page).
    [Collection("TraceBook MainForm")]
    public class StartTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static MainForm Start(string file)
        {
            MainForm form = new MainForm();
            typeof(MainForm).GetField("strFilename", All).SetValue(form, file);
            form.Show();
            DateTime end = DateTime.Now.AddMilliseconds(300);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return form;
        }

        // No device is connected here, so the board is marked and handwriting recognition (OCR) stays off.
        [Fact]
        public void WithoutArgumentsOpensOneEmptyPageAndMarksTheBoard()
        {
            MainForm.m_bMarking = false;
            MainForm.m_bHasOCR = true;
            using (MainForm form = Start(""))
            {
                Assert.True(form.Visible);
                Assert.Equal(1, form.traceBookDoc.m_SvgList.Count);
                Assert.True(MainForm.m_bMarking);
                Assert.False(MainForm.m_bHasOCR);
            }
        }
    }
}
