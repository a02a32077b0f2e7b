using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.SCC.Helpers
{
    /// <summary>
    /// Declares managed prototypes for unmanaged functions.
    /// </summary>
    internal class NativeMethods
    {
        /// <summary>
        /// The private constructor keeps this a static-only holder of P/Invoke declarations.
        /// </summary>
        private NativeMethods()
        {
        }

        /// <summary>
        /// The method loads a library from a dll.
        /// </summary>
        /// <param name="dllToLoad">Dll to load.</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", SetLastError=true)]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        /// The method gets the address of the prodecure from the library.
        /// </summary>
        /// <param name="hModule">Handle module.</param>
        /// <param name="procedureName">Procedure name.</param>
        /// <returns>The procedure address.</returns>
        [DllImport("kernel32.dll", SetLastError=true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        /// <summary>
        /// The method frees the library.
        /// </summary>
        /// <param name="hModule">Handle module.</param>
        /// <returns>Whether freeing of the library is successful or not.</returns>
        [DllImport("kernel32.dll", SetLastError=true)]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// The method outputs formatted message according to the input constant.
        /// </summary>
        /// <param name="dwFlags">Constant according to which the message will be formatted.</param>
        /// <param name="lpSource">Message source.</param>
        /// <param name="dwMessageId">Message identifier.</param>
        /// <param name="dwLanguageId">Language identifier.</param>
        /// <param name="lpBuffer">Output buffer.</param>
        /// <param name="nSize">Message length.</param>
        /// <param name="pArguments">Message arguments.</param>
        /// <returns></returns>
        [DllImport("Kernel32.dll", SetLastError=true)]
        public static extern UInt32 FormatMessage(
            UInt32 dwFlags,
            IntPtr lpSource,
            UInt32 dwMessageId,
            UInt32 dwLanguageId,
            ref IntPtr lpBuffer,
            UInt32 nSize,
            IntPtr pArguments);
    }
}
