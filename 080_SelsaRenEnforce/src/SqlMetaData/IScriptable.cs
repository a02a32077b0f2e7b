namespace SelsaRen.Enforce.SqlMetaData
{
	/// <summary>
	/// An object that can give its own T-SQL definition.
	/// </summary>
	public interface IScriptable
	{
		string Script();
	}
}
