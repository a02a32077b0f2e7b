/*
 * Decides whether a stored syntax error stands, based on whether the named database or object is
 * missing from metadata.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	///     Class checks identifier with not exist metadata
	/// </summary>
	internal class ObjectNotExistCheck : SyntaxErrorCheck
	{
		private readonly ObjectName m_name;
		private readonly SqlTypes m_types;

		internal ObjectNotExistCheck(SyntaxError error, Location baseLocation, ObjectName name, SqlTypes types) : base(error, baseLocation)
		{
			m_name = name;
			m_types = types;
		}

		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			// A pure Database type checks only the bare Name. Combined flags fall through to the
			// object lookup.
			if (m_types == SqlTypes.Database)
			{
				return metadataHelper.ExistDatabase(m_name.Name) == false;
			}

			// A function name that is a data-type method for this server version never counts as
			// missing.
			if ((m_types & SqlTypes.Function) != 0 && ObjectCheck.IsDataTypeMethod(m_name, metadataHelper)) return false;
			var result = metadataHelper.FindObject(m_name, m_types) == null;
			// A miss on a database-qualified name records that database as not loaded.
			if (result && string.IsNullOrEmpty(m_name.DatabaseName) == false) NotLoadedDatabase = m_name.DatabaseName;
			return result;
		}
	}
}
