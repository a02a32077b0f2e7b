namespace SelsaRen.Common.Scripting
{
	public interface ISql2012Role : ISql2005Role, ISql2008DatabasePrincipal, ISql2012Object
	{
	}
}
