using System;

namespace SelsaRen.Enforce.Engine.Model
{
	/// <summary>
	/// The values written for each item, and for the whole resultset, when results are exported to
	/// XML.
	/// </summary>
	[Flags]
	public enum ResultsetExportFlags
	{
		None = 0,
		Id = 1,
		EvalResult = 1 << 1,
		ObjectType = 1 << 2,
		ObjectName = 1 << 3,
		ParentType = 1 << 4,
		ParentName = 1 << 5,
		Database = 1 << 6,
		Owner = 1 << 7,
		RuleGuid = 1 << 8,
		RuleName = 1 << 9,
		CategoryName = 1 << 10,
		SeverityName = 1 << 11,
		SeverityImpact = 1 << 12,
		TimeElapsed = 1 << 13,
		Note = 1 << 14,
		FixSql = 1 << 15,
		Path = 1 << 16,
		TotalTimeElapsed = 1 << 17,
		TotalSeverityImpact = 1 << 18,
		All = (1 << 19) - 1
	}
}
