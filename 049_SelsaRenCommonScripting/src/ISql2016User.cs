namespace SelsaRen.Common.Scripting
{
	public interface ISql2016User : ISql2014User, ISql2016Object
	{
	}
}
