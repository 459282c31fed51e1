/*
 * A plain record of public fields: a short active, a desg string and six doubles, with no
 * behaviour.
 */
namespace BELLATIX
{
    public class gp_mat
    {
        public short active;
        public string desg;
        public double modulus;
        public double poisson;
        public double thermal;
        public double conduct;
        public double m_density;
        public double w_density;
    }
}
