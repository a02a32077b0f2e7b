namespace SelsaRen.Common.Formatting.Metadata
{
	using System.Collections.Generic;
	using System.Linq;
	using SelsaRen.Common.Scripting;
	using SelsaRen.Common.Formatting.Refactoring.Enums;
	using SelsaRen.Common.Formatting.Refactoring.Helpers;
	using SelsaRen.Common.Formatting.Refactoring.Types;
	using RefactoringHelpers = SelsaRen.Common.Formatting.Refactoring.Helpers;
	using SqlTypes = SelsaRen.Common.Refactoring.Enums.SqlTypes;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

	/// <summary>
	/// Metadata helper combined from multiple metadata helpers
	/// </summary>
	internal class CombinedMetadataHelper : MetadataHelper
	{
		private readonly List<MetadataHelper> m_metadataHelpers = new List<MetadataHelper>();

		/// <summary>
		/// Gets the description 
		/// </summary>
		internal override DbDescription Description
		{
			get
			{
				// With no helpers added the description is null; otherwise the first helper added
				// decides it.
				return m_metadataHelpers.Count > 0 ? m_metadataHelpers[0].Description : null;
			}
		}

		/// <summary>
		/// Get the number of metadata helpers
		/// </summary>
		internal int MetadataHelpersCount
		{
			get
			{
				return m_metadataHelpers.Count;
			}
		}

		/// <summary>
		/// Gets the server version
		/// </summary>
		internal override ServerVersion ServerVersion
		{
			get
			{
				// Falls back to Sql2014 when no helper has been added yet.
				return m_metadataHelpers.Count > 0 ? m_metadataHelpers[0].ServerVersion : ServerVersion.Sql2014;
			}
		}

		/// <summary>
		/// Looking for the item in all metadata helpers
		/// </summary>
		/// <param name="objectName">The object name</param>
		/// <param name="types">SQL types</param>
		/// <returns>Object item</returns>
		public override ObjectItem FindObject(ObjectName objectName, SqlTypes types)
		{
			// Helpers are searched in the order they were added, and the first one with any match
			// wins, even when a later helper also has the object.
			foreach (var metadataHelper in m_metadataHelpers)
			{
				List<ObjectItem> items = metadataHelper.FindObjects(objectName, types);

				if (items.Count == 0)
				{
					continue;
				}
				else if (items.Count == 1)
				{
					// A single match is returned as is, whatever its schema.
					return items.First();
				}
				else
				{
					// With several matches in one helper, only the dbo schema breaks the tie; when
					// none is dbo, the search moves on to the next helper instead of returning an
					// arbitrary match.
					foreach (var item in items)
					{
						if (item.Schema.CaseInsensitiveEqualsString("dbo"))
						{
							return item;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Looking for the item in all metadata helpers
		/// </summary>
		/// <param name="objectName">The object name</param>
		/// <param name="types">SQL types</param>
		/// <returns>List of object Items</returns>
		public override List<ObjectItem> FindObjects(ObjectName objectName, SqlTypes types)
		{
			// Results are never merged: only the first helper that returns a non-empty list is
			// used, and an empty list is returned when none match.
			foreach (var metadataHelper in m_metadataHelpers)
			{
				List<ObjectItem> items = metadataHelper.FindObjects(objectName, types);

				if (items.Count > 0)
				{
					return items;
				}
			}

			return new List<ObjectItem>();
		}

		/// <summary>
		/// Looking for all objects of given SQL types in all metadata helpers
		/// </summary>
		/// <param name="types">SQL types</param>
		/// <returns>Objects items</returns>
		public override List<ObjectItem> FindObjects(SqlTypes types)
		{
			foreach (var metadataHelper in m_metadataHelpers)
			{
				List<ObjectItem> items = metadataHelper.FindObjects(types);

				if (items.Count > 0)
				{
					return items;
				}
			}

			return new List<ObjectItem>();
		}

		/// <summary>
		/// Adding a metadata helper to the list 
		/// </summary>
		/// <param name="metadataHelper">The metadata helper object</param>
		internal void AddMetadataHelper(RefactoringHelpers.MetadataHelper metadataHelper)
		{
			m_metadataHelpers.Add(metadataHelper);

			// The count is always positive after the Add, so case sensitivity is taken from the
			// first helper added and later helpers never change it.
			if (m_metadataHelpers.Count > 0)
			{
				IsCaseInsensitive = m_metadataHelpers[0].IsCaseInsensitive;
			}
		}

		/// <summary>
		/// Convert loaded metadata into ScriptAction instances
		/// </summary>
		internal override List<SyntaxHighlighting.ScriptObjects.ScriptAction> ConvertToScriptActions()
		{
			List<SyntaxHighlighting.ScriptObjects.ScriptAction> result = new List<SyntaxHighlighting.ScriptObjects.ScriptAction>();

			// Unlike the lookups, conversion gathers actions from every helper in insertion order.
			m_metadataHelpers.ForEach(metadataHelper => result.AddRange(metadataHelper.ConvertToScriptActions()));

			return result;
		}

		/// <summary>
		/// Gets info about database existance
		/// </summary>
		/// <param name="databaseName">The database name</param>
		/// <returns>True, if the database exist</returns>
		internal override bool ExistDatabase(string databaseName)
		{
			foreach (var metadataHelper in m_metadataHelpers)
			{
				if (metadataHelper.ExistDatabase(databaseName))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the metadata helper
		/// </summary>
		/// <param name="index">Index of the metadata helper object</param>
		/// <returns>MetadataHelper object</returns>
		internal MetadataHelper GetHelper(int index)
		{
			// Throws ArgumentOutOfRangeException when the index is outside 0 to
			// MetadataHelpersCount - 1.
			return m_metadataHelpers[index];
		}
	}
}
