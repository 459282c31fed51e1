/*
 * Round-trip and parsing tests for the .bellatix text format. One test sets every field of a fresh
 * document, writes it and reads it into a second fresh document, then compares each value. Others
 * feed small hand-written files to the reader, or check that closing a writer that never opened a
 * file does not throw.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BELLATIX.Tests
{
    /// <summary>File > Open and File > Save: InputDataWriter and InputDataReader.</summary>
    public class OpenSaveTests
    {
        [Fact]
        public void SavedDocumentOpensWithEveryValue()
        {
            PileGroupAnalysisDocuments.Instance = null;
            PileGroupAnalysisDocuments doc = PileGroupAnalysisDocuments.Instance;
            // Eighteen unit codes are set, and only the first 18 entries are compared after
            // reading.
            short[] units = { 4, 12, 10, 15, 9, 3, 8, 2, 11, 20, 0, 1, 13, 21, 4, 7, 3, 19 };
            Array.Copy(units, doc.Com.units, units.Length);
            pile_data p = doc.pile;
            p.numpiles = 3;
            p.fixed_top = "Y";
            p.fixed_bot = "N";
            p.pile_width = 14.5; p.pile_depth = 12.25; p.pile_perimeter = 53.5; p.pile_area = 177.625; p.area_point = 180.1;
            p.pile_emod = 29000000; p.pile_ix = 1234.5; p.pile_iy = 987.25; p.pile_j = 2000.125;
            p.vert_reduct_fact = 1.5; p.lateral_reduct_fact = 2.25;
            p.force_cg[0] = 36.5; p.force_cg[1] = 12; p.force_cg[2] = 30.25;
            // The forces run from -1000.5 to -6003, so signs and fractions both round-trip.
            for (int i = 0; i < 6; i++) p.forces[i] = -1000.5 * (i + 1);
            p.As = 10.5; p.Bs = 50.25; p.Expo = 0.75; p.xmax = 1.25; p.point_submod = 500.5;
            for (int i = 0; i < 10; i++) { p.shear_transfer[i] = 5 + i; p.slip[i] = 0.1 * (i + 1); }
            p.jobID = "Bridge 7"; p.pileID = "Pier 2"; p.jobdiscription = "Abutment group"; p.designedBy = "R. Engineer";
            for (int i = 0; i < 3; i++)
            {
                // pile_xyz is indexed by coordinate first, then by pile.
                p.pile_xyz[0, i] = 10.5 * i; p.pile_xyz[1, i] = 2.25 * i; p.pile_xyz[2, i] = 30.75 * i;
                p.pile_length[i] = 480 + i; p.pile_alpha[i] = 0.125 * i; p.pile_batter[i] = 0.2 * i;
            }
            string file = Path.Combine(Path.GetTempPath(), "roundtrip.bellatix");
            Assert.True(new InputDataWriter(file).WriteInputData());

            // Resetting the singleton ensures the values checked below come from the file, not
            // from the written document.
            PileGroupAnalysisDocuments.Instance = null;
            PileGroupAnalysisDocuments read = PileGroupAnalysisDocuments.Instance;
            Assert.True(new InputDataReader(file).ReadInputData());

            Assert.Equal(units, read.Com.units[..18]);
            pile_data r = read.pile;
            Assert.Equal((3, "Y", "N"), (r.numpiles, r.fixed_top, r.fixed_bot));
            Assert.Equal(new[] { 14.5, 12.25, 53.5, 177.625, 180.1, 29000000, 1234.5, 987.25, 2000.125, 1.5, 2.25 },
                new[] { r.pile_width, r.pile_depth, r.pile_perimeter, r.pile_area, r.area_point, r.pile_emod, r.pile_ix, r.pile_iy, r.pile_j, r.vert_reduct_fact, r.lateral_reduct_fact });
            Assert.Equal(p.force_cg, r.force_cg);
            Assert.Equal(p.forces, r.forces);
            Assert.Equal(new[] { 10.5, 50.25, 0.75, 1.25, 500.5 }, new[] { r.As, r.Bs, r.Expo, r.xmax, r.point_submod });
            Assert.Equal(p.shear_transfer, r.shear_transfer);
            Assert.Equal(p.slip, r.slip);
            Assert.Equal(("Bridge 7", "Pier 2", "Abutment group", "R. Engineer"), (r.jobID, r.pileID, r.jobdiscription, r.designedBy));
            Assert.Equal(p.pile_xyz, r.pile_xyz);
            Assert.Equal(p.pile_length, r.pile_length);
            Assert.Equal(p.pile_alpha, r.pile_alpha);
            Assert.Equal(p.pile_batter, r.pile_batter);
        }

        [Fact]
        public void PileInformationMaximaAreRead()
        {
            PileGroupAnalysisDocuments.Instance = null;
            string file = Path.Combine(Path.GetTempPath(), "maxima.bellatix");
            // A file holding only the pile information section must still read, with its maxima
            // landing on the document.
            File.WriteAllLines(file, new[] { "*****PILE INFORMATION*****", "No of Piles = 2", "MaxX = 120", "MaxY = 5", "MaxZ = 60" });
            Assert.True(new InputDataReader(file).ReadInputData());
            PileGroupAnalysisDocuments doc = PileGroupAnalysisDocuments.Instance;
            Assert.Equal((2, 120.0, 5.0, 60.0), (doc.pile.numpiles, doc.maxx, doc.maxy, doc.maxz));
        }

        [Fact]
        public void ClosingWhenNoFileIsOpenDoesNothing()
        {
            string file = Path.Combine(Path.GetTempPath(), "closed.bellatix");
            // The test passes if none of these dispose and close calls throws, including repeats
            // on an unopened writer.
            new InputData<string>(file).Dispose();
            InputDataWriter writer = new InputDataWriter(file);
            writer.Dispose();
            writer.close();
            writer.Dispose();
        }

        [Fact]
        public void UnknownUnitSymbolIsRefused()
        {
            PileGroupAnalysisDocuments.Instance = null;
            string file = Path.Combine(Path.GetTempPath(), "badunit.bellatix");
            File.WriteAllLines(file, new[] { "*****UNITS*****", "Length Units = Ft", "Force Units = furlong" });
            // An unrecognised unit symbol stops the read with a plain Exception carrying this
            // message.
            Exception e = Assert.Throws<Exception>(() => new InputDataReader(file).ReadInputData());
            Assert.Equal("Unit Section not in correct format", e.Message);
        }
    }
}
