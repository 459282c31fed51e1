/*
 * Wraps one jobinfo, created in the constructor so data starts non-null.
 */
namespace BELLATIX
{
    public class jobs
    {
        public jobinfo data;
        public string padding;

        public jobs()
        {
            data = new jobinfo();
        }
    }
}
