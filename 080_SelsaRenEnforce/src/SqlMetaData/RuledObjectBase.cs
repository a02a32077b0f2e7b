using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlServer;

namespace SelsaRen.Enforce.SqlMetaData
{
	/// <summary>
	/// Base of every server object rules are run against. Each object knows its server, its kind
	/// and its parent, and writes its own display name.
	/// </summary>
	public abstract class RuledObjectBase : IRuledObjectBase
	{
		private readonly Server server;

		protected RuledObjectBase(Server server)
		{
			this.server = server;
		}

		/// <summary>
		/// The server the object belongs to; a server is its own.
		/// </summary>
		public Server Server
		{
			get { return server ?? this as Server; }
		}

		public abstract SqlObjectTypeScope SqlObjectType { get; }

		protected abstract RuledObjectBase ParentSqlObject { get; }

		public IRuledObjectBase GetParent()
		{
			return ParentSqlObject;
		}

		internal virtual void GetDisplayName(StringBuilder sb)
		{
			sb.Append(ToString());
		}

		/// <summary>
		/// Appends the name in brackets when it is not a regular identifier, or always when
		/// alwaysQuote is set; a closing bracket inside the name is doubled.
		/// </summary>
		public static void MakeIdentifier(StringBuilder sb, string name, bool alwaysQuote)
		{
			if (name == null)
				name = string.Empty;
			if (!alwaysQuote && IsRegularIdentifier(name))
			{
				sb.Append(name);
				return;
			}
			sb.Append('[');
			sb.Append(name.Replace("]", "]]"));
			sb.Append(']');
		}

		public static void MakeIdentifier(StringBuilder sb, string name)
		{
			MakeIdentifier(sb, name, false);
		}

		/// <summary>
		/// A regular identifier starts with a letter, _, @ or # and goes on with letters, digits,
		/// _, @, # or $.
		/// </summary>
		static bool IsRegularIdentifier(string name)
		{
			if (name.Length == 0)
				return false;
			char first = name[0];
			if (!char.IsLetter(first) && first != '_' && first != '@' && first != '#')
				return false;
			for (int i = 1; i < name.Length; i++)
			{
				char c = name[i];
				if (!char.IsLetterOrDigit(c) && c != '_' && c != '@' && c != '#' && c != '$')
					return false;
			}
			return true;
		}

		/// <summary>
		/// The T-SQL SMO scripts for the object, one batch per line.
		/// </summary>
		public static string GetSqlScript(Microsoft.SqlServer.Management.Smo.IScriptable smoObject)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string batch in smoObject.Script())
			{
				sb.AppendLine(batch);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The CREATE script of a scripter object, or an empty string when it gives none.
		/// </summary>
		protected static string GetDdlScript(IScriptableObject scripterObject)
		{
			string script;
			if (scripterObject is ISqlObject sqlObject)
			{
				sqlObject.ScriptCreate(out script);
			}
			else if (scripterObject is ISqlSubObject subObject)
			{
				subObject.ScriptCreate(out script);
			}
			else
			{
				script = null;
			}
			return script ?? string.Empty;
		}
	}
}
