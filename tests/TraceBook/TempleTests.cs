using System;
using System.IO;
using SVGLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    public class TempleTests
    {
        // A page dropped on the template tab, saved by the gallery, then inserted with File > page template:
        // TraceBookDoc reads what TraceBookTemple writes (same <TraceBookTemple> form and character shift).
        [Fact]
        public void TemplateSavedAsTmkInsertsItsPage()
        {
            string path = Path.Combine(Path.GetTempPath(), "TempleTests_" + Guid.NewGuid().ToString("N") + ".tmk");
            MainForm form = new MainForm();
            try
            {
                TraceBookDoc doc = form.traceBookDoc;
                Assert.True(doc.CreateSvg(0));
                SvgRect rect = doc.m_svg.AddRect(doc.m_parentSvgEle);
                rect.X = "10";
                rect.Y = "20";
                rect.Width = "100";
                rect.Height = "50";
                rect.FinishEleAttr();

                TraceBookTemple temple = form.traceBookTemple;
                Assert.True(temple.CreateTempSvg(0));
                temple.m_sFileName = path;
                temple.m_bTempleIsDirty = true;
                Assert.True(temple.SaveDocument());
                Assert.False(temple.m_bTempleIsDirty);
                Assert.Equal('<' + form.m_nDocEncyptOffset, File.ReadAllText(path)[0]);

                int nPages = doc.m_SvgList.Count;
                Assert.True(doc.OpenPageTempleDocument(path));
                Assert.Equal(nPages + 1, doc.m_SvgList.Count);
                SvgElement copy = ((SvgDoc)doc.m_SvgList[nPages]).GetSvgTopGroup().getChild();
                Assert.IsType<SvgRect>(copy);
                Assert.Null(copy.getNext());

                TraceBookTemple gallery = new TraceBookTemple(form);
                Assert.True(gallery.InsertDocument(path));
                Assert.Single(gallery.m_templeSvgList);
            }
            finally
            {
                form.Dispose();
                File.Delete(path);
            }
        }

        [Fact]
        public void CalculatorKeepsPrecedenceAndParentheses()
        {
            Assert.Equal(14f, Calculator.Calculate("2+3*4"));
            Assert.Equal(20f, Calculator.Calculate("(2 + 3) x 4"));
            Assert.Equal(-1.5f, Calculator.Calculate("-(1+2)/2"));
            Assert.Equal(2f, Calculator.Calculate("8/2/2"));
            Assert.Throws<FormatException>(() => Calculator.Calculate("(2+3"));
        }
    }
}
