/*
 * Database states held as combinable flag bits.
 */
using System;

namespace SelsaRen.Enforce.SqlServer
{
    [Flags]
    public enum DatabaseStatus
    {
        AutoClosed        = 512,
        EmergencyMode     = 256,     
        /// <summary>
        /// 0x3e is Restoring, RecoveryPending, Recovering, Suspect and Offline together; HasFlag
        /// needs all five, so test (status &amp; Inaccessible) != 0 for any.
        /// </summary>
        Inaccessible      = 0x3e,
        Normal            = 1,      
        Offline           = 0x20,
        Recovering        = 8,
        RecoveryPending   = 4,
        Restoring         = 2,
        Shutdown          = 0x80,
        Standby           = 0x40,
        Suspect           = 0x10 
    }
}
