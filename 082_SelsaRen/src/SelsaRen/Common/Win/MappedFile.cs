/*
 * Declares fixed-size opaque value types: an outer record and its nested Offset, Stream and View
 * records. Each declares only an 8-byte field and uses StructLayout Size to reserve the full byte
 * count. Offset hands its copy and destroy hooks to native routines.
 */
using std;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.Win
{
    /// <summary>
    /// Size = 280 makes the struct take 280 bytes even though only the 8-byte m_native is declared.
    /// The other 272 bytes have no managed fields and can be reached only through pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 280)]
    [UnsafeValueType]
    [NativeCppClass]
    unsafe struct MappedFile
    {
        private long m_native;

        [StructLayout(LayoutKind.Sequential, Size = 48)]
        [NativeCppClass]
        [CLSCompliant(false)]
        public struct Offset
        {
            // Methods
            [SpecialName] public static unsafe void MarshalCopy(Offset* p0, Offset* p1)
            {
                // The copy is done entirely by the native routine; both pointers are passed on
                // unchanged.
                Module1.pox(p0, p1);
            }

            [SpecialName] public static unsafe void MarshalDestroy(Offset* p0)
            {
                Module1.poy(p0);
            }

            // Instance Fields
            private long m_native;
        }

        [StructLayout(LayoutKind.Sequential, Size = 48)]
        [NativeCppClass]
        [CLSCompliant(false)]
        public struct Stream
        {
            // Instance Fields
            private long m_native;
        }



        [UnsafeValueType]
        [NativeCppClass]
        [CLSCompliant(false)]
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        public struct View
        {

            // Instance Fields
            private long m_native;
        }


    }



}
