namespace SelsaRen.Common.Scripting
{
	public interface IFulltextIndexedObject
	{
		SqlFulltextIndex FulltextIndex { get; set; }
	}
}
