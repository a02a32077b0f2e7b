/*
 * A single plain settable flag with no logic, false by default.
 */
namespace SelsaRen.Common.Documenter.Internal.Options
{
    class DbDetails
    {
        public bool DatabaseSummaryInfo { get; set; }
    }
}
