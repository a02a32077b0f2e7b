/*
 * Describes a reference to a SQL object, either by its scripting object or by owner and name, and
 * turns it into qualified text for documents.
 */
namespace SelsaRen.Common.Documenter.Internal
{
	using System.Diagnostics.CodeAnalysis;
	using Options;
	using Scripting = SelsaRen.Common.Scripting.Scripting;

	internal class ObjectLink : System.Object
	{
		private readonly bool m_isQualified;
		private readonly System.String m_name;
		private readonly System.String m_ownerName;
		private readonly global::SelsaRen.Common.Scripting.SqlObject m_sqlObject;
		/// <summary>
		/// Defaults to true, so only the four-argument constructor can make GetQualifiedText skip a
		/// present SqlObject.
		/// </summary>
		private readonly System.Boolean m_useSqlObject = true;

		internal ObjectLink()
		{
		}

		internal ObjectLink(System.String name)
		{
			m_name = name;
		}

		internal ObjectLink(global::SelsaRen.Common.Scripting.SqlObject sqlObject)
		{
			m_sqlObject = sqlObject;
		}

		internal ObjectLink(System.String ownerName, System.String name)
		{
			m_name = name;
			m_ownerName = ownerName;
		}

		internal ObjectLink(global::SelsaRen.Common.Scripting.SqlObject sqlObject, System.String ownerName = null, System.String name = null)
		{
			m_sqlObject = sqlObject;
			m_name = name;
			m_ownerName = ownerName;
		}

		/// <summary>
		/// Sets isQualified while m_useSqlObject keeps its true default, so a non-null sqlObject
		/// still takes precedence over name.
		/// </summary>
		internal ObjectLink(global::SelsaRen.Common.Scripting.SqlObject sqlObject, System.String name, bool isQualified)
		{
			m_sqlObject = sqlObject;
			m_name = name;
			m_isQualified = isQualified;
		}

		internal ObjectLink(global::SelsaRen.Common.Scripting.SqlObject sqlObject, System.String name, bool isQualified, System.Boolean isUseSqlObject)
		{
			m_sqlObject = sqlObject;
			m_name = name;
			m_isQualified = isQualified;
			m_useSqlObject = isUseSqlObject;
		}

		internal System.String Name => m_name;

		internal System.String OwnerName => m_ownerName;

		internal global::SelsaRen.Common.Scripting.SqlObject SqlObject => m_sqlObject;

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
		internal System.String GetQualifiedText(DocOptions options)
		{
			// Precedence: first a present SqlObject when allowed, then a name flagged as already
			// qualified, then owner plus name qualified through options.
			if (SqlObject != null && m_useSqlObject)
			{
				return SelsaRen.Common.Documenter.Helpers.GeneralHelper.GetQualifiedObjectName(SqlObject, options);
			}
			// Example: new ObjectLink(obj, "dbo.T", true, false) ignores obj and returns "dbo.T"
			// unchanged.
			if (m_isQualified)
			{
				return m_name;
			}
			// Also reached by the name-only constructor, where OwnerName is null.
			return SelsaRen.Common.Documenter.Helpers.GeneralHelper.GetQualifiedObjectName(OwnerName, Name, options);
		}
	}
}
