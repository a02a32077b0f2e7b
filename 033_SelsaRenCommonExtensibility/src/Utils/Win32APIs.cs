using System;

namespace SelsaRen.Common.Extensibility.Utils
{
        /// <summary>
        /// Returns a native window handle; callers should treat IntPtr.Zero as meaning there is no
        /// active window.
        /// </summary>
        public delegate IntPtr GetActiveWindowHandleHandler();

        /// <summary>
        /// Track Mouse events
        /// </summary>
        [Flags]
        [CLSCompliant(false)]
		public enum TmeFlags : uint
		{
			/// <summary>
			/// The caller wants to cancel a prior tracking request. The caller should 
			/// also specify the type of tracking that it wants to cancel. 
			/// For example, to cancel hover tracking, the caller must pass 
			/// the TME_CANCEL and TME_HOVER flags
			/// </summary>
			TME_CANCEL = 0x80000000,

			/// <summary>
			/// Tracking of mouse hots
			/// </summary>
			TME_HOVER = 0x1,
			
			/// <summary>
			/// Tracking of mouse leaving the window.
			/// </summary>
			TME_LEAVE = 0x2,

			/// <summary>
			/// Tracking of mouse hovering over non client part of window.
			/// </summary>
			TME_NONCLIENT = 0x10,
			/// <summary>
			/// Reserved - tracking of queries
			/// </summary>
			TME_QUERY = 0x40000000
		}
}
