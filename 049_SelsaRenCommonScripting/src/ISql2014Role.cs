namespace SelsaRen.Common.Scripting
{
	public interface ISql2014Role : ISql2012Role, ISql2014Object
	{
	}
}
