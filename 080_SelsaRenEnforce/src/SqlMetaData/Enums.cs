namespace SelsaRen.Enforce.SqlMetaData
{
	/// <summary>
	/// Outcome of running one rule against one object, or where an error came from.
	/// </summary>
	public enum RunResultScope
	{
		Pass = 0,
		Fail = 1,
		Error = 2,
		Ignore = 3,
		Compliant = 4,
		Compiler = 5,
		Script = 6,
		Forced = 7,
		Model = 8
	}

	/// <summary>Database compatibility levels, numbered as the server numbers them.</summary>
	public enum CompatibilityLevel
	{
		Level60 = 60,
		Level65 = 65,
		Level70 = 70,
		Level80 = 80,
		Level90 = 90,
		Level100 = 100,
		Level105 = 105,
		Level110 = 110,
		Level120 = 120,
		Level130 = 130,
		Level140 = 140,
		Level150 = 150,
		Level160 = 160
	}

	/// <summary>Server login auditing.</summary>
	public enum ServerAuditLevel
	{
		None = 0,
		Success = 1,
		Failure = 2,
		All = 3
	}

	/// <summary>Server authentication mode.</summary>
	public enum ServerAuthenticationType
	{
		Integrated = 0,
		Normal = 1,
		Mixed = 2,
		Unknown = 9
	}

	/// <summary>Whether a module is written in T-SQL or is a CLR module.</summary>
	public enum ImplementationType
	{
		TransactSql = 1,
		SqlClr = 2
	}
}
