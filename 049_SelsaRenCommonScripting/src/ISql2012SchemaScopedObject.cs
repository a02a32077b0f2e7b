namespace SelsaRen.Common.Scripting
{
	public interface ISql2012SchemaScopedObject : ISql2005SchemaScopedObject, ISql2012Object
	{
	}
}
