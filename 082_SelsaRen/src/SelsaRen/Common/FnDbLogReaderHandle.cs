/*
 * Wraps a native block whose first pointer-sized slot holds a pointer to a core log reader. Ptr
 * and Ref both return that slot, and IsNull checks both the block and the slot. Check IsNull
 * before Ptr or Ref, because both dereference m_ptr without a null test. Disposal always goes
 * through Destroy.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace SelsaRen.Common
{
	public partial class FnDbLogReaderHandle : IDisposable
	{
		private unsafe NativeBlock16_35* m_ptr;

		public unsafe SelsaRen.EngineCore.CoreFnDbLogReader* Ptr
		{
			get { return *(SelsaRen.EngineCore.CoreFnDbLogReader**)m_ptr; }
		}

		public unsafe SelsaRen.EngineCore.CoreFnDbLogReader* Ref
		{
			get { return *(SelsaRen.EngineCore.CoreFnDbLogReader**)m_ptr; }
		}

		public unsafe bool IsNull
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_ptr == null || *(void**)m_ptr == null; }
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			Destroy();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
