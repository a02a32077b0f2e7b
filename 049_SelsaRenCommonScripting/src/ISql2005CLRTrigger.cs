namespace SelsaRen.Common.Scripting
{
	public interface ISql2005CLRTrigger : ISql2005AssemblyModule
	{
	}
}
