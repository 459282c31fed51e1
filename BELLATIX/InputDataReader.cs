/*
 * Parses a sectioned text input file for a pile group analysis and writes each value into the
 * PileGroupAnalysisDocuments object taken from PileGroupAnalysisDocuments.Instance. ReadInputData
 * walks the file line by line. A line containing an asterisk selects the current section through
 * IdentifyHeader, and each later key = value line goes to that section's reader, which matches the
 * key case-insensitively against the labels from InputDataHeader and stores the parsed value. If a
 * reader rejects a line, ReadInputData throws, and its finally block resets the static position
 * counters and closes the stream either way. Per-pile and soil-band entries are appended through
 * those static counters, so line order in the file decides where each value lands, and No of Piles
 * must come before any pile location lines.
 */
using System;
using System.Linq;

namespace BELLATIX
{
    /// <summary>
    /// ReadInputData consumes the stream opened at construction and ends by calling close() in its
    /// finally block.
    /// </summary>
    public class InputDataReader : InputData<System.IO.StreamReader>
    {
        /// <summary>
        /// The base constructor opens the file. This constructor only wraps the handle and picks up
        /// the target document, so nothing is read until ReadInputData runs.
        /// </summary>
        public InputDataReader(string filename)
            : base(filename)
        {
            // The StreamReader wraps the handle supplied by the base class, and ReadInputData
            // reads from it until ReadLine returns null.
            this.m_readerWriter = new System.IO.StreamReader(this.m_FileHandle);
           
            // This is the document object that every section reader below writes into. Keys absent
            // from the file leave the matching fields as they were.
            this.m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
        }

        /// <summary>
        /// Static position counters. xyzRow and xyzPile index pile_xyz, lengthPile, bearingPile and
        /// batterPile index the per-pile arrays, and shearBand and slipBand index the soil tables.
        /// Because they are static, all instances of the class share them, and they return to zero
        /// only in the finally block of ReadInputData.
        /// </summary>
        static public int xyzRow=0;
        static public int xyzPile = 0;
        static public int lengthPile = 0;
        static public int bearingPile = 0;
        static public int batterPile = 0;
        static public int shearBand = 0;
        static public int slipBand = 0;
        /// <summary>
        /// Passed by ref to each section reader, which stores an Error here when a value fails to
        /// parse. ReadInputData throws its own Exception right after that.
        /// </summary>
        private Error m_Error;
        /// <summary>
        /// Set in the constructor and fetched again at the end of ReadInputData.
        /// </summary>
        private PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        private int m_previousLoadID;
       
        

        /// <summary>
        /// Returns true when at least one key = value line was accepted, and false when no line
        /// reached a section reader. A rejected line throws instead of returning false. Nothing is
        /// caught here, so exceptions reach the caller after the finally block has run.
        /// </summary>
        public bool ReadInputData()
        {
            string buffer;
            bool bFlag = false;
            InputDataGroup idg = InputDataGroup.NONE;
            try
            {
                // Each line is classified by its content, not its position. The header test comes
                // first, so a line holding both '*' and '=' is taken as a header. A line with
                // neither, such as a blank line, is skipped.
                while ((buffer = this.m_readerWriter.ReadLine()) != null)
                {
                    if (buffer.Contains("*"))
                    {
                        // Replacing every asterisk and trimming turns '*****UNITS*****' into
                        // 'UNITS' for comparison. The return value of IdentifyHeader is ignored,
                        // so an unknown header still changes idg.
                        buffer = buffer.Replace('*',' ');
                        IdentifyHeader(buffer.Trim(), out idg);
                        
                    }
                    else if (buffer.Contains("="))
                    {
                        string str = buffer;
                        // Only the first two parts are used. 'Job ID = A=B' gives key 'Job ID' and
                        // value 'A', and the rest is dropped. The '=' test above guarantees that
                        // strSample[1] exists.
                        string[] strSample = str.Split('=');
                        // Lines seen before the first recognized header still carry NONE, which
                        // has no case here, so they are ignored without an error.
                        switch (idg)
                        {
                            
                            case InputDataGroup.UNITS:
                                // Every case follows the same pattern. A reader that returns true
                                // marks progress, and one that returns false aborts the whole read
                                // with an exception naming the section.
                                if (InputUnitReader(strSample[0].Trim(), strSample[1].Trim(), ref m_Error))
                                {
                                    bFlag = true;
                                }
                                else { throw new Exception("Unit Section not in correct format"); }
                                break;
                            case InputDataGroup.PILEINFORMATION:
                                // numpiles is stored here, and it bounds the pile location
                                // counters, so this section has to be read before the pile
                                // location lines that depend on it.
                                if (InputPileInformationReader(strSample[0].Trim(), strSample[1].Trim(), ref m_Error))
                                {
                                    bFlag = true;
                                }
                                else { throw new Exception("Pile Information is not in correct format"); }
                                break;
                            case InputDataGroup.PILEGROUPFORCES:
                                if (InputPileGroupForcesReader(strSample[0].Trim(), strSample[1].Trim(), ref m_Error))
                                {
                                    bFlag = true;
                                }
                                else { throw new Exception("Pile Group forces is not in correct format"); }
                                break;
                            case InputDataGroup.SOILDATA:
                                if (InputPileSoilDataReader(strSample[0].Trim(), strSample[1].Trim(), ref m_Error))
                                {
                                    bFlag = true;
                                }
                                else { throw new Exception("Pile Soil Data Data is not in correct format"); }
                                break;
                            case InputDataGroup.JOBINFORMATION :                                
                                if (InputJobInformationDataReader(strSample[0].Trim(), strSample[1].Trim(), ref m_Error))
                                {
                                    bFlag = true;
                                }
                                else { throw new Exception("Job Information Data is not in correct format"); }
                                break;
                            case InputDataGroup.PILELOCATION:
                                                               
                                // Location lines rely on the static counters, which keep their
                                // values from one line to the next until the finally block below
                                // resets them.
                                if (InputPileLocationDataReader(strSample[0].Trim(), strSample[1].Trim(), ref m_Error))
                                {
                                    bFlag = true;
                                }
                                else { throw new Exception("Pile Location Data is not in correct format"); }
                                break;
                        }
                    }
                }
                
            }
            finally
            {
                // The counters are reset whether the read succeeds or throws, so the next read
                // starts at slot 0 of every per-pile and soil table.
                slipBand=0;
                shearBand=0;
                xyzRow = 0;
                xyzPile = 0;
                lengthPile = 0;
                bearingPile = 0;
                batterPile = 0;
                // close() runs even when a section reader rejected a line and the exception is on
                // its way out.
                this.close();
            }
            this.m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
            return bFlag;
        }

        /// <summary>
        /// Compares the cleaned header text, ignoring case, with the six section names from
        /// InputDataHeader.GetHeader, so 'pile location' matches PILELOCATION. Returns true on a
        /// match.
        /// </summary>
        private bool IdentifyHeader(string buffer, out InputDataGroup group)
        {
            // group starts at the enum's zero value. When no name matches, that value replaces the
            // caller's previous section, and the data lines that follow go to whichever switch
            // case, if any, has that value.
            group = new InputDataGroup();
            if (string.Compare(buffer, InputDataHeader.GetHeader(InputDataGroup.UNITS), true) == 0)
            {
                group = InputDataGroup.UNITS;
                return true;
            }

            if (string.Compare(buffer, InputDataHeader.GetHeader(InputDataGroup.PILEINFORMATION), true) == 0)
            {
                group = InputDataGroup.PILEINFORMATION;
                return true;
            }

            if (string.Compare(buffer, InputDataHeader.GetHeader(InputDataGroup.PILEGROUPFORCES), true) == 0)
            {
                group = InputDataGroup.PILEGROUPFORCES;
                return true;
            }

            if (string.Compare(buffer, InputDataHeader.GetHeader(InputDataGroup.SOILDATA), true) == 0)
            {
                group = InputDataGroup.SOILDATA ;
                return true;
            }

            if (string.Compare(buffer, InputDataHeader.GetHeader(InputDataGroup.JOBINFORMATION), true) == 0)
            {
                group = InputDataGroup.JOBINFORMATION ;
                return true;
            }

            if (string.Compare(buffer, InputDataHeader.GetHeader(InputDataGroup.PILELOCATION), true) == 0)
            {
                group = InputDataGroup.PILELOCATION;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles one line of the UNITS section. The key's position in
        /// InputDataHeader.strInputUnits is the slot written in Com.units, and getUnitValue
        /// converts the value. Example: 'Force Units = kN' matches strInputUnits[2] and stores 10
        /// in units[2]. An unknown key, or unit text that getUnitValue rejects with -9, returns
        /// false, and ReadInputData then throws.
        /// </summary>
        private bool InputUnitReader(string type, string value, ref Error error)//parsing input file units into the document
        {
            if (String.Compare(type, InputDataHeader.strInputUnits[0], true) == 0)
            {
                // getUnitValue runs twice per match, once to test for the -9 sentinel and once to
                // get the value stored. Both calls return the same code for the same text.
                if (getUnitValue(value) != -9)
                {

                    m_PileGroupAnalysisDocuments.Com.units[0] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            else if (String.Compare(type, InputDataHeader.strInputUnits[1], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {

                    m_PileGroupAnalysisDocuments.Com.units[1] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }

            else if (String.Compare(type, InputDataHeader.strInputUnits[2], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[2] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            } 
            
            

            else if (String.Compare(type, InputDataHeader.strInputUnits[3], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[3] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
           
            else if (String.Compare(type, InputDataHeader.strInputUnits[4], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[4] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            else if (String.Compare(type, InputDataHeader.strInputUnits[5], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[5] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[6], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[6] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            else if (String.Compare(type, InputDataHeader.strInputUnits[7], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[7] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[8], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[8] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[9], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[9] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[10], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[10] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[11], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[11] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
           
            else if (String.Compare(type, InputDataHeader.strInputUnits[12], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[12] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[13], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[13] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[14], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[14] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[15], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[15] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            
            else if (String.Compare(type, InputDataHeader.strInputUnits[16], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[16] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
            else if (String.Compare(type, InputDataHeader.strInputUnits[17], true) == 0)
            {
                if (getUnitValue(value) != -9)
                {
                    m_PileGroupAnalysisDocuments.Com.units[17] = getUnitValue(value);
                    return true;
                }
                else
                    return false;
            }
           
            else
                return false;

        }

        /// <summary>
        /// Handles one line of PILE INFORMATION. Numeric keys are parsed with double.TryParse,
        /// which follows the current culture's number format. On failure, error is set with the
        /// PILEINFORMATION group and false is returned. A repeated key overwrites the earlier
        /// value, and a key that matches no label falls through to return false.
        /// </summary>
        private bool InputPileInformationReader(string type, string Value, ref Error error)
        {
            double Output = 0.0;

            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.NoofPiles), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    // Convert.ToInt32 rounds to the nearest integer and takes the even one on a
                    // tie: 4.4 becomes 4, 2.5 becomes 2 and 3.5 becomes 4. A value beyond the int
                    // range throws OverflowException, which is not caught. numpiles sets how many
                    // Length, Bearing and Batter entries are accepted and where pile_XYZ wraps.
                    m_PileGroupAnalysisDocuments.pile.numpiles = Convert.ToInt32(Output);
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }

            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.PileFixedatTop), true) == 0)
            {
                // Fixity flags are stored as the trimmed text after '=' with no check, so any
                // value, including an empty one, is accepted. The bottom flag below works the same
                // way.
                m_PileGroupAnalysisDocuments.pile.fixed_top = Value;
                return true;
            }

            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.PileFixedatBottom), true) == 0)
            {

                m_PileGroupAnalysisDocuments.pile.fixed_bot = Value;
                return true;
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.PileWidth), true) == 0)
            {
                // Width, depth, perimeter, areas, modulus, inertias and torsion all follow one
                // pattern. Each is parsed, stored in the matching pile field, and overwritten if
                // the key repeats.
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_width = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.PileDepth), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_depth = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.Perimeter), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_perimeter = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.ShaftArea), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_area = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }

            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.PointArea), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.area_point = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.ModulusE), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_emod = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.InertiaIx), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_ix = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.InertiaIy), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_iy = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.TorsionJ), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.pile_j = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            // The group factors are stored as given. No range check is made, so zero or negative
            // values are accepted.
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.VertGroupFactor), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.vert_reduct_fact = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.LatGroupFactor), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.lateral_reduct_fact = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "No of Piles");
                    return false;
                }
            }
            // MaxX, MaxY and MaxZ are written to the document itself rather than to pile. Their
            // keys come from GetPileInformation, even though strInputPileInformation does not list
            // them.
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.MaxX), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.maxx = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "MaxX");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.MaxY), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.maxy = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "MaxY");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileInformation(PileInformationData.maxZ), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.maxz = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEINFORMATION, "MaxZ");
                    return false;
                }
            }

            // Reached when the key matches none of the labels above; ReadInputData then throws.
            return false;

        }

        /// <summary>
        /// Handles PILE GROUP FORCES. C.G X/Y/Z fill force_cg[0..2], LOAD X/Y/Z fill forces[0..2]
        /// and Moment X/Y/Z fill forces[3..5], so 'Moment Y = 12' stores 12 in forces[4]. A parse
        /// failure sets error and returns false.
        /// </summary>
        private bool InputPileGroupForcesReader(string type, string Value, ref Error error)
        {
            double Output = 0.0;

            if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.CGX), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.force_cg[0] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }

            if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.CGY), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.force_cg[1] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.CGZ), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.force_cg[2] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }
             // LOAD X opens the forces array at index 0, and the two loads after it take indices 1
             // and 2.
             if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.LOADX), true) == 0)
             {
                 if (double.TryParse(Value, out Output))
                 {
                     m_PileGroupAnalysisDocuments.pile.forces[0] = Output;
                     return true;
                 }
                 else
                 {
                     error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                     return false;
                 }
             }
            if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.LOADY), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.forces[1] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }
           
           if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.LOADZ), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.forces[2] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }
            // The moments start at index 3 of forces, after the three loads, so both kinds share
            // one six-slot sequence.
            if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.MOMENTX), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.forces[3] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.MOMENTY), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.forces[4] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetPileGroupForces(PileGroupForcesData.MOMENTZ), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.forces[5] = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.PILEGROUPFORCES, "No of Piles");
                    return false;
                }
            }

            return false;

        }
        /// <summary>
        /// Reads the soil parameters. Scalar keys overwrite on repeat. SHEAR and SLIP append to
        /// 10-slot tables through the static counters shearBand and slipBand.
        /// </summary>
        private bool InputPileSoilDataReader(string type, string Value, ref Error error)
        {
            double Output = 0.0;

            // As, Bs, Exponent, Plastic Limit and Pile Point are single values that overwrite on
            // repeat. Plastic Limit goes to pile.xmax and Pile Point to pile.point_submod.
            if (String.Compare(type, InputDataHeader.GetSoilData(PileSoilData.As), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.As = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.SOILDATA, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetSoilData(PileSoilData.Bs), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.Bs = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.SOILDATA, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetSoilData(PileSoilData.EXPONENT), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.Expo = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.SOILDATA, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetSoilData(PileSoilData.PLASTICLIMIT), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.xmax= Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.SOILDATA, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetSoilData(PileSoilData.PILEPOINT), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    m_PileGroupAnalysisDocuments.pile.point_submod = Output;
                    return true;
                }
                else
                {
                    error = new Error(InputDataGroup.SOILDATA, "No of Piles");
                    return false;
                }
            }
            if (String.Compare(type, InputDataHeader.GetSoilData(PileSoilData.SHEAR), true) == 0)
            {
                // The while works as a guarded if: every path inside it returns, so each call
                // stores at most one value. With shearBand already at 10, the body is skipped and
                // control falls past the SLIP test to return false, so an eleventh SHEAR line
                // aborts the read. Three SHEAR lines fill shear_transfer[0..2] and leave shearBand
                // at 3.
                while (shearBand < 10)
                {
                    if (double.TryParse(Value, out Output))
                    {

                        // shearBand advances only after a successful parse, so a value that fails
                        // to parse does not use up a slot.
                        m_PileGroupAnalysisDocuments.pile.shear_transfer[shearBand] = Output;
                        shearBand++;
                        return true;
                    }
                    else
                    {
                        error = new Error(InputDataGroup.SOILDATA, "No of Piles");
                        return false;
                    }
                }

            }
            if (String.Compare(type, InputDataHeader.GetSoilData(PileSoilData.SLIP), true) == 0)
            {
                // SLIP follows the same 10-entry cap as SHEAR. Its index slipBand is separate, so SHEAR
                // and SLIP lines may be interleaved.
                while (slipBand < 10)
                {
                    if (double.TryParse(Value, out Output))
                    {

                        m_PileGroupAnalysisDocuments.pile.slip[slipBand] = Output;
                        slipBand++;
                        return true;
                    }
                    else
                    {
                        error = new Error(InputDataGroup.SOILDATA, "No of Piles");
                        return false;
                    }
                }
            }

            return false;

        }
        /// <summary>
        /// Handles JOB INFORMATION. All four fields are stored as the trimmed text after the first
        /// '=', with no checks. The error parameter is never set here, and an unknown key returns
        /// false.
        /// </summary>
        private bool InputJobInformationDataReader(string type, string Value, ref Error error)
        {            

            
                if (String.Compare(type, InputDataHeader.GetJobInformationData(JobInformationENUM.JobID), true) == 0)
                {                    
                    m_PileGroupAnalysisDocuments.pile.jobID = Value;
                    return true;
                }

                if (String.Compare(type, InputDataHeader.GetJobInformationData(JobInformationENUM.PileID), true) == 0)
                {
                    m_PileGroupAnalysisDocuments.pile.pileID = Value;
                    return true;
                }

                if (String.Compare(type, InputDataHeader.GetJobInformationData(JobInformationENUM.JobDiscription), true) == 0)
                {
                    m_PileGroupAnalysisDocuments.pile.jobdiscription = Value;
                    return true;
                }
                if (String.Compare(type, InputDataHeader.GetJobInformationData(JobInformationENUM.DesignedBy ), true) == 0)
                {
                    m_PileGroupAnalysisDocuments.pile.designedBy = Value;
                    return true;
                }
                  
                

            return false;
        }

       /// <summary>
       /// Fills the per-pile arrays from repeated keys. The static counters xyzRow, xyzPile,
       /// lengthPile, bearingPile and batterPile give the next slot, so the order of lines in the
       /// file decides which pile gets each value.
       /// </summary>
       public bool InputPileLocationDataReader(string type, string Value, ref Error error)
        {
            double Output = 0.0;

            if (String.Compare(type, InputDataHeader.GetPileLocationData(PilelocationENUM.pile_XYZdata), true) == 0)
            {
                if (double.TryParse(Value, out Output))
                {
                    // Pile coordinates are stored column by column. xyzPile is the pile index and
                    // xyzRow the coordinate row. After numpiles values xyzPile wraps to 0 and
                    // xyzRow moves to the next row. With numpiles = 3, the 1st to 3rd pile_XYZ entries fill [0,0..2]
                    // and the 4th goes to [1,0]. "No of Piles" must therefore be read before this
                    // section, or the wrap point is wrong.
                    if (xyzPile > m_PileGroupAnalysisDocuments.pile.numpiles - 1)
                    {
                        // The wrap runs before the write, once the current row already holds
                        // numpiles values, so the first value of a new row lands at column 0.
                        xyzPile = 0;
                        xyzRow++;
                    }
                    m_PileGroupAnalysisDocuments.pile.pile_xyz[xyzRow, xyzPile] = Output;
                    xyzPile++;                    
                    return true;


                }
                else
                {
                    error = new Error(InputDataGroup.JOBINFORMATION, "No of Piles");
                    return false;
                }

            }

            if (String.Compare(type, InputDataHeader.GetPileLocationData(PilelocationENUM.Length), true) == 0)
            {

                // Each "Length" entry fills the next pile, in file order. Once lengthPile reaches numpiles
                // the loop body is skipped and the method falls through to return false, so any
                // extra "Length" entry stops the whole read with an exception.
                while (lengthPile < m_PileGroupAnalysisDocuments.pile.numpiles)
                {
                    // On a parse failure this returns false with a Length-specific error and
                    // leaves lengthPile unchanged.
                    if (double.TryParse(Value, out Output))
                    {

                        m_PileGroupAnalysisDocuments.pile.pile_length[lengthPile]  = Output;                        
                        lengthPile++;                      
                       
                        return true;

                    }
                    else
                    {
                        error = new Error(InputDataGroup.PILELOCATION, "Pile Location length data");
                        return false;
                    }
                }
            }

             // Bearing values fill pile_alpha in file order, with the same numpiles cap and
             // fall-through to false as Length. With numpiles = 2, the first Bearing line goes to
             // pile_alpha[0], the second to pile_alpha[1], and a third aborts the read.
             if (String.Compare(type, InputDataHeader.GetPileLocationData(PilelocationENUM.Bearing), true) == 0)
            {
                                
                while (bearingPile < m_PileGroupAnalysisDocuments.pile.numpiles)
                {
                    if (double.TryParse(Value, out Output))
                    {
                        
                      m_PileGroupAnalysisDocuments.pile.pile_alpha[bearingPile] = Output;
                      bearingPile++;
                      
                      return true;


                    }
                    else
                    {
                        error = new Error(InputDataGroup.PILELOCATION, "Pile Location alpha data");
                        return false;
                    }
                }
                 
            }

             // Batter values fill pile_batter the same way through batterPile. The Length, Bearing
             // and Batter counters are independent, so their lines may be interleaved in any
             // order.
             if (String.Compare(type, InputDataHeader.GetPileLocationData(PilelocationENUM.Batter), true) == 0)
             {
                 
                 while (batterPile < m_PileGroupAnalysisDocuments.pile.numpiles)
                 {
                     if (double.TryParse(Value, out Output))
                     {
                         m_PileGroupAnalysisDocuments.pile.pile_batter[batterPile]  = Output;
                         batterPile++;                         
                         return true;


                     }
                     else
                     {
                         error = new Error(InputDataGroup.PILELOCATION, "Pile Location batter data");
                         return false;
                     }
                 }
               
             }

             
            // Reached for an unknown key, or for a Length, Bearing or Batter line beyond numpiles.
            return false;

        }

       


        /// <summary>
        /// Maps unit text to the integer code stored in Com.units. The string switch compares
        /// ordinally, so case matters: 'lb' gives 16 while 'Lb' gives 5, and 'KN' is rejected. The
        /// codes run from 0 to 21, and no case produces 17.
        /// </summary>
        private short getUnitValue(string str) //checks for unit input
        {
            switch (str)
            {
                case "In":
                    return (0);
                case "Ft":
                    return (1);
                case "mm":
                    return (2);
                case "cm":
                    return (3);
                case "m":
                    return (4);
                case "Lb":
                    return (5);
                case "K":
                    return (6);
                case "T":
                    return (7);
                case "kgf":
                    return (8);
                case "N":
                    return (9);
                case "kN":
                    return (10);
                case "MT":
                    return (11);
                case "Rad":
                    return (12);
                case "Deg":
                    return (13);
                case "F":
                    return (14);
                case "C":
                    return (15);
                case "lb":
                    return (16);
                case "mph":
                    return (18);
                case "kph":
                    return (19);
                case "Yds":
                    return (20);
                case "MN":
                    return (21);
                
                // Any other text, including an empty value, returns -9. That is the sentinel
                // InputUnitReader tests for, and it lies outside the 0 to 21 code range.
                default:
                    return -9;
            }
        }
    }

   /// <summary>
   /// Supplies the header and key texts the reader matches against. strInputUnits is used by
   /// position, while the other sections' keys come from the Get* switches. Each switch returns an
   /// empty string for an enum value it does not list.
   /// </summary>
   public static class InputDataHeader
    {

       /// <summary>
       /// Full header lines as they would appear in the file, asterisks included. IdentifyHeader
       /// compares against GetHeader instead.
       /// </summary>
       public static string[] strInputHeaders = new string[]{ "*****UNITS*****", "*****PILE INFORMATION*****", "*****PILE GROUP FORCES*****", "*****SOIL DATA*****", "*****JOB INFORMATION*****", "*****PILE LOCATION*****" };

       /// <summary>
       /// The order of this array is the slot order of Com.units: index 0 is 'Length Units' and
       /// index 17 is 'Velocity Length Units'. Inserting or reordering entries changes which slot
       /// each unit line writes to, and InputUnitReader checks only indices 0 to 17.
       /// </summary>
       public static string[] strInputUnits = new string[]{"Length Units", "Rotation Units", "Force Units", "Temperature Units", "Modulus Force Units", "Modulus Length Units", 
                                              "Mass Force Units", "Mass Length Units", "Weight Density Force Units", "Weight Density Length Units", "Propertiese Length Units",
                                              "Displacement Length Units", "Displacement Rotation Units", "End Forces Force Units", "End Forces Length Units", "Stresses Force Units",
                                              "Stresses Length Units", "Velocity Length Units" };

       /// <summary>
       /// Lists the PILE INFORMATION labels. The reader takes its keys from GetPileInformation,
       /// which also returns MaxX, MaxY and MaxZ.
       /// </summary>
       public static string[] strInputPileInformation = new string[]{ "No of Piles", "Pile Fixed at Top?","Pile Fixed at Bottom?","Pile Width", "Pile Depth","Perimeter","Shaft Area","Point Area","Modulus, E","Inertia, Ix","Inertia, Iy","Torsion, J","Vert. Group Factor","Lat. Group Factor"
                                                                 };

       public static string[] strInputPileGroupForces = new string[]{ "C.G X", "C.G Y", "C.G Z", "Moment X", "Moment Y", "Moment Z", "LOAD X", "LOAD Y", "LOAD Z"
                                                                      };

       public static string[] strInputSoilData = new string[]{ "Horizental Soil Data As", "Horizental Soil Data Bs", "Exponent", "Plastic Limit","Pile Point","SHEAR", "SLIP"
                                                              };

       public static string[] strInputJobInformation = new string[]{"Job ID", "Pile ID", "Job Discription", "Designed By"
                                                                   };

       /// <summary>
       /// Returns the section names in the form ReadInputData leaves after stripping the asterisks
       /// from a header line, such as 'PILE GROUP FORCES' from '*****PILE GROUP FORCES*****'.
       /// </summary>
       public static string GetHeader(InputDataGroup group)
       {
           switch (group)
           {
               
               case InputDataGroup.UNITS:
                   return "UNITS";
               case InputDataGroup.PILEINFORMATION:
                   return "PILE INFORMATION";
               case InputDataGroup.PILEGROUPFORCES:
                   return "PILE GROUP FORCES";
               case InputDataGroup.SOILDATA:
                   return "SOIL DATA";
               case InputDataGroup.JOBINFORMATION:
                   return "JOB INFORMATION";
               case InputDataGroup.PILELOCATION:
                   return "PILE LOCATION";
               default:
                   return "";
           }
       }

       /// <summary>
       /// Key labels for PILE INFORMATION. The comparison ignores case but is otherwise exact, so
       /// the '?' in 'Pile Fixed at Top?' and the comma in 'Modulus, E' must appear in the file.
       /// </summary>
       public static string GetPileInformation(PileInformationData pileinformationdata)
       {
           switch (pileinformationdata){
           case PileInformationData.NoofPiles:
               return "No of Piles";
           case PileInformationData.PileFixedatTop:
               return "Pile Fixed at Top?";
           case PileInformationData.PileFixedatBottom:
               return "Pile Fixed at Bottom?";
           case PileInformationData.PileWidth :
               return "Pile Width";
           case PileInformationData.PileDepth :
               return "Pile Depth";
           case PileInformationData.Perimeter :
               return "Perimeter";
           case PileInformationData.ShaftArea :
               return "Shaft Area";
           case  PileInformationData.PointArea :
               return "Point Area";
           case PileInformationData.ModulusE :
               return "Modulus, E";
           case PileInformationData.InertiaIx :
               return "Inertia, Ix";
           case PileInformationData.InertiaIy :
               return "Inertia, Iy";
           case PileInformationData.TorsionJ :
               return "Torsion, J";
           case PileInformationData.VertGroupFactor :
               return "Vert. Group Factor";
           case PileInformationData.LatGroupFactor :
               return "Lat. Group Factor";
           case PileInformationData.MaxX :
               return "MaxX";
           case PileInformationData.MaxY :
               return "MaxY";
           case PileInformationData.maxZ :
               return "MaxZ";
           default :
               return "";


           }

       }

       /// <summary>
       /// Key labels for PILE GROUP FORCES. The reader maps each one to a force_cg or forces slot
       /// of its own, not by its position in this switch.
       /// </summary>
       public static string GetPileGroupForces(PileGroupForcesData pilegroupforcesdata)
       {
           switch(pilegroupforcesdata)
           {
           case PileGroupForcesData.CGX :
               return "C.G X";
           case PileGroupForcesData.CGY:
               return "C.G Y";
           case PileGroupForcesData.CGZ:
               return "C.G Z";
           case PileGroupForcesData.MOMENTX :
               return "Moment X";
           case PileGroupForcesData.MOMENTY :
               return "Moment Y";
           case PileGroupForcesData.MOMENTZ :
               return "Moment Z";
           case PileGroupForcesData.LOADX :
               return "LOAD X";
           case PileGroupForcesData.LOADY :
               return "LOAD Y";
           case PileGroupForcesData.LOADZ :
               return "LOAD Z";
           default :
               return "";
           }
       }

       /// <summary>
       /// Key labels for SOIL DATA. The spellings must match the file exactly apart from letter
       /// case. 'SHEAR' and 'SLIP' may repeat, because the reader appends each occurrence.
       /// </summary>
       public static string GetSoilData(PileSoilData soildata)
       {
           switch (soildata){
           case PileSoilData.As:
               return "Horizental Soil Data As";
           case PileSoilData.Bs :
               return "Horizental Soil Data Bs";
           case PileSoilData.EXPONENT :
               return "Exponent";
           case PileSoilData.PLASTICLIMIT:
               return "Plastic Limit";
           case PileSoilData.PILEPOINT:
               return "Pile Point";
           case PileSoilData.SHEAR:
               return "SHEAR";
           case PileSoilData.SLIP:
               return "SLIP";
           default:
               return "";
           }

       }

       /// <summary>
       /// Key labels for JOB INFORMATION, matched the same way. Their values are kept as text.
       /// </summary>
       public static string GetJobInformationData(JobInformationENUM jobinformationdata)
       {
           switch (jobinformationdata)
           {

               case JobInformationENUM.JobID:
                   return "Job ID";
               case JobInformationENUM.PileID:
                   return "Pile ID";
               case JobInformationENUM.JobDiscription:
                   return "Job Discription";
               case JobInformationENUM.DesignedBy:
                   return "Designed By";


               default:
                   return "";


           }

       }

       /// <summary>
       /// Key labels for PILE LOCATION. 'pile_XYZ' lines supply the coordinates row by row, and the
       /// other three keys supply one value per pile in file order.
       /// </summary>
       public static string GetPileLocationData(PilelocationENUM pilelocationdata)
       {
           switch(pilelocationdata)
           {
               case PilelocationENUM.pile_XYZdata:
                   return "pile_XYZ";
               case PilelocationENUM.Length:
                   return "Length";
               case PilelocationENUM.Bearing:
                   return "Bearing";
               case PilelocationENUM.Batter:
                   return "Batter";
               default:
                   return "";
           }
       }


    }

   
   
 
}
