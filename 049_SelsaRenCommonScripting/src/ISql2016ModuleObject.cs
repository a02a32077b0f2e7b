namespace SelsaRen.Common.Scripting
{
	public interface ISql2016ModuleObject : ISql2014ModuleObject, ISql2016SchemaScopedObject
	{
	}
}
