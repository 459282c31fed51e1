/*
 * A plain record of public string, int and double fields with no methods. The displ and reacts
 * tables are 4 by 64 and forces is 5 by 62. These string tables and the three-slot damps array are
 * allocated at construction, but every string element starts as null until it is assigned.
 */
namespace BELLATIX
{
    public class options
    {
        public string device;
        public string echo;
        public string prn_cases;
        public string prn_comb;
        public string prn_envelopes;
        public string prn_reports;
        public string reband;
        public string restart;
        public string save_stiff;
        public string pdcable;
        public string pdaxial;
        public string[,] displ = new string[4,64];
        public string[,] reacts = new string[4,64];
        public string[,] forces = new string[5,62];
        public string consist;
        public string prn_evec;
        public int anatype;
        public int dtype;
        public int cpltype;
        public int eigens;
        public int prsteps;
        public int tgrndno;
        public int specno;
        public int stepno;
        public int pdcycle;
        public int pdstart;
        public int pdstop;
        public double cutoff;
        public double stepsize;
        public double pdtol, pdpower, pdsmin;
        public double[] damps = new double[3];

    }
}
