namespace SelsaRen.Common.Scripting
{
	public interface ISql2016Object : ISql2014Object
	{
	}
}
