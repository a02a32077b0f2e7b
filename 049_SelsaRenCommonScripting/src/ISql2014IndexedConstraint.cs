namespace SelsaRen.Common.Scripting
{
	public interface ISql2014IndexedConstraint : ISql2012IndexedConstraint
	{
	}
}
