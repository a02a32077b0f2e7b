/*
 * Flag set for lock state, whose values combine by bit.
 */
using System;

namespace SelsaRen.Common.SourceControl.Interfaces.Types {
    [Flags]
    public enum SourceControlLockStatus {
        Free = 0x0,
        Locked = 0x1,
        Busy = 0x2,

        /// <summary>
        /// Both locked and busy
        /// </summary>
        NotFree = Locked | Busy,

        /// <summary>
        /// The aliases share values, so Empty cannot be told apart from Free.
        /// </summary>
        Empty = Free,
        LockedByMe = Locked,
        LockedBySomeone = Busy
    }
}
