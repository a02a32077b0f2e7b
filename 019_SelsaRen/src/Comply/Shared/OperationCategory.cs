/*
 * Defines the serializable categories of audited operations. They are stored as a short, with
 * explicit values from 0 to 8.
 */
using System;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    public enum OperationCategory : short
    {
        None = 0,
        Dml = 1,
        Query = 2,
        Execute = 3,
        Ddl = 4,
        Security = 5,
        Error = 6,
        Warning = 7,
        BackupRestore = 8
    }
}
