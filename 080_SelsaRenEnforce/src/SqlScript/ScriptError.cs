using SelsaRen.Enforce.SqlMetaData;
namespace SelsaRen.Enforce.SqlScript;

/// <summary>
/// Represents SQL Server Errors in a SQL Script
/// </summary>
public sealed class ScriptError : Statement
{
	public ScriptError(StatementBuilder builder)
		: base(builder)
	{
		// The stick element must carry message and text attributes, as every error element does;
		// otherwise this throws.
		ErrorMessage = builder.stick.Attributes["message"].Value;
		StatementWithError = builder.stick.Attributes["text"].Value;
	}

	public readonly string ErrorMessage;

	public readonly string StatementWithError;
}
