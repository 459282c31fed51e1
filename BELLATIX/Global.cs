using System.Linq;

namespace BELLATIX
{
    /// <summary>
    /// Moment moved to cartesian coordinates relative to pile group at the cg of the pile group.
    /// </summary>
    public enum PileGroupForcesData
    {
        /// <summary>
        /// The centre of gravity coordinates come first, giving the point about which the MOMENT
        /// entries act.
        /// </summary>
        CGX,
        CGY,
        CGZ,
        MOMENTX,
        MOMENTY,
        MOMENTZ,
        /// <summary>
        /// Load components follow the moments and use the same X, Y, Z order.
        /// </summary>
        LOADX,
        LOADY,
        LOADZ,
    }


    /// <summary>
    /// Open a new job or an existing job
    /// </summary>
    public enum OpenMode
    {
        /// <summary>
        /// Workspace does not have the job folder or job folder is empty.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Software opens new job
        /// </summary>
        New = 1,
        /// <summary>
        /// Software opens existing job
        /// </summary>
        Open = 2,
    }

    /// <summary>
    /// Global constants.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// NO equals ERR and YES equals OK, so these codes cannot tell a refusal from a failure or
        /// a yes from success.
        /// </summary>
        public const int ERR = -1;
        public const int NO = -1;
        public const int OK = 1;
        /// <summary>
        /// CANT has the same value as OK and YES, so comparing a result with CANT also matches
        /// those.
        /// </summary>
        public const int CANT = 1;
        public const int YES = 1;
        /// <summary>
        /// TOP and BOTTOM are 0 and 1, suitable for indexing a two-element array of pile end
        /// values.
        /// </summary>
        public const int TOP = 0;
        public const int BOTTOM = 1;
        /// <summary>
        /// This literal has more digits than a double can hold, so it is rounded to the same value
        /// as Math.PI.
        /// </summary>
        public const double PI = 3.14159265358979323846264;          
    }

    /// <summary>
    /// Outputs from pile general design.
    /// </summary>
    public enum PileInformationData
    {
        /// <summary>
        /// minumum is 1 pile, maximum 124 piles
        /// </summary>
        NoofPiles,
        /// <summary>
        /// U = uses pile material properties 5kN/mm2 default value;
        /// S = specified as part of the input value;
        /// N = not fixed, a pile head is not fixed when it is connected to a bridge deck with a bearing;
        /// F = Fixed.
        /// </summary>
        PileFixedatTop,
        /// <summary>
        /// U = uses pile material properties 5kN/mm2 default value;
        /// S = specified as part of the input value.
        /// </summary>
        PileFixedatBottom,
        /// <summary>
        /// Width of pile.
        /// </summary>
        PileWidth,
        /// <summary>
        /// Depth of pile.
        /// </summary>
        PileDepth,
        /// <summary>
        /// Pile Perimeter.
        /// </summary>
        Perimeter,
        /// <summary>
        /// Ap = Shaft area;
        /// Cross-sectional area of the pile used in Skin Friction, Plugging and Creep calculations.
        /// </summary>
        ShaftArea,
        /// <summary>
        /// For concrete piles Ap is equal to the gross cross sectional area;
        /// For round steel piles open at the bottom Ap = Dout*Dout*Pi/4;
        /// For round steel pipe piles closed at bottom Ap = Dout*Dout*Pi/4+H*(Dinner-t)*Pi, where t - wall thickness, H - free height of a pile available above backfill for concreting,Dout - Outer diameter of a pile, Dinner = Dout - 2t, H – free height of a pile available above backfill for concreting;
        /// For steel H - piles Ap = Dout*t + t*(Web - 2*t*),where t - flange thickness.
        /// </summary>
        PointArea,
        /// <summary>
        /// Youngs Modulus (Elastic modulus), E specified in stress units kN/mm2 (kPa, N/mm2) for each class of pile used for settlement analysis, default is 5000MPa
        /// </summary>
        ModulusE,
        /// <summary>
        /// Ix for pile (only for buckling calculations, not used in any other calculations)
        /// </summary>
        InertiaIx,
        /// <summary>
        /// Iy for pile (only for buckling calculations, not used in any other calculations)
        /// </summary>
        InertiaIy,
        /// <summary>
        /// a torsional constant for the pile (only for buckling calculations, not used in any other calculations)
        /// </summary>
        TorsionJ,
        /// <summary>
        /// user specified value
        /// </summary>
        VertGroupFactor,
        /// <summary>
        /// user specified value
        /// </summary>
        LatGroupFactor,
        /// <summary>
        /// maximum x coordinate
        /// </summary>
        MaxX,
        /// <summary>
        /// maximum y coordinate
        /// </summary>
        MaxY,
        /// <summary>
        /// maximum z coordinate
        /// </summary>
        maxZ,
    }

    /// <summary>
    /// Fields of the job header, listed in the order they appear.
    /// </summary>
    public enum JobInformationENUM
    {
        /// <summary>
        /// Each job record carries both a job ID and a pile ID.
        /// </summary>
        JobID,
        PileID,
        JobDiscription,
        DesignedBy,
    }

    /// <summary>
    /// Specifies the mode of the software
    /// </summary>
    public enum InputDataGroup
    {
        /// <summary>
        /// NONE is the first member and so equals 0, the default for an unset field of this type.
        /// </summary>
        NONE,
        UNITS,
        PILEINFORMATION,
        PILEGROUPFORCES,
        SOILDATA,
        JOBINFORMATION,
        /// <summary>
        /// PILELOCATION is last, so adding members before it changes its numeric value and the
        /// value of every member moved after the insertion.
        /// </summary>
        PILELOCATION
    }

    /// <summary>
    /// Soil inputs to describe the soil behavior; 
    /// familiarize yourself with each constant before editing soil behavior definitions.
    /// </summary>
    public enum PileSoilData 
    {
        /// <summary>
        /// internal variable. Friction calculation constant (slope of taper for the friction depth equation; may be negative) 
        /// </summary>
        As,
        /// <summary>
        /// internal variable. Friction calculation constant (intercept for friction depth equation) 
        /// </summary>
        Bs,
        /// <summary>
        /// EXPONENT: is a multiplying factor which determines the amount of elastic yielding
        /// </summary>
        EXPONENT,
        /// <summary>
        /// external variable. Requires ( 0 = variable or 1 = fixed ). 
        /// The value assigned to this field will be an internal variable that represents the horizontal stress in the soil 
        /// between the depths specified after the value (1 = fixed).
        /// </summary>
        PLASTICLIMIT,
        /// <summary>
        /// Large displacement end bearing parameter
        /// </summary>
        PILEPOINT,
        /// <summary>
        /// Ultimate shear stress.
        /// </summary>
        SHEAR,
        /// <summary>
        /// is a shear stress at which the soil begins to slip once the slip parameter is greater than one.
        /// </summary>
        SLIP,
    }

    /// <summary>
    ///  location of each pile
    /// </summary>
    public enum PilelocationENUM
    {
        /// <summary>
        /// pile coordinates (x, y, z)
        /// </summary>
        pile_XYZdata,
        /// <summary>
        /// length of pile
        /// </summary>
        Length,
        /// <summary>
        /// bearing (bearing is the clockwise direction from North). 
        /// Bearing values are positive in x direction, and negative in y direction, and no plan batter, 
        /// the positive direction along the global x axis is to the right.
        /// </summary>
        Bearing,
        /// <summary>
        /// batter (negative if pile is inclined towards the 1D direction from vertical plane).
        /// </summary>
        Batter,
    }
}
