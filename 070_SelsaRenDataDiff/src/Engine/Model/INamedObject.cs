/*
 * Read-only name, owner and qualified name of a named object.
 */
namespace SelsaRen.DataDiff.Engine.Model
{
	public interface INamedObject
	{
		string Name      { get;}
		string Owner { get;}
		string QualifiedName { get; }
	}
}
