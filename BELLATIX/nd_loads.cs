/*
 * A plain record of public fields; its six-slot forces array and three-slot ang array are
 * allocated at construction.
 */
namespace BELLATIX
{
    public class nd_loads
    {
        public int active;
        public string descr;
        public string cases;
        public string list;
        public double[] forces = new double[6];
        public double[] ang = new double[3];
        public int fno;
        public int recno;
        public double delay;
    }
}
