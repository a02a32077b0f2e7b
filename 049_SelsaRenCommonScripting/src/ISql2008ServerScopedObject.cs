namespace SelsaRen.Common.Scripting
{
	public interface ISql2008ServerScopedObject : ISql2005ServerScopedObject, ISql2008Object
	{
	}
}
