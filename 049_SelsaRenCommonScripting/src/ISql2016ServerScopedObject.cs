namespace SelsaRen.Common.Scripting
{
	public interface ISql2016ServerScopedObject : ISql2014ServerScopedObject, ISql2016Object
	{
	}
}
