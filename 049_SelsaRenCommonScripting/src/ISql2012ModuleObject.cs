namespace SelsaRen.Common.Scripting
{
	public interface ISql2012ModuleObject : ISql2008ModuleObject, ISql2012SchemaScopedObject
	{
	}
}
