namespace SelsaRen.Common.Scripting
{
	public interface ISql2012Type : ISql2005Type, ISql2012SchemaScopedObject
	{
	}
}
