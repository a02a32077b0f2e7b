namespace SelsaRen.Common.Scripting
{
	public interface ISql2012ClrTrigger : ISql2008CLRTrigger, ISql2012AssemblyModule
	{
	}
}
