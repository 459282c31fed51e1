/*
 * Plain container of public fields with no logic: numbers start at zero and strings at null until
 * a caller sets them.
 */
namespace BELLATIX
{
    public class cntl_data
    {
        public int g_dev;
        public string lab_no;
        public string lab_e;
        public string par_pl;
        public double xmin;
        public double xmax;
        public double ymin;
        public double ymax;
        public double zmin;
        public double zmax;
        public double bearing;
        public double elev;
        public string axis;
        public string path;
        public string note;
        public int fcase;
        public int lcase;
        public double dscale;
    }
}
