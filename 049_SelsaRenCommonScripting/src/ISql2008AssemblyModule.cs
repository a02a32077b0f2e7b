namespace SelsaRen.Common.Scripting
{
	public interface ISql2008AssemblyModule : ISql2005AssemblyModule, ISql2008Object
	{
	}
}
