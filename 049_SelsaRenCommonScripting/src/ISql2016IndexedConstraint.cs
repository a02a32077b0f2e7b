namespace SelsaRen.Common.Scripting
{
	public interface ISql2016IndexedConstraint : ISql2014IndexedConstraint
	{
	}
}
