/*
 * Run information for SQL scripts, passing SQLScript.BRIEF to RunInfoBase.
 */
using SelsaRen.Enforce.SqlScript;

namespace SelsaRen.Enforce.Engine.Model
{
	public class SqlScriptRunInfo : RunInfoBase
	{
		#region Ctor

		public SqlScriptRunInfo() : base(SQLScript.BRIEF)
		{
		}

		#endregion
	}
}
