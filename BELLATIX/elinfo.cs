/*
 * A record of public fields whose arrays and nested gp_info are allocated when it is constructed.
 */
namespace BELLATIX
{
    public class elinfo
    {
        public int active, group;
        public int mat_id, prop_id;
        public double ref_temp;
       
        public gp_info grp = new gp_info();
        public char loaded;
        public int[] nt = new int[10];
        public double[,] r = new double[3, 3];
    }
}
