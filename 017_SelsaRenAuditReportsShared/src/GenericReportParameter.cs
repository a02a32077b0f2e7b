/*
 * A mutable pair of strings, a name and its value, unvalidated.
 */
namespace SelsaRen.Audit.Reports.Shared
{
    public class GenericReportParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
