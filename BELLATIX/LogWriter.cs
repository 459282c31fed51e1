using System;
using System.IO;
using System.Linq;

namespace BELLATIX
{
    /// <summary>
    /// One log per process, reached through Instance; the file stays open in append mode until
    /// CloseFile is called.
    /// </summary>
    public class LogWriter
    {
        static LogWriter m_LogWriter;
        public FileStream m_LogStream;
        public StreamWriter m_LogMessageWriter;
        public string m_LogName;
        public DateTime dt = DateTime.Now;

        private LogWriter()
        {
            // The path depends on the current directory when Instance is first read, so changing
            // it before that moves the log file.
            m_LogName = Directory.GetCurrentDirectory() + "\\BELLATIXLogFile.log";

            if (m_LogName.Length != 0)
            {
                // Append keeps entries from earlier runs, and each run adds its own start marker
                // below them.
                m_LogStream = new FileStream(m_LogName, FileMode.Append, FileAccess.Write);
                m_LogMessageWriter = new StreamWriter(m_LogStream);
            }

            // This marker is written once per construction, so replacing the instance through
            // SetInstance and reading Instance again after a null adds another one.
            m_LogMessageWriter.WriteLine("---" + DateTime.Now.ToString() + ":Start Application---");
        }
        
        /// <summary>
        /// Log message to the log file
        /// </summary>
        /// <typeparam name="T">type of log message</typeparam>
        /// <param name="message">message</param>
        public void LogMessage<T>(T message)
        {
            // The timestamp uses the current culture's date format, and the message is converted
            // to text through string concatenation.
            m_LogMessageWriter.WriteLine(DateTime.Now.ToString() +":  " + message);
        }

        /// <summary>
        /// Log message to the log file
        /// </summary>
        /// <typeparam name="T">type of log message</typeparam>
        /// <param name="message">message</param>
        public void LogMessageBlank<T>(T message)
        {
            // Writes the message with no timestamp, for continuation lines under a timestamped
            // entry.
            m_LogMessageWriter.WriteLine(message);
        }
        /// <summary>
        /// close log file
        /// </summary>
        public void CloseFile()
        {
            // The writer is closed first so its buffered text is flushed into the stream before
            // the stream closes.
            m_LogMessageWriter.Close();
            m_LogStream.Close();
        }
        /// <summary>
        /// Single object of LogWriter
        /// </summary>
        public static LogWriter Instance
        {
            get
            {
                // The null check has no lock, so two threads reaching this first at the same time
                // can each open the file.
                if (m_LogWriter == null) m_LogWriter = new LogWriter();
                return m_LogWriter;
            }
        }
        public static LogWriter SetInstance
        {
            set
            {
                // Assigning null makes the next Instance read construct a new log.
                m_LogWriter = value;
            }
        }
    }
}
