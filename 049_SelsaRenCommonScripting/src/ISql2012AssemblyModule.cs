namespace SelsaRen.Common.Scripting
{
	public interface ISql2012AssemblyModule : ISql2008AssemblyModule, ISql2012Object
	{
	}
}
