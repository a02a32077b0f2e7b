using System.Collections.Generic;
using System.Text;
using SelsaRen.Enforce.Source;
using SelsaRen.Enforce.SqlServer;

namespace SelsaRen.Enforce.SqlMetaData
{
	/// <summary>
	/// Shared run context of the rule engine: the object and rule being run, the server they
	/// belong to, and the name, path and parent helpers for ruled objects.
	/// </summary>
	public abstract class Enforce
	{
		protected static bool UseDefaultSchemaQualification;

		protected Enforce()
		{
		}

		/// <summary>
		/// When false, objects in the dbo schema are shown without their schema.
		/// </summary>
		public static bool DefaultSchemaQualificationValue
		{
			get { return UseDefaultSchemaQualification; }
		}

		public static IRuledObjectBase ActiveObject { get; private set; }

		public static IRuleProvider ActiveRule { get; private set; }

		/// <summary>
		/// The server of the object now being checked.
		/// </summary>
		public static Server Server { get; private set; }

		protected static void Initialize(IRuledObjectBase activeObject, IRuleProvider activeRule)
		{
			ActiveObject = activeObject;
			ActiveRule = activeRule;
			if (activeObject != null)
			{
				Server = activeObject.Server;
			}
		}

		/// <summary>
		/// The object's own display name; a column, index, trigger or other object below a
		/// table-level object is prefixed with its parent's name when useParentForSubObjects is set.
		/// </summary>
		protected static string GetDisplayNameInternal(IRuledObjectBase obj, bool useParentForSubObjects)
		{
			StringBuilder sb = new StringBuilder();
			AppendDisplayName(sb, obj, useParentForSubObjects);
			return sb.ToString();
		}

		static void AppendDisplayName(StringBuilder sb, IRuledObjectBase obj, bool useParentForSubObjects)
		{
			RuledObjectBase ruled = obj as RuledObjectBase;
			if (ruled == null)
			{
				sb.Append(obj.ToString());
				return;
			}
			IRuledObjectBase parent = obj.GetParent();
			if (useParentForSubObjects && parent is RuledObjectBase && !(parent is Database) && !(parent is Server))
			{
				AppendDisplayName(sb, parent, true);
				sb.Append('.');
			}
			ruled.GetDisplayName(sb);
		}

		protected static IRuledObjectBase GetParentForSqlObjectInternal(IRuledObjectBase anObject)
		{
			return anObject.GetParent();
		}

		/// <summary>
		/// The display names from the top object down to this one, joined by backslashes.
		/// </summary>
		protected static string GetPathForObjectInternal(IRuledObjectBase obj)
		{
			List<string> parts = new List<string>();
			for (IRuledObjectBase current = obj; current != null; current = current.GetParent())
			{
				parts.Insert(0, GetDisplayNameInternal(current, false));
			}
			return string.Join("\\", parts);
		}

		protected static string GetNameForGridInternal(SqlServerSubObject obj)
		{
			return GetDisplayNameInternal(obj, true);
		}
	}
}
