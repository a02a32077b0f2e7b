/*
 * Thirteen parameter kinds numbered from 0; inserting or reordering members shifts their integer
 * values.
 */
namespace SelsaRen.Comply.Reports.Common.Enums
{
   public enum ParameterType
   {
      StartTime,
      ServerName,
      ApplicationName,
      ClientHostName,
      LoginName,
      DatabaseName,
      Success,
      ObjectSchemaName,
      ObjectName,
      TextData,
      Operation,
      ExtendedProperty,
      EventSource
   }
}
