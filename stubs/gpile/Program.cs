// Stand-in for the outside structural analysis program that Pile Group Analysis runs on gpile.in.
// It is a small working replacement, not that program: a linear (anatype 1) or P-delta second-order
// (anatype 2) analysis of 3D frame elements (group 1) and axial springs (groups 3 and 8), solved
// with CSparse. It writes gpile.tst beside gpile.in and exits with 0 when it found a solution;
// a singular system or no convergence writes no gpile.tst and exits with 1.
//
// Local axes of a frame element: x runs from n1 to n2. For a member that is not vertical, z0 is
// x cross global Y (Y is vertical) and y0 = z0 cross x; for a vertical member y0 is global X and
// z0 = x cross y0. The roll angle gamma turns y0 and z0 about x. prop[1] (Ix) is the moment of
// inertia for bending about local z, prop[2] (Iy) for bending about local y.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSparse.Double.Factorization;
using CSparse.Storage;

namespace GPile
{
    class Node
    {
        public int active;
        public double[] xyz = new double[3];
        public int[] code = new int[6];
        public double[,] rot;
        /// <summary>Each global degree of freedom as a sum of coefficient times unknown.</summary>
        public List<(int q, double c)>[] dof = new List<(int q, double c)>[6];
    }

    class Element
    {
        public int number, group, n1, n2, prop, mat;
        public double gamma, axial;
    }

    public static class Program
    {
        static readonly SortedDictionary<int, Node> nodes = new SortedDictionary<int, Node>();
        static readonly List<Element> elems = new List<Element>();
        static readonly Dictionary<int, double[]> mats = new Dictionary<int, double[]>();
        static readonly Dictionary<int, double[]> props = new Dictionary<int, double[]>();
        static readonly List<(int node, double[] f)> loads = new List<(int node, double[] f)>();
        static int anatype = 1, pdcycle = 1;
        static double pdtol;
        static int unknowns;

        public static int Main(string[] args)
        {
            string input = Path.GetFullPath(args.Length > 0 ? args[0] : "gpile.in");
            string output = Path.Combine(Path.GetDirectoryName(input), "gpile.tst");
            File.Delete(output);
            Read(input);
            double[] q = Solve();
            if (q == null)
            {
                Console.Error.WriteLine("No solution found.");
                return 1;
            }
            Write(output, q);
            return 0;
        }

        static double D(string s) { return double.Parse(s); }

        static void Read(string file)
        {
            string section = "";
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.StartsWith("~")) { section = line; continue; }
                if (line.StartsWith("#")) { section = ""; continue; }
                string[] f = line.Split(' ');
                switch (section)
                {
                    case "~OPTIONS":
                        anatype = int.Parse(f[0]); pdcycle = int.Parse(f[1]); pdtol = D(f[2]);
                        break;
                    case "~NODE":
                        Node n = new Node { active = int.Parse(f[1]) };
                        for (int i = 0; i < 3; i++) n.xyz[i] = D(f[2 + i]);
                        for (int i = 0; i < 6; i++) n.code[i] = int.Parse(f[5 + i]);
                        n.rot = Trans3d(D(f[11]), D(f[12]));
                        nodes[int.Parse(f[0])] = n;
                        break;
                    case "~MAT":
                        mats[int.Parse(f[0])] = new[] { D(f[1]), D(f[2]) };
                        break;
                    case "~PROP":
                        props[int.Parse(f[0])] = f.Skip(2).Select(D).ToArray();
                        break;
                    case "~ELEM":
                        elems.Add(new Element { number = int.Parse(f[0]), group = int.Parse(f[1]), n1 = int.Parse(f[2]), n2 = int.Parse(f[3]), prop = int.Parse(f[4]), mat = int.Parse(f[5]), gamma = D(f[6]) });
                        break;
                    case "~LOAD":
                        loads.Add((int.Parse(f[0]), f.Skip(1).Take(6).Select(D).ToArray()));
                        break;
                }
            }
        }

        /// <summary>The rows of trans3d(alpha, beta, 0): the node's own axes in global terms.</summary>
        static double[,] Trans3d(double alpha, double beta)
        {
            double ca = Math.Cos(alpha), sa = Math.Sin(alpha), cb = Math.Cos(beta), sb = Math.Sin(beta);
            return new double[,] { { ca, 0, -sa }, { sa * sb, cb, ca * sb }, { sa * cb, -sb, ca * cb } };
        }

        /// <summary>
        /// Numbers the unknowns and writes each node's global degrees of freedom in terms of them:
        /// code 0 free, 1 restrained, 2 tied to the rigid-body motion of node 2, all in the node's
        /// own axes. Node 2 is numbered first, as the others may refer to it.
        /// </summary>
        static void Number()
        {
            unknowns = 0;
            IEnumerable<int> order = nodes.Keys.Where(k => k == 2).Concat(nodes.Keys.Where(k => k != 2));
            foreach (int key in order)
            {
                Node n = nodes[key];
                if (n.active < 1) continue;
                var local = new List<(int q, double c)>[6];
                for (int k = 0; k < 6; k++)
                {
                    local[k] = new List<(int q, double c)>();
                    if (n.code[k] == 0)
                    {
                        local[k].Add((unknowns++, 1.0));
                    }
                    else if (n.code[k] == 2 && key != 2)
                    {
                        Node cap = nodes[2];
                        double[] axis = { n.rot[k % 3, 0], n.rot[k % 3, 1], n.rot[k % 3, 2] };
                        double[] coef = new double[6];
                        if (k < 3)
                        {
                            // axis . (u2 + theta2 x d) = axis . u2 + theta2 . (d x axis)
                            double[] d = { n.xyz[0] - cap.xyz[0], n.xyz[1] - cap.xyz[1], n.xyz[2] - cap.xyz[2] };
                            double[] dxa = Cross(d, axis);
                            for (int j = 0; j < 3; j++) { coef[j] = axis[j]; coef[3 + j] = dxa[j]; }
                        }
                        else
                        {
                            for (int j = 0; j < 3; j++) coef[3 + j] = axis[j];
                        }
                        for (int j = 0; j < 6; j++)
                            if (coef[j] != 0) foreach (var t in cap.dof[j]) local[k].Add((t.q, t.c * coef[j]));
                    }
                }
                for (int c = 0; c < 6; c++)
                {
                    n.dof[c] = new List<(int q, double c)>();
                    int b = c < 3 ? 0 : 3;
                    for (int k = 0; k < 3; k++)
                    {
                        double r = n.rot[k, c - b];
                        if (r != 0) foreach (var t in local[b + k]) n.dof[c].Add((t.q, t.c * r));
                    }
                }
            }
        }

        static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }

        static double[] Sub(double[] a, double[] b) { return new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] }; }

        static double Norm(double[] a) { return Math.Sqrt(a[0] * a[0] + a[1] * a[1] + a[2] * a[2]); }

        static double[] Unit(double[] a) { double l = Norm(a); return new[] { a[0] / l, a[1] / l, a[2] / l }; }

        /// <summary>Rows: the element's local x, y and z axes in global terms.</summary>
        static double[,] Axes(Element e)
        {
            double[] x = Unit(Sub(nodes[e.n2].xyz, nodes[e.n1].xyz));
            double[] y0, z0;
            if (Math.Abs(x[1]) > 0.999)
            {
                y0 = new double[] { 1, 0, 0 };
                z0 = Unit(Cross(x, y0));
                y0 = Cross(z0, x);
            }
            else
            {
                z0 = Unit(Cross(x, new double[] { 0, 1, 0 }));
                y0 = Cross(z0, x);
            }
            double c = Math.Cos(e.gamma), s = Math.Sin(e.gamma);
            var r = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                r[0, i] = x[i];
                r[1, i] = c * y0[i] + s * z0[i];
                r[2, i] = -s * y0[i] + c * z0[i];
            }
            return r;
        }

        static double Length(Element e) { return Norm(Sub(nodes[e.n2].xyz, nodes[e.n1].xyz)); }

        /// <summary>The local 12 x 12 stiffness of a frame element, with the geometric stiffness of
        /// its axial force (tension positive) when that force is given.</summary>
        static double[,] FrameLocal(Element e, double axial)
        {
            double[] p = props[e.prop];
            double E = mats[e.mat][0], G = E / (2 * (1 + mats[e.mat][1])), L = Length(e);
            double A = p[0], Iz = p[1], Iy = p[2], J = p[3];
            var k = new double[12, 12];
            void Set(int i, int j, double v) { k[i, j] += v; if (i != j) k[j, i] += v; }
            Set(0, 0, E * A / L); Set(6, 6, E * A / L); Set(0, 6, -E * A / L);
            Set(3, 3, G * J / L); Set(9, 9, G * J / L); Set(3, 9, -G * J / L);
            // bending in the local x-y plane (v, rotation about z) and x-z plane (w, rotation about y)
            Bend(Set, 1, 5, 7, 11, E * Iz, L, 1);
            Bend(Set, 2, 4, 8, 10, E * Iy, L, -1);
            if (axial != 0)
            {
                double P = axial / L;
                Geo(Set, 1, 5, 7, 11, P, L, 1);
                Geo(Set, 2, 4, 8, 10, P, L, -1);
            }
            return k;
        }

        static void Bend(Action<int, int, double> set, int v1, int r1, int v2, int r2, double EI, double L, int s)
        {
            set(v1, v1, 12 * EI / (L * L * L)); set(v2, v2, 12 * EI / (L * L * L)); set(v1, v2, -12 * EI / (L * L * L));
            set(v1, r1, s * 6 * EI / (L * L)); set(v1, r2, s * 6 * EI / (L * L));
            set(v2, r1, -s * 6 * EI / (L * L)); set(v2, r2, -s * 6 * EI / (L * L));
            set(r1, r1, 4 * EI / L); set(r2, r2, 4 * EI / L); set(r1, r2, 2 * EI / L);
        }

        static void Geo(Action<int, int, double> set, int v1, int r1, int v2, int r2, double P, double L, int s)
        {
            set(v1, v1, P * 6 / 5); set(v2, v2, P * 6 / 5); set(v1, v2, -P * 6 / 5);
            set(v1, r1, s * P * L / 10); set(v1, r2, s * P * L / 10);
            set(v2, r1, -s * P * L / 10); set(v2, r2, -s * P * L / 10);
            set(r1, r1, P * 2 * L * L / 15); set(r2, r2, P * 2 * L * L / 15); set(r1, r2, -P * L * L / 30);
        }

        /// <summary>The element's 12 displacements in its local axes.</summary>
        static double[] LocalDisplacements(Element e, double[,] r, double[] q)
        {
            double[] g = new double[12];
            for (int c = 0; c < 12; c++)
                foreach (var t in nodes[c < 6 ? e.n1 : e.n2].dof[c % 6]) g[c] += t.c * q[t.q];
            double[] l = new double[12];
            for (int b = 0; b < 12; b += 3)
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++) l[b + i] += r[i, j] * g[b + j];
            return l;
        }

        /// <summary>Axial spring: stiffness E A / L; in group 8 the force is capped at prop[3] in
        /// tension and prop[1] in compression when the analysis is non-linear.</summary>
        static double SpringForce(Element e, double[] q, out double stiffness)
        {
            double[] p = props[e.prop];
            stiffness = mats[e.mat][0] * p[0] / Length(e);
            if (q == null) return 0;
            double[] u = LocalDisplacements(e, Axes(e), q);
            double stretch = u[6] - u[0];
            double force = stiffness * stretch;
            if (e.group == 8 && anatype == 2)
            {
                force = Math.Min(force, p[3]);
                force = Math.Max(force, -p[1]);
                if (stretch != 0) stiffness = force / stretch;
            }
            return force;
        }

        /// <summary>The element stiffness in global axes for the state q (null: the first cycle).</summary>
        static double[,] GlobalStiffness(Element e, double[] q)
        {
            double[,] r = Axes(e);
            double[,] k;
            if (e.group == 1)
            {
                k = FrameLocal(e, anatype == 2 ? e.axial : 0);
            }
            else
            {
                SpringForce(e, q, out double ks);
                k = new double[12, 12];
                k[0, 0] = k[6, 6] = ks;
                k[0, 6] = k[6, 0] = -ks;
            }
            var kg = new double[12, 12];
            for (int i = 0; i < 12; i++)
                for (int j = 0; j < 12; j++)
                {
                    double sum = 0;
                    int bi = i / 3 * 3, bj = j / 3 * 3;
                    for (int a = 0; a < 3; a++)
                        for (int b = 0; b < 3; b++) sum += r[a, i - bi] * k[bi + a, bj + b] * r[b, j - bj];
                    kg[i, j] = sum;
                }
            return kg;
        }

        /// <summary>Section forces at both ends in local axes (N, T, Vy, Vz, My, Mz), tension
        /// positive; null q gives none.</summary>
        static double[] EndForces(Element e, double[] q)
        {
            double[] f = new double[12];
            if (e.group == 1)
            {
                double[,] k = FrameLocal(e, anatype == 2 ? e.axial : 0);
                double[] u = LocalDisplacements(e, Axes(e), q);
                for (int i = 0; i < 12; i++)
                    for (int j = 0; j < 12; j++) f[i] += k[i, j] * u[j];
            }
            else
            {
                double n = SpringForce(e, q, out _);
                f[0] = -n;
                f[6] = n;
            }
            // end 1 carries the negative of the force on the element, end 2 the force itself
            return new[] { -f[0], -f[3], -f[1], -f[2], -f[4], -f[5], f[6], f[9], f[7], f[8], f[10], f[11] };
        }

        static double[] SolveOnce(double[] previous)
        {
            var C = new CoordinateStorage<double>(unknowns, unknowns, elems.Count * 144);
            foreach (Element e in elems)
            {
                double[,] k = GlobalStiffness(e, previous);
                for (int i = 0; i < 12; i++)
                    foreach (var ti in nodes[i < 6 ? e.n1 : e.n2].dof[i % 6])
                        for (int j = 0; j < 12; j++)
                            if (k[i, j] != 0)
                                foreach (var tj in nodes[j < 6 ? e.n1 : e.n2].dof[j % 6])
                                    C.At(ti.q, tj.q, ti.c * k[i, j] * tj.c);
            }
            double[] F = new double[unknowns];
            foreach (var load in loads)
                for (int c = 0; c < 6; c++)
                    foreach (var t in nodes[load.node].dof[c]) F[t.q] += t.c * load.f[c];
            var K = CompressedColumnStorage<double>.OfIndexed(C);
            double[] q = new double[unknowns];
            try
            {
                SparseLU.Create(K, CSparse.ColumnOrdering.MinimumDegreeAtPlusA, 1.0).Solve(F, q);
            }
            catch (Exception)
            {
                return null;
            }
            // a singular system shows as numbers that are not finite or do not solve it
            double[] r = new double[unknowns];
            K.Multiply(q, r);
            double scale = F.Select(Math.Abs).DefaultIfEmpty(0).Max();
            for (int i = 0; i < unknowns; i++)
                if (!double.IsFinite(q[i]) || Math.Abs(r[i] - F[i]) > 1e-6 * Math.Max(scale, 1e-30)) return null;
            return q;
        }

        static double[] Solve()
        {
            Number();
            if (unknowns == 0) return null;
            double[] q = SolveOnce(null);
            if (anatype != 2 || q == null) return q;
            for (int cycle = 1; cycle < pdcycle; cycle++)
            {
                foreach (Element e in elems.Where(e => e.group == 1)) e.axial = EndForces(e, q)[6];
                double[] next = SolveOnce(q);
                if (next == null) return null;
                double change = 0, largest = 0;
                for (int i = 0; i < unknowns; i++)
                {
                    change = Math.Max(change, Math.Abs(next[i] - q[i]));
                    largest = Math.Max(largest, Math.Abs(next[i]));
                }
                q = next;
                if (change <= pdtol * largest) return q;
            }
            return null;
        }

        static string R(double v) { return v.ToString("R"); }

        static void Write(string file, double[] q)
        {
            string title = anatype == 2 ? "~P-DELTA SECOND-ORDER" : "~LINEAR FIRST-ORDER";
            using (StreamWriter w = new StreamWriter(file))
            {
                w.WriteLine(title);
                w.WriteLine("~COMBINATIONS-FORCES");
                foreach (Element e in elems)
                {
                    double[] s = EndForces(e, q);
                    w.WriteLine(e.number);
                    w.WriteLine("COMB 1");
                    w.WriteLine(string.Join(" ", e.number, e.n1, R(s[0]), R(s[1]), R(s[2]), R(s[5]), 0, 0, R(s[3]), R(s[4])));
                    w.WriteLine(string.Join(" ", e.n2, R(s[6]), R(s[7]), R(s[8]), R(s[11]), 0, 0, R(s[9]), R(s[10])));
                }
                w.WriteLine("#");
                w.WriteLine("#");
                w.WriteLine(title);
                w.WriteLine("~COMBINATIONS-DISPLACEMENTS");
                w.WriteLine("NODE DX DY DZ RX RY RZ");
                int last = nodes.Keys.Max();
                for (int key = 2; key <= last; key++)
                {
                    double[] u = new double[6];
                    if (nodes.TryGetValue(key, out Node n) && n.active > 0)
                        for (int c = 0; c < 6; c++)
                            foreach (var t in n.dof[c]) u[c] += t.c * q[t.q];
                    w.WriteLine(key + " " + string.Join(" ", u.Select(R)));
                    w.WriteLine(key < last ? "-" : "#");
                }
            }
        }
    }
}
