/*
 * An eight-byte value type wrapping a single private 64-bit integer field.
 */
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct _Fnv1a_hasher
    {
        private long _Value;
    }
}
