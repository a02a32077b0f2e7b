namespace SelsaRen.Common.Scripting
{
	public interface ISql2016Role : ISql2014Role, ISql2016Object
	{
	}
}
