/*
 * Writes the pile group analysis input held in the shared PileGroupAnalysisDocuments instance to a
 * text file, one group at a time. WriteInputData calls the group writers in a fixed order: units,
 * pile information, group forces, soil data, job information, then pile locations. Each group
 * writer puts a starred header line through WriteHeader and then "name = value" lines through
 * m_readerWriter, the StreamWriter built in the constructor on the base class's m_FileHandle.
 * WriteInputData closes the writer and the base handle when it finishes, so call it once per
 * instance. The order of groups and of lines inside each group sets the file layout.
 */
using System;
using System.IO;

namespace BELLATIX
{
    /// <summary>
    /// Class for writing the input data to the txt file.
    /// extending the Input Data
    /// Each group of input data is written under its own header as "name = value" lines.
    /// It also has a member function close to close the handle created for the file.
    /// </summary>
    public class InputDataWriter : InputData<StreamWriter>
    {
        /// <summary>
        /// The error message  may be used later.
        /// </summary>
        Error m_Error;
        /// <summary>
        /// The shared document instance, taken once in the constructor and used by the unit writer.
        /// The other group writers fetch PileGroupAnalysisDocuments.Instance again themselves.
        /// </summary>
        PileGroupAnalysisDocuments m_PileGroupAnalysisDocuments;
        /// <summary>
        /// Constructor for the InputDataWriter Class.
        /// We will write to the specified file.
        /// </summary>
        public InputDataWriter(string fileName): base (fileName)
        {
            // The writer wraps the handle that the base constructor opened from fileName. The base
            // constructor runs before this body, so m_FileHandle is already set here.
            m_readerWriter = new System.IO.StreamWriter(m_FileHandle); //For Writing
            m_PileGroupAnalysisDocuments = PileGroupAnalysisDocuments.Instance;
        }

        /// <summary>
        /// Top level interface function for writing the input data.This function loads all the 
        /// other functions to write the input data stream.
        /// </summary>
        public bool WriteInputData()
        {
            // Stays false until a group writer returns true. A writer that returns false does not
            // stop the writers after it.
            bool bodywrite = false;

            //Writing units
            if (InputUnitWriter(ref m_Error) == true)
            {
                bodywrite = true;
            }

            //Writing pile information
            if (InputPileInformationWriter(ref m_Error) == true)
            {
                bodywrite = true;
            }
            //Writing Pile Forces
            if (InputPileGroupForcesWriter(ref m_Error) == true)
            {
                bodywrite = true;
            }
            //Writing Pile SoilData
            if (InputSoilDataWriter(ref m_Error) == true)
            {
                bodywrite = true;
            }
            //Writing Pile Job Information
            if (InputJobInformationDataWriter(ref m_Error) == true)
            {
                bodywrite = true;
            }

            //Writing Location
            if (InputPileLocationWriter(ref m_Error) == true)
            {
                bodywrite = true;
            }

            // Closing before the return pushes the buffered lines into the file and releases the
            // handle, so the file is complete when this method returns.
            close();
            return bodywrite;
        }

        /// <summary>
        /// function for writing unit informaiton.
        /// This function will push all the known unit type in to the input file.
        /// </summary>
        private bool InputUnitWriter(ref Error error)
        {
            short[] unitVal = m_PileGroupAnalysisDocuments.Com.units;
            WriteHeader(InputDataGroup.UNITS);

            // Writes one line per unit code, up to 18 lines. For example, a 20 entry array stops
            // after index 17, and a 5 entry array gives 5 lines.
            for (int i = 0; i < unitVal.Length; i++)
            {
                if (i > 17)
                {
                    break;
                }
                // Each unit label is picked by its position in the units array. A code with no
                // matching case is written as an empty value, for example "name = ".
                WriteValue<string>(InputDataHeader.strInputUnits[i], GetUnitAbbreviation(m_PileGroupAnalysisDocuments.Com.units[i]));
            }
            return true;
        }

        /// <summary>
        /// Writes the pile count, the top and bottom fixity values, the section geometry, the
        /// stiffness terms and the two group reduction factors. Each goes on its own line in this
        /// order.
        /// </summary>
        private bool InputPileInformationWriter(ref Error error)
        {
            PileGroupAnalysisDocuments pilegroupanalysisdoc = PileGroupAnalysisDocuments.Instance;

            WriteHeader(InputDataGroup.PILEINFORMATION);
            // The same numpiles value sets how many lines the pile location group writes for each
            // of its lists.
            WritePileInformationData<Int32>(PileInformationData.NoofPiles, pilegroupanalysisdoc.pile.numpiles);
            WritePileInformationData<String>(PileInformationData.PileFixedatTop, pilegroupanalysisdoc.pile.fixed_top);
            WritePileInformationData<String>(PileInformationData.PileFixedatBottom, pilegroupanalysisdoc.pile.fixed_bot);
            WritePileInformationData<double>(PileInformationData.PileWidth, pilegroupanalysisdoc.pile.pile_width);
            WritePileInformationData<double>(PileInformationData.PileDepth, pilegroupanalysisdoc.pile.pile_depth);
            WritePileInformationData<double>(PileInformationData.Perimeter, pilegroupanalysisdoc.pile.pile_perimeter);
            WritePileInformationData<double>(PileInformationData.ShaftArea, pilegroupanalysisdoc.pile.pile_area);
            WritePileInformationData<double>(PileInformationData.PointArea, pilegroupanalysisdoc.pile.area_point);
            WritePileInformationData<double>(PileInformationData.ModulusE, pilegroupanalysisdoc.pile.pile_emod);
            WritePileInformationData<double>(PileInformationData.InertiaIx, pilegroupanalysisdoc.pile.pile_ix);
            WritePileInformationData<double>(PileInformationData.InertiaIy, pilegroupanalysisdoc.pile.pile_iy);
            WritePileInformationData<double>(PileInformationData.TorsionJ, pilegroupanalysisdoc.pile.pile_j);
            WritePileInformationData<double>(PileInformationData.VertGroupFactor, pilegroupanalysisdoc.pile.vert_reduct_fact);
            WritePileInformationData<double>(PileInformationData.LatGroupFactor, pilegroupanalysisdoc.pile.lateral_reduct_fact);
            return true;
        }

        private bool InputPileGroupForcesWriter(ref Error error)
        {
            PileGroupAnalysisDocuments pilegroupanalysisdoc = PileGroupAnalysisDocuments.Instance;
            WriteHeader(InputDataGroup.PILEGROUPFORCES);

            // force_cg must hold at least 3 entries and forces at least 6. Indices 0 to 2 of
            // forces go out under the load labels and indices 3 to 5 under the moment labels.
            WritePileGroupForcesData<double>(PileGroupForcesData.CGX, pilegroupanalysisdoc.pile.force_cg[0]);
            WritePileGroupForcesData<double>(PileGroupForcesData.CGY, pilegroupanalysisdoc.pile.force_cg[1]);
            WritePileGroupForcesData<double>(PileGroupForcesData.CGZ, pilegroupanalysisdoc.pile.force_cg[2]);

            WritePileGroupForcesData<double>(PileGroupForcesData.LOADX, pilegroupanalysisdoc.pile.forces[0]);
            WritePileGroupForcesData<double>(PileGroupForcesData.LOADY, pilegroupanalysisdoc.pile.forces[1]);
            WritePileGroupForcesData<double>(PileGroupForcesData.LOADZ, pilegroupanalysisdoc.pile.forces[2]);

            WritePileGroupForcesData<double>(PileGroupForcesData.MOMENTX, pilegroupanalysisdoc.pile.forces[3]);
            WritePileGroupForcesData<double>(PileGroupForcesData.MOMENTY, pilegroupanalysisdoc.pile.forces[4]);
            WritePileGroupForcesData<double>(PileGroupForcesData.MOMENTZ, pilegroupanalysisdoc.pile.forces[5]);
            return true;
        }
        /// <summary>
        /// Writes five single soil values, then 10 shear transfer lines and 10 slip lines.
        /// </summary>
        private bool InputSoilDataWriter(ref Error error)
        {
            PileGroupAnalysisDocuments pilegroupanalysisdoc = PileGroupAnalysisDocuments.Instance;

            WriteHeader(InputDataGroup.SOILDATA);
            WriteSoilData<double>(PileSoilData.As, pilegroupanalysisdoc.pile.As);
            WriteSoilData<double>(PileSoilData.Bs, pilegroupanalysisdoc.pile.Bs);
            WriteSoilData<double>(PileSoilData.EXPONENT, pilegroupanalysisdoc.pile.Expo);
            WriteSoilData<double>(PileSoilData.PLASTICLIMIT, pilegroupanalysisdoc.pile.xmax);
            WriteSoilData<double>(PileSoilData.PILEPOINT, pilegroupanalysisdoc.pile.point_submod);
            // Each repeated entry has the same label. Only its position tells which index it came
            // from: all shear lines come first, then all slip lines. Both arrays need at least 10
            // entries.
            for (int i = 0; i < 10; i++)
                WriteSoilData<double>(PileSoilData.SHEAR, pilegroupanalysisdoc.pile.shear_transfer[i]);
            for (int j = 0; j < 10; j++)
                WriteSoilData<double>(PileSoilData.SLIP, pilegroupanalysisdoc.pile.slip[j]);
            return true;
        }

        private bool InputJobInformationDataWriter(ref Error error)
        {
            PileGroupAnalysisDocuments pilegroupanalysisdoc = PileGroupAnalysisDocuments.Instance;
            WriteHeader(InputDataGroup.JOBINFORMATION);
            WriteJobInformationData<String>(JobInformationENUM.JobID, pilegroupanalysisdoc.pile.jobID);
            WriteJobInformationData<String>(JobInformationENUM.PileID, pilegroupanalysisdoc.pile.pileID);
            WriteJobInformationData<String>(JobInformationENUM.JobDiscription, pilegroupanalysisdoc.pile.jobdiscription);
            WriteJobInformationData<String>(JobInformationENUM.DesignedBy, pilegroupanalysisdoc.pile.designedBy);
            return true;
        }

        /// <summary>
        /// Writes the pile coordinates and then the length, bearing and batter of every pile. For n
        /// piles that is 6n lines under the header, and none when numpiles is 0.
        /// </summary>
        private bool InputPileLocationWriter(ref Error error)
        {
            PileGroupAnalysisDocuments pilegroupanalysisdoc = PileGroupAnalysisDocuments.Instance;
            WriteHeader(InputDataGroup.PILELOCATION);

            int inputTag = 1;
            int pile, row = 0;
            // The loop runs three times, with inputTag 1, 2, 3 and row 0, 1, 2. Each pass writes
            // one row of pile_xyz for every pile. For 2 piles the order is [0,0], [0,1], [1,0],
            // [1,1], [2,0], [2,1].
            while (inputTag < 4)
            {

                for (pile = 0; pile < pilegroupanalysisdoc.pile.numpiles; pile++)
                {
                    WritePileLocationData<double>(PilelocationENUM.pile_XYZdata, pilegroupanalysisdoc.pile.pile_xyz[row, pile]);
                }
                inputTag++;
                row++;

            }

            // These three lists each write numpiles lines, one list after the other. So the length
            // of pile k is line k of its list, and the arrays need at least numpiles entries.
            for (int j = 0; j < pilegroupanalysisdoc.pile.numpiles; j++)
                WritePileLocationData<double>(PilelocationENUM.Length, pilegroupanalysisdoc.pile.pile_length[j]);
            for (int j = 0; j < pilegroupanalysisdoc.pile.numpiles; j++)
                WritePileLocationData<double>(PilelocationENUM.Bearing, pilegroupanalysisdoc.pile.pile_alpha[j]);
            for (int j = 0; j < pilegroupanalysisdoc.pile.numpiles; j++)
                WritePileLocationData<double>(PilelocationENUM.Batter, pilegroupanalysisdoc.pile.pile_batter[j]);
            return true;
        }

        /// <summary>
        /// Writes the header line of a group of input data.
        /// </summary>
        private void WriteHeader(InputDataGroup group)
        {
            // The header text from InputDataHeader is wrapped in five asterisks on each side. A
            // header text "X" gives the line "*****X*****".
            m_readerWriter.WriteLine("*****" + InputDataHeader.GetHeader(group) + "*****");
        }
       /// <summary>
       /// Maps a stored unit code from 0 to 21 to its abbreviation. Codes 5 and 16 both give "Lb",
       /// and codes 8 and 17 both give "kgf", so the written text alone does not tell those codes
       /// apart.
       /// </summary>
       private string GetUnitAbbreviation(short value)
        {
            switch (value)
            {
                case 0:
                    return "In";
                case 1:
                    return "Ft";
                case 2:
                    return "mm";
                case 3:
                    return "cm";
                case 4:
                    return "m";
                case 5:
                    return "Lb";
                case 6:
                    return "K";
                case 7:
                    return "T";
                case 8:
                    return "kgf";
                case 9:
                    return "N";
                case 10:
                    return "kN";
                case 11:
                    return "MT";
                case 12:
                    return "Rad";
                case 13:
                    return "Deg";
                case 14:
                    return "F";
                case 15:
                    return "C";
                case 16:
                    return "Lb";
                case 17:
                    return "kgf";
                case 18:
                    return "mph";
                case 19:
                    return "kph";
                case 20:
                    return "Yds";
                case 21:
                    return "MN";
           }

            return "";
        }

        private void WriteValue<T>(string str, T value)
        {
            // str + ' ' is already a string, so the chars join as text rather than adding up as
            // numbers. The value is turned to text by string concatenation, so a null gives
            // nothing after "= ". Doubles use the current culture, so for example label "A" and
            // 2.5 give "A = 2.5", and some cultures write the decimal point as a comma.
            m_readerWriter.WriteLine(str + ' ' + '=' + ' ' + value);
        }


        #region IDisposable Function
        /// <summary>
        /// Close the handles for the file we opened.
        /// </summary>
        public override void close()
        {
            // The stream writer is closed before the base handle so that its buffered lines are
            // flushed first. After Dispose there is no writer left to close.
            m_readerWriter?.Close();
            // Runs after the writer is closed, so the handle the writer wrapped is released last.
            base.close();
        }
        /// <summary>
        /// The writer is released before the base Dispose, in the same order as close.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // After this call the writer is null; close and a second Dispose then skip it.
            m_readerWriter?.Dispose();
            m_readerWriter = null;
            base.Dispose(disposing);
        }
        #endregion IDisposable Function

        /// <summary>
        /// The five Write...Data helpers share this line format. Each looks up its label in
        /// InputDataHeader from the enum member and then appends " = " and the value.
        /// </summary>
        private void WritePileInformationData<T>(PileInformationData pileinformationdata, T value)
        {
            m_readerWriter.WriteLine(InputDataHeader.GetPileInformation(pileinformationdata) + ' ' + '=' + ' ' + value);
        }

        private void WritePileGroupForcesData<T>(PileGroupForcesData pilegroupforcesdata, T value)
        {
            // The label depends only on the enum member. So the X, Y and Z entries of a vector are
            // told apart by their enum, not by the array index.
            m_readerWriter.WriteLine(InputDataHeader.GetPileGroupForces(pilegroupforcesdata) + ' ' + '=' + ' ' + value);
        }
        private void WriteSoilData<T>(PileSoilData soildata, T value)
        {
            // SHEAR and SLIP are passed for every index, so all their lines share one label.
            m_readerWriter.WriteLine(InputDataHeader.GetSoilData(soildata) + ' ' + '=' + ' ' + value);
        }
        private void WriteJobInformationData<T>(JobInformationENUM jobinformationdata, T value)
        {
            m_readerWriter.WriteLine(InputDataHeader.GetJobInformationData(jobinformationdata) + ' ' + '=' + ' ' + value);
        }
        /// <summary>
        /// PilelocationENUM.pile_XYZdata is used for all three coordinate rows, so every coordinate
        /// line carries the same label.
        /// </summary>
        private void WritePileLocationData<T>(PilelocationENUM pilelocationdata, T value)
        {
            m_readerWriter.WriteLine(InputDataHeader.GetPileLocationData(pilelocationdata) + ' ' + '=' + ' ' + value);
        }

    }
}
