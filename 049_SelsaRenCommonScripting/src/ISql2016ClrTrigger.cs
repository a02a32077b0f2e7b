namespace SelsaRen.Common.Scripting
{
	public interface ISql2016ClrTrigger : ISql2014ClrTrigger, ISql2016AssemblyModule
	{
	}
}
