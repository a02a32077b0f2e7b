/*
 * Two combining operators; AND is 0 and OR is 1.
 */
namespace SelsaRen.Comply.Reports.Custom.Filtering
{
   public enum BooleanOperators
   {
      AND,
      OR
   }
}
