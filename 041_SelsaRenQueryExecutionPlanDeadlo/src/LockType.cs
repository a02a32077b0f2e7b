/*
 * Lists lock and wait kinds as bit flags, each owning one bit, so PageLock | KeyLock gives 0x05.
 */
using System;
namespace SelsaRen.QueryExecutionPlan.Deadlocks
{
    [FlagsAttribute]
    public enum LockType
    {
        PageLock = 0x01,
        RidLock = 0x02,
        KeyLock = 0x04,
        ObjectLock = 0x08,
        MetadataLock = 0x10,
        ResourceWait = 0x20,
        ExchangeEvent = 0x40,

    }
}
