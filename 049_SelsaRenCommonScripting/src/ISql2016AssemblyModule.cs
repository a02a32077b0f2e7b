namespace SelsaRen.Common.Scripting
{
	public interface ISql2016AssemblyModule : ISql2014AssemblyModule, ISql2016Object
	{
	}
}
