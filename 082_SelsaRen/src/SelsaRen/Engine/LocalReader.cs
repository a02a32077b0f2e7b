/*
 * Reader that owns a native file handle and releases it through the standard Dispose(bool)
 * pattern. It also keeps a process id, database id, file id and file name for the file being read.
 */
using std;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using SelsaRen.EngineCore;
using SelsaRen.Common.Aux;

namespace SelsaRen.Engine
{
    public class LocalReader : IDisposable
    {
        // Methods
        public void CloseFile()
        {
        }

        public void Cleanup()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The file handle is released only when called from Dispose(), not on the finalizer
            // path.
            if (disposing)
            {
                ((IDisposable)this.m_file).Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Instance Fields
        private uint m_sqlProcessId;
        private short m_dbId;
        private short m_fileId;
        private string m_fileName;
        private readonly SelsaRen.Common.aqe m_file;
   
    
    }
}
