/*
 * Extends ReportDefinition with a filter condition list, its SQL WHERE text and the parameters
 * bound to that text, stored as encrypted XML. GetDefinitionData and GetDefinitionDataBinary are
 * inverse steps through Serialization and CryptoHelper. GetSqlParameters turns the stored proxies
 * into ADO.NET SqlParameter objects at query time.
 */
using SelsaRen.Audit;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.Audit.Reports.Shared
{
    [Serializable]
    public class CustomReportDefinition : ReportDefinition
    {
        public List<Condition> FilterProxy { get; set; }
        public List<SqlParameterProxy> Parameters { get; set; }
        public string SqlWhereExpression { get; set; }

        public static CustomReportDefinition GetDefinitionData(ReportDefinitionEntity entity)
        {
            return Serialization.FromXmlString<CustomReportDefinition>(CryptoHelper.Decrypt(entity.DefinitionData));
        }

        public byte[] GetDefinitionDataBinary()
        {
            return CryptoHelper.Crypt(Serialization.ToXmlString(this));
        }


        public List<System.Data.SqlClient.SqlParameter> GetSqlParameters(ManagerContext managerContext)
        {
            // Parameters must be non-null; the result keeps the stored order.
            return Parameters.Select(p => GetSqlParameter(p, managerContext)).ToList();
        }


        SqlParameter GetSqlParameter(SqlParameterProxy p, ManagerContext managerContext)
        {
            // Any parameter whose name contains the StartTime source name is treated as a time, so
            // its value must be a DateTime or the cast throws.
            if (p.ParameterName.Contains(Column.Columns[ColumnType.StartTime].SourceExpressionAsString))
            {
                // Marks the stored time as UTC or local, giving a DateTimeOffset with offset zero
                // or with the machine's local offset; e.g. 10:00 with ShowTimeAsUtc set becomes
                // 10:00 +00:00.
                if (managerContext.ShowTimeAsUtc)
                {
                    // UTCize input min time parameter
                    DateTimeOffset start = new DateTimeOffset(DateTime.SpecifyKind((DateTime)p.ParameterValue, DateTimeKind.Utc));
                    return new SqlParameter(p.ParameterName, start);
                }
                // LOCALize input min time parameter
                DateTimeOffset end = new DateTimeOffset(DateTime.SpecifyKind((DateTime)p.ParameterValue, DateTimeKind.Local));
                return new SqlParameter(p.ParameterName, end);
            }

            // Any other parameter passes its stored value through unchanged.
            return new SqlParameter(p.ParameterName, p.ParameterValue);
        }

    }
}
