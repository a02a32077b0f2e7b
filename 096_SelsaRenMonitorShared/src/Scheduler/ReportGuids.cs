/*
 * Holds fixed Guid identifiers for report categories and reports as static readonly fields, each
 * parsed once when the class is first used, so all readers share the same values.
 */
using System;

namespace SelsaRen.Monitor.Shared.Scheduler
{
    [Serializable]
    public static class ReportGuids
    {
        /// <summary>
        /// The three category ids come first, followed by three blocks of report ids.
        /// </summary>
        public static readonly Guid CategorySummary = Guid.Parse("659d4f2f-56e8-4dcf-bda2-1ccae9d16f93");
        public static readonly Guid CategoryHealth = Guid.Parse("dcd5a350-0bee-43f9-831d-95765d695f17");
        public static readonly Guid CategoryStatistics = Guid.Parse("3105e089-7d2d-4f97-b768-a1cf877a5abf");


        public static readonly Guid ServerSummary = Guid.Parse("e10990a2-cb1d-4e98-9e52-486b2b0eab7b");
        public static readonly Guid DatabaseSummary = Guid.Parse("ba7b67cb-edd0-4aa2-ae36-772eec92be95");
        public static readonly Guid AlertSummary = Guid.Parse("63da6ad9-dbe9-4b64-8993-9535e74e0e61");
        /// <summary>
        /// Guid.Parse ignores letter case, so upper-case strings give the same kind of value as
        /// lower-case ones.
        /// </summary>
        public static readonly Guid ResolvedAlertsSummary = Guid.Parse("903D28D6-DB2B-483D-89DA-9F6F695AAE87");
        public static readonly Guid AlertStatus = Guid.Parse("e0276ccd-36c4-41b9-9819-fb5e9eba2ad8");


        public static readonly Guid SystemHealth = Guid.Parse("3A016E79-E4F8-4028-9F0D-E97B00CEF726");
        public static readonly Guid SQlServerHealth = Guid.Parse("4678A672-B58D-4822-9F16-CDF81479435F");
        public static readonly Guid QueryHealth = Guid.Parse("B889D2DA-9243-430D-979E-7C073270F077");


        /// <summary>
        /// A malformed string would make Guid.Parse throw during type initialization, so every
        /// field access would then fail with TypeInitializationException.
        /// </summary>
        public static readonly Guid SQLServerStats = Guid.Parse("874D9009-8E9D-42D3-922B-0E18509A4EB9");
        public static readonly Guid DbStats = Guid.Parse("ECEF850F-8C53-4BD2-906E-B64C7A8E806A");
      
    }
}
