/*
 * Wraps a native block whose first pointer-sized slot points to a core log source. Ptr and Ref
 * return that slot, IsNull tests both levels, and Dispose always calls Destroy. Reset lets an
 * existing block be pointed at a new one in place.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace SelsaRen.Common
{
	public partial class LogSourceHandle : IDisposable
	{
		private unsafe NativeBlock16_36* m_ptr;

		public unsafe SelsaRen.EngineCore.CoreLogSource* Ptr
		{
			get { return *(SelsaRen.EngineCore.CoreLogSource**)m_ptr; }
		}

		public unsafe SelsaRen.EngineCore.CoreLogSource* Ref
		{
			get { return *(SelsaRen.EngineCore.CoreLogSource**)m_ptr; }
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

		/// <summary>
		/// Passes the held block and ptr to NativeMethods.ResetLogSource. When m_ptr is null the
		/// call is skipped and ptr is ignored.
		/// </summary>
		public unsafe void Reset(NativeBlock16_36* ptr)
		{
			NativeBlock16_36* current = m_ptr;
			if (current != null)
			{
				NativeMethods.ResetLogSource(current, ptr);
			}
		}
	}
}
