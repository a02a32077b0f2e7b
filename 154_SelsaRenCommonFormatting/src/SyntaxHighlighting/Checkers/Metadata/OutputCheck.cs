/*
 * Validates the target table of an OUTPUT clause. The table is flagged when it matches the given
 * with-object name or resolves to a view. When a database-qualified table is not found as a view,
 * the check returns a failed result carrying that database name.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	///     Class checks output sql statement
	/// </summary>
	internal class OutputCheck : TokenCheck
	{
		private readonly ObjectName m_tableName;
		private readonly ObjectName m_withObjectName;

		public OutputCheck(Token token, Location baseLocation, ObjectName withObjectName, ObjectName tableName) : base(token, baseLocation)
		{
			m_withObjectName = withObjectName;
			m_tableName = tableName;
		}

		internal override CheckResult Check(MetadataHelper metadataHelper)
		{
			string invalidTableName = null;
			//if compare with name from switch
			if (m_withObjectName != null && m_tableName.Equals(m_withObjectName, metadataHelper)) invalidTableName = m_tableName.Name;

			//if not exist metadata
			var objectResult = CheckResult.CreateSucceededResult();
			// Finding a view replaces any earlier text with the full qualified name.
			if (metadataHelper.FindObject(m_tableName, SqlTypes.View) != null)
				invalidTableName = m_tableName.ToString();
			else if (string.IsNullOrEmpty(m_tableName.DatabaseName) == false) objectResult = CheckResult.CreateFailedResult(new[] { m_tableName.DatabaseName });

			if (invalidTableName != null) AddError(new SyntaxError(Resource.ERROROUTPUTTABLE, invalidTableName, Token));

			return objectResult;
		}
	}
}
