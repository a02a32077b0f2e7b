namespace SelsaRen.Common.Scripting
{
	public interface ISql2016SchemaScopedObject : ISql2014SchemaScopedObject, ISql2016Object
	{
	}
}
