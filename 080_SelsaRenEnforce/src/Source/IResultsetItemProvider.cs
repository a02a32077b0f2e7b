namespace SelsaRen.Enforce.Source
{
	/// <summary>
	/// The result item a running rule writes its notes and context into.
	/// </summary>
	public interface IResultsetItemProvider
	{
		string Notes { get; set; }
		string FixSQL { get; set; }
		object Context { get; set; }
		int ContextIndex { get; set; }
	}
}
