namespace SelsaRen.Common.Scripting
{
	public interface ISql2014Object : ISql2012Object
	{
	}
}
