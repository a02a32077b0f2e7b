namespace SelsaRen.Common.Scripting
{
	public interface ISql2008ModuleObject : ISql2005ModuleObject, ISql2008Object
	{
	}
}
