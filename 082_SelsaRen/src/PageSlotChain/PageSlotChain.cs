/*
 * Declares matching eight-byte value types in two namespaces, each holding one private 16-bit
 * field and no members.
 */
using System.Runtime.InteropServices;

namespace PageSlotChain
{
    /// <summary>
    /// Size = 8 pads the two-byte field, so each instance occupies eight bytes in sequential
    /// layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct PageOffset
    {
        private short _offset;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct PageSlot
    {
        private short _slotIndex;
    }
}

namespace PageSlotChainAux
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct PageOffset
    {
        private short _offset;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct PageSlot
    {
        private short _slotIndex;
    }
}
