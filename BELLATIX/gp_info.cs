/*
 * Declares plain data classes with public fields and no methods: nine numbered gp classes,
 * gp1_9_info, and gp_info, which holds one instance of each of the other ten. Each of the ten has
 * a two-int nodes array, gamma, a six-slot offset array, a three-slot dxyz array, l, dxz and
 * breaks, and they differ only in the fields they add. Arrays and nested objects are allocated in
 * field initializers, so a new instance holds no null arrays.
 */
namespace BELLATIX
{
    /// <summary>
    /// Adds def, a two-int release array and a 2 by 6 con_stf array to the shared fields; it is the
    /// only class here with def.
    /// </summary>
    public class gp1_info
    {
        public int def;
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
        public int[] release = new int[2];
        public double[,] con_stf = new double[2, 6];
    }

    /// <summary>
    /// Has the same fields as gp1_info, minus def.
    /// </summary>
    public class gp2_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
        public int[] release = new int[2];
        public double[,] con_stf = new double[2, 6];
    }

    /// <summary>
    /// Has only the shared fields.
    /// </summary>
    public class gp3_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
    }

    /// <summary>
    /// Has the same fields as gp3_info.
    /// </summary>
    public class gp4_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
    }
    /// <summary>
    /// Adds gap to the shared fields.
    /// </summary>
    public class gp5_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
        public double gap;
    }
    /// <summary>
    /// Has the same layout as gp5_info.
    /// </summary>
    public class gp6_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
        public double gap;
    }

    /// <summary>
    /// Has the same layout as gp5_info.
    /// </summary>
    public class gp7_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
        public double gap;
    }

    /// <summary>
    /// Here breaks is a short instead of an int, and four doubles, ety, etu, ecy and ecu, are
    /// added.
    /// </summary>
    public class gp8_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public short breaks;
        public double ety;
        public double etu;
        public double ecy;
        public double ecu;
    }

    /// <summary>
    /// Adds lo, ten, temp and a three-slot w array.
    /// </summary>
    public class gp9_info
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
        public double lo;
        public double ten;
        public double temp;
        public double[] w = new double[3];
    }

    /// <summary>
    /// Holds exactly the fields that all nine numbered classes share, with nothing added.
    /// </summary>
    public class gp1_9_info     //for group 1_9 only to avoid errors in tempmat update
    {
        public int[] nodes = new int[2];
        public double gamma;
        public double[] offset = new double[6];
        public double[] dxyz = new double[3];
        public double l;
        public double dxz;
        public int breaks;
    }

    /// <summary>
    /// A new instance allocates all ten member objects up front, so none of them is null.
    /// </summary>
    public class gp_info
    {
        public gp1_9_info group1_9 = new gp1_9_info();     //for group 1_9 only to avoid errors in tempmat update
        public gp1_info group1 = new gp1_info();
        public gp2_info group2 = new gp2_info();
        public gp3_info group3 = new gp3_info();
        public gp4_info group4 = new gp4_info();
        public gp5_info group5 = new gp5_info();
        public gp6_info group6 = new gp6_info();
        public gp7_info group7 = new gp7_info();
        public gp8_info group8 = new gp8_info();
        public gp9_info group9 = new gp9_info();
    }
}
