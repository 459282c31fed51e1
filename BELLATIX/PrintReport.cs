/*
 * Writes the pile group report through a CFnPrint writer and opens the finished .rtf file with the
 * shell. print_output first walks every pile to build its rotation matrix r and find the group's
 * height, from the highest pile top to the lowest tip. It prints the input sections under fnpage
 * reservations. It then reads results from gpile.tst and element data from gpile.in to print one
 * row per pile with a length, while four running totals build a closing vertical equilibrium
 * check. Inputs, unit factors and the scratch values beta and r sit on the shared
 * PileGroupAnalysisDocuments instance; WriteRTF must precede all printing, and EndRTF and fclose
 * must precede opening the file.
 */
namespace BELLATIX
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using Microsoft.DirectX;

    public class PrintReport
    {
        /// <summary>
        /// Shared singleton that supplies the pile inputs, solve type, unit factors and labels;
        /// print_output also writes beta and r on it as scratch values, which are left holding
        /// values for the last pile.
        /// </summary>
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        /// <summary>
        /// Writer for the report; every page reservation and printed line in print_output goes
        /// through it.
        /// </summary>
        CFnPrint m_FnPrint;

        public PrintReport()
        {
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            m_FnPrint = CFnPrint.Create();
        }

        /// <summary>
        /// A failure part way through, a result file that cannot be read among them, ends in the
        /// outer catch, which tells the user why the report is missing or incomplete. Pile records
        /// are consumed from the result arrays strictly in pile order, so the section order below
        /// matters.
        /// </summary>
        public void print_output()
        {
            int linesprinted = 0;

            try
            {
                // Starts the RTF output before any fnpage or fnprint call; both the normal path
                // and the outer catch end with fclose.
                m_FnPrint.WriteRTF();

                 int  solve_type, j, k, n1, i;
                 int  jnum = 0;
                 int  Para1;

                 double  stressmin, pointLoad = 0.0, momentConv, conv, sdel = 0.0, deli = 0.0, delp = 0.0;
                 double  ca, sa, ssub = 0.0, cb, sb, cg, sg, Deltay, sav_sub = 0.0;

                 // Single-record buffers that each Utils.GetRecord2D or GetRecord2D1 call below
                 // replaces: a force record has 12 rows, read as components 0 to 5 and 6 to 11,
                 // and a displacement record has 6.
                 double[,] force = new double [12, 1];
                 double[,] spring = new double[12, 1];
                 double[,] disp1 = new double[6, 1];

                 double pg_ymin, pg_ymax;
                 double ytip;

                // Per-pile accumulators for six components, reset for each pile before its result
                // row is built.
                double[] elem_sum = new double [6];
                double[] elem_max = new double [6];

                // Solve_type picks the gpile.tst result section and whether the extra xmax line is
                // printed.
                solve_type = m_PileGroupAnalysisDocuments.Solve_type;
                GlobalData.width = 132;

                // Sentinels that the first pile always replaces; for example, a single vertical
                // pile with top y = 2 and length 10 leaves pg_ymax = 2 and pg_ymin = -8.
                pg_ymin = 1.0e10;
                pg_ymax = -1.0e10;
                for (j = 0; j < m_PileGroupAnalysisDocuments.pile.numpiles; j++)
                {
                    // A nonzero batter tilts the pile: batter 1 gives beta = pi/2 - pi/4 = pi/4,
                    // while batter 0 keeps beta at pi/2, where sin(beta) = 1.
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_batter[j]))
                    {
                        m_PileGroupAnalysisDocuments.beta = (Math.PI / 2.0) - Math.Atan(m_PileGroupAnalysisDocuments.pile.pile_batter[j]);
                    }
                    else
                    {
                        m_PileGroupAnalysisDocuments.beta = Math.PI / 2.0;
                    }

                    // For a pile with no batter but a nonzero alpha, beta is pulled 0.0001 below
                    // pi/2, so cb becomes about 0.0001 instead of about 0 and the r entries scaled
                    // by cb are not quite zero.
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_alpha[j]))
                    {
                        if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_batter[j]))
                        {
                            // do not do anything here
                        }
                        else
                        {
                            m_PileGroupAnalysisDocuments.beta = m_PileGroupAnalysisDocuments.beta - 0.0001;
                        }
                    }
                    // r is reset to the identity for each pile so no entry from the previous pile
                    // carries over.
                    for (i = 0; i < 3; i++)
                    {
                        for (k = 0; k < 3; k++)
                        {
                            m_PileGroupAnalysisDocuments.r[i, k] = 0.0;
                        }
                    }
                    for (i = 0; i < 3; i++)
                    {
                        for (k = 0; k < 3; k++)
                        {
                            if (i == k)
                            {
                                m_PileGroupAnalysisDocuments.r[i, k] = 1.0;
                            }
                        }
                    }
                    // beta is never zero here: it is pi/2 or pi/2 - atan of a finite batter. So
                    // this block runs for every pile.
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_alpha[j]) || Convert.ToBoolean(m_PileGroupAnalysisDocuments.beta))
                    {
                        ca = Math.Cos(m_PileGroupAnalysisDocuments.pile.pile_alpha[j]);
                        sa = Math.Sin(m_PileGroupAnalysisDocuments.pile.pile_alpha[j]);
                        cb = Math.Cos(m_PileGroupAnalysisDocuments.beta);
                        sb = Math.Sin(m_PileGroupAnalysisDocuments.beta);
                        // The third rotation angle is fixed at zero, so cg = 1 and sg = 0.
                        // The terms multiplied by sg therefore drop out of r.
                        cg = Math.Cos(0);
                        sg = Math.Sin(0);
                        // With sg = 0 these reduce to r = [[ca, 0, -sa], [sa*sb, cb, ca*sb],
                        // [sa*cb, -sb, ca*cb]]; for alpha = 0 and beta = pi/2 that is
                        // approximately [[1,0,0],[0,0,1],[0,-1,0]].
                        m_PileGroupAnalysisDocuments.r[0, 0] = ((cg * ca) + (sg * sb * sa));
                        m_PileGroupAnalysisDocuments.r[0, 1] = (sg * cb);
                        m_PileGroupAnalysisDocuments.r[0, 2] = -(sa * cg) + (ca * sg * sb);
                        m_PileGroupAnalysisDocuments.r[1, 0] = -((sg * ca) - (sa * cg * sb));
                        m_PileGroupAnalysisDocuments.r[1, 1] = (cg * cb);
                        m_PileGroupAnalysisDocuments.r[1, 2] = ((sa * sg) + (ca * cg * sb));
                        m_PileGroupAnalysisDocuments.r[2, 0] = (sa * cb);
                        m_PileGroupAnalysisDocuments.r[2, 1] = -sb;
                        m_PileGroupAnalysisDocuments.r[2, 2] = (ca * cb);
                    }
                    // The highest pile top sets the top of the group.
                    pg_ymax = Math.Max(pg_ymax, m_PileGroupAnalysisDocuments.pile.pile_xyz[1, j]);
                    // r[2,1] = -sin(beta), so ytip is the pile tip's y coordinate. For example, a
                    // vertical pile with top y = 0 and length 10 reaches y = -10.
                    ytip = m_PileGroupAnalysisDocuments.pile.pile_xyz[1, j] + (m_PileGroupAnalysisDocuments.pile.pile_length[j] * m_PileGroupAnalysisDocuments.r[2, 1]);
                    pg_ymin = Math.Min(pg_ymin, ytip);

                }

                // print the report
                Deltay = (pg_ymax - pg_ymin);
                // When pile_depth is positive two more lines follow, the separate depth line and
                // the Iy line, so the reservation grows from 14 to 16 lines.
                m_FnPrint.fnpage(80, 14 + 2 * Convert.ToInt32((m_PileGroupAnalysisDocuments.pile.pile_depth > 0)), 1, 1);
                linesprinted += 1;
                // Each line fills a Cescns.scns template; a measured value is divided by the Conv
                // factor whose ABBR label is printed beside it, so with Conv10 = 2 a stored width
                // of 8 prints as 4.
                string sMsg = string.Format(Cescns.scns[82], m_PileGroupAnalysisDocuments.pile.numpiles);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                sMsg = string.Format(Cescns.scns[83], m_PileGroupAnalysisDocuments.pile.fixed_top);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                sMsg = string.Format(Cescns.scns[84], m_PileGroupAnalysisDocuments.pile.fixed_bot);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;

                // A zero pile_depth prints one width line from template 85; otherwise width and
                // depth print on separate lines from templates 86 and 87.
                if (!(Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_depth)))
                {
                    sMsg = string.Format(Cescns.scns[85], (m_PileGroupAnalysisDocuments.pile.pile_width / m_PileGroupAnalysisDocuments.Conv10), m_PileGroupAnalysisDocuments.ABBR10);
                    m_FnPrint.fnprint(sMsg);
                    linesprinted += 1;
                }
                else
                {
                    sMsg = string.Format(Cescns.scns[86], (m_PileGroupAnalysisDocuments.pile.pile_width / m_PileGroupAnalysisDocuments.Conv10), m_PileGroupAnalysisDocuments.ABBR10);
                    m_FnPrint.fnprint(sMsg);
                    linesprinted += 1;
                    sMsg = string.Format(Cescns.scns[87], (m_PileGroupAnalysisDocuments.pile.pile_depth / m_PileGroupAnalysisDocuments.Conv10), m_PileGroupAnalysisDocuments.ABBR10);
                    m_FnPrint.fnprint(sMsg);
                    linesprinted += 1;
                }
                sMsg = string.Format(Cescns.scns[88], (m_PileGroupAnalysisDocuments.pile.pile_perimeter / m_PileGroupAnalysisDocuments.Conv10), m_PileGroupAnalysisDocuments.ABBR10);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                // Areas use the length factor squared: with Conv10 = 2, a stored area of 8 prints
                // as 2.
                conv = (m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10);
                sMsg = string.Format(Cescns.scns[89], (m_PileGroupAnalysisDocuments.pile.pile_area / conv), m_PileGroupAnalysisDocuments.ABBR10);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                sMsg = string.Format(Cescns.scns[90], (m_PileGroupAnalysisDocuments.pile.area_point / conv), m_PileGroupAnalysisDocuments.ABBR10);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                // The modulus is divided by Conv4 over Conv5 squared, and its template receives
                // both the ABBR4 and ABBR5 labels.
                conv = ((m_PileGroupAnalysisDocuments.Conv4 / m_PileGroupAnalysisDocuments.Conv5) / m_PileGroupAnalysisDocuments.Conv5);
                sMsg = string.Format(Cescns.scns[91], (m_PileGroupAnalysisDocuments.pile.pile_emod / conv), m_PileGroupAnalysisDocuments.ABBR4, m_PileGroupAnalysisDocuments.ABBR5);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                // The moments of inertia and J use the length conversion to the fourth power. This
                // factor is reused for Iy and J below.
                conv = ((m_PileGroupAnalysisDocuments.Conv10 * m_PileGroupAnalysisDocuments.Conv10) * m_PileGroupAnalysisDocuments.Conv10) * m_PileGroupAnalysisDocuments.Conv10;
                sMsg = string.Format(Cescns.scns[92], (m_PileGroupAnalysisDocuments.pile.pile_ix / conv), m_PileGroupAnalysisDocuments.ABBR10);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_depth))
                {
                    sMsg = string.Format(Cescns.scns[93], (m_PileGroupAnalysisDocuments.pile.pile_iy / conv), m_PileGroupAnalysisDocuments.ABBR10);
                    m_FnPrint.fnprint(sMsg);
                    linesprinted += 1;
                }
                sMsg = string.Format(Cescns.scns[94], (m_PileGroupAnalysisDocuments.pile.pile_j / conv), m_PileGroupAnalysisDocuments.ABBR10);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                // The two reduction factors print as stored, with no unit conversion.
                sMsg = string.Format(Cescns.scns[95], m_PileGroupAnalysisDocuments.pile.vert_reduct_fact);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                sMsg = string.Format(Cescns.scns[96], m_PileGroupAnalysisDocuments.pile.lateral_reduct_fact);
                m_FnPrint.fnprint(sMsg);
                m_FnPrint.fnprint("\n");
                linesprinted += 1;

                // The page reservation grows by one line when solve_type is nonzero, which matches
                // the extra xmax line printed below.
                m_FnPrint.fnpage(80, 5 + solve_type, -1, -1);
                m_FnPrint.fnprint(Cescns.scns[97]);
                // This factor, Conv2 over Conv0 cubed, serves As, Bs and later point_submod.
                conv = ((m_PileGroupAnalysisDocuments.Conv2 / m_PileGroupAnalysisDocuments.Conv0) / m_PileGroupAnalysisDocuments.Conv0) / m_PileGroupAnalysisDocuments.Conv0;
                sMsg = string.Format(Cescns.scns[98], (m_PileGroupAnalysisDocuments.pile.As / conv), m_PileGroupAnalysisDocuments.ABBR2, m_PileGroupAnalysisDocuments.ABBR0);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                sMsg = string.Format(Cescns.scns[99], (m_PileGroupAnalysisDocuments.pile.Bs / conv), m_PileGroupAnalysisDocuments.ABBR2, m_PileGroupAnalysisDocuments.ABBR0);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                sMsg = string.Format(Cescns.scns[100], m_PileGroupAnalysisDocuments.pile.Expo);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                if (Convert.ToBoolean(solve_type))
                {
                    sMsg = string.Format(Cescns.scns[101], m_PileGroupAnalysisDocuments.pile.xmax / m_PileGroupAnalysisDocuments.Conv10, m_PileGroupAnalysisDocuments.ABBR10);
                    m_FnPrint.fnprint(sMsg);
                }

                m_FnPrint.fnprint("\n");
                linesprinted += 1;

                // Para1 is fixed at 1, so the ten-row shear transfer table always prints and the
                // reservation is 13 lines: the three lines printed before the table plus its ten
                // rows.
                Para1 = 1;

                m_FnPrint.fnpage(80, 3 + 10 * Para1, -1, -1);

                m_FnPrint.fnprint(Cescns.scns[102]);
                linesprinted += 1;
                // conv still holds Conv2 over Conv0 cubed from the previous section; another conv
                // assignment placed before this line would change the printed value.
                sMsg = string.Format(Cescns.scns[103], (m_PileGroupAnalysisDocuments.pile.point_submod / conv), m_PileGroupAnalysisDocuments.ABBR2, m_PileGroupAnalysisDocuments.ABBR0);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;

                if (Convert.ToBoolean(Para1))
                {
                    m_FnPrint.fnprint(Cescns.scns[104]);
                    // Shear transfer values use Conv2 over Conv0 squared, one power of Conv0 fewer
                    // than point_submod.
                    conv = ((m_PileGroupAnalysisDocuments.Conv2 / m_PileGroupAnalysisDocuments.Conv0) / m_PileGroupAnalysisDocuments.Conv0);

                    // Loop for all 10

                    for (j = 0; j < 10; j++)
                    {
                        // Row 0 uses template 105, which carries unit labels; rows 1 to 9 use
                        // template 127 with values only. shear_transfer and slip must hold at
                        // least ten entries.
                        if (!Convert.ToBoolean(j))
                        {
                            // Band j spans Deltay*j/10 to Deltay*(j+1)/10, the group height split
                            // into tenths and counted from zero; with Deltay = 10 and Conv0 = 1,
                            // row 3 spans 3 to 4.
                            sMsg = string.Format(Cescns.scns[105], (Deltay * j / 10.0 / m_PileGroupAnalysisDocuments.Conv0), m_PileGroupAnalysisDocuments.ABBR0, (Deltay * (1 + j) / 10.0 / m_PileGroupAnalysisDocuments.Conv0), m_PileGroupAnalysisDocuments.ABBR0, (m_PileGroupAnalysisDocuments.pile.shear_transfer[j] / conv), m_PileGroupAnalysisDocuments.ABBR2, m_PileGroupAnalysisDocuments.ABBR0, (m_PileGroupAnalysisDocuments.pile.slip[j] / m_PileGroupAnalysisDocuments.Conv10), m_PileGroupAnalysisDocuments.ABBR10);
                        }
                        else
                        {
                            sMsg = string.Format(Cescns.scns[127], (Deltay * j / 10.0 / m_PileGroupAnalysisDocuments.Conv0), (Deltay * (1 + j) / 10.0 / m_PileGroupAnalysisDocuments.Conv0), (m_PileGroupAnalysisDocuments.pile.shear_transfer[j] / conv), (m_PileGroupAnalysisDocuments.pile.slip[j] / m_PileGroupAnalysisDocuments.Conv10));
                        }

                        m_FnPrint.fnprint(sMsg);
                        linesprinted += 1;
                    }
                }

                m_FnPrint.fnprint("\n");
                linesprinted += 1;
                // The header passes four ABBR0 labels and one ABBR1 label, matching the four
                // values per row divided by Conv0 and the alpha divided by Conv1.
                m_FnPrint.fnpage(106, 2, 1, -1);
                sMsg = string.Format(Cescns.scns[109], m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.ABBR1);

                m_FnPrint.fnprint(sMsg);

                for (j = 0; j < m_PileGroupAnalysisDocuments.pile.numpiles; j++)
                {
                    // Piles with zero length are left out here and in the result rows, but
                    // numbering uses j + 1, so a skipped pile leaves a gap in the numbers.
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_length[j]))
                    {
                        m_FnPrint.fnpage(106, 1, -1, -1);
                        sMsg = string.Format(Cescns.scns[110], (j + 1), (m_PileGroupAnalysisDocuments.pile.pile_xyz[0, j] / m_PileGroupAnalysisDocuments.Conv0), (m_PileGroupAnalysisDocuments.pile.pile_xyz[1, j] / m_PileGroupAnalysisDocuments.Conv0), (m_PileGroupAnalysisDocuments.pile.pile_xyz[2, j] / m_PileGroupAnalysisDocuments.Conv0), (m_PileGroupAnalysisDocuments.pile.pile_length[j] / m_PileGroupAnalysisDocuments.Conv0), (m_PileGroupAnalysisDocuments.pile.pile_alpha[j] / m_PileGroupAnalysisDocuments.Conv1), m_PileGroupAnalysisDocuments.pile.pile_batter[j]);
                        m_FnPrint.fnprint(sMsg);
                        linesprinted += 1;
                    }
                }

                m_FnPrint.fnpage(106, 1, -1, -1);
                m_FnPrint.fnprint("\n");
                linesprinted += 1;

                m_FnPrint.fnpage(111, 2, 1, -1);
                // The three force_cg values are each divided by the length factor Conv0.
                sMsg = string.Format(Cescns.scns[113], m_PileGroupAnalysisDocuments.pile.force_cg[0] / m_PileGroupAnalysisDocuments.Conv0, m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.pile.force_cg[1] / m_PileGroupAnalysisDocuments.Conv0, m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.pile.force_cg[2] / m_PileGroupAnalysisDocuments.Conv0, m_PileGroupAnalysisDocuments.ABBR0);
                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                m_FnPrint.fnprint("\n");

                m_FnPrint.fnprint(Cescns.scns[114]);
                // Only nonzero load components print, each from template 115 + j: components 0 to
                // 2 are divided by Conv2, components 3 to 5 by Conv0 and Conv2 with both labels,
                // so forces[4] uses template 119.
                for (j = 0; j < 6; j++)
                {
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.forces[j]))
                    {
                        m_FnPrint.fnpage(111, 1, -1, -1);
                        if (j < 3)
                        {
                            sMsg = string.Format(Cescns.scns[(115 + j)], (m_PileGroupAnalysisDocuments.pile.forces[j] / m_PileGroupAnalysisDocuments.Conv2), m_PileGroupAnalysisDocuments.ABBR2);
                        }
                        else
                        {
                            sMsg = string.Format(Cescns.scns[(115 + j)], ((m_PileGroupAnalysisDocuments.pile.forces[j] / m_PileGroupAnalysisDocuments.Conv0) / m_PileGroupAnalysisDocuments.Conv2), m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.ABBR2);
                        }
                        m_FnPrint.fnprint(sMsg);
                        linesprinted += 1;
                    }
                }

                m_FnPrint.fnpage(112, 1, -1, -1);
                m_FnPrint.fnprint("\n");

                m_FnPrint.fnpage(121, 2, 1, -1);
                // Header labels for the result rows: ABBR13 and ABBR14 for forces, moments and
                // skin stress, ABBR11 for the three displacement columns.
                sMsg = string.Format(Cescns.scns[125], m_PileGroupAnalysisDocuments.ABBR13, m_PileGroupAnalysisDocuments.ABBR13, m_PileGroupAnalysisDocuments.ABBR14, m_PileGroupAnalysisDocuments.ABBR13, m_PileGroupAnalysisDocuments.ABBR14, m_PileGroupAnalysisDocuments.ABBR13, m_PileGroupAnalysisDocuments.ABBR14, m_PileGroupAnalysisDocuments.ABBR13, m_PileGroupAnalysisDocuments.ABBR13, m_PileGroupAnalysisDocuments.ABBR14, m_PileGroupAnalysisDocuments.ABBR11, m_PileGroupAnalysisDocuments.ABBR11, m_PileGroupAnalysisDocuments.ABBR11);

                m_FnPrint.fnprint(sMsg);
                linesprinted += 1;
                m_FnPrint.fnprint("\n");

                // compute the pile forces

                i = 0;

                // Each pile with a length consumes 44 force records: 10 in the first loop, 33 in
                // the second and 1 point record. The extra columns give headroom over the 44 *
                // numpiles needed.
                double[,] forc_matrices = new  double [12, 1 + (46 * m_PileGroupAnalysisDocuments.pile.numpiles)];
                double[,] disp_matrices = new double [6, 1 + (46 * m_PileGroupAnalysisDocuments.pile.numpiles)];
                // Element properties have five rows per record; row 1 of a pile's first element
                // record gives the displacement record read for that pile.
                double[,] elem_properties = new double [5, 1 + (45 * m_PileGroupAnalysisDocuments.pile.numpiles)];
                double[,] data2d = new double[5, 1];

                // Read tst file
                if (m_PileGroupAnalysisDocuments.Solve_type == 1)
                {

                    // Solve_type 1 reads the second-order section of gpile.tst; any other value
                    // reads the first-order section. Forces and displacements come from the same
                    // section.
                    if (!Utils.TstRead_2d("gpile.tst", "~P-DELTA SECOND-ORDER", "~COMBINATIONS-FORCES", forc_matrices, 1)) throw new IOException("gpile.tst could not be read.");
                    if (!Utils.TstRead_2d("gpile.tst", "~P-DELTA SECOND-ORDER", "~COMBINATIONS-DISPLACEMENTS", disp_matrices, 1)) throw new IOException("gpile.tst could not be read.");
                }
                else
                {
                    if (!Utils.TstRead_2d("gpile.tst", "~LINEAR FIRST-ORDER", "~COMBINATIONS-FORCES", forc_matrices, 1)) throw new IOException("gpile.tst could not be read.");
                    if (!Utils.TstRead_2d("gpile.tst", "~LINEAR FIRST-ORDER", "~COMBINATIONS-DISPLACEMENTS", disp_matrices, 1)) throw new IOException("gpile.tst could not be read.");
                }

                // The ~ELEM block of gpile.in is read with an empty end marker into
                // elem_properties, indexed by the same cursor i as the force records.
                if (!Utils.TstRead_2d("gpile.in", "~ELEM", "", elem_properties, 1)) throw new IOException("gpile.in could not be read.");

                // i is a record cursor shared by all piles and advances only for piles with a
                // length, so the reading expects records for those piles alone, in pile order.
                // sdel, ssub, sav_sub and delp are never reset and become group totals.
                for (j = 0; j < m_PileGroupAnalysisDocuments.pile.numpiles; j++)
                {

                    // beta is recomputed without the alpha nudge above. It drives the
                    // vertical share of the axial forces below.
                    m_PileGroupAnalysisDocuments.beta = Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_batter[j]) ? (Math.PI / 2.0) - Math.Atan(m_PileGroupAnalysisDocuments.pile.pile_batter[j]) : Math.PI / 2.0;
                    // For a vertical pile sb = 1 and cb is about 0, so friction and point forces
                    // count fully as vertical and the subgrade springs add almost nothing to
                    // sav_sub.
                    sb = Math.Sin(m_PileGroupAnalysisDocuments.beta);
                    cb = Math.Cos(m_PileGroupAnalysisDocuments.beta);
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_length[j]))
                    {
                        for (k = 0; k < 6; k++)
                        {
                            elem_sum[k] = 0.0;
                            elem_max[k] = 0.0;
                        }

                        // stressmin keeps the signed friction force of largest magnitude over this
                        // pile's elements, starting from 0.
                        stressmin = 0.0;

                        // Ten element records per pile. Record 0 supplies the top axial force and
                        // the displacement lookup; records 1 to 9 pass both ends' six components
                        // to Utils.absmax into elem_sum, since the inner loop breaks at once when
                        // k is 0.
                        for (k = 0; k < 10; k++)
                        {
                            // jnum ends as the 1-based index of the pile's 10th shaft element
                            // record, so jnum - 9 is its first element. For example, with records
                            // 0 to 9, jnum = 10 and the first element is 1.
                            jnum = i + 1;
                            force = Utils.GetRecord2D(forc_matrices, i, 12);
                            if (k == 0)
                            {
                                // The first record's row 2, sign flipped, is the pile's top axial
                                // load; it is summed into delp for the equilibrium check.
                                deli = -force[2, 0];
                            }
                            for (n1 = 0; n1 < 6; n1++)
                            {
                                if (k == 0)
                                {
                                    break;
                                }
                                Utils.absmax(ref elem_sum[n1], -force[n1, 0]);
                                Utils.absmax(ref elem_sum[n1], -force[n1 + 6, 0]);
                            }
                            if (!Convert.ToBoolean(k))
                            {
                                data2d = Utils.GetRecord2D(elem_properties, i, 5);
                                // data2d[1,0] is a stored double turned into a record index by
                                // Convert.ToInt32, which rounds, so 3.0 reads displacement record
                                // 3; its six components go to Utils.absmax into elem_max.
                                disp1 = Utils.GetRecord2D1(disp_matrices, Convert.ToInt32(data2d[1, 0]), 6);
                                for (n1 = 0; n1 < 6; n1++)
                                {
                                    Utils.absmax(ref elem_max[n1], disp1[n1, 0]);
                                }
                            }
                            i += 1;
                        }
                        // Eleven groups of three records: a spring at i, a record skipped by the
                        // double increment, and a friction element at i + 2, so the loop advances
                        // i by 33.
                        for (k = 0; k < 11; k++)
                        {
                            spring = Utils.GetRecord2D(forc_matrices, i, 12);
                            // The spring's row 2 times cb is its vertical share, added with
                            // flipped sign to sav_sub, the 'horizontal' subgrade total.
                            sav_sub += (-1 * spring[2, 0] * cb);
                            i += 1;
                            i += 1;
                            force = Utils.GetRecord2D(forc_matrices, i, 12);
                            // The first and last friction elements are doubled before the
                            // comparison: an end force of -4 counts as -8 and beats an interior
                            // -5.
                            if (k == 0 || k == 10)
                            {
                                if (Math.Abs(stressmin) < Math.Abs(force[2, 0] * 2.0))
                                {
                                    stressmin = force[2, 0] * 2.0;
                                }
                            }
                            else if (Math.Abs(stressmin) < Math.Abs(force[2, 0]))
                            {
                                stressmin = force[2, 0];
                            }
                            if (!Convert.ToBoolean(k))
                            {
                                // The first friction element's force is added into the axial
                                // column total printed in the results row.
                                elem_sum[2] -= force[2, 0];
                            }
                            // Every friction force adds its vertical share, row 2 times sb, to
                            // sdel.
                            sdel += (force[2, 0] * sb);
                            i += 1;
                        }
                        // The record after the 33 is the pile point; its row 2 is the point load,
                        // and its vertical share goes into ssub.
                        force = Utils.GetRecord2D(forc_matrices, i, 12);
                        pointLoad = force[2, 0];
                        ssub += (pointLoad * sb);
                        i += 1;

                        // Skin stress uses Conv13 over Conv14 squared; moments use Conv13 times
                        // Conv14.
                        conv = (m_PileGroupAnalysisDocuments.Conv13 / m_PileGroupAnalysisDocuments.Conv14) / m_PileGroupAnalysisDocuments.Conv14;
                        momentConv = ((m_PileGroupAnalysisDocuments.Conv13 * m_PileGroupAnalysisDocuments.Conv14));
                        delp += deli;
                        // -stressmin*10/length/perimeter equals the friction force over one tenth
                        // of the pile length times the perimeter, so stressmin = -20, length 10
                        // and perimeter 2 give 10 before conv. Length is nonzero here; a zero
                        // perimeter yields an infinite or NaN value rather than an exception.
                        // Displacements print in component order 0, 2, 1.
                        sMsg = string.Format(Cescns.scns[126], (j + 1), (jnum - 9), -elem_sum[2] / m_PileGroupAnalysisDocuments.Conv13, elem_sum[3] / momentConv, -elem_sum[4] / momentConv, elem_sum[5] / momentConv, -pointLoad / m_PileGroupAnalysisDocuments.Conv13, -stressmin * 10 / m_PileGroupAnalysisDocuments.pile.pile_length[j] / m_PileGroupAnalysisDocuments.pile.pile_perimeter / conv, elem_max[0] / m_PileGroupAnalysisDocuments.Conv11, elem_max[2] / m_PileGroupAnalysisDocuments.Conv11, elem_max[1] / m_PileGroupAnalysisDocuments.Conv11);
                        m_FnPrint.fnprint(sMsg);
                    }
                }

                m_FnPrint.fnprint("\n");
                sMsg = "Vertical Equilibrium Check:";
                m_FnPrint.fnprint(sMsg);

                m_FnPrint.fnprint("\n");
                sMsg = "Sum of vertical load at top of piles: ";
                // The top load prints as -delp; a negative value is labelled Compression, so delp
                // = 50 prints -50.000 (Compression) when Conv13 = 1.
                sMsg = sMsg + string.Format("{0:0.000}", (-1 * delp / m_PileGroupAnalysisDocuments.Conv13));
                if (-1 * delp < 0.0)
                {
                    sMsg = sMsg + " (Compression)";
                }
                else
                {
                    sMsg = sMsg + " (Tension)";
                }
                m_FnPrint.fnprint(sMsg);

                m_FnPrint.fnprint("\n");
                sMsg = "Sum of vertical forces supported by skin friction: ";
                // Each total uses the same rule: below zero is Compression, while zero or above,
                // including an exact 0.000, is Tension.
                sMsg = sMsg + string.Format("{0:0.000}", (sdel / m_PileGroupAnalysisDocuments.Conv13));
                if (sdel < 0.0)
                {
                    sMsg = sMsg + " (Compression)";
                }
                else
                {
                    sMsg = sMsg + " (Tension)";
                }
                m_FnPrint.fnprint(sMsg);

                m_FnPrint.fnprint("\n");
                sMsg = "Sum of vertical forces supported by the pile points: ";
                sMsg = sMsg + string.Format("{0:0.000}", (ssub / m_PileGroupAnalysisDocuments.Conv13));
                if (ssub < 0.0)
                {
                    sMsg = sMsg + " (Compression)";
                }
                else
                {
                    sMsg = sMsg + " (Tension)";
                }
                m_FnPrint.fnprint(sMsg);

                m_FnPrint.fnprint("\n");
                sMsg = "Sum of vertical forces supported by 'horizontal' subgrade: ";
                sMsg = sMsg + string.Format("{0:0.000}", (sav_sub / m_PileGroupAnalysisDocuments.Conv13));
                if (sav_sub < 0.0)
                {
                    sMsg = sMsg + " (Compression)";
                }
                else
                {
                    sMsg = sMsg + " (Tension)";
                }
                m_FnPrint.fnprint(sMsg);

                // EndRTF and fclose finish the file before the shell opens it.
                m_FnPrint.EndRTF();
                linesprinted += 1;
                m_FnPrint.fclose();
                linesprinted += 1;

                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                path = path.Substring(6, path.Length - 6);

                System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
                linesprinted += 1;
                // The report is opened at RtfFilePath\ProjectName.rtf, where WriteRTF wrote it.
                start.FileName = PileGroupAnalysisDocuments.RtfFilePath + "\\" + m_PileGroupAnalysisDocuments.ProjectName + ".rtf";
                    linesprinted += 1;
                // Shell execution opens the .rtf with whatever program the system associates with
                // that extension.
                start.UseShellExecute = true;
                linesprinted += 1;
                // When this flag is set, the report just written is deleted and PGACR.rtf from the
                // application's startup folder is opened instead.
                if (PileGroupAnalysisDocuments.m_bExecutingInEvalTimePeriodAndNotAuthorized)
                {
                    string outStr = start.FileName;
                    // File.Delete does nothing if the file is already gone.
                    File.Delete(outStr);
                    start.FileName = start.FileName.Remove(0);
                    start.FileName = System.Windows.Forms.Application.StartupPath + "\\PGACR.rtf";
                    try
                    {
                        System.Diagnostics.Process.Start(start);
                        linesprinted += 1;
                    }
                    catch (Exception)
                    {
                        System.Windows.MessageBox.Show("Could not invoke Word upon report. Make sure\nWord is installed and associated with the\n.rtf extension.",System.Windows.Forms.Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    try
                    {
                        // A failure to launch is caught here, so the outer message saying the
                        // report could not be written is not shown for a report that exists on
                        // disk.
                        System.Diagnostics.Process.Start(start);
                        linesprinted += 1;
                    }
                    catch (Exception)
                    {
                        System.Windows.MessageBox.Show("Could not invoke Word upon report. Make sure\nWord is installed and associated with the\n.rtf extension.", System.Windows.Forms.Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                // The report file is closed, so the next run can write it again.
                m_FnPrint.fclose();
                System.Windows.MessageBox.Show("The report could not be written.\n" + ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
