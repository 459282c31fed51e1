/*
 * Builds 3 by 3 rotation matrices in arrays that the caller supplies. trans3d first resets its
 * array to the identity through matidn and then writes the rotation terms.
 */
using System;

namespace BELLATIX
{
    public class Gfunction
    {
        /// <summary>
        /// rot must be at least 3 by 3, and the angles are in radians. With only alpha nonzero, the
        /// rows come out as (cos a, 0, -sin a), (0, 1, 0), (sin a, 0, cos a).
        /// </summary>
        public static void trans3d(double alpha, double beta, double gamma , double[, ] rot)
        {
            matidn(rot, 3);
            // Convert.ToBoolean of a double is false only for zero, so when all three angles are
            // exactly zero the identity stays in place.
            if (!Convert.ToBoolean(alpha) && !Convert.ToBoolean(beta) && !Convert.ToBoolean(gamma))
            {
                return;
            }
            double ca, sa, cb, sb, cg, sg;
            ca = Math.Cos(alpha);
            sa = Math.Sin(alpha);
            cb = Math.Cos(beta);
            sb = Math.Sin(beta);
            cg = Math.Cos(gamma);
            sg = Math.Sin(gamma);
            rot[0, 0] = cg * ca + sg * sb * sa;
            rot[0, 1] = sg * cb;
            rot[0, 2] = -sa * cg + ca * sg * sb;
            rot[1, 0] = -sg * ca + sa * cg * sb;
            rot[1, 1] = cg * cb;
            rot[1, 2] = sa * sg + ca * cg * sb;
            rot[2, 0] = sa * cb;
            rot[2, 1] = -sb;
            rot[2, 2] = ca * cb;
        }

        /// <summary>
        /// Only the top-left dim by dim block changes, and a null array is left alone.
        /// </summary>
        public static void matidn(double[, ] a, int dim)
        {
            int i;
            int j;
            if (a == null)
            {
                return;
            }
            for (i = 0; i < dim; i++)
            {
                for (j = 0; j < dim; j++)
                {
                    a[i, j] = (i == j) ? 1.0 : 0.0;
                }
            }
        }
    }
}
