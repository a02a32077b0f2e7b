/*
 * Bit flags describing an object's link state; the members after Excluded are aliases reusing
 * earlier values.
 */
using System;

namespace SelsaRen.SourceControl.Domain
{
    [Flags]
    public enum LinkedStatus
    {
        /// <summary>
        /// Linked is zero, meaning no flag set, so HasFlag(Linked) is true for every value.
        /// </summary>
        Linked = 0,
        NotLinked = 1,
        OtherUser = 2,
        StaticLinked = 4,
        EditedDedicated = 8,
        Edited = 16,
        Locked = 32,
        CheckOut = 64,
        New = 128,
        Excluded = 256,
        CheckedOut = CheckOut,
        Lock = Locked,
        EditedShared = Edited,
        EditedByOther = OtherUser,
        LinkedStaticData = StaticLinked,
        StaticData = StaticLinked,
        UnLinked = NotLinked
    }
}
