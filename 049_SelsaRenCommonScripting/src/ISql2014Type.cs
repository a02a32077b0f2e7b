namespace SelsaRen.Common.Scripting
{
	public interface ISql2014Type : ISql2012Type, ISql2014SchemaScopedObject
	{
	}
}
