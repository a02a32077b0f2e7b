/*
 * A name–value string pair; both properties start null until set.
 */
namespace SelsaRen.Comply.Reports.Shared
{
   public class GenericReportParameter
   {
      public string Name { get; set; }

      public string Value { get; set; }
   }
}
