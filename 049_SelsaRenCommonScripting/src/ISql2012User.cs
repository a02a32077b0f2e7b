namespace SelsaRen.Common.Scripting
{
	public interface ISql2012User : ISql2008User, ISql2012Object
	{
	}
}
