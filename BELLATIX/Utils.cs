/*
 * Holds static helpers for the rest of the program: file-name parsing, a 3×3 rotation matrix built
 * from three angles, scalar and column helpers, and the reading of '~' sections from a text file
 * into a caller-supplied 2D array. TstRead_2d and DeleteTempFile both find their folder from the
 * executing assembly's location. TstRead_2d keeps its open stream and reader in static fields, so
 * the helpers share state between calls. TstRead_2d fills pfor column by column, and GetRecord2D
 * can then copy one such column out as a size×1 array.
 */
using System;
using System.Windows.Shapes;
using System.Windows;
using System.IO;
using System.Reflection;

namespace BELLATIX
{
    internal class Utils
    {
        /// <summary>
        /// PathExe, fileName and readData are scratch values that TstRead_2d overwrites on each
        /// call, and the public reader and stream below are closed and set to null before
        /// TstRead_2d returns from any path past the existence check.
        /// </summary>
        private static string PathExe;
        private static string fileName;
        private static string readData;
        public static System.IO.FileStream m_DataStreamRead = null;
        public static System.IO.StreamReader m_DataReader = null;

        /// <summary>
        /// Utility function to get the filename from a path.
        /// </summary>
        public static string GetFileName(string Strname)
        {
            // Splitting on both backslash and dot turns "C:\jobs\pile1.bellatix" into "C:", "jobs",
            // "pile1", "bellatix", so the part just before the "bellatix" extension is the name.
            char[] separators = {'\\', '.'};
            string fileName = string.Empty;
             string[] strTemp = Strname.Split(separators);
            for (int i = 0; i < strTemp.Length; i++)
            {
                fileName = strTemp[i];
                if (!fileName.Equals(string.Empty))
                {
                    // The comparison ignores case, so a ".BELLATIX" extension is matched too. If
                    // "bellatix" is the first part, i - 1 is -1 and the index throws.
                    if (string.Compare(fileName, "bellatix", true) == 0)
                    {
                        fileName = strTemp[i - 1];
                        break;
                    }
                }
            }
            // With no "bellatix" part this is the last split piece, which may be empty.
            return fileName;
        }

        /// <summary>
        /// Writes a 3×3 rotation matrix into rot from three angles in radians. For example, with
        /// alpha = beta = 0 and gamma = g, rot becomes [[cos g, sin g, 0], [-sin g, cos g, 0], [0,
        /// 0, 1]], a turn about the third axis, and all three angles at zero give the identity.
        /// </summary>
        public static void trans3d(double alpha, double beta, double gamma, ref double[,] rot)
        {
            // Resets the upper-left 3×3 block to identity before the nine entries are written, so
            // rot must be at least 3×3 or the indexing throws.
            matidn(ref rot, 3);

            double ca = Math.Cos(alpha);
            double sa = Math.Sin(alpha);
            double cb = Math.Cos(beta);
            double sb = Math.Sin(beta);
            double cg = Math.Cos(gamma);
            double sg = Math.Sin(gamma);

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
        /// Zeroes the dim×dim block, then puts 1.0 on its diagonal. Entries outside the block are
        /// left alone, dim 0 changes nothing, and a dim larger than either array dimension throws.
        /// </summary>
        public static void matidn(ref double[,] rot, int dim)
        {
            int i, j;
            for (i = 0; i < dim; i++)
            {
                for (j = 0; j < dim; j++)
                {
                    rot[i, j] = 0.0;
                }
            }
            for (i = 0; i < dim; i++)
            {
                for (j = 0; j < dim; j++)
                {
                    if (i == j)
                    {
                        rot[i, j] = 1.0;
                    }
                }
            }

        }


        /// <summary>
        /// Utility function to read values from a tst file.
        /// </summary>
        /// <param name="Filename">Name of the TST file along with its path.</param>
        /// <param name="FirstString">String to be searched in the TST file.</param>
        /// <param name="SecondString">String to be searched in the TST file.</param>
        /// <param name="pfor">Array filled with the values read from the file.</param>
        /// <param name="recordnum">Record number (not used).</param>
        public static bool TstRead_2d(string Filename, string FirstString,
            string SecondString, double[,] pfor, int recordnum)
        {
            // An exception closes the file and makes the method return false.
            try
            {
                PathExe = System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                PathExe = PathExe.Substring(6, (PathExe.Length - 6));

                // Filename is resolved against the executable's folder, not the working directory.
                fileName = PathExe + "\\" + Filename;
                readData = null;

                if (File.Exists(fileName))
                {
                    m_DataStreamRead = new FileStream(fileName,FileMode.Open, FileAccess.Read);
                    if (m_DataStreamRead != null)
                    {
                        m_DataReader = new StreamReader(m_DataStreamRead);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(fileName + " doesn't exist."); 
                    return false;
                }
                // Scans line by line for '~' section headers. A blank line is passed over.
                while (m_DataReader.Peek() >= 0)
                {
                    readData = m_DataReader.ReadLine();
                    // Only lines that start with '~' are checked as headers, and every comparison
                    // is exact and case-sensitive.
                    if (readData.Length > 0 && readData[0] == '~')
                    {
                        if (readData == FirstString)
                        {
                            // The line after the header is read as the second header only for
                            // these two FirstString values. If it matches neither combination
                            // header, scanning goes on from the line that follows it.
                            if (readData == "~P-DELTA SECOND-ORDER" || readData == "~LINEAR FIRST-ORDER")
                            {
                                readData = m_DataReader.ReadLine();
                                if (readData == SecondString &&
                                        readData == "~COMBINATIONS-FORCES")
                                {
                                    readData = m_DataReader.ReadLine();
                                    if (readData == "~GROUP")
                                    {
                                        readData = m_DataReader.ReadLine();
                                        readData = m_DataReader.ReadLine();
                                    }
                                    // One line after the forces header is skipped, and strval
                                    // starts as "1" so the first record lands in column 0.
                                    readData = m_DataReader.ReadLine();
                                    string strval = "1";
                                    int rownum = 0;
                                    while (!strval.Contains("#"))
                                    {
                                        // Between records strval holds a 1-based record number, so
                                        // a line "3" sends the next pair of lines into column 2.
                                        rownum = Convert.ToInt32(strval) - 1;
                                        string str1st = m_DataReader.ReadLine();
                                        string str2nd = m_DataReader.ReadLine();
                                        
                                        strval = str1st.Trim();
                                        // Splitting on a single space keeps an empty entry for
                                        // every extra space, so the field indices below depend on
                                        // the file's exact spacing.
                                        string[] strNames = strval.Split(' ');
                                        
                                        str1st = str2nd.Trim();
                                        string[] strArr = str1st.Split(' ');
                                        
                                        // Rows 0–5 take fields 4, 8, 2, 9, 5 and 3 of the first
                                        // line, and rows 6–11 take fields 3, 7, 1, 8, 4 and 2 of
                                        // the second line.
                                        pfor[0, rownum] = Convert.ToDouble(strNames[4]);
                                        pfor[1, rownum] = Convert.ToDouble(strNames[8]);
                                        pfor[2, rownum] = Convert.ToDouble(strNames[2]);
                                        pfor[3, rownum] = Convert.ToDouble(strNames[9]);
                                        pfor[4, rownum] = Convert.ToDouble(strNames[5]);
                                        pfor[5, rownum] = Convert.ToDouble(strNames[3]);

                                        pfor[6, rownum] = Convert.ToDouble(strArr[3]);
                                        pfor[7, rownum] = Convert.ToDouble(strArr[7]);
                                        pfor[8, rownum] = Convert.ToDouble(strArr[1]);
                                        pfor[9, rownum] = Convert.ToDouble(strArr[8]);
                                        pfor[10, rownum] = Convert.ToDouble(strArr[4]);
                                        pfor[11, rownum] = Convert.ToDouble(strArr[2]);

                                        rownum++;
                                        // This is the record-number line. A "~GROUP" line here
                                        // makes the following line skipped and the one after it
                                        // taken as the number, and one more line is then skipped
                                        // before the loop checks for '#'.
                                        strval = m_DataReader.ReadLine();
                                        if (strval.Contains("~GROUP"))
                                        {
                                            m_DataReader.ReadLine();
                                            strval = m_DataReader.ReadLine();
                                        } m_DataReader.ReadLine();
                                    }
                                    // Leaves the scan once the forces section ends, so the shared
                                    // close at the end returns true.
                                    break;
                                }
                                else if (readData == SecondString &&
                                        readData == "~COMBINATIONS-DISPLACEMENTS")
                                {
                                    string str = "1";
                                    // An exception from a malformed line or the end of the file
                                    // only stops reading: the columns filled so far are kept and
                                    // the method still returns true.
                                    try
                                    {
                                        m_DataReader.ReadLine();
                                        // Displacement records start at column 2, so the first
                                        // data line fills pfor[0..5, 2] and the second fills
                                        // pfor[0..5, 3].
                                        int rownum = 2;
                                        while (!str.Contains("#"))
                                        {
                                            string strval = m_DataReader.ReadLine();
                                            strval = strval.Trim();
                                            string[] strArr = strval.Split(' ');
                                            pfor[0, rownum] = Convert.ToDouble(strArr[1]);
                                            pfor[1, rownum] = Convert.ToDouble(strArr[2]);
                                            pfor[2, rownum] = Convert.ToDouble(strArr[3]);
                                            pfor[3, rownum] = Convert.ToDouble(strArr[4]);
                                            pfor[4, rownum] = Convert.ToDouble(strArr[5]);
                                            pfor[5, rownum] = Convert.ToDouble(strArr[6]);
                                            rownum++;
                                            // Data lines alternate with separator lines, and the
                                            // section ends when a separator contains '#'.
                                            str = m_DataReader.ReadLine();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    m_DataReader.Close();
                                    m_DataReader = null;
                                    m_DataStreamRead.Close();
                                    m_DataStreamRead = null;
                                    return true;
                                }
                            }
                        }
                        // Each element line up to one containing '#' fills rows 0–4 of the next
                        // column from fields 1–5, starting at column 0.
                        if (readData == FirstString && FirstString == "~ELEM")
                        {
                            string str = m_DataReader.ReadLine();
                            int rownum = 0;
                            while (!str.Contains("#"))
                            {
                                str = str.Trim();
                                string[] strArr = str.Split(' ');
                                pfor[0, rownum] = Convert.ToDouble(strArr[1]);
                                pfor[1, rownum] = Convert.ToDouble(strArr[2]);
                                pfor[2, rownum] = Convert.ToDouble(strArr[3]);
                                pfor[3, rownum] = Convert.ToDouble(strArr[4]);
                                pfor[4, rownum] = Convert.ToDouble(strArr[5]);
                                rownum++;
                                str = m_DataReader.ReadLine();
                            }
                            m_DataReader.Close();
                            m_DataReader = null;
                            m_DataStreamRead.Close();
                            m_DataStreamRead = null;
                            return true;
                        }
                    }
                }
                // When no requested section is found, the whole file is scanned and true is
                // returned with pfor unchanged.
                m_DataReader.Close();
                m_DataReader = null;
                m_DataStreamRead.Close();
                m_DataStreamRead = null;
                return true;
            }
            catch (System.Exception)
            {
                // Closing here frees the file after a parse or conversion error, for example an
                // index past the split fields or a non-numeric field.
                if (m_DataReader != null) m_DataReader.Close();
                m_DataReader = null;
                if (m_DataStreamRead != null) m_DataStreamRead.Close();
                m_DataStreamRead = null;
            }
            return false;
        }



        /// <summary>
        /// Copies column record of the first size rows of data into a new size×1 array. For
        /// example, size 12 and record 3 give rdata[k, 0] = data[k, 3] for k = 0..11.
        /// </summary>
        public static double[,] GetRecord2D(double[,] data, int record, int size)
        {
            double[,] rdata = new double[size, 1];
            for (int k = 0; k < size; k++)
            {
                rdata[k, 0] = data[k, record];
            }
            return rdata;
        }


        /// <summary>
        /// Performs the same column copy as GetRecord2D.
        /// </summary>
        public static double[,] GetRecord2D1(double[,] data, int record, int size)
        {
            double[,] rdata = new double[size, 1];
            for (int k = 0; k < size; k++)
            {
                rdata[k, 0] = data[k, record];
            }
            return rdata;
        }

        /// <summary>
        /// Utility function to convert to absolute max.
        /// </summary>
        /// <param name="a">Reference variable.</param>
        /// <param name="b">Variable to be compared.</param>
        public static void absmax(ref double a, double b)
        {
            double val1 = System.Math.Abs(a);
            double val2 = System.Math.Abs(b);
            // Keeps whichever value has the larger magnitude, sign included, and a tie keeps a.
            // For example, a = -5 with b = 3 stays -5, while b = -7 sets a to -7.
            if (val2 > val1)
            {
                a = b;
            }
        }

        /// <summary>
        /// Utility function to delete temporary files.
        /// </summary>
        public static void DeleteTempFile()
        {
            try
            {
                string sEXECurrentPath = System.IO.Path.GetDirectoryName(
                 System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Strips the "file:\" prefix in the same way TstRead_2d does.
                sEXECurrentPath = sEXECurrentPath.Substring(6, (sEXECurrentPath.Length - 6));

                //  Delete .DAT files from the application folder.
                foreach (string strFileName in Directory.GetFiles(sEXECurrentPath))
                {
                    // Upper-casing the name makes ".dat" and ".Dat" files match as well.
                    if (strFileName.ToUpper().EndsWith(".DAT")) System.IO.File.Delete(strFileName);
                }
                // Any exception here ends the remaining deletions without notice, so a failure on
                // one t1.cmd path leaves the later ones in place.
                File.Delete(PileGroupAnalysisDocuments.temporaryFilePath + "\\t1.cmd");
                File.Delete(PileGroupAnalysisDocuments.deleteT1 + "\\t1.cmd");
                File.Delete(sEXECurrentPath + "\\t1.cmd");
            }
            catch (Exception)
            {
            }
        }
    }
}
