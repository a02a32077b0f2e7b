namespace SelsaRen.Common.Scripting
{
	public interface IColumn
	{
		string Name { get; }
		string Definition { get; }
	}
}
