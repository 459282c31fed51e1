/*
 * Keeps one shared, lazily created document object for a pile group analysis. It holds the pile
 * data, the unit choices and a set of public scratch fields used while viewing input and output
 * files. Each slot of `Com.units` stores an index into the fixed `m_unit` table, and the `ConvN`
 * and `ABBRN` properties turn that index into a conversion factor or an abbreviation.
 * `default_US_Units`, `default_Metric_Units` and `Null_Structure` act on the static shared
 * instance rather than on `this`, so the shared instance must exist through `Instance`,
 * `NewInstance` or a setter before they are called. Static fields such as the forces and file
 * paths are reset each time a new instance is constructed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.IO;
namespace BELLATIX
{
    /// <summary>
    /// Serialization of this type covers instance fields only, so the static forces, paths and
    /// flags are not saved with it and keep whatever values the running process holds.
    /// </summary>
    [Serializable]
    public class PileGroupAnalysisDocuments
    {
        /// <summary>
        /// Pile properties and per-pile arrays of the document; `Null_Structure` zeroes them in
        /// place instead of replacing the object.
        /// </summary>
        public pile_data pile = new pile_data();
        public Panel objforpanelpaint;
        public WindowsFormsHost objWindowsFormsHost;

        #region forces
        /// <summary>
        /// These are static, so every instance sees the same values, and the constructor sets them
        /// back to false and zero whenever a new instance is created.
        /// </summary>
        public static bool forcesFlag = false;
        public static double forcesx = 0;
        public static double forcesy = 0;
        public static double forcesz = 0;
        #endregion

        #region filepaths
        /// <summary>
        /// Both paths are overwritten by the constructor with the working directory current at that
        /// moment.
        /// </summary>
        public static string temporaryFilePath = "";
        public static string deleteT1 = "";
        #endregion

        /// <summary>
        /// Backing field for the shared instance: it stays null until an `Instance` or
        /// `NewInstance` getter creates it, or until `Instance` or `SetInstance` assigns it.
        /// </summary>
        private static PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments = null;
        public static bool windowhostloaded = false;
        public static Panel panelresize = null;
        public static string RtfFilePath = "";
        public static bool bmpFlag = false;
        public static bool LoadbmpFlag = false;
        public static bool geometrybmpFlag = false;
        public static bool canresize = false;
        public static bool m_bExecutingInEvalTimePeriodAndNotAuthorized=false;
        

        // for viewing input and output data file
        public string buf;
        public string buf2;
        public string buf3;
        public string buf4;
        public int ifile;
        public int file;
        public int begfld;
        public int ret;
        public int form;
        public int i;
        public int rflag;
        public int pileno = 1;
        public int j;
        public int n;
        public int end;
        public int start;
        public int flag;
        public double maxlength;
        public double xcg;
        public double zcg;
        public double maxX;
        public double maxY;
        public double maxZ;
        public double totalArea;
        public double deltay;
        public double minDepth;
        public double maxDepth;
        public double beta;
        public double[,] r = new double[3, 3];
        public long nrec;
        public double maxx;
        public double maxy;
        public double maxz;
        public int pdelta;

        public static bool checkedit;
        public string defaultfilePath;
        public int Solve_type;

        #region unitcoversions
        /// <summary>
        /// Each constant is a position in `m_unit`, so this order must match the table below entry
        /// by entry; for example FT = 1 selects "Feet" with factor 12.0.
        /// </summary>
        const int IN = 0;
        const int FT = 1;
        const int MM = 2;
        const int CM = 3;
        const int M = 4;
        const int LB = 5;
        const int K = 6;
        const int T = 7;
        const int KGF = 8;
        const int NEWTON = 9;
        const int KN = 10;
        const int MT = 11;
        const int RAD = 12;
        const int DEG = 13;
        const int F = 14;
        const int C = 15;
        const int LBIN = 16;
        const int KGPERMETER = 17;
        const int MPH = 18;
        const int KMPH = 19;
        const int YD = 20;
        const int MN = 21;
        #endregion

        #region define_units_for_inputoutput
        /// <summary>
        /// Each factor gives one of that unit in the base unit of its group: inches for length
        /// (Feet 12, Yards 36, Meters 39.37...), pounds for force (Kips 1000, Newtons 0.224809),
        /// radians for angle (Degress 0.01745...), and inches per hour for speed (mph 63360). The
        /// entries at LBIN and KGPERMETER carry the same labels and factors as LB and KGF.
        /// </summary>
        private readonly Unit[] m_unit = new Unit[22]
        {
            new Unit("Inches","In",1.0),
            new Unit("Feet","Ft",12.0),
            new Unit("Millimeters","mm",0.03937007874015748),
            new Unit("Centimeters","cm",0.39370078740157477),
            new Unit("Meters","m",39.37007874015748),
            new Unit("Pounds","Lb",1.0),
            new Unit("Kips","K",1000.0),
            new Unit("Tons","T",2000.0),
            new Unit("Kilograms","kgf",2.204622),
            new Unit("Newtons","N",0.224809),
            new Unit("Kilonewtons","kN",224.809),
            new Unit("Metric Tons","MT",2204.622),
            new Unit("Radians","Rad",1.0),
            new Unit("Degress","Deg",0.01745329252),
            new Unit("Fahrenheit","F",1.0),
            new Unit("Celsius","C",1.8),
            new Unit("Pounds","Lb",1.0),
            new Unit("Kilograms","kgf",2.204622),
            new Unit("Miles per Hour","mph",63360.0),
            new Unit("Kilometers per Hour","kph",39370.07874015748),
            new Unit("Yards","Yds",36.0),
            new Unit("MegaNewtons","MN",224809.0)
        };
        #endregion

        /// <summary>
        /// Created in the constructor. Its `units` array holds one `m_unit` index per quantity
        /// slot, and the slots are filled by the default-unit methods or by other code.
        /// </summary>
        private Data m_com;
        public Data Com
        {
            get { return m_com; }
        }

        public int defaultUnits = 0;
        public Unit[] Unit
        {
            get { return m_unit; }
        }

        /// <summary>
        /// Two-step lookup: slot 0 of `Com.units` gives a table index, and that entry's `conv` is
        /// returned. After `default_US_Units`, slot 0 holds FT = 1, so the property returns 12.0; a
        /// slot value outside 0 to 21 throws IndexOutOfRangeException.
        /// </summary>
        public double Conv0
        {
            get { return m_unit[m_com.units[0]].conv; }
        }

        public double Conv1
        {
            get { return m_unit[m_com.units[1]].conv; }
        }

        public double Conv2
        {
            get { return m_unit[m_com.units[2]].conv; }
        }

        public double Conv3
        {
            get { return m_unit[m_com.units[3]].conv; }
        }

        public double Conv4
        {
            get { return m_unit[m_com.units[4]].conv; }
        }

        public double Conv5
        {
            get { return m_unit[m_com.units[5]].conv; }
        }

        public double Conv6
        {
            get { return m_unit[m_com.units[6]].conv; }
        }

        public double Conv7
        {
            get { return m_unit[m_com.units[7]].conv; }
        }

        public double Conv8
        {
            get { return m_unit[m_com.units[8]].conv; }
        }

        public double Conv9
        {
            get { return m_unit[m_com.units[9]].conv; }
        }

        public double Conv10
        {
            get { return m_unit[m_com.units[10]].conv; }
        }

        public double Conv11
        {
            get { return m_unit[m_com.units[11]].conv; }
        }

        public double Conv12
        {
            get { return m_unit[m_com.units[12]].conv; }
        }

        public double Conv13
        {
            get { return m_unit[m_com.units[13]].conv; }
        }

        public double Conv14
        {
            get { return m_unit[m_com.units[14]].conv; }
        }
        public double Conv15
        {
            get { return m_unit[m_com.units[15]].conv; }
        }
        public double Conv16
        {
            get { return m_unit[m_com.units[16]].conv; }
        }

        public double Conv17
        {
            get { return m_unit[m_com.units[17]].conv; }
        }

        /// <summary>
        /// The default-unit methods write only slots 0 to 17, so `Conv18` to `Conv20` return the
        /// factor for whatever index the Data object holds in slots 18 to 20.
        /// </summary>
        public double Conv18
        {
            get { return m_unit[m_com.units[18]].conv; }
        }

        public double Conv19
        {
            get { return m_unit[m_com.units[19]].conv; }
        }

        public double Conv20
        {
            get { return m_unit[m_com.units[20]].conv; }
        }

        /// <summary>
        /// Same lookup as `Conv0`, returning the `arr` abbreviation instead of the factor; with
        /// slot 0 set to M, this yields "m".
        /// </summary>
        public string ABBR0
        {
            get { return m_unit[m_com.units[0]].arr; }
        }
        public string ABBR1
        {
            get { return m_unit[m_com.units[1]].arr; }
        }
        public string ABBR2
        {
            get { return m_unit[m_com.units[2]].arr; }
        }
        public string ABBR3
        {
            get { return m_unit[m_com.units[3]].arr; }
        }
        public string ABBR4
        {
            get { return m_unit[m_com.units[4]].arr; }
        }
        public string ABBR5
        {
            get { return m_unit[m_com.units[5]].arr; }
        }
        public string ABBR6
        {
            get { return m_unit[m_com.units[6]].arr; }
        }
        public string ABBR7
        {
            get { return m_unit[m_com.units[7]].arr; }
        }

        public string ABBR8
        {
            get { return m_unit[m_com.units[8]].arr; }
        }
        public string ABBR9
        {
            get { return m_unit[m_com.units[9]].arr; }
        }
        public string ABBR10
        {
            get { return m_unit[m_com.units[10]].arr; }
        }
        public string ABBR11
        {
            get { return m_unit[m_com.units[11]].arr; }
        }
        public string ABBR12
        {
            get { return m_unit[m_com.units[12]].arr; }
        }
        public string ABBR13
        {
            get { return m_unit[m_com.units[13]].arr; }
        }
        public string ABBR14
        {
            get { return m_unit[m_com.units[14]].arr; }
        }
        public string ABBR15
        {
            get { return m_unit[m_com.units[15]].arr; }
        }

        public string ABBR16
        {
            get { return m_unit[m_com.units[16]].arr; }
        }

        public string ABBR17
        {
            get { return m_unit[m_com.units[17]].arr; }
        }

        public string ABBR18
        {
            get { return m_unit[m_com.units[18]].arr; }
        }

        public string ABBR19
        {
            get { return m_unit[m_com.units[19]].arr; }
        }

        public string ABBR20
        {
            get { return m_unit[m_com.units[20]].arr; }
        }
        private string m_strProjectName = "defaults";
        public string ProjectName
        {
            get { return m_strProjectName; }
            set { m_strProjectName = value; }
        }
        /// <summary>
        /// The getter creates the shared instance on first use and then keeps returning that same
        /// object. The setter replaces it, so every later getter call and every default or reset
        /// method works on the assigned object.
        /// </summary>
        public static PileGroupAnalysisDocuments Instance
        {
            get
            {
                if (m_PileGroupAnalysisDocuments == null)
                {
                    m_PileGroupAnalysisDocuments = new PileGroupAnalysisDocuments();

                }
                return m_PileGroupAnalysisDocuments;
            }
            set
            {
                m_PileGroupAnalysisDocuments = value;
            }
        }
        /// <summary>
        /// Write-only twin of the `Instance` setter: it replaces the shared instance in the same
        /// way.
        /// </summary>
        public static PileGroupAnalysisDocuments SetInstance
        {
            set
            {
                m_PileGroupAnalysisDocuments = value;
            }
        }
        /// <summary>
        /// Behaves exactly like the `Instance` getter: it creates an instance only when none
        /// exists, and otherwise returns the existing one unchanged.
        /// </summary>
        public static PileGroupAnalysisDocuments NewInstance
        {
            get
            {
                if (m_PileGroupAnalysisDocuments == null)
                {
                    m_PileGroupAnalysisDocuments = new PileGroupAnalysisDocuments();
                }
                return m_PileGroupAnalysisDocuments;
            }
        }

        /// <summary>
        /// Private, so instances are created only through the lazy getters in this class.
        /// Construction also resets the static `checkedit` flag and the static forces.
        /// </summary>
        private PileGroupAnalysisDocuments()
        {
            checkedit = false;

            m_com = new Data();
            // The default file path, the delete path and the temporary path all start from the
            // working directory at construction time. Only the default path gets the file name
            // Default.bellatix appended.
            defaultfilePath = Directory.GetCurrentDirectory();
            deleteT1 = Directory.GetCurrentDirectory();
            temporaryFilePath = Directory.GetCurrentDirectory();
            // The separator is added by plain concatenation, so a working directory of `C:\work`
            // gives `C:\work\Default.bellatix`.
            defaultfilePath = defaultfilePath + "\\";
            defaultfilePath = defaultfilePath + "Default.bellatix";
            forcesFlag = false;
            forcesx = 0;
            forcesy = 0;
            forcesz = 0;
        }

        /// <summary>
        /// Writes table indices into the shared instance's unit slots, not into `this`. It throws
        /// if no shared instance exists yet, and when called through another instance it still
        /// changes the shared one.
        /// </summary>
        public void default_US_Units()
        {
            m_PileGroupAnalysisDocuments.Com.units[0] = FT;
            m_PileGroupAnalysisDocuments.Com.units[1] = DEG;
            m_PileGroupAnalysisDocuments.Com.units[2] = K;
            // Slot 3 uses Fahrenheit with factor 1.0, so it is the reference for the Celsius
            // factor chosen in metric mode.
            m_PileGroupAnalysisDocuments.Com.units[3] = F;
            m_PileGroupAnalysisDocuments.Com.units[4] = K;
            m_PileGroupAnalysisDocuments.Com.units[5] = IN;
            m_PileGroupAnalysisDocuments.Com.units[6] = LB;
            m_PileGroupAnalysisDocuments.Com.units[7] = FT;
            m_PileGroupAnalysisDocuments.Com.units[8] = LB;
            m_PileGroupAnalysisDocuments.Com.units[9] = FT;
            m_PileGroupAnalysisDocuments.Com.units[10] = IN;
            m_PileGroupAnalysisDocuments.Com.units[11] = IN;
            m_PileGroupAnalysisDocuments.Com.units[12] = DEG;
            m_PileGroupAnalysisDocuments.Com.units[13] = K;
            m_PileGroupAnalysisDocuments.Com.units[14] = FT;
            m_PileGroupAnalysisDocuments.Com.units[15] = K;
            //for hammer
            m_PileGroupAnalysisDocuments.Com.units[16] = IN;
            // MPH maps to factor 63360, the number of inches in a mile (5280 × 12), so speeds
            // scale to the inch-based length unit.
            m_PileGroupAnalysisDocuments.Com.units[17] = MPH;

        }

        /// <summary>
        /// Fills the same slots 0 to 17 as `default_US_Units` with metric choices, e.g. slot 0 M
        /// (39.37007874015748) and slot 2 KN (224.809), so the two methods can be swapped without
        /// leaving slots behind.
        /// </summary>
        public void default_Metric_Units()
        {
            m_PileGroupAnalysisDocuments.Com.units[0] = M;
            m_PileGroupAnalysisDocuments.Com.units[1] = DEG;
            m_PileGroupAnalysisDocuments.Com.units[2] = KN;
            // The Celsius factor of 1.8 scales a temperature difference onto the Fahrenheit scale.
            m_PileGroupAnalysisDocuments.Com.units[3] = C;
            m_PileGroupAnalysisDocuments.Com.units[4] = KN;
            m_PileGroupAnalysisDocuments.Com.units[5] = M;
            m_PileGroupAnalysisDocuments.Com.units[6] = NEWTON;
            m_PileGroupAnalysisDocuments.Com.units[7] = M;
            m_PileGroupAnalysisDocuments.Com.units[8] = KN;
            m_PileGroupAnalysisDocuments.Com.units[9] = M;
            m_PileGroupAnalysisDocuments.Com.units[10] = CM;
            m_PileGroupAnalysisDocuments.Com.units[11] = CM;
            m_PileGroupAnalysisDocuments.Com.units[12] = DEG;
            m_PileGroupAnalysisDocuments.Com.units[13] = KN;
            m_PileGroupAnalysisDocuments.Com.units[14] = M;
            m_PileGroupAnalysisDocuments.Com.units[15] = KN;
            //for hammer
            m_PileGroupAnalysisDocuments.Com.units[16] = M;
            m_PileGroupAnalysisDocuments.Com.units[17] = KMPH;
        }
                
        /// <summary>
        /// Zeroes the shared instance's pile scalars and arrays. Any exception (no shared instance,
        /// a null array, or an array shorter than the loop bound) is caught and discarded, so the
        /// reset can stop partway and leave later fields with their old values.
        /// </summary>
        public void Null_Structure()
        {
            try
            {
                m_PileGroupAnalysisDocuments.pile.As = 0.0;
                m_PileGroupAnalysisDocuments.pile.Bs = 0.0;
                m_PileGroupAnalysisDocuments.pile.Expo = 0.0;
                m_PileGroupAnalysisDocuments.pile.xmax = 0.0;
                m_PileGroupAnalysisDocuments.pile.point_submod = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_emod = 0.0;
                m_PileGroupAnalysisDocuments.pile.lateral_reduct_fact = 0.0;
                m_PileGroupAnalysisDocuments.pile.vert_reduct_fact = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_width = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_depth = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_perimeter = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_ix = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_iy = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_j = 0.0;
                m_PileGroupAnalysisDocuments.pile.pile_area = 0.0;
                m_PileGroupAnalysisDocuments.pile.area_point = 0.0;
                // Per-pile arrays are cleared for indices 0 to 98, so each of them must have at
                // least 99 elements for the loop to finish.
                for (int i = 0; i < 99; i++)
                {
                    m_PileGroupAnalysisDocuments.pile.pile_batter[i] = 0.0;
                    m_PileGroupAnalysisDocuments.pile.pile_alpha[i] = 0.0;
                    m_PileGroupAnalysisDocuments.pile.pile_length[i] = 0.0;
                }
                // `shear_transfer` and `slip` are cleared together over indices 0 to 9, so both
                // need at least 10 elements.
                for (int i = 0; i < 10; i++)
                {
                    m_PileGroupAnalysisDocuments.pile.shear_transfer[i] = 0.0;
                    m_PileGroupAnalysisDocuments.pile.slip[i] = 0.0;
                }
                // Six entries of `forces` are cleared here. The static `forcesx`, `forcesy` and
                // `forcesz` are separate fields and are not touched.
                for (int i = 0; i < 6; i++)
                {
                    m_PileGroupAnalysisDocuments.pile.forces[i] = 0.0;
                }
                for (int i = 0; i < 3; i++)
                {
                    m_PileGroupAnalysisDocuments.pile.force_cg[i] = 0.0;
                }
                // `pile_xyz` is cleared with a first index of 0 to 2 and a second of 0 to 98,
                // matching the 99 entries of the per-pile arrays above.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 99; j++)
                    {
                        m_PileGroupAnalysisDocuments.pile.pile_xyz[i, j] = 0.0;
                    }
                }
            }
            catch (Exception e) { }
        }
    }
}
