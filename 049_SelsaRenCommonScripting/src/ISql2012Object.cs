namespace SelsaRen.Common.Scripting
{
	public interface ISql2012Object : ISql2008Object
	{
	}
}
