/*
 * Holds the password that AuditDBRepo formats into its OPEN SYMMETRIC KEY statements.
 */
using System;

namespace SelsaRen.Audit.BeforeAfter
{
    public static class BeforeAfterEncryption
    {
        public const String INITIALISE_STRING = "<SYMMETRIC_KEY_PASSWORD>";
    }

}
