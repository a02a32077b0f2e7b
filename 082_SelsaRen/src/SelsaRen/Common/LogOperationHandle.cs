/*
 * Holds a native block whose first pointer-sized slot points to a core log operation. Ptr and Ref
 * return that slot, and IsNull is true when either the block or the slot is null. Dispose(bool)
 * calls Destroy whatever its flag.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace SelsaRen.Common
{
	public partial class LogOperationHandle : IDisposable
	{
		private unsafe NativeBlock16_76* m_ptr;

		public unsafe SelsaRen.EngineCore.LogOperation* Ptr
		{
			get { return *(SelsaRen.EngineCore.LogOperation**)m_ptr; }
		}

		public unsafe SelsaRen.EngineCore.LogOperation* Ref
		{
			get { return *(SelsaRen.EngineCore.LogOperation**)m_ptr; }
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
