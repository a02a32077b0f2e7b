/*
 * Holds a custom report's condition list, WHERE text and parameter proxies. It persists the whole
 * definition as encrypted XML and turns the stored proxies into SqlParameter objects for running
 * the query.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Shared;
using System.Xml.Serialization;
using System;

namespace SelsaRen.Comply.Reports.Shared
{
	[System.Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CustomReportDefinition : ReportDefinition
	{
		public List<Condition> FilterProxy { get; set; }
		public string SqlWhereExpression { get; set; }
		public List<SqlParameterProxy> Parameters { get; set; }

		/// <summary>
		/// This method and GetDefinitionDataBinary are inverses. Saving serializes then calls
		/// Crypt, and loading calls Decrypt then deserializes, so a change to one needs the
		/// matching change to the other.
		/// </summary>
		public static CustomReportDefinition GetDefinitionData(ReportDefinitionEntity entity)
		{
			return entity.DefinitionData.Decrypt().FromXmlString<CustomReportDefinition>();
		}

		public byte[] GetDefinitionDataBinary()
		{
			return this.ToXmlString().Crypt();
		}

		public List<SqlParameter> GetSqlParameters(ManagerContext managerContext)
		{
			// Parameters must be non-null, since LINQ Select throws ArgumentNullException on a
			// null source.
			return Parameters.Select(p => GetSqlParameter(p, managerContext)).ToList();
		}

		private SqlParameter GetSqlParameter(SqlParameterProxy p, ManagerContext managerContext)
		{
			// Any parameter whose name contains the StartTime column's source expression is
			// treated as a date. Its value must be a DateTime, or the cast throws
			// InvalidCastException. It is rebuilt as a DateTimeOffset whose kind, and so offset,
			// follows the manager's ShowTimeAsUtc setting.
			if (p.ParameterName.Contains(Column.Columns[ColumnType.StartTime].SourceExpressionAsString))
				{
					if (managerContext.ShowTimeAsUtc)
					{
						var dateTimeOffset = new DateTimeOffset(DateTime.SpecifyKind((DateTime)p.ParameterValue, DateTimeKind.Utc));
						return new SqlParameter(p.ParameterName, dateTimeOffset);
					}
					// Local kind gives the offset of the server's time zone.
					var dateTimeOffset1 = new DateTimeOffset(DateTime.SpecifyKind((DateTime)p.ParameterValue, DateTimeKind.Local));
					return new SqlParameter(p.ParameterName, dateTimeOffset1);
				}
			return new SqlParameter(p.ParameterName, p.ParameterValue);
		}
	}
}
