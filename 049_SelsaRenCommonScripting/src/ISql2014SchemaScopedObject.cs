namespace SelsaRen.Common.Scripting
{
	public interface ISql2014SchemaScopedObject : ISql2012SchemaScopedObject, ISql2014Object
	{
	}
}
