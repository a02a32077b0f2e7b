namespace SelsaRen.Common.Scripting
{
	public interface IObjectAnsiOptions
	{
		bool IsAnsiNullsOn { get; set; }
		bool IsQuotedIdentifierOn { get; set; }
	}
}
