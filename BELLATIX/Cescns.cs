/*
 * Supplies one shared, ordered table of text for a pile group analysis program: boxed screen
 * layouts for entering data, the lines of an edit menu, and composite format strings for a printed
 * report of pile data, pile locations, applied forces and analysis results. The table is a single
 * static array with no methods. Arrays are reached by position, so adding, removing or reordering
 * any entry, blank ones included, moves every later index and changes the text that any positional
 * lookup receives.
 */
using System;

namespace BELLATIX
{
    /// <summary>
    /// The table opens with screen templates: a box of general pile properties, a box of group
    /// forces with centre of gravity and loads, boxes for horizontal soil data and the point
    /// subgrade modulus, a vertical soil table of ten numbered segments, and a pile location table
    /// with ten empty rows. Their cells are left blank, and the border strings fix the widths of
    /// the cells. After them come the menu lines from Edit Options to EXIT Program, then the report
    /// text, which runs to the end of the array.
    /// </summary>
    [Serializable]
    public static class Cescns
    {
        /// <summary>
        /// Report lines use .NET composite formatting. {0,0:f} prints a fixed-point number with the
        /// culture's default decimals and no padding, {0,8:f3} right-aligns three decimals in eight
        /// characters, and {6,-3} left-aligns in three; for example, 1.5 in {0,8:f3} gives three
        /// spaces then 1.500. Plain {1} or {2} slots take unit text. The caller must pass an
        /// argument for every index: nine for the skin friction line, seven for the location row,
        /// thirteen for the results units line and eleven for the results row. Fewer arguments make
        /// formatting throw FormatException.
        /// </summary>
        public static string[] scns =
           {
            "Pile Group Analysis",
            "+------------------------------------------------+",
            "| Number of Piles       Point Area               |",
            "| Pile Fixed at Top?    Modulus, E               |",
            "| at Bottom?            Inertia, Ix              |",
            "| Pile Width            Inertia, Iy              |",
            "| Pile Depth            Torsion, J               |",
            "| Perimeter             Vert. Group Factor       |",
            "| Shaft Area            Lat.  Group Factor       |",
            "+------------------------------------------------+",
            "",
            " Pile Group Forces ",
            "+---------------------+--------------------------+",
            "| C.G. X              | Load   PX                |",
            "| C.G. Y              | Load   PY                |",
            "| C.G. Z              | Load   PZ                |",
            "+---------------------+ Moment MX                |",
            "                      | Moment MY                |",
            "                      | Moment MZ                |",
            "                      +--------------------------+",
            "",
            "",
            "",
            "",
            "",
            " Horizontal Soil Data ",
            "+---------------------+",
            "| As                  |",
            "| Bs                  |",
            "| Exponent            |",
            "| Plastic Limit       |",
            "+---------------------+",
            "",
            " Vert Subgrade Modulus ",
            "+---------------------+",
            "| Pile Point          |",
            "+---------------------+",
            "",
            " Vertical Soil Data ",
            "+---+---------+---------+-----------+--------+",
            "|Seg|  From   |   To    |   Shear   |  Slip  |",
            "+---+---------+---------+-----------+--------+",
            "| 1 |         |         |           |        |",
            "| 2 |         |         |           |        |",
            "| 3 |         |         |           |        |",
            "| 4 |         |         |           |        |",
            "| 5 |         |         |           |        |",
            "| 6 |         |         |           |        |",
            "| 7 |         |         |           |        |",
            "| 8 |         |         |           |        |",
            "| 9 |         |         |           |        |",
            "|10 |         |         |           |        |",
            "+---+---------+---------+-----------+--------+",
            "",
            " Pile Locations ",
            "+----+----------+----------+----------+----------+----------+----------+",
            "| No |     X    |     Y    |     Z    |  Length  |  Bearing |  Batter  |",
            "+----+----------+----------+----------+----------+----------+----------+",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "|    |          |          |          |          |          |          |",
            "+----+----------+----------+----------+----------+----------+----------+",
            "",
            "Edit Options",
            "General Data",
            "Pile Layout",
            "Soil Data",
            "Pile Group Forces",
            "Graphic Plot",
            "Perform Linear Analysis",
            "Perform Non-Linear Analysis",
            "EXIT Program",
            "",
            "                             P I L E     G R O U P    D A T A",
            "",
            "Number of Piles                  : {0,0:d}\n",
            "Piles Fixed At Top?              : {0}\n",
            "Piles Fixed At Bottom?           : {0}\n",
            "Pile Diameter                    : {0,0:f} {1}\n",
            "Pile Width                       : {0,0:f} {1}\n",
            "     Depth                       : {0,0:f} {1}\n",
            "     Perimeter                   : {0,0:f} {1}\n",
            "     Shaft Area                  : {0,0:f} {1}^2\n",
            "     Point Area                  : {0,0:f} {1}^2\n",
            "     Modulus, E                  : {0,0:f} {1}/{2}^2\n",
            "     Inertia, Ix                 : {0,0:f} {1}^4\n",
            "     Inertia, Iy                 : {0,0:f} {1}^4\n",
            "     Torsion, J                  : {0,0:f} {1}^4\n",
            "Vertical Group Factor            : {0,0:f}\n",
            "Horizontal Group Factor          : {0,0:f}\n",
            "Horizontal Soil Data\n",
            "     As                          : {0,0:f} {1}/{2}^3\n",
            "     Bs                          : {0,0:f} {1}/{2}^3\n",
            "     Exponent                    : {0,0:f}\n",
            "     Plastic Limit               : {0,0:f} {1}\n",
            "Vertical Soil Data\n",
            "     Pile Point Subgrade Modulus : {0,0:f} {1}/{2}^3\n",
            "     Skin Friction\n",
            "          From : {0,8:f3} {1,3}    To : {2,8:f3} {3,3}     Shear : {4,8:f3} {5,3}/{6,-3}^2    Slip : {7,8:f3} {8}\n",
            "                                  P I L E      L O C A T I O N S",
            "No.          X            Y            Z         Length     Bearing        Batter",
            "",
            " Units:    {0,3}          {1,3}          {2,3}          {3,3}          {4,3}\n\n",
            " {0,2:d} {1,12:f3} {2,12:f3} {3,12:f3} {4,12:f3} {5,12:f3} {6,12:f3}\n",
            "                                A P P L I E D    F O R C E S",
            "",
            "C.G. of Forces : {0,0:f} {1} (X), {2,0:f} {3} (Y), {4,0:f} {5} (Z)\n",
            "Loads\n",
            "            PX : {0,0:f} {1}\n",
            "            PY : {0,0:f} {1}\n",
            "            PZ : {0,0:f} {1}\n",
            "            MX : {0,0:f} {1}-{2}\n",
            "            MY : {0,0:f} {1}-{2}\n",
            "            MZ : {0,0:f} {1}-{2}\n",
            "                              A N A L Y S I S     R E S U L T S",
            "PILE  ELEM          MAX         MAX          MAX              MAX          POINT        MAX                DISPLACEMENTS",
            " NO    NO          AXIAL      MOMENT X     MOMENT Y         TORSION        LOAD      SKIN FRIC      DX           DZ        DY",
            "",
            " Units:            {0,3}         {1,3}-{2,-3}      {3,3}-{4,-3}       {5,3}-{6,-3}         {7,3}         {8,3}-{9,-3}^2     {10,3}          {11,3}      {12,3}\n",
            " {0,0:d}  {1,5:d}    {2,10:f3}    {3,10:f3}   {4,10:f3}    {5,10:f3}    {6,10:f3}    {7,10:f5}  {8,10:f3}   {9,10:f3}{10,10:f3}\n",
            "                 {0,8:f3}             {1,8:f3}                 {2,8:f3}                     {3,8:f3}\n",
            ""
        };
    }
}
