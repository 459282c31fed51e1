/*
 * A plain record of public fields with xyz, code, ang and stiff arrays of three or six slots,
 * allocated at construction.
 */
namespace BELLATIX
{
    public class ninfo
    {
        public int active, reband;
        public double[] xyz = new double[3];
        public long[] code = new long[6];
        public double temp;
        public double[] ang = new double[3];
        public double[] stiff = new double[6];
    }
}
