namespace SelsaRen.Common.Scripting
{
	public interface ISql2014ServerScopedObject : ISql2012ServerScopedObject, ISql2014Object
	{
	}
}
