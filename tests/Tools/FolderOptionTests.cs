/*
 * Checks a window that switches between single and double click opening, kept as ClickCounts in
 * FenmeNoMulti.ini beside the program: each click on BtnModify writes the other count and shows
 * the matching caption from DALSALINBoard's resources. The ini file's content is saved first and
 * written back in finally, so the test leaves the file as it found it; the file must already
 * exist.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FolderOption;
using Xunit;

namespace Tests.Tools
{
    [Collection("Tools")]
    public class FolderOptionTests
    {
        [Fact]
        public void ClickTogglesClickCountsInTheIniAndShowsTheNewMode()
        {
            string ini = Path.Combine(Application.StartupPath, "FenmeNoMulti.ini");
            string saved = File.ReadAllText(ini);
            try
            {
                // Starts from a known count of 1, whatever the file held.
                File.WriteAllText(ini, "[OpenFlag]\r\nClickCounts=1\r\n");
                using (var form = new DALSALINBoard())
                {
                    // Reading Handle creates the window, which reads the ini file at this point.
                    Assert.NotEqual(IntPtr.Zero, form.Handle);
                    Button button = Priv.Get<Button>(form, "BtnModify");
                    Assert.Equal(DALSALINBoard.resource.GetString("book_mainmenu_SingleOpen"), button.Text);

                    // The private click handler is called by reflection; each call flips the count
                    // between 1 and 2.
                    Priv.Call(form, "BtnModify_Click", button, EventArgs.Empty);
                    Assert.Contains("ClickCounts=2", File.ReadAllText(ini));
                    Assert.Equal(DALSALINBoard.resource.GetString("book_mainmenu_DoubleOpen"), button.Text);

                    Priv.Call(form, "BtnModify_Click", button, EventArgs.Empty);
                    Assert.Contains("ClickCounts=1", File.ReadAllText(ini));
                    Assert.Equal(DALSALINBoard.resource.GetString("book_mainmenu_SingleOpen"), button.Text);
                }
            }
            finally
            {
                File.WriteAllText(ini, saved);
            }
        }

        [Fact]
        public void StartsWithChineseCaptionUnderChinese()
        {
            Priv.InChinese(() =>
            {
                using (var form = new DALSALINBoard())
                {
                    Assert.NotEqual(IntPtr.Zero, form.Handle);
                    // The ini file keeps whatever count it holds, so either Chinese caption is
                    // accepted.
                    Assert.Contains(Priv.Get<Button>(form, "BtnModify").Text, new[] { "单击打开项目", "双击打开项目" });
                }
            });
        }
    }
}
