namespace SelsaRen.Common.Scripting
{
	public interface ISql2008DatabasePrincipal : ISql2005DatabasePrincipal, ISql2008Object
	{
	}
}
