// Generic base class for input and output data

using System;
using System.IO;

namespace BELLATIX {
    /// <summary>
    /// Opens the file in the constructor when T is StreamWriter or StreamReader; for any other T no
    /// file is opened and the handle stays null.
    /// </summary>
    public class InputData<T> {
        private bool disposed = false;
        protected FileSystemInfo m_FileInfo;
        protected FileStream m_FileHandle;
        protected T m_readerWriter;
        protected string m_strFileName;        

        #region Getter/Setters
        public string StrFileName {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public T ReaderWriter {
            get { return m_readerWriter; }
            set { m_readerWriter = value; }
        }
        #endregion

        public InputData(string filename) {
            StrFileName = filename;
            if (typeof(T).Equals(typeof(StreamWriter))) {
                // FileMode.Create truncates an existing file, so writing always starts from an
                // empty file.
                m_FileHandle = new FileStream(m_strFileName, FileMode.Create, FileAccess.ReadWrite);
            } else if (typeof(T).Equals(typeof(StreamReader))) {
                // FileMode.Open throws if the file does not exist. Reading needs read access
                // only, so a read-only file opens too.
                m_FileHandle = new FileStream(m_strFileName, FileMode.Open, FileAccess.Read);
            }
        }


        /// <summary>
        /// Does nothing when no file is open: another T, or after Dispose.
        /// </summary>
        public virtual void close() {
            m_FileHandle?.Close();
        }




        /// <summary>
        /// Suppresses finalization because the file handle has already been released here.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // Check to see if Dispose has already been called.
            if (!this.disposed) {
                // A second call is skipped by the disposed flag. For another T no file was
                // opened.
                m_FileHandle?.Dispose();
                m_FileHandle = null;


            }
            disposed = true;
        }
    }
}
