/*
 * Wraps a pointer to a native block whose first eight bytes hold a pointer to a WinNativeObject.
 * Ptr, Ref and IsNull read that stored pointer. Reset hands a new block to
 * NativeModule.AssignPointer. Dispose runs ReleaseNative and then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

namespace SelsaRen.Common
{
	public partial class NativeHandle : IDisposable
	{
		private unsafe NativeInterop.NativeBlock16_14* m_ptr;

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			ReleaseNative();
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		public unsafe global::SelsaRen.Common.Win.WinNativeObject* Ptr
		{
			get
			{
				return (global::SelsaRen.Common.Win.WinNativeObject*)*(long*)m_ptr;
			}
		}

		public unsafe global::SelsaRen.Common.Win.WinNativeObject* Ref
		{
			get
			{
				return (global::SelsaRen.Common.Win.WinNativeObject*)*(long*)m_ptr;
			}
		}

		public unsafe bool IsNull
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// m_ptr is tested first, so the stored pointer is only read once the block itself
				// is known to exist.
				return ((m_ptr == null) || ((global::SelsaRen.Common.Win.WinNativeObject*)*(long*)m_ptr == null));
			}
		}

		public unsafe void Reset(global::NativeInterop.NativeBlock16_14* ptr)
		{
			// When no block is held, Reset returns without doing anything.
			if (m_ptr != null)
				global::NativeModule.AssignPointer(m_ptr, ptr);
		}
	}
}
