/*
 * Exercises the pile-group analysis end to end. Each test clears the shared
 * PileGroupAnalysisDocuments singleton, loads the four-pile sample through InputDataReader and
 * edits loads or pile settings on the document. It then runs CreateInputFile, which writes the
 * model and solves it. Results are checked by parsing gpile.tst and the generated gpile.in, so
 * Open must come before Solve, and Solve before any of the reading helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace BELLATIX.Tests
{
    /// <summary>Analysis > Linear Solve and Non-linear Solve: CreateInputFile and the analysis program.</summary>
    public class AnalysisTests
    {
        /// <summary>
        /// The data folder and the gpile files that the helpers parse are both resolved against the
        /// test binary directory.
        /// </summary>
        private static readonly string Folder = AppContext.BaseDirectory;

        /// <summary>Opens the 4-pile test group (vertical piles 6 ft apart, 40 ft long).</summary>
        private static PileGroupAnalysisDocuments Open()
        {
            // Clearing the singleton makes the next Instance access start from a fresh document,
            // so edits made by an earlier test do not carry into this one.
            PileGroupAnalysisDocuments.Instance = null;
            new InputDataReader(Path.Combine(Folder, "data", "four_piles.bellatix")).ReadInputData();
            return PileGroupAnalysisDocuments.Instance;
        }

        /// <summary>Runs the analysis as graphics_output does; true when it found a solution.</summary>
        private static bool Solve(int solveType)
        {
            // With 0 the gpile.tst file begins with the linear first-order header, and with 1 it
            // begins with the P-delta second-order header, as the tests check.
            PileGroupAnalysisDocuments.Instance.Solve_type = solveType;
            CreateInputFile input = new CreateInputFile();
            input.CreateFile();
            // CreateFile must run first; the result is false when the model has no solution, as in
            // the zero-length test.
            return input.CreateOutputFile();
        }

        /// <summary>Lines of a section of a file, from the line after the header to the first "#".</summary>
        private static string[][] Section(string file, string header)
        {
            // Skip(1) drops the header row itself, and a missing header gives an empty array.
            // Fields split on single spaces, so a doubled space would yield an empty field.
            return File.ReadAllLines(Path.Combine(Folder, file)).SkipWhile(l => l != header).Skip(1)
                .TakeWhile(l => l != "#").Select(l => l.Split(' ')).ToArray();
        }

        /// <summary>Axial force at end 1 of each element of gpile.tst, by element number.</summary>
        private static Dictionary<int, double> AxialForces()
        {
            string[][] lines = Section("gpile.tst", "~COMBINATIONS-FORCES");
            var axial = new Dictionary<int, double>();
            // Each element takes four rows: the element number is field 0 of its first row, and
            // the end-1 axial force is field 2 of its third row. Rows 0–3 hold element 1 and rows
            // 4–7 hold element 2.
            for (int i = 0; i < lines.Length; i += 4) axial[int.Parse(lines[i][0])] = double.Parse(lines[i + 2][2]);
            return axial;
        }

        private static double[] Displacement(int node)
        {
            // Returns the fields after the node number in that node's row; First throws if the
            // node is absent.
            return Section("gpile.tst", "~COMBINATIONS-DISPLACEMENTS").First(l => l[0] == node.ToString()).Skip(1).Select(double.Parse).ToArray();
        }

        [Fact]
        public void LinearSolveSharesAVerticalLoadEquallyAndCarriesItInTheSoil()
        {
            PileGroupAnalysisDocuments doc = Open();
            double load = doc.pile.forces[1];
            Assert.True(Solve(0));

            Assert.Equal("~LINEAR FIRST-ORDER", File.ReadLines(Path.Combine(Folder, "gpile.tst")).First());
            Dictionary<int, double> n = AxialForces();
            // The sample gives each of the 4 piles 44 elements.
            Assert.Equal(4 * 44, n.Count);
            double soil = 0;
            for (int pile = 0; pile < 4; pile++)
            {
                // Numbering is 1-based per pile: pile 0 starts at element 1 and pile 1 at element
                // 45.
                int first = 1 + 44 * pile;
                // the cap hands each head a quarter of the load: the top shaft element and the
                // skin spring at the head take it between them, in compression
                Assert.Equal(load / 4, n[first] + n[first + 12], 3);
                // A negative axial force means compression here.
                Assert.True(n[first] < 0);
                // For pile 0 the springs at elements 13, 16, … 43 and the last element, 44, are
                // summed; over all piles they must carry the whole load.
                for (int station = 0; station < 11; station++) soil += n[first + 12 + 3 * station];
                soil += n[first + 43];
            }
            Assert.Equal(load, soil, 3);
        }

        [Fact]
        public void NonLinearSolveYieldsSpringsAndMovesFurther()
        {
            PileGroupAnalysisDocuments doc = Open();
            // The lateral load is set large enough that the test expects some springs to reach
            // their limits.
            doc.pile.forces[0] = 100000;
            Assert.True(Solve(0));
            // The linear result is taken now, because the next Solve overwrites gpile.tst.
            double linear = Displacement(3)[0];

            Assert.True(Solve(1));
            Assert.Equal("~P-DELTA SECOND-ORDER", File.ReadLines(Path.Combine(Folder, "gpile.tst")).First());
            // Maps each property number to its values from field 2 on; p[1] and p[3] act as the
            // compressive and tensile bounds below.
            Dictionary<int, double[]> props = Section("gpile.in", "~PROP").ToDictionary(l => int.Parse(l[0]), l => l.Skip(2).Select(double.Parse).ToArray());
            Dictionary<int, double> n = AxialForces();
            int yielded = 0;
            // Only elements of type 8 are checked, and field 4 holds their property number.
            foreach (string[] e in Section("gpile.in", "~ELEM").Where(l => l[1] == "8"))
            {
                double[] p = props[int.Parse(e[4])];
                double force = n[int.Parse(e[0])];
                // The relative 1e-9 slack, plus an absolute 1e-9 on the upper side, lets round-off
                // pass when a limit is zero or exactly reached.
                Assert.InRange(force, -p[1] * (1 + 1e-9), p[3] * (1 + 1e-9) + 1e-9);
                // A force within one part in a million of either bound counts as yielded.
                if (force >= p[3] * (1 - 1e-6) || force <= -p[1] * (1 - 1e-6)) yielded++;
            }
            Assert.True(yielded > 0);
            Assert.True(Displacement(3)[0] > linear);
        }

        [Fact]
        public void PileFixedAtTopTurnsWithTheCap()
        {
            PileGroupAnalysisDocuments doc = Open();
            doc.pile.forces[0] = 20000;
            doc.pile.fixed_top = "Y";
            Assert.True(Solve(0));
            // With a fixed top, nodes 2 and 3 must share every entry from index 3 on.
            Assert.Equal(Displacement(2)[3..], Displacement(3)[3..]);

            doc.pile.fixed_top = "N";
            Assert.True(Solve(0));
            // With the top free, entry 5 of the two nodes must differ to 6 decimal places.
            Assert.NotEqual(Displacement(2)[5], Displacement(3)[5], 6);
        }

        [Fact]
        public void ModelWithoutSolutionIsReported()
        {
            PileGroupAnalysisDocuments doc = Open();
            for (int i = 0; i < 4; i++) doc.pile.pile_length[i] = 0;
            Assert.False(Solve(0));
            // A failed run must leave no gpile.tst behind.
            Assert.False(File.Exists(Path.Combine(Folder, "gpile.tst")));
        }
    }
}
