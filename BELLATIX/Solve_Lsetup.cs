/*
 * Turns the pile group held by PileGroupAnalysisDocuments.Instance into a numbered
 * frame-and-spring model and draws a plan view of the same piles. lsetup fills the nodes, elems,
 * mats and props dictionaries, the load record and the options in order: nodes, the load,
 * elements, materials and properties, then options. The element pass and the spring property pass
 * must walk the piles identically, so that each spring element's prop_id names the property built
 * for it. keepProp hands each finished spring property to props and starts the next one from a
 * copy. pile_plot reads the same pile data and stores the graphics instance that grid then draws
 * with; lsetup writes a zero pile_depth back as the width, which changes what pile_plot later
 * prints.
 */
using EvnoDor;
using System;
using System.Collections.Generic;

namespace BELLATIX
{
    /// <summary>
    /// Model builder and plotter; node, elem, mat and prop are scratch references to the record
    /// most recently created, and each such record is also stored in its dictionary.
    /// </summary>
    public class Solve_Lsetup
    {
        /// <summary>
        /// Scratch node reference; every assignment in lsetup also puts the new record into nodes,
        /// so writes through it land in the model.
        /// </summary>
        private ninfo node;
        /// <summary>
        /// Single load record; lsetup fills it with the six pile forces and points it at node 2.
        /// </summary>
        public nd_loads loads;
        private elinfo elem;
        private gp_mat mat;
        /// <summary>
        /// Property record being filled; during the spring pass keepProp stores it and swaps in a
        /// fresh copy, so a reference to it must not be kept across a keepProp call.
        /// </summary>
        private gp_prop prop;
        /// <summary>
        /// Analysis options; lsetup replaces this object with a new one on each run.
        /// </summary>
        public options stopt;

        /// <summary>
        /// The model that lsetup builds, each record kept under its number.
        /// </summary>
        public SortedDictionary<int, ninfo> nodes = new SortedDictionary<int, ninfo>();
        public SortedDictionary<int, elinfo> elems = new SortedDictionary<int, elinfo>();
        public SortedDictionary<int, gp_mat> mats = new SortedDictionary<int, gp_mat>();
        public SortedDictionary<int, gp_prop> props = new SortedDictionary<int, gp_prop>();

        /// <summary>
        /// Pile group document singleton; lsetup rereads it on entry, while pile_plot uses whatever
        /// the field holds.
        /// </summary>
        private PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        private CFnPrint m_FnPrint;
        /// <summary>
        /// Graphics instance set by pile_plot and used by grid; it stays null until pile_plot has
        /// run.
        /// </summary>
        private BELLATIXGraphicsST _BELLATIXGraphics;

        /// <summary>
        /// job and cd are read only by the title block of pile_plot, which is drawn when cd.g_dev
        /// is nonzero.
        /// </summary>
        public jobs job;
        public cntl_data cd;
        /// <summary>
        /// Creates empty records and caches the singleton; lsetup replaces stopt and, when any pile
        /// has a length, the scratch records, while loads, job and cd keep the objects made here.
        /// </summary>
        public Solve_Lsetup() {
            node = new ninfo();
            loads = new nd_loads();
            elem = new elinfo();
            mat = new gp_mat();
            prop = new gp_prop();
            stopt = new options();
            job = new jobs();
            cd = new cntl_data();
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
        }
        /// <summary>
        /// Builds the model for the current pile group and returns 1. A nonzero mode changes the
        /// tip end conditions, zeroes the tip node angles, puts spring elements and properties in
        /// group 8 instead of 3, sets anatype to mode + 1 and adds the iteration settings pdcycle,
        /// pdtol and pdpower.
        /// </summary>
        public int lsetup(int mode)
        {
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            int i;
            int j;
            int nn;
            int ne;
            int ng;
            double z = 0, Area = 0;
            double stiff = 0;
            // Soil modulus samples at the 11 stations of one pile, filled in the property pass.
            double[] pp = new double[11];
            double[,] rot = new double[3, 3];
            double deltax = 0, deltay = 0, deltaz = 0, dz = 0;
            double mx = 0, my = 0, mz = 0, angld = 0;
            // ymin ends as the lowest centerline node y over all piles and ymax as the highest
            // pile top y; the spring pass scales the modulus with both.
            double ymin = 0, ymax = 0;

            /*    Set up the node data     */

            node = nodes[1] = new ninfo();
            node.active = -1;
            ymin = 1.0e+10;
            ymax = -ymin;

            // A pile counts only when its length is nonzero, and that same test gates every later
            // pile loop; skipped piles still use up their 45 node numbers because nn depends on i,
            // so pile 0 owns nodes 3-47, pile 1 owns 48-92, and so on.
            for (i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; ++i)
            {
                if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_length[i]))
                {
                    // A nonzero batter b becomes the angle π/2 − atan(b); b = 0.25 gives about
                    // 1.326 rad, while zero batter gives exactly π/2.
                    angld = m_PileGroupAnalysisDocuments.pile.pile_batter[i] != 0 ?
                        Math.PI / 2 - Math.Atan(m_PileGroupAnalysisDocuments.pile.pile_batter[i]) : Math.PI / 2;
                    // A zero depth is written back into the shared pile data as the width, and iy
                    // as ix, so every later reader, pile_plot included, sees a square section.
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_depth) is false)
                    {
                        m_PileGroupAnalysisDocuments.pile.pile_depth = m_PileGroupAnalysisDocuments.pile.pile_width;
                        m_PileGroupAnalysisDocuments.pile.pile_iy = m_PileGroupAnalysisDocuments.pile.pile_ix;
                    }
                    /*      Lets do the trig thing       */
                    Utils.trans3d(m_PileGroupAnalysisDocuments.pile.pile_alpha[i], angld, 0, ref rot);
                    // Ten equal segments give 11 stations; a 400-unit pile has dz = 40.
                    dz = m_PileGroupAnalysisDocuments.pile.pile_length[i] / 10.0;
                    deltax = dz * rot[2, 0];
                    deltay = dz * rot[2, 1];
                    deltaz = dz * rot[2, 2];
                    mx = 0.0; my = 0.0; mz = 0.0;
                    // Station j uses four consecutive numbers, nn + 4j on the centerline and nn +
                    // 4j + 1 to nn + 4j + 3 for the side nodes; 11 × 4 = 44 numbers plus nn + 44
                    // make 45.
                    nn = 3 + i * 45;  // 10 subdivisions, 45 nodes per pile
                    for (j = 0; j < 11; ++j)
                    {
                        /*      nodes along centerline */
                        node = nodes[nn + j * 4] = new ninfo();
                        node.active = 1;
                        // mx, my and mz hold the running offset j·dz along row 2 of rot, so
                        // station 10 sits one full pile length from the top.
                        node.xyz[0] = m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i] + mx;
                        node.xyz[1] = m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i] + my;
                        node.xyz[2] = m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i] + mz;
                        // ymin tracks every centerline node, while ymax only ever sees the top
                        // coordinate of each pile.
                        ymin = Math.Min(ymin, node.xyz[1]);
                        ymax = Math.Max(ymax, m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i]);
                        // Top station: code entries 0-2 are set to 2 every time, entries 3-5 only
                        // when fixed_top starts with 'Y'.
                        if (Convert.ToBoolean(j) is false)
                        {
                            /*      Fix translations, free rotations */
                            node.code[0] = 2L;
                            node.code[1] = 2L;
                            node.code[2] = 2L;
                            if (m_PileGroupAnalysisDocuments.pile.fixed_top[0] == 'Y')
                            {
                                node.code[3] = 2L;
                                node.code[4] = 2L;
                                node.code[5] = 2L;
                            }
                        }
                        else if (j == 10)
                        {
                            // At the tip a nonzero alpha or angld is stored in ang only when mode
                            // is zero; with a nonzero mode both angles are 0.
                            if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_alpha[i]) && Convert.ToBoolean(mode) is false)
                            {
                                node.ang[0] = m_PileGroupAnalysisDocuments.pile.pile_alpha[i];
                            }
                            else
                            {
                                node.ang[0] = 0.0;
                            }
                            if (Convert.ToBoolean(angld) && Convert.ToBoolean(mode) is false)
                            {
                                node.ang[1] = angld;
                            }
                            else
                            {
                                node.ang[1] = 0.0;
                            }
                            /*      Fix rotations, free translations */
                            if (Convert.ToBoolean(mode) is false)
                            {
                                node.code[5] = 1L;
                                if (m_PileGroupAnalysisDocuments.pile.fixed_bot[0] == 'Y')
                                {
                                    node.code[3] = node.code[4] = 1L;
                                }
                            }
                            else
                            {
                                /*      Hold Z against cable to prevent rigid body motion */
                                node.code[4] = 1L;
                                if (m_PileGroupAnalysisDocuments.pile.fixed_bot[0] == 'Y')
                                {
                                    node.code[3] = node.code[5] = 1L;
                                }
                            }
                        }
                        /*      Extra nodes in 2 direction  */
                        node = nodes[nn + j * 4 + 1] = new ninfo();
                        node.active = 1;
                        node.xyz[0] = m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i] + mx + 10.0 * rot[1, 0];
                        node.xyz[1] = m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i] + my + 10.0 * rot[1, 1];
                        node.xyz[2] = m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i] + mz + 10.0 * rot[1, 2];
                        node.code[0] = 1L;
                        node.code[1] = 1L;
                        node.code[2] = 1L;
                        node.code[3] = 1L;
                        node.code[4] = 1L;
                        node.code[5] = 1L;
                        /*      Extra nodes in 1 direction  */
                        node = nodes[nn + j * 4 + 2] = new ninfo();
                        node.active = 1;
                        node.xyz[0] = m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i] + mx + 10.0 * rot[0, 0];
                        node.xyz[1] = m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i] + my + 10.0 * rot[0, 1];
                        node.xyz[2] = m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i] + mz + 10.0 * rot[0, 2];
                        node.code[0] = 1L;
                        node.code[1] = 1L;
                        node.code[2] = 1L;
                        node.code[3] = 1L;
                        node.code[4] = 1L;
                        node.code[5] = 1L;
                        /*      Extra nodes in 3 direction  */
                        node = nodes[nn + j * 4 + 3] = new ninfo();
                        node.active = 1;
                        node.xyz[0] = m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i] + mx + 10.0 * rot[2, 0];
                        node.xyz[1] = m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i] + my + 10.0 * rot[2, 1];
                        node.xyz[2] = m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i] + mz + 10.0 * rot[2, 2];
                        node.code[0] = 1L;
                        node.code[1] = 1L;
                        node.code[2] = 1L;
                        node.code[3] = 1L;
                        node.code[4] = 1L;
                        node.code[5] = 1L;

                        // Advance one station only after all four of its nodes are placed.
                        mx += deltax;
                        my += deltay;
                        mz += deltaz;
                    }
                    // After the loop the offset is 11·dz along the axis, one step past the tip, so
                    // this backs up one dz and adds 10 along row 2: node nn + 44 lands at the tip
                    // plus 10 along the axis, the same point as node nn + 43.
                    mx += 10.0 * rot[2, 0] - deltax;
                    my += 10.0 * rot[2, 1] - deltay;
                    mz += 10.0 * rot[2, 2] - deltaz;
                    node = nodes[nn + 44] = new ninfo();
                    node.active = 1;
                    node.xyz[0] = m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i] + mx;
                    node.xyz[1] = m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i] + my;
                    node.xyz[2] = m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i] + mz;
                    node.code[0] = 1L;
                    node.code[1] = 1L;
                    node.code[2] = 1L;
                    node.code[3] = 1L;
                    node.code[4] = 1L;
                    node.code[5] = 1L;
                }
            }

            // Node 2 sits at the force centroid, gets no code entries here, and carries the load
            // case built next.
            node = nodes[2] = new ninfo();
            node.active = 1;
            node.xyz[0] = m_PileGroupAnalysisDocuments.pile.force_cg[0];
            node.xyz[1] = m_PileGroupAnalysisDocuments.pile.force_cg[1];
            node.xyz[2] = m_PileGroupAnalysisDocuments.pile.force_cg[2];
            node = null;

            /*   Set Up The Loads on the Nodes in Node 2 */

            loads.active = 1;
            // Every string field gets its value wrapped in parentheses, so the node list reads
            // "(2)" and aims the load at node 2.
            loads.descr = string.Format("({0})", "Pile Loads");
            loads.cases = string.Format("({0})", "1");
            loads.list = string.Format("({0})", "2");
            // Force and moment components are copied in the document's order, index 0 to 5.
            for (j = 0; j < 6; ++j)
            {
                loads.forces[j] = m_PileGroupAnalysisDocuments.pile.forces[j];
            }

            /* Component A - Frame Springs at Side Skin Elements */

            ne = 1;
            ng = 2;
            for (i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; ++i)
            {
                if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_length[i]))
                {
                    nn = 3 + i * 45;     /*      45 nodes in pile region */
                    // Ten shaft elements join successive centerline nodes nn + 4j and nn + 4(j +
                    // 1), all with material 1 and property 1.
                    for (j = 0; j < 10; ++j)
                    {
                        elem = elems[ne] = new elinfo();
                        elem.active = 1;
                        elem.group = 1;
                        elem.grp.group1.nodes[0] = nn + j * 4;
                        elem.grp.group1.nodes[1] = nn + (j + 1) * 4;
                        elem.prop_id = 1;
                        elem.mat_id = 1;
                        // Only an unbattered pile gets gamma, set to alpha − π/2; a battered pile
                        // keeps the value a new record starts with.
                        if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_batter[i]) is false)
                        {
                            elem.grp.group1.gamma = -Math.PI / 2.0 + m_PileGroupAnalysisDocuments.pile.pile_alpha[i];
                        }
                        ++ne;
                    }
                    /*      Expanded frame elements go n1-n2-n3 */
                    for (j = 0; j < 11; ++j)
                    {
                        /*      loop for each pl section  */

                        /*               Along x   n1-n+1-n+2                         */
                        elem = elems[ne] = new elinfo();
                        elem.active = 1;
                        // Group 8 for a nonzero mode and 3 otherwise; the property pass makes the
                        // same choice for its records.
                        elem.group = Convert.ToBoolean(mode) ? 8 : 3;
                        elem.grp.group1_9.nodes[0] = nn + j * 4;
                        elem.grp.group1_9.nodes[1] = nn + j * 4 + 1;
                        elem.prop_id = ng++;
                        elem.mat_id = 2;
                        ++ne;

                        /*               Along y                                        */
                        elem = elems[ne] = new elinfo();
                        elem.active = 1;
                        elem.group = Convert.ToBoolean(mode) ? 8 : 3;
                        elem.grp.group1_9.nodes[0] = nn + j * 4;
                        elem.grp.group1_9.nodes[1] = nn + j * 4 + 2;
                        elem.prop_id = ng++;
                        elem.mat_id = 2;
                        ++ne;

                        /*               Along z                                        */
                        elem = elems[ne] = new elinfo();
                        elem.active = 1;
                        elem.group = Convert.ToBoolean(mode) ? 8 : 3;
                        elem.grp.group1_9.nodes[0] = nn + j * 4;
                        elem.grp.group1_9.nodes[1] = nn + j * 4 + 3;
                        elem.prop_id = ng++;
                        elem.mat_id = 2;
                        ++ne;
                    }
                    // The final connector runs from the tip centerline node nn + 40 to nn + 44 and
                    // takes the property the spring pass builds as the point spring, the 34th of
                    // the pile.
                    j = 10;
                    /*            Core nodes connector n10-n11                */
                    elem = elems[ne] = new elinfo();
                    elem.active = 1;
                    elem.group = Convert.ToBoolean(mode) ? 8 : 3;
                    elem.grp.group1_9.nodes[0] = nn + j * 4;
                    elem.grp.group1_9.nodes[1] = nn + (j + 1) * 4;
                    elem.prop_id = ng++;
                    elem.mat_id = 2;
                    ++ne;
                }
            }

            /*    Set Up The Property Types  */

            mat = mats[1] = new gp_mat();
            mat.active = 1;
            mat.desg = string.Format("({0})", "Pile Shaft");
            mat.modulus = m_PileGroupAnalysisDocuments.pile.pile_emod;
            mat.poisson = 0.25;
            mat = mats[2] = new gp_mat();
            mat.active = 1;
            mat.desg = string.Format("({0})", "Soil Springs");
            mat.modulus = 1.0e+06;
            mat.poisson = 0.0;

            // Property 1 is shared by all shaft elements: area, ix, iy and j in entries 0-3.
            prop = props[1] = new gp_prop();
            prop.active = 1;
            prop.group = 1;
            prop.desg = string.Format("({0})", "Pile Shaft");
            prop.prop[0] = m_PileGroupAnalysisDocuments.pile.pile_area;
            prop.prop[1] = m_PileGroupAnalysisDocuments.pile.pile_ix;
            prop.prop[2] = m_PileGroupAnalysisDocuments.pile.pile_iy;
            prop.prop[3] = m_PileGroupAnalysisDocuments.pile.pile_j;
            prop.prop[4] = 0.0;
            prop.prop[5] = 2.0;
            prop.prop[6] = 2.0;

            /* Component A - Different Lateral And Torsional Stiffness Along Length*/

            ne = 1;
            ng = 2;

            for (i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; ++i)
            {
                if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_length[i]))
                {
                    // Step past the ten shaft element numbers of this pile.
                    for (j = 0; j < 10; ++j)
                    {
                        ++ne;
                    }
                    angld = m_PileGroupAnalysisDocuments.pile.pile_batter[i] != 0 ?
                                Math.PI / 2 - Math.Atan(m_PileGroupAnalysisDocuments.pile.pile_batter[i]) : Math.PI / 2;
                    // For a pile with no batter but a nonzero alpha the angle is moved 0.0001 rad
                    // off π/2 before rot is rebuilt; the node pass used exactly π/2.
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_alpha[i]) && Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_batter[i]) is false)
                    {
                        angld -= 0.0001;
                    }
                    /*   Lets do the trig thing again because members stored with soil springs */
                    Utils.trans3d(m_PileGroupAnalysisDocuments.pile.pile_alpha[i], angld, 0, ref rot);
                    dz = m_PileGroupAnalysisDocuments.pile.pile_length[i] / 10.0;
                    // Only the y part of the axial step is needed here, to place each station in
                    // y.
                    deltay = dz * rot[2, 1];

                    /* Properties for springs that act toward the surface */

                    prop = new gp_prop();
                    prop.active = 1;
                    prop.group = Convert.ToBoolean(mode) ? 8 : 3;

                    // pp[j] is As + Bs · ((ymax − ytop + j·deltay) / ymin)^Expo; with As = 100, Bs
                    // = 50, Expo = 1, ymax − ytop = 0, deltay = −10 and ymin = −100, station 2
                    // gives 100 + 50 · 0.2 = 110.
                    pp[0] = Area = m_PileGroupAnalysisDocuments.pile.As;
                    // The top sample drops the Bs term when this pile's top lies within 0.0001 of
                    // ymax.
                    if (Math.Abs(ymax - m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i]) > 0.0001)
                    {
                        pp[0] += m_PileGroupAnalysisDocuments.pile.Bs * Math.Pow((ymax - m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i]) / ymin,
                                m_PileGroupAnalysisDocuments.pile.Expo);
                    }
                    for (j = 1; j < 11; ++j)
                    {
                        pp[j] = Area + m_PileGroupAnalysisDocuments.pile.Bs * Math.Pow((ymax - m_PileGroupAnalysisDocuments.pile.pile_xyz[1, i] + deltay * j) / ymin,
                                m_PileGroupAnalysisDocuments.pile.Expo);
                    }
                    // Each station makes three properties in element order: lateral on width,
                    // lateral on depth, then vertical.
                    for (j = 0; j < 11; ++j)
                    {
                        prop.desg = string.Format("({0})({1:d})", "Horiz Spring", ne++);
                        /*      For z  and lateral y  */
                        if (Convert.ToBoolean(j) is false)
                        {
                            z = (7.0 * pp[0] + 6.0 * pp[1] - pp[2]) / 24.0;
                        }
                        else if (j == 10)
                        {
                            z = (7.0 * pp[10] + 6.0 * pp[9] - pp[8]) / 24.0;
                        }
                        else
                        {
                            z = (pp[j - 1] + 10.0 * pp[j] + pp[j + 1]) / 12.0;
                        }

                        /* kp/inch = p/in2 * inch * inch/kip * 1kip */
                        stiff = z * dz * m_PileGroupAnalysisDocuments.pile.pile_width;
                        prop.prop[0] = 10.0 * stiff / 1.0e+06 / m_PileGroupAnalysisDocuments.pile.lateral_reduct_fact;
                        prop.prop[1] = prop.prop[3] = m_PileGroupAnalysisDocuments.pile.xmax * stiff;  /*            Overload capacity   */
                        prop.prop[2] = prop.prop[4] = 1.0e+60; /*    Infinite added load          */
                        keepProp(ng++);

                        /*      For lateral    */
                        stiff = z * dz * m_PileGroupAnalysisDocuments.pile.pile_depth;
                        prop.desg = string.Format("({0})({1:d})", "Horiz Spring", ne++);
                        prop.prop[0] = 10.0 * stiff / 1.0e+06 / m_PileGroupAnalysisDocuments.pile.lateral_reduct_fact;
                        prop.prop[1] = prop.prop[3] = m_PileGroupAnalysisDocuments.pile.xmax * stiff;  /*            Overload capacity   */
                        prop.prop[2] = prop.prop[4] = 1.0e+60; /*    Infinite added load          */
                        keepProp(ng++);

                        /* Vertical Springs along skin in 3 direction */
                        /*  Sdt Soil to Pile Stiff lb/in^3 * 1000lb/kip * Def Lib(in) * Perimeter * length */

                        prop.desg = string.Format("({0})({1:d})", "Vert Spring", ne++);
                        // shear_transfer and slip are read per station, so both need at least 11
                        // entries.
                        z = m_PileGroupAnalysisDocuments.pile.shear_transfer[j];
                        stiff = m_PileGroupAnalysisDocuments.pile.slip[j];
                        // A spring is built only when the transfer value is positive and slip is
                        // nonzero; otherwise the record gets area 1.0e-10 and limits of 1.0e+30.
                        if (z > 0 && Convert.ToBoolean(stiff))
                        {
                            // With shear_transfer 2, dz 40, perimeter 50, slip 0.5 and
                            // vert_reduct_fact 1, z = 2 · 40 · 50 / 0.5 = 8000, halved to 4000 at
                            // the top and tip, and entries 1 and 3 get slip · z.
                            z *= dz * m_PileGroupAnalysisDocuments.pile.pile_perimeter / stiff / m_PileGroupAnalysisDocuments.pile.vert_reduct_fact;
                            if (Convert.ToBoolean(j) is false || j == 10)
                            {
                                z *= 0.5;
                            }
                            prop.prop[0] = 10.0 * z / 1.0e+06;
                            prop.prop[1] = prop.prop[3] = stiff * z;
                        }
                        else
                        {
                            prop.prop[0] = 1.0e-10;
                            prop.prop[1] = prop.prop[3] = 1.0e+30;   /*   1e+30 is the same as Infinite */
                        }
                        prop.prop[2] = prop.prop[4] = 1.0e+60;  /*    Infinite added load at overload */
                        keepProp(ng++);
                    }
                    /*      Spring Properties at point   */
                    //lbs/in3 *100 ksi/psi * in^2  
                    //kipsd = psix*(1000/12^3)* in^2

                    dz = m_PileGroupAnalysisDocuments.pile.point_submod * m_PileGroupAnalysisDocuments.pile.area_point;
                    prop.desg = string.Format("({0})({1:d})", "Point Spring", ne++);
                    prop.prop[0] = 10.0 * dz / 1.0e+06 / m_PileGroupAnalysisDocuments.pile.vert_reduct_fact;
                    prop.prop[1] = 1.0e+30;  /*   1e+30 is the same as Infinite */
                    prop.prop[3] = 0.0;      /*   Compression only */
                    prop.prop[2] = prop.prop[4] = 1.0e+60;  /*    Infinite added load at overload */
                    keepProp(ng++);
                }
            }

            /*      Options   */
            stopt = new options();
            stopt.echo = string.Format("({0})", "Y");
            stopt.prn_cases = string.Format("({0})", "");
            stopt.prn_comb = string.Format("({0})", "1");
            stopt.prn_reports = string.Format("({0})", "F");
            stopt.reband = string.Format("({0})", "N");
            stopt.restart = string.Format("({0})", "N");
            stopt.save_stiff = string.Format("({0})", "N");
            stopt.pdcable = string.Format("({0})", "N");
            stopt.pdaxial = string.Format("({0})", "N");
            stopt.consist = string.Format("({0})", "N");
            // anatype is 1 for mode zero; the three iteration settings are written only for a
            // nonzero mode and otherwise keep the new object's values.
            stopt.anatype = mode + 1;
            if (Convert.ToBoolean(mode))
            {
                stopt.pdcycle = 100;
                stopt.pdtol = .0003;
                stopt.pdpower = 4.0;
            }
            // Ranges start at 2 and scale with numpiles, skipped piles included; one pile gives
            // "2-46" for displacements and reactions and "2-44" for forces.
            stopt.displ[0, 0] = string.Format("2-{0:D}", 1 + 45 * m_PileGroupAnalysisDocuments.pile.numpiles);
            stopt.forces[0, 0] = string.Format("2-{0:D}", 44 * m_PileGroupAnalysisDocuments.pile.numpiles);
            stopt.reacts[0, 0] = string.Format("2-{0:D}", 1 + 45 * m_PileGroupAnalysisDocuments.pile.numpiles);

            // Returns 1 whenever the method finishes.
            return 1;
        }

        /// <summary>
        /// Keeps the spring property record under number n and starts the next one from a copy.
        /// </summary>
        private void keepProp(int n)
        {
            // Stores the live object, then detaches prop from it: the copy carries active, group
            // and a cloned prop array but not desg, so callers set desg before each keepProp.
            props[n] = prop;
            prop = new gp_prop { active = prop.active, group = prop.group, prop = (double[])prop.prop.Clone() };
        }

        /// <summary>
        /// Draws a plan view, x across and −z down, in world units divided by Conv0, then a title
        /// strip; returns 0, and any exception stops drawing, skips clswk and is discarded.
        /// </summary>
        public int pile_plot()
        {
            try
            {
                _BELLATIXGraphics = BELLATIXGraphicsST.Instance;

                string buf;
                int i;
                int j;
                int xpixel = 0, ypixel = 0;

                double sl, st;
                int left, bottom, width, height;

                double xwinl = 0, ywinl = 0;
                double xwinr = 0, ywinr = 0;
                double xmin = 0, ymin = 0;
                double xmax = 0, ymax = 0;

                double dx1 = 0, dy1 = 0;
                double xlow = 0, xpile = 0;
                double zlow = 0, ypile = 0;
                double z = 0;
                double dx2 = 0, dy2 = 0;
                double ordery = 0;
                double orderx = 0;
                double[,] rot = new double[3, 3];
                double xc, radius, yc;
                double x1, x2, y1;
                double y2;
                string[] label = { "PX", "PY", "PZ", "MX", "MY", "MZ" };
                string[] comp = new string[331];

                // Every bound starts at 0, so the window always holds the origin: x runs from 0 to
                // the largest pile x and y from the most negative −z up to 0.
                dy2 = dx2 = xmax = -(xmin = ymin = ymax = zlow = ypile =
                xlow = xpile = dx1 = dy1 = z = 0.0);

                for (i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; ++i)
                {
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_length[i]))
                    {
                        xmax = Math.Max(xmax, m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i]);
                        ymin = Math.Min(ymin, -m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i]);
                    }
                }

                // opnwk reports the pixel size of the surface; later text positions are fractions
                // of xpixel and ypixel.
                _BELLATIXGraphics.m_BELLATIXGraphics.opnwk(ref xpixel, ref ypixel);
                _BELLATIXGraphics.m_BELLATIXGraphics._setmode(0);

                xwinr = xmax;
                xwinl = xmin;
                ywinr = ymax;
                ywinl = ymin;
                /*      Get window numbers to converted units */
                xwinr /= m_PileGroupAnalysisDocuments.Conv0;
                xwinl /= m_PileGroupAnalysisDocuments.Conv0;
                ywinr /= m_PileGroupAnalysisDocuments.Conv0;
                ywinl /= m_PileGroupAnalysisDocuments.Conv0;
                ordery = 0.0001;
                // ywinr becomes the depth extent as a positive number; the y window is rebuilt as
                // [−extent, 0] after rounding.
                ywinr = -ywinl;
                // ordery climbs in powers of ten from 0.0001 until extent / ordery is below 10,
                // and a ratio from 1 to under 2 drops one more power; extent 35 gives ordery 10
                // and a window to 40, extent 15 gives ordery 1 and a window to 15.
                while ((ywinr / ordery) >= 10.0)
                {
                    ordery *= 10.0;
                }
                z = ywinr / ordery;
                if (z >= 1 && z < 2)
                {
                    ordery /= 10.0;
                }
                // Same rule for x: xwinr 120 gives orderx 100, ratio 1.2, so orderx becomes 10 and
                // the window stays 120.
                orderx = 0.0001;
                while ((xwinr / orderx) >= 10.0)
                {
                    orderx *= 10.0;
                }
                z = xwinr / orderx;
                if (z >= 1 && z < 2)
                {
                    orderx /= 10.0;
                }
                // Bounds are rounded up to whole grid steps; a zero extent keeps the order at
                // 0.0001 and the bound at 0.
                xwinr = Math.Ceiling(xwinr / orderx) * orderx;
                ywinr = Math.Ceiling(ywinr / ordery) * ordery;
                ywinl = -ywinr;
                ywinr = 0;
                // The plot viewport starts a quarter of the width in, leaving the left side for
                // the data text.
                left = Convert.ToInt32(0.25 * xpixel);
                width = Convert.ToInt32(0.8 * xpixel);
                bottom = Convert.ToInt32(0.12 * ypixel);
                height = ypixel;
                /*    set the html plot size according to text size
                      this allows the text and plot to fit   */
                _BELLATIXGraphics.m_BELLATIXGraphics.show(left, bottom, width, height);

                // calc_sc ties the window to that viewport before grid draws in window
                // coordinates.
                _BELLATIXGraphics.m_BELLATIXGraphics.calc_sc(xwinl, ywinl, xwinr, ywinr);
                _BELLATIXGraphics.m_BELLATIXGraphics.ctext = 6;

                grid(orderx, ordery, xwinl, ywinl, xwinr, ywinr);

                /*     Put a title on plot   */

                _BELLATIXGraphics.m_BELLATIXGraphics.ctext = 5;
                // Text positions from here are pixel fractions: 5% from the left, stepping down
                // from 90% of the height.
                sl = 0.05 * xpixel;
                st = 0.9 * ypixel;
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, "Pile Data", 1);
                st = 0.85 * ypixel;
                buf = string.Format("{0:D} Piles", m_PileGroupAnalysisDocuments.pile.numpiles);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);

                /*    Write the Pile Entered Data titles  */
                sl = 0.05 * xpixel;
                st = 0.8 * ypixel;
                // A zero depth prints the width as a diameter; since lsetup replaces a zero depth
                // with the width, this label shows only when lsetup has not done so.
                if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_depth) is false)
                {
                    buf = string.Format("Dia.   : {0:f} {1}", m_PileGroupAnalysisDocuments.pile.pile_width /
                                m_PileGroupAnalysisDocuments.Conv10, m_PileGroupAnalysisDocuments.ABBR10);
                }
                else
                {
                    buf = string.Format("Width  : {0:f} {1}", m_PileGroupAnalysisDocuments.pile.pile_width /
                                m_PileGroupAnalysisDocuments.Conv10, m_PileGroupAnalysisDocuments.ABBR10);
                }
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                // i counts rows below the 0.75 line; it is 1 when the Depth row took that line,
                // pushing the rest down one 0.05 step.
                i = 0;
                if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_depth))
                {
                    sl = 0.05 * xpixel;
                    st = 0.75 * ypixel;
                    ++i;
                    buf = string.Format("Depth  : {0:f} {1}", m_PileGroupAnalysisDocuments.pile.pile_depth /
                                m_PileGroupAnalysisDocuments.Conv10, m_PileGroupAnalysisDocuments.ABBR10);
                    _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                }
                sl = 0.05 * xpixel;
                st = (0.75 - 0.05 * i++) * ypixel;
                buf = string.Format("Per.   : {0:f} {1}", m_PileGroupAnalysisDocuments.pile.pile_perimeter /
                            m_PileGroupAnalysisDocuments.Conv10, m_PileGroupAnalysisDocuments.ABBR10);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                sl = 0.05 * xpixel;
                st = (0.75 - 0.05 * i++) * ypixel;
                buf = string.Format("Area   : {0:f} {1}^2", m_PileGroupAnalysisDocuments.pile.pile_area /
                            m_PileGroupAnalysisDocuments.Conv10 / m_PileGroupAnalysisDocuments.Conv10, m_PileGroupAnalysisDocuments.ABBR10);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                sl = 0.05 * xpixel;
                st = (0.75 - 0.05 * i++) * ypixel;
                buf = string.Format("Pt Area   : {0:f} {1}^2", m_PileGroupAnalysisDocuments.pile.area_point /
                            m_PileGroupAnalysisDocuments.Conv10 / m_PileGroupAnalysisDocuments.Conv10, m_PileGroupAnalysisDocuments.ABBR10);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                sl = 0.05 * xpixel;
                st = (0.75 - 0.05 * i++) * ypixel;
                buf = string.Format("Forces");
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                // Only nonzero components are listed; forces divide by Conv2 and show ABBR2,
                // moments divide by Conv0 · Conv2 and show ABBR0-ABBR2, with the label
                // left-aligned in 7 characters.
                for (j = 0; j < 6; ++j)
                {
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.forces[j]))
                    {
                        sl = 0.05 * xpixel;
                        st = (0.75 - 0.05 * i++) * ypixel;
                        if (j < 3)
                        {
                            z = m_PileGroupAnalysisDocuments.Conv2;
                            buf = string.Format("{0}", m_PileGroupAnalysisDocuments.ABBR2);
                        }
                        else
                        {
                            z = m_PileGroupAnalysisDocuments.Conv0 * m_PileGroupAnalysisDocuments.Conv2;
                            buf = string.Format("{0}-{1}", m_PileGroupAnalysisDocuments.ABBR0, m_PileGroupAnalysisDocuments.ABBR2);
                        }
                        buf = string.Format("{0,-7}: {1:f} {2}", label[j],
                                    m_PileGroupAnalysisDocuments.pile.forces[j] / z, buf);
                        _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                    }
                }

                //make room for labels on axis
                sl = 0.85 * xpixel;
                st = 0.55 * ypixel;
                buf = string.Format("{0}", "Z");
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                st = 0.51 * ypixel;
                buf = string.Format("({0})", m_PileGroupAnalysisDocuments.ABBR0);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                sl = 0.48 * xpixel;
                st = 0.11 * ypixel;
                buf = string.Format("{0} - ({1})", "X", m_PileGroupAnalysisDocuments.ABBR0);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);

                /*      Draw Piles with rotations  */
                _BELLATIXGraphics.m_BELLATIXGraphics.settype(100);
                _BELLATIXGraphics.m_BELLATIXGraphics.ctext = 2;
                xlow = zlow = xpile = ypile = 0.0;
                for (i = 0; i < m_PileGroupAnalysisDocuments.pile.numpiles; ++i)
                {
                    if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_length[i]))
                    {
                        //Piles zero length are not drawn.
                        _BELLATIXGraphics.m_BELLATIXGraphics.ctext = 2;
                        /* Get director cosine so we can plot general orientation. */
                        Utils.trans3d(m_PileGroupAnalysisDocuments.pile.pile_alpha[i], 0.0, 0.0, ref rot);
                        if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_depth))
                        {
                            // Plan coordinates: x from the pile x, plotted y from −z.
                            ypile = -m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i];
                            xpile = m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i];
                            // Corners lie ±width/2 along row 0 of rot and ±depth/2 along row 2,
                            // taking the x and z parts; the four lines join (−w,+d)-(+w,+d),
                            // (−w,−d)-(+w,−d), (−w,+d)-(−w,−d) and (+w,+d)-(+w,−d), and y is
                            // subtracted because the plot shows −z.
                            dx1 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                        m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy1 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];
                            dx2 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                    m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy2 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];
                            /*               Draw Rectangular Pile   */
                            _BELLATIXGraphics.m_BELLATIXGraphics.LineWithThickness((xpile + dx1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (xpile + dx2) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy2) / m_PileGroupAnalysisDocuments.Conv0, 2.0, 255, 255, 0, 0, 1);

                            dx1 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy1 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];
                            dx2 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy2 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];

                            /*               Draw Rectangular Pile   */
                            _BELLATIXGraphics.m_BELLATIXGraphics.LineWithThickness((xpile + dx1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (xpile + dx2) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy2) / m_PileGroupAnalysisDocuments.Conv0, 2.0, 255, 255, 0, 0, 1);

                            dx1 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                    m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy1 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];
                            dx2 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy2 = -m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];

                            /*               Draw Rectangular Pile   */
                            _BELLATIXGraphics.m_BELLATIXGraphics.LineWithThickness((xpile + dx1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (xpile + dx2) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy2) / m_PileGroupAnalysisDocuments.Conv0, 2.0, 255, 255, 0, 0, 1);

                            dx1 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                    m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy1 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];
                            dx2 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 0] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 0];
                            dy2 = m_PileGroupAnalysisDocuments.pile.pile_width / 2.0 * rot[0, 2] +
                                    -m_PileGroupAnalysisDocuments.pile.pile_depth / 2.0 * rot[2, 2];

                            /*               Draw Rectangular Pile   */
                            _BELLATIXGraphics.m_BELLATIXGraphics.LineWithThickness((xpile + dx1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy1) / m_PileGroupAnalysisDocuments.Conv0,
                                        (xpile + dx2) / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile - dy2) / m_PileGroupAnalysisDocuments.Conv0, 2.0, 255, 255, 0, 0, 1);
                        }
                        else
                        {
                            // Without a depth the pile is drawn as a circle of radius width / 2.
                            ypile = -m_PileGroupAnalysisDocuments.pile.pile_xyz[2, i];
                            xpile = m_PileGroupAnalysisDocuments.pile.pile_xyz[0, i];
                            _BELLATIXGraphics.m_BELLATIXGraphics.arc(xpile / m_PileGroupAnalysisDocuments.Conv0,
                                    ypile / m_PileGroupAnalysisDocuments.Conv0, 0.0, Math.PI * 2.0, 0.5 *
                                    m_PileGroupAnalysisDocuments.pile.pile_width / m_PileGroupAnalysisDocuments.Conv0,
                                    255, 255, 0, 0);
                        }

                        // Piles are labeled from 1 at their centers, matching i + 1.
                        buf = string.Format("{0:d}", i + 1);
                        _BELLATIXGraphics.m_BELLATIXGraphics.gtext(xpile / m_PileGroupAnalysisDocuments.Conv0,
                                    ypile / m_PileGroupAnalysisDocuments.Conv0, buf, 0);
                        // A battered pile gets a 24-unit line from its center along row 2 of rot
                        // and a label of 10 × batter then ":10", so batter 0.25 prints 2.50:10
                        // right-aligned in 10 characters.
                        if (Convert.ToBoolean(m_PileGroupAnalysisDocuments.pile.pile_batter[i]))
                        {
                            _BELLATIXGraphics.m_BELLATIXGraphics.ctext = 5;
                            // sl and st now hold world coordinates, not pixel positions.
                            sl = xpile + 24.0 * rot[2, 0];
                            st = ypile - 24.0 * rot[2, 2];
                            _BELLATIXGraphics.m_BELLATIXGraphics.LineWithThickness(xpile / m_PileGroupAnalysisDocuments.Conv0,
                                        ypile / m_PileGroupAnalysisDocuments.Conv0, sl / m_PileGroupAnalysisDocuments.Conv0,
                                        st / m_PileGroupAnalysisDocuments.Conv0, 2.0, 255, 255, 0, 0, 1);
                            buf = string.Format("{0,10:f}:10", 10.0 * m_PileGroupAnalysisDocuments.pile.pile_batter[i]);
                            _BELLATIXGraphics.m_BELLATIXGraphics.gtext((xpile + sl) / 2.0 / m_PileGroupAnalysisDocuments.Conv0,
                                        (ypile + st) / 2.0 / m_PileGroupAnalysisDocuments.Conv0, buf, 0);
                        }
                    }
                }
                /*      Draw Resultant Load        */
                _BELLATIXGraphics.m_BELLATIXGraphics.ctext = 1;

                // The load symbol is an X of two diagonals, each 24 units across, centered on
                // force_cg in plan, with a circle through their ends: radius 12·√2 ≈ 16.97 before
                // dividing by Conv0.
                x1 = m_PileGroupAnalysisDocuments.pile.force_cg[0] + 12.0;

                x2 = x1 - 24.0;

                y1 = -m_PileGroupAnalysisDocuments.pile.force_cg[2] + 12.0;

                y2 = y1 - 24.0;

                _BELLATIXGraphics.m_BELLATIXGraphics.LineWithThickness(x1 / m_PileGroupAnalysisDocuments.Conv0, y1 / m_PileGroupAnalysisDocuments.Conv0,
                x2 / m_PileGroupAnalysisDocuments.Conv0,
                            y2 / m_PileGroupAnalysisDocuments.Conv0,
                            2.0, 255, 0, 0, 255, 1);
                xc = (x1 + x2) / 2.0 / m_PileGroupAnalysisDocuments.Conv0;
                yc = (y1 + y2) / 2.0 / m_PileGroupAnalysisDocuments.Conv0;
                radius = Math.Abs((y1 - y2) / 2.0) * Math.Sqrt(2.0) /
                            m_PileGroupAnalysisDocuments.Conv0;

                _BELLATIXGraphics.m_BELLATIXGraphics.arc(xc, yc, 0.0, Math.PI * 2.0,
                            radius, 255, 0, 0, 255);

                x1 = m_PileGroupAnalysisDocuments.pile.force_cg[0] - 12.0;

                x2 = x1 + 24.0;

                y1 = -m_PileGroupAnalysisDocuments.pile.force_cg[2] + 12.0;

                y2 = y1 - 24.0;
                _BELLATIXGraphics.m_BELLATIXGraphics.LineWithThickness(x1 / m_PileGroupAnalysisDocuments.Conv0, y1 / m_PileGroupAnalysisDocuments.Conv0,
                x2 / m_PileGroupAnalysisDocuments.Conv0,
                            y2 / m_PileGroupAnalysisDocuments.Conv0,
                            2.0, 255, 0, 0, 255, 1);

                /* set to HTML protocol */
                left = 0;
                bottom = 0;
                width = xpixel;
                height = Convert.ToInt32(0.1 * ypixel);
                _BELLATIXGraphics.m_BELLATIXGraphics.show(left, bottom, width, height);

                /*    Write Titles     */
                _BELLATIXGraphics.m_BELLATIXGraphics.ctext = 0;

                // Title lines are written only when cd.g_dev is nonzero: a comp entry followed by
                // the job id at 4% of the height, then one followed by the run id at 1%.
                if (cd.g_dev != 0)
                {  //frame only for calcpad
                    _BELLATIXGraphics.m_BELLATIXGraphics.frame();
                    sl = 0.03 * xpixel;
                    st = 0.07 * ypixel;
                    buf = comp[279] + job.data.job_id;
                    st = 0.04 * ypixel;
                    _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                    buf = comp[280] + job.data.run_id;
                    st = 0.01 * ypixel;
                    _BELLATIXGraphics.m_BELLATIXGraphics.gtext(sl, st, buf, 1);
                }
                // Reached only when nothing above has thrown.
                _BELLATIXGraphics.m_BELLATIXGraphics.clswk();

            }
            catch (Exception)
            {
            }
            return 0;
        }


        /// <summary>
        /// Draws grid lines, labels, the border, the zero line and half-step ticks in window
        /// coordinates through the instance pile_plot stored, so it must only be called after
        /// pile_plot has set _BELLATIXGraphics.
        /// </summary>
        public void grid(double xorder, double yorder, double x_min, double y_min, double x_max, double y_max)
        {

            string txt;
            double x0, y0, xmax, ymax;

            // ymax here is the larger magnitude of the y bounds and only sets the label gap below
            // the x axis, 8% of it.
            ymax = Math.Abs(y_max);
            if (Math.Abs(y_min) > ymax)
            {
                ymax = Math.Abs(y_min);
            }
            _BELLATIXGraphics.m_BELLATIXGraphics.alin_txt(4);
            _BELLATIXGraphics.m_BELLATIXGraphics.settype(1);
            // A tenth of a step of slack keeps rounding in x0 from dropping the last line: from 0
            // to 40 in steps of 10 the loop stops at 41 and draws 0, 10, 20, 30 and 40.
            xmax = (x_max + xorder / 10.0);
            for (x0 = x_min; x0 <= xmax; x0 += xorder)
            {
                _BELLATIXGraphics.m_BELLATIXGraphics.pline(x0, y_min, x0, y_max);
                txt = string.Format("{0,3:f}", x0);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(x0, y_min - 0.08 * ymax, txt, 0);
            }
            ymax = (y_max + yorder / 10.0);
            // Horizontal lines are labeled with −y0, so points below the surface read as positive
            // depths, placed 1.5% beyond x_max.
            for (y0 = y_min; y0 <= ymax; y0 += yorder)
            {
                _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_min, y0, x_max, y0);
                txt = string.Format("{0,3:f}", -y0);
                _BELLATIXGraphics.m_BELLATIXGraphics.gtext(x_max + 0.015 * x_max, y0, txt, 0);
            }
            // Solid line type for the border and the y = 0 line.
            _BELLATIXGraphics.m_BELLATIXGraphics.settype(0);
            _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_min, y_min, x_max, y_min);
            _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_min, y_max, x_max, y_max);
            _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_min, y_min, x_min, y_max);
            _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_max, y_min, x_max, y_max);
            _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_min, 0, x_max, 0);

            xmax = xorder / 2.0;
            // Ticks fall halfway between major lines. Their length is 1.5% of the window height
            // for the x ticks and of the upper x bound for the y ticks, so it scales with the
            // window (pile_plot's upper y bound is 0).
            for (x0 = x_min + xmax; x0 < x_max; x0 += xorder)
            {
                _BELLATIXGraphics.m_BELLATIXGraphics.pline(x0, y_min, x0, y_min + 0.015 * (y_max - y_min));
                _BELLATIXGraphics.m_BELLATIXGraphics.pline(x0, y_max, x0, y_max - 0.015 * (y_max - y_min));
            }
            ymax = yorder / 2.0;
            for (y0 = y_min + ymax; y0 < y_max; y0 += yorder)
            {
                _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_max - 0.015 * x_max, y0, x_max, y0);
                _BELLATIXGraphics.m_BELLATIXGraphics.pline(x_min + 0.015 * x_max, y0, x_min, y0);
            }
        }

        /// <summary>
        /// Sets the first dim diagonal entries of rot to 1.0 by way of a flat copy; off-diagonal
        /// entries return unchanged, so the result is the identity only if they were already zero,
        /// and rot must be at least dim × dim.
        /// </summary>
        public void matidn(ref double[,] rot, int dim)
        {
            int i;
            double[] t1 = new double[dim * dim];

            int k = 0;

            // Row-major copy: entry [r, c] goes to t1[r·dim + c], which is why the diagonal sits
            // at i·dim + i.
            for (int jj = 0; jj < dim; ++jj)
            {
                for (int j = 0; j < dim; j++)
                {
                    t1[k++] = rot[jj, j];
                }
            }

            for (i = 0; i < dim; ++i)
            {

                t1[i * dim + i] = 1.0;
            }
            // Copy back in the same row-major order so each entry returns to its own position.
            k = 0;
            for (int jj = 0; jj < dim; ++jj)
            {
                for (int j = 0; j < dim; j++)
                {
                    rot[jj, j] = t1[k++];
                }
            }
        }

    }//lsetup
}
