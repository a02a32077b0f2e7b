namespace SelsaRen.Common.Scripting
{
	public interface ISql2014ClrTrigger : ISql2012ClrTrigger, ISql2014AssemblyModule
	{
	}
}
