using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BELLATIX.Tests
{
    /// <summary>Analysis > DXF File: pile_plot drawn through the DXF writer.</summary>
    public class DxfExportTests
    {
        [Fact]
        public void PlanIsExportedAsDxfWithoutPilesThatHaveNoLength()
        {
            PileGroupAnalysisDocuments.Instance = null;
            new InputDataReader(Path.Combine(System.AppContext.BaseDirectory, "data", "four_piles.bellatix")).ReadInputData();
            PileGroupAnalysisDocuments.Instance.pile.pile_length[3] = 0;
            string file = Path.Combine(Path.GetTempPath(), "plan.dxf");

            BELLATIXGraphicsST.DFXInstance(file);
            new Solve_Lsetup().pile_plot();
            BELLATIXGraphicsST.InstanceNull();

            string[] lines = File.ReadAllLines(file);
            var records = new List<string>();
            var texts = new List<string>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (lines[i] == "0") records.Add(lines[i + 1]);
                if (lines[i] == "1") texts.Add(lines[i + 1]);
            }
            Assert.Equal(new[] { "SECTION", "ENDSEC", "EOF" }, new[] { records[0], records[^2], records[^1] });
            Assert.Equal("ENTITIES", lines[3]);
            Assert.Contains("LINE", records);
            Assert.Contains("Pile Data", texts);
            Assert.Contains("1", texts);
            Assert.Contains("2", texts);
            Assert.Contains("3", texts);
            Assert.DoesNotContain("4", texts);
        }
    }
}
