using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SVGLib;
using ToolBoxLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // The gallery of the tool box: templates and pictures (TraceBookTemple).
    [Collection("TraceBook MainForm")]
    public class TempleTests : Board, IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "TempleTests_" + Guid.NewGuid().ToString("N"));

        public new void Dispose()
        {
            base.Dispose();
            File.Delete(path + ".tmk");
            File.Delete(path + ".tgk");
        }

        // A red rectangle on the page, dropped from the canvas onto a tab of the tool box.
        void DropPageOn(PanelIndex tab)
        {
            if (doc.m_svg.GetSvgTopGroup().getChild() == null)
            {
                SvgRect rect = doc.m_svg.AddRect(doc.m_parentSvgEle);
                rect.X = "100";
                rect.Y = "100";
                rect.Width = "200";
                rect.Height = "100";
                rect.Fill = Color.Red;
                rect.FinishEleAttr();
                rect.SvgEnd();
            }
            form.OnTBPanelToTabDrop(0, (int)tab, -1, Rectangle.Empty, Point.Empty, 0);
        }

        // A page kept as template and saved by the gallery is inserted by File > page template: TraceBookDoc reads
        // what TraceBookTemple writes (the <TraceBookTemple> form, every character shifted).
        [Fact]
        public void TemplateSavedByTheGalleryInsertsItsPage()
        {
            DropPageOn(PanelIndex.TAB_TEMPLE);
            Assert.Equal(1, form.toolBox.GetTab((int)PanelIndex.TAB_TEMPLE).ListV.Items.Count);

            form.traceBookTemple.m_sFileName = path + ".tmk";
            Assert.True(form.traceBookTemple.SaveDocument());
            Assert.False(form.traceBookTemple.m_bTempleIsDirty);
            Assert.Equal('<' + form.m_nDocEncyptOffset, File.ReadAllText(path + ".tmk")[0]);

            Assert.True(doc.OpenPageTempleDocument(path + ".tmk"));
            Assert.Equal(2, doc.m_SvgList.Count);
            SvgElement copy = ((SvgDoc)doc.m_SvgList[1]).GetSvgTopGroup().getChild();
            Assert.IsType<SvgRect>(copy);
            Assert.Null(copy.getNext());
        }

        // Insert in the gallery's menu, its file dialog cancelled, leaves the gallery unchanged: closing asks nothing.
        [Fact]
        public void CancelledGalleryInsertLeavesItUnchanged()
        {
            Assert.False(form.traceBookTemple.m_bTempleIsDirty);
            using (CloseDialogs())
                ((MenuItem)typeof(MainForm).GetField("menuItemCntCInsert", All).GetValue(form)).PerformClick();
            Assert.False(form.traceBookTemple.m_bTempleIsDirty);
        }

        // A saved .tgk opens again with its templates and pictures, the pictures listed in their tab.
        [Fact]
        public void GalleryOpensWithItsTemplatesAndPictures()
        {
            DropPageOn(PanelIndex.TAB_TEMPLE);
            DropPageOn(PanelIndex.TAB_PIC_INFO);
            form.traceBookTemple.m_sFileName = path + ".tgk";
            Assert.True(form.traceBookTemple.SaveDocument());

            form.ClearTemplePicSvg();
            Assert.Equal(0, form.toolBox.GetTab((int)PanelIndex.TAB_PIC_INFO).ListV.Items.Count);
            Assert.True(form.traceBookTemple.OpenDocument(path + ".tgk"));
            Assert.Single(form.traceBookTemple.m_templeSvgList);
            Assert.Single(form.traceBookTemple.m_picElementList);
            Assert.Equal(1, form.toolBox.GetTab((int)PanelIndex.TAB_PIC_INFO).ListV.Items.Count);
            Assert.Equal(1, form.m_nPicTotalSvg);
        }
    }

    public class CalculatorTests
    {
        [Fact]
        public void CalculateKeepsPrecedenceAndParentheses()
        {
            Assert.Equal(14f, Calculator.Calculate("2+3*4"));
            Assert.Equal(20f, Calculator.Calculate("(2 + 3) x 4"));
            Assert.Equal(-1.5f, Calculator.Calculate("-(1+2)/2"));
            Assert.Equal(2f, Calculator.Calculate("8/2/2"));
            Assert.Throws<FormatException>(() => Calculator.Calculate("(2+3"));
        }
    }
}
