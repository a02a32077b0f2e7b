/*
 * Declares the C runtime memcmp from msvcrt.dll for byte and char arrays, so that whole buffers
 * can be compared in one native call instead of item by item; count is a byte count.
 */
using System;
using System.Runtime.InteropServices;

namespace SelsaRen.DataDiff.Engine.Data
{
    [Serializable]
    public abstract class BigDataComparer
    {
        [DllImport("msvcrt.dll", CallingConvention= CallingConvention.Cdecl)]
        public static extern int memcmp(byte[] b1, byte[] b2, long count);
        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int memcmp(char[] b1, char[] b2, long count);
    }
}
