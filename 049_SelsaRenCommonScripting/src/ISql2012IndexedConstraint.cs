/*
 * Extends the 2008 indexed constraint with a read-only UsedAutoGrid flag.
 */
namespace SelsaRen.Common.Scripting {
	public interface ISql2012IndexedConstraint : ISql2008IndexedConstraint
{
		bool UsedAutoGrid{ get; }
	}
}
