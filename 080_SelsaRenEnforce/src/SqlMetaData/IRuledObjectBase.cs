using SelsaRen.Enforce.SqlServer;

namespace SelsaRen.Enforce.SqlMetaData
{
	/// <summary>
	/// An object rules are run against: a server object or a statement of a SQL script.
	/// </summary>
	public interface IRuledObjectBase
	{
		SqlObjectTypeScope SqlObjectType { get; }
		Server Server { get; }
		IRuledObjectBase GetParent();
	}
}
