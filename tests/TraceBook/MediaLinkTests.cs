using System;
using System.IO;
using System.Windows.Forms;
using SVGLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // Links, narration and screen shade set on the page: what a click on an element or a page turn does with them.
    [Collection("TraceBook MainForm")]
    public class MediaLinkTests : Board
    {
        // A rectangle on the first page, a second page inserted after it, and the first page shown again.
        SvgElement RectThenSecondPage()
        {
            Tool("tbDownRect_new");
            Drag(100, 100, 200, 160);
            form.ToolBarUpInsertPage();
            form.ToolBarUpPrevPage();
            return (SvgElement)Elements()[0];
        }

        // A click on an element linked to PAGE#<page id> shows that page.
        [Fact]
        public void PageLinkClickedShowsThatPage()
        {
            SvgElement rect = RectThenSecondPage();
            rect.SetLinkTarget("PAGE#" + ((SvgDoc)doc.m_SvgList[1]).GetSvgRoot().Id);
            Tool("tbDownSelect_new");
            Mouse("OnMouseDown", 150, 130);
            Mouse("OnMouseUp", 150, 130);

            Assert.Equal(1, form.m_nIndexSvg);
            Assert.Same(doc.m_SvgList[1], doc.m_svg);
        }

        // The element's context menu "narration" dialog keeps the sound file and the play range typed on the element,
        // and the saved document gives them back.
        [Fact]
        public void NarrationSetOnAnElementIsKeptThroughSaveAndOpen()
        {
            string dir = Path.Combine(Path.GetTempPath(), "MediaLinkTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // 2 seconds of 8 kHz 8-bit mono sound.
                string wav = Path.Combine(dir, "voice.wav");
                using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
                {
                    w.Write("RIFF".ToCharArray()); w.Write(36 + 16000); w.Write("WAVEfmt ".ToCharArray());
                    w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                    w.Write("data".ToCharArray()); w.Write(16000); w.Write(new byte[16000]);
                }
                SvgElement rect = RectThenSecondPage();
                Tool("tbDownSelect_new");
                Mouse("OnMouseDown", 150, 130);
                Mouse("OnMouseUp", 150, 130);

                // The dialog is modal: the file is typed in (its whole length becomes the range), then a range, and OK
                // pressed once it is up.
                Timer ok = new Timer();
                ok.Interval = 100;
                ok.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is SetVoice)
                        {
                            ok.Stop();
                            ((TextBox)typeof(SetVoice).GetField("textBox_LinkTarget", All).GetValue(f)).Text = wav;
                            typeof(SetVoice).GetMethod("textBox_LinkTarget_Validated", All).Invoke(f, new object[] { f, EventArgs.Empty });
                            ((TextBox)typeof(SetVoice).GetField("textBoxStartTime", All).GetValue(f)).Text = 0.5.ToString();
                            ((TextBox)typeof(SetVoice).GetField("textBoxStopTime", All).GetValue(f)).Text = 1.5.ToString();
                            typeof(SetVoice).GetMethod("button_OK_Click", All).Invoke(f, new object[] { f, EventArgs.Empty });
                            return;
                        }
                    }
                };
                ok.Start();
                ((MenuItem)typeof(MainForm).GetField("menuItemCntSetVoice", All).GetValue(form)).PerformClick();
                ok.Dispose();
                Assert.Equal(wav, rect.GetVoice());
                Assert.Equal(0.5, MainForm.ParseFloat(rect.GetVoiceStart(), MainForm.localFormatProvider));
                Assert.Equal(1.5, MainForm.ParseFloat(rect.GetVoiceStop(), MainForm.localFormatProvider));

                // Opened again with the element's file and range: leaving the path box unchanged keeps the range.
                ok = new Timer();
                ok.Interval = 100;
                ok.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is SetVoice)
                        {
                            ok.Stop();
                            typeof(SetVoice).GetMethod("textBox_LinkTarget_Validated", All).Invoke(f, new object[] { f, EventArgs.Empty });
                            typeof(SetVoice).GetMethod("button_OK_Click", All).Invoke(f, new object[] { f, EventArgs.Empty });
                            return;
                        }
                    }
                };
                ok.Start();
                ((MenuItem)typeof(MainForm).GetField("menuItemCntSetVoice", All).GetValue(form)).PerformClick();
                ok.Dispose();
                Assert.Equal(wav, rect.GetVoice());
                Assert.Equal(0.5, MainForm.ParseFloat(rect.GetVoiceStart(), MainForm.localFormatProvider));
                Assert.Equal(1.5, MainForm.ParseFloat(rect.GetVoiceStop(), MainForm.localFormatProvider));

                string tbk = Path.Combine(dir, "voice.tbk");
                Assert.True(doc.SaveDocument(tbk));
                form.Dispose();
                using (MainForm opened = Start(tbk))
                {
                    SvgElement kept = ((SvgDoc)opened.traceBookDoc.m_SvgList[0]).GetSvgTopGroup().getChild();
                    Assert.Equal(wav, kept.GetVoice());
                    Assert.Equal(rect.GetVoiceStart(), kept.GetVoiceStart());
                    Assert.Equal(rect.GetVoiceStop(), kept.GetVoiceStop());
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Turning to a page whose screen shade is on shows the shade over the board; leaving it takes the shade away.
        [Fact]
        public void PageWithScreenShadeShowsTheShade()
        {
            RectThenSecondPage();
            ((SvgDoc)doc.m_SvgList[1]).GetSvgRoot().ShowScreenShade = 1;
            Assert.Null(form.frmScreenShade);

            form.ToolBarUpNextPage();
            Assert.NotNull(form.frmScreenShade);
            Assert.True(form.frmScreenShade.Visible);
            Assert.Same(form.tracePanel, form.frmScreenShade.Parent);

            form.ToolBarUpPrevPage();
            Assert.Null(form.frmScreenShade);
        }
    }
}
