/*
 * Wraps a pointer to a native block whose first eight bytes hold the address of a FieldFactory,
 * and exposes that address through Ptr, Ref and IsNull. Dispose and the finalizer-style
 * Dispose(bool) both go through FinalDispose to Release.
 */
using System;
using System.Runtime.ExceptionServices;

namespace SelsaRen.Common
{
    public partial class NativeHandle2 : IDisposable
    {
        unsafe private NativeInterop.NativeBlock16_19* m_ptr;

        public unsafe SelsaRen.Engine.FieldFactory* Ptr
        {
            // Reads the first 64 bits of the block as an address and casts it to a FieldFactory
            // pointer; Ref performs the same read, so the two return the same value.
            get { return (SelsaRen.Engine.FieldFactory*) *(long*)m_ptr; }
        }

        public unsafe SelsaRen.Engine.FieldFactory* Ref
        {
            get { return (SelsaRen.Engine.FieldFactory*) *(long*)m_ptr; }
        }

        public unsafe bool IsNull
        {
            get
            {
                // The m_ptr test runs first so that the stored address is only read when a block
                // exists.
                return m_ptr == null || *(long*)m_ptr == 0;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            FinalDispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void FinalDispose()
        {
            Release();
        }
    }
}
