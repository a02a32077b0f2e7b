namespace SelsaRen.Common.Scripting
{
	public interface ISql2014User : ISql2012User, ISql2014Object
	{
	}
}
