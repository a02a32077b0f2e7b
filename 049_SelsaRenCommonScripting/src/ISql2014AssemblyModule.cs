namespace SelsaRen.Common.Scripting
{
	public interface ISql2014AssemblyModule : ISql2012AssemblyModule, ISql2014Object
	{
	}
}
