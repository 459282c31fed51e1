/*
 * Checks DXF output. The first test loads the four-pile sample, zeroes one pile's length, draws
 * pile_plot into a DXF graphics instance and parses the file as group-code and value line pairs.
 * The second drives the DXF writer directly with degenerate shapes. It runs each call on a task
 * with a time limit, so a loop that never ends fails the test rather than hanging it.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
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

            // The plan is drawn between DXFInstance and InstanceNull, and the file is read only
            // after InstanceNull.
            BELLATIXGraphicsST.DXFInstance(file);
            new Solve_Lsetup().pile_plot();
            BELLATIXGraphicsST.InstanceNull();

            string[] lines = File.ReadAllLines(file);
            var records = new List<string>();
            var texts = new List<string>();
            // Code 0 names a record type and code 1 carries text, so each pair is sorted by its
            // code line.
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (lines[i] == "0") records.Add(lines[i + 1]);
                if (lines[i] == "1") texts.Add(lines[i + 1]);
            }
            Assert.Equal(new[] { "SECTION", "ENDSEC", "EOF" }, new[] { records[0], records[^2], records[^1] });
            // lines[3] is the value after the first section's name code, so the first section must
            // be ENTITIES.
            Assert.Equal("ENTITIES", lines[3]);
            Assert.Contains("LINE", records);
            Assert.Contains("Pile Data", texts);
            Assert.Contains("1", texts);
            Assert.Contains("2", texts);
            Assert.Contains("3", texts);
            // Pile 4 has zero length, so its number must not be labelled.
            Assert.DoesNotContain("4", texts);
        }

        [Fact]
        public void ZeroSweepArcAndFlatAxesFinish()
        {
            string file = Path.Combine(Path.GetTempPath(), "shapes.dxf");
            EvnoDor.DXF dxf = new EvnoDor.DXF(file);
            int h = 0, v = 0;
            // opnwk and calc_sc set up the drawing before any shape is drawn, and clswk ends it.
            dxf.opnwk(ref h, ref v);
            dxf.calc_sc(-2, -2, 2, 2);

            // A zero sweep from angle zero is a full circle; flat axes draw their x ticks only.
            Assert.True(Task.Run(() => dxf.arc(0, 0, 0, 0, 1, 255, 0, 0, 0)).Wait(10000), "arc did not finish");
            Assert.True(Task.Run(() => dxf.axes(-2, 0, 2, 0)).Wait(10000), "axes did not finish");
            dxf.clswk();

            // More than 100 LINE records show that the full circle and the ticks were drawn as
            // segments.
            Assert.True(System.Array.FindAll(File.ReadAllLines(file), line => line == "LINE").Length > 100);
        }
    }
}
