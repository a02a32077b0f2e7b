namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Languages a script or rule condition can be written in. JScript is the language of rules
	/// stored with language 0 in older rule bases; TransactSQL is the health-check script setting.
	/// </summary>
	public enum ScriptLanguage
	{
		JScript = 0,
		CSharp = 1,
		VB = 2,
		TransactSQL = 3
	}
}
