using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class ExtendedProperty : SqlServerSubObject, IScriptable
	{
		private readonly SqlExProperty scripterProperty;

		/// <summary>
		/// The property takes its server from the owning object, and Parent is that owner.
		/// </summary>
		internal ExtendedProperty(SqlExProperty ep, RuledObjectBase parent) : base(parent.Server, ep)
		{
			scripterProperty = ep;
			Parent = parent;
		}

		public RuledObjectBase Parent { get; }

		protected override RuledObjectBase ParentSqlObject => Parent;

		/// <summary>
		/// Returns the SqlObjectType of the object
		/// </summary>
		public override SqlObjectTypeScope SqlObjectType
		{
			get { return SqlObjectTypeScope.ExtendedProperty; }
		}

		public object Value
		{
			get { return scripterProperty.Value; }
		}

		/// <summary>
		/// Retrieves (possibly instead of executing) an sql script to define this sql object.
		/// </summary>
		public string Script()
		{
			string s;
			scripterProperty.ScriptCreate(out s);
			return s;
		}
	}
}
