/*
 * Holds a native block whose first pointer-sized slot points to a core sequential reader. Ptr and
 * Ref both return that slot, so read them only after IsNull is false. IsNull is also true when
 * m_ptr itself is null, and disposal calls Destroy.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace SelsaRen.Common
{
	public partial class SequentialReaderHandle : IDisposable
	{
		private unsafe NativeBlock16_82* m_ptr;

		public unsafe SelsaRen.EngineCore.LogSourceSequentialReader* Ptr
		{
			get { return *(SelsaRen.EngineCore.LogSourceSequentialReader**)m_ptr; }
		}

		public unsafe SelsaRen.EngineCore.LogSourceSequentialReader* Ref
		{
			get { return *(SelsaRen.EngineCore.LogSourceSequentialReader**)m_ptr; }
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
