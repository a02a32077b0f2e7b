namespace SelsaRen.Common.Scripting
{
	public interface ISql2008User : ISql2005User, ISql2008DatabasePrincipal
	{
	}
}
