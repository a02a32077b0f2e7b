namespace SelsaRen.Common.Scripting
{
	public interface ISql2016Type : ISql2014Type, ISql2016SchemaScopedObject
	{
	}
}
