using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace BELLATIX
{
    /// <summary>
    /// Builds the analysis model of the current document with Solve_Lsetup, writes it as gpile.in
    /// and runs the analysis program on it, which writes gpile.tst. Both files are in the program
    /// folder, where PrintReport reads them. Numbers are written in the current culture, fields are
    /// separated by one space and no line is empty, as Utils.TstRead_2d reads them.
    /// </summary>
    public class CreateInputFile
    {
        private readonly string m_Folder = AppContext.BaseDirectory;
        private PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;

        public CreateInputFile()
        {
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
        }

        public void CreateFile()
        {
            Solve_Lsetup model = new Solve_Lsetup();
            model.lsetup(m_PileGroupAnalysisDocuments.Solve_type);

            using (StreamWriter w = new StreamWriter(Path.Combine(m_Folder, "gpile.in")))
            {
                w.WriteLine("~OPTIONS");
                w.WriteLine(Line(model.stopt.anatype, model.stopt.pdcycle, model.stopt.pdtol));
                w.WriteLine("#");
                w.WriteLine("~NODE");
                foreach (var n in model.nodes)
                {
                    w.WriteLine(Line(n.Key, n.Value.active, n.Value.xyz[0], n.Value.xyz[1], n.Value.xyz[2]) + " "
                        + Line(n.Value.code.Cast<object>().ToArray()) + " " + Line(n.Value.ang[0], n.Value.ang[1], n.Value.ang[2]));
                }
                w.WriteLine("#");
                w.WriteLine("~MAT");
                foreach (var m in model.mats)
                {
                    w.WriteLine(Line(m.Key, m.Value.modulus, m.Value.poisson));
                }
                w.WriteLine("#");
                w.WriteLine("~PROP");
                foreach (var p in model.props)
                {
                    w.WriteLine(Line(p.Key, p.Value.group, p.Value.prop[0], p.Value.prop[1], p.Value.prop[2], p.Value.prop[3], p.Value.prop[4]));
                }
                w.WriteLine("#");
                // One line per element in number order: elem group n1 n2 prop mat gamma.
                w.WriteLine("~ELEM");
                foreach (var e in model.elems)
                {
                    int[] nodes = e.Value.group == 1 ? e.Value.grp.group1.nodes : e.Value.grp.group1_9.nodes;
                    w.WriteLine(Line(e.Key, e.Value.group, nodes[0], nodes[1], e.Value.prop_id, e.Value.mat_id, e.Value.grp.group1.gamma));
                }
                w.WriteLine("#");
                w.WriteLine("~LOAD");
                w.WriteLine(model.loads.list.Trim('(', ')') + " " + Line(model.loads.forces.Cast<object>().ToArray()));
                w.WriteLine("#");
            }
        }

        /// <summary>
        /// Runs the analysis program on gpile.in; true only when it wrote a solution to gpile.tst.
        /// </summary>
        public bool CreateOutputFile()
        {
            string tst = Path.Combine(m_Folder, "gpile.tst");
            try
            {
                File.Delete(tst);
                ProcessStartInfo start = new ProcessStartInfo(Path.Combine(m_Folder, OperatingSystem.IsWindows() ? "gpile.exe" : "gpile"), "gpile.in");
                start.WorkingDirectory = m_Folder;
                start.UseShellExecute = false;
                start.CreateNoWindow = true;
                using (Process solver = Process.Start(start))
                {
                    solver.WaitForExit();
                    return solver.ExitCode == 0 && File.Exists(tst);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Line(params object[] values)
        {
            return string.Join(" ", values.Select(v => v is double d ? d.ToString("R") : v.ToString()));
        }
    }
}
