namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Languages a script or rule condition can be written in. A rule base stores a rule's
	/// language as this number and reads 0 back as VB (through JScript, which a rule condition
	/// takes as VB.NET) and any other as C#; TransactSQL is the health-check script setting.
	/// </summary>
	public enum ScriptLanguage
	{
		VB = 0,
		CSharp = 1,
		JScript = 2,
		TransactSQL = 3
	}
}
