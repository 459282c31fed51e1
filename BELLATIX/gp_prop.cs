/*
 * A plain record whose prop array of twenty doubles is allocated at construction.
 */
namespace BELLATIX
{
    public class gp_prop
    {
        public int active, group;
        public string file, desg;
        public double[] prop = new double[20];
    }
}
