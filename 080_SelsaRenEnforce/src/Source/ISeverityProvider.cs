namespace SelsaRen.Enforce.Source
{
	/// <summary>
	/// The severity of a rule as a running rule sees it.
	/// </summary>
	public interface ISeverityProvider
	{
		string Name { get; }
		uint Impact { get; }
	}
}
