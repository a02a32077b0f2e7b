namespace SelsaRen.Common.Scripting
{
	public interface ISql2008CLRTrigger : ISql2005CLRTrigger, ISql2008AssemblyModule
	{
	}
}
