namespace SelsaRen.Common.Scripting
{
	public interface ISql2005Object : ISqlObject
	{
	}
}
