namespace SelsaRen.Common.Scripting
{
	public interface ISql2012ServerScopedObject : ISql2008ServerScopedObject, ISql2012Object
	{
	}
}
