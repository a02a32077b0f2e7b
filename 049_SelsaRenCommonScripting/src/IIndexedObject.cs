namespace SelsaRen.Common.Scripting
{
	public interface IIndexedObject
	{
		SubObjectsCollection Indexes { get; }
		SubObjectsByIdCollection IndexedById { get; }
		SqlIndexedConstraint GetIndexedMemberById(int indexId);
	}
}
