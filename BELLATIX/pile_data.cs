namespace BELLATIX
{
    /// <summary>
    /// The pile group of one document, in the program's base units (inches, pounds, radians).
    /// Per-pile arrays hold 100 piles: up to 99 piles plus the extra row of the location grid.
    /// The ten skin-friction bands take indexes 0 to 9; index 10 is read by lsetup at the tip.
    /// </summary>
    [System.Serializable]
    public class pile_data
    {
        public int numpiles;
        public string fixed_top;
        public string fixed_bot;
        public double pile_width, pile_depth, pile_perimeter, pile_area, area_point;
        public double pile_emod, pile_ix, pile_iy, pile_j;
        public double vert_reduct_fact, lateral_reduct_fact;
        public double As, Bs, Expo, xmax, point_submod;
        public double[] shear_transfer = new double[11];
        public double[] slip = new double[11];
        public double[] forces = new double[6];
        public double[] force_cg = new double[3];
        public double[,] pile_xyz = new double[3, 100];
        public double[] pile_length = new double[100];
        public double[] pile_alpha = new double[100];
        public double[] pile_batter = new double[100];
        public string jobID, pileID, jobdiscription, designedBy;
    }
}
