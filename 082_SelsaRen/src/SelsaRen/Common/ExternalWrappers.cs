/*
 * Three disposable wrappers each hold a pointer to a native block whose first slot stores a
 * pointer to the wrapped native object: a DatabaseField, a Blob or a FilestreamEntry. Ptr and Ref
 * read that stored pointer, and IsNull reports whether the block or the stored pointer is missing.
 * Disposal goes through Dispose(bool), which in both branches calls one class-specific method:
 * aayr, aayx or aaza. The private Release calls that same method.
 */
using SelsaRen.EngineCore;
using NativeLayouts;
using System;

namespace SelsaRen.Common
{
    #region Common wrappers
    public partial class CoreField : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// A null m_ptr, or a zero in the block's first eight bytes, means there is no
        /// DatabaseField.
        /// </summary>
        private unsafe NativeBlock16_38* m_ptr;

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads the pointer stored at the start of the block; check IsNull first, because the read
        /// dereferences m_ptr directly.
        /// </summary>
        public unsafe DatabaseField* Ptr
        {
            get
            {
                return *(DatabaseField**)m_ptr;
            }
        }

        /// <summary>
        /// Returns the same stored pointer as Ptr.
        /// </summary>
        public unsafe DatabaseField* Ref
        {
            get
            {
                return *(DatabaseField**)m_ptr;
            }
        }

        public unsafe bool IsNull
        {
            // U1 makes the bool cross the interop boundary as a single byte.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                int a;
                // For example, a null m_ptr or a block holding 0 sets a to 1 and the getter
                // returns true; a block holding any non-zero value returns false.
                if (m_ptr != null && *(long*)m_ptr != 0L)
                {
                    a = 0;
                }
                else
                {
                    a = 1;
                }
                return (byte)a != 0;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Both branches call aayr, so the same native step runs whether disposal comes from
        /// Dispose() or from a caller passing false.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                aayr();
            }
            else
            {
                aayr();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the runtime from running any finalizer after
            // Dispose(true) has already called aayr.
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Makes the same aayr call as Dispose, but does not suppress finalization.
        /// </summary>
        private void Release()
        {
            aayr();
        }

        #endregion  //Private Methods
    }
    public partial class BlobHandle : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Same block layout as CoreField, except that the first slot holds a Blob pointer.
        /// </summary>
        private unsafe NativeBlock16_27* m_ptr;

        #endregion

        #region Public Properties

        public unsafe Blob* Ptr
        {
            get
            {
                return *(Blob**)m_ptr;
            }
        }

        public unsafe Blob* Ref
        {
            get
            {
                return *(Blob**)m_ptr;
            }
        }

        public unsafe bool IsNull
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                int a;
                // A null block and a zero stored pointer both make the getter return true.
                if (m_ptr != null && *(long*)m_ptr != 0L)
                {
                    a = 0;
                }
                else
                {
                    a = 1;
                }
                return (byte)a != 0;
            }
        }

        #endregion

        #region Public Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Each branch calls aayx, the same call that Release makes.
            if (disposing)
            {
                aayx();
            }
            else
            {
                aayx();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        private void Release()
        {
            aayx();
        }

        #endregion  //Private Methods
    }
    public partial class FilestreamEntryHandle : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Same layout again; here the first slot holds a FilestreamEntry pointer.
        /// </summary>
        private unsafe NativeBlock16_71* m_ptr;
        
        #endregion

        #region Public Properties

        public unsafe FilestreamEntry* Ptr
        {
            get
            {
                // Read this only after IsNull returns false, since m_ptr is dereferenced without a
                // check.
                return *(FilestreamEntry**)m_ptr;
            }
        }

        public unsafe FilestreamEntry* Ref
        {
            get
            {
                return *(FilestreamEntry**)m_ptr;
            }
        }

        public unsafe bool IsNull
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                int a;
                if (m_ptr != null && *(long*)m_ptr != 0L)
                {
                    a = 0;
                }
                else
                {
                    a = 1;
                }
                return (byte)a != 0;
            }
        }

        #endregion

        #region Public Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Both branches call aaza, as Release does.
            if (disposing)
            {
                aaza();
            }
            else
            {
                aaza();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        private void Release()
        {
            aaza();
        }

        #endregion  //Private Methods
    }

    #endregion  // Common wrappers
}
