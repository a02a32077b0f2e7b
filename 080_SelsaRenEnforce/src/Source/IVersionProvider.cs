namespace SelsaRen.Enforce.Source
{
	/// <summary>
	/// Version of a rule base.
	/// </summary>
	public interface IVersionProvider
	{
		uint Major { get; }
		uint Minor { get; }
		uint Revision { get; }
	}
}
