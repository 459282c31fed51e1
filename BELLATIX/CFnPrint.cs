using System;
using System.IO;
using System.Text;

namespace BELLATIX
{
    /// <summary>
    /// Writes the analysis report as an RTF file at RtfFilePath\ProjectName.rtf, in a fixed-pitch
    /// font so that the columns of the Cescns formats line up.
    /// </summary>
    public class CFnPrint
    {
        /// <summary>
        /// Lines that fit on one landscape page in the font that WriteRTF picks.
        /// </summary>
        private const int PageLines = 48;

        private StreamWriter m_Writer;
        private int m_Line;

        public static CFnPrint Create()
        {
            return new CFnPrint();
        }

        /// <summary>
        /// Opens the report file of the current project and writes the RTF head: a landscape page
        /// and a Courier New font small enough for GlobalData.width characters a line.
        /// </summary>
        public void WriteRTF()
        {
            string file = Path.Combine(PileGroupAnalysisDocuments.RtfFilePath, PileGroupAnalysisDocuments.Instance.ProjectName + ".rtf");
            m_Writer = new StreamWriter(file, false, Encoding.ASCII);
            m_Line = 0;
            // 10 inches of line (720 points); a Courier character is 0.6 of the font size wide.
            int halfPoints = Math.Max(8, (int)(2 * 720 / (0.6 * GlobalData.width)));
            m_Writer.Write("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fmodern Courier New;}}\n");
            m_Writer.Write("\\paperw15840\\paperh12240\\landscape\\margl720\\margr720\\margt720\\margb720\n");
            m_Writer.Write("\\pard\\plain\\f0\\fs" + halfPoints + "\n");
        }

        /// <summary>
        /// Starts a new page when the next section of lines would not fit on this one, or when
        /// newPage is 1 and the page has lines already. When newTitle is 1 it prints the title
        /// Cescns.scns[title] with the heading lines that follow it, up to the empty separator.
        /// </summary>
        public void fnpage(int title, int lines, int newTitle, int newPage)
        {
            if ((newPage == 1 && m_Line > 0) || m_Line + lines > PageLines)
            {
                m_Writer.Write("\\page\n");
                m_Line = 0;
            }
            if (newTitle == 1)
            {
                for (int k = title; Cescns.scns[k].Length > 0; k++)
                {
                    fnprint(Cescns.scns[k] + "\n");
                }
            }
        }

        /// <summary>
        /// Writes text with RTF's special characters escaped; each "\n" ends a paragraph.
        /// </summary>
        public void fnprint(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c == '\n')
                {
                    sb.Append("\\par\n");
                    m_Line++;
                }
                else if (c > 127)
                {
                    sb.Append("\\u").Append((int)(short)c).Append('?');
                }
                else
                {
                    sb.Append(c);
                }
            }
            m_Writer.Write(sb.ToString());
        }

        /// <summary>
        /// Closes the RTF group that WriteRTF opened.
        /// </summary>
        public void EndRTF()
        {
            m_Writer.Write("}\n");
        }

        /// <summary>
        /// Closes the report file; does nothing when none is open.
        /// </summary>
        public void fclose()
        {
            m_Writer?.Close();
            m_Writer = null;
        }
    }
}
