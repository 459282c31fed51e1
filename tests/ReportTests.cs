/*
 * Writes a short report through CFnPrint into RtfFilePath, named after ProjectName. It then checks
 * the RTF header, the page heading, the escaping of special characters and brace balance.
 */
using System.IO;
using Xunit;

namespace BELLATIX.Tests
{
    /// <summary>The report writer that PrintReport writes through.</summary>
    public class ReportTests
    {
        [Fact]
        public void ReportIsWrittenAsRtfInTheProjectFolder()
        {
            PileGroupAnalysisDocuments.Instance = null;
            PileGroupAnalysisDocuments.Instance.ProjectName = "Bridge";
            PileGroupAnalysisDocuments.RtfFilePath = Directory.CreateTempSubdirectory().FullName;

            CFnPrint report = CFnPrint.Create();
            report.WriteRTF();
            // This page call is expected to emit the results heading and entry 123 of Cescns.scns.
            report.fnpage(121, 2, 1, 1);
            report.fnprint("a {b} c:\\d\n");
            report.EndRTF();
            report.fclose();

            string rtf = File.ReadAllText(Path.Combine(PileGroupAnalysisDocuments.RtfFilePath, "Bridge.rtf"));
            Assert.StartsWith("{\\rtf1", rtf);
            Assert.Contains("A N A L Y S I S     R E S U L T S\\par", rtf);
            Assert.Contains(Cescns.scns[123] + "\\par", rtf);
            // Braces and backslashes gain a backslash, and the newline becomes \par.
            Assert.Contains("a \\{b\\} c:\\\\d\\par", rtf);
            Assert.EndsWith("}\n", rtf);
            // Each split's length minus one counts occurrences, so the differences count unescaped
            // opening and closing braces, which must match.
            Assert.Equal(rtf.Split('{').Length - rtf.Split("\\{").Length, rtf.Split('}').Length - rtf.Split("\\}").Length);
        }
    }
}
