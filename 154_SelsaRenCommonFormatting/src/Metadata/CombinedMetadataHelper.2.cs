/*
 * Combines several metadata helpers into one, asking them in the order they were added. Searches
 * return the first helper's non-empty result. A database check succeeds if any helper knows the
 * database, and script actions are gathered from every helper. Server version, description and
 * case sensitivity come from the first helper added.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Scripting;
using ObjectItem = SelsaRen.Common.Formatting.Refactoring.Types.ObjectItem;

namespace SelsaRen.Common.Formatting.Metadata
{
	internal class CombinedMetadataHelper : MetadataHelper
	{
		private readonly List<MetadataHelper> m_metadataHelpers = new List<MetadataHelper>();

		internal override ServerVersion ServerVersion
		{
			// With no helpers added, this falls back to Sql2014 instead of failing.
			get { return (m_metadataHelpers.Count > 0) ? m_metadataHelpers[0].ServerVersion : ServerVersion.Sql2014; }
		}

		internal override DbDescription Description
		{
			get { return (m_metadataHelpers.Count > 0) ? m_metadataHelpers[0].Description : null; }
		}

		internal int MetadataHelpersCount
		{
			get { return m_metadataHelpers.Count; }
		}

		/// <summary>
		/// The first helper that returns a non-empty list wins, and later helpers are not asked. If
		/// every helper returns empty, a new empty list comes back, never null.
		/// </summary>
		public override List<ObjectItem> FindObjects(ObjectName objectName, SelsaRen.Common.Refactoring.Enums.SqlTypes types)
		{
			foreach (MetadataHelper metadataHelper in m_metadataHelpers)
			{
				List<ObjectItem> result = metadataHelper.FindObjects(objectName, types);
				if (result.Count > 0)
				{
					return result;
				}
			}
			return new List<ObjectItem>();
		}

		public override List<ObjectItem> FindObjects(SelsaRen.Common.Refactoring.Enums.SqlTypes types)
		{
			foreach (MetadataHelper metadataHelper in m_metadataHelpers)
			{
				List<ObjectItem> result = metadataHelper.FindObjects(types);
				if (result.Count > 0)
				{
					return result;
				}
			}
			return new List<ObjectItem>();
		}

		/// <summary>
		/// Each helper's matches are settled on their own. A single match is returned directly.
		/// With several matches, the first one in schema dbo (compared case-insensitively) is
		/// returned, and if none is in dbo the search moves on to the next helper. Null means no
		/// helper settled on an object.
		/// </summary>
		public override ObjectItem FindObject(ObjectName objectName, SelsaRen.Common.Refactoring.Enums.SqlTypes types)
		{
			foreach (MetadataHelper metadataHelper in m_metadataHelpers)
			{
				List<ObjectItem> result = metadataHelper.FindObjects(objectName, types);
				if (result.Count == 0)
					continue;
				if (result.Count == 1)
					return result[0];
				foreach (ObjectItem objectItem in result)
					if (StringHelper.CaseInsensitiveEqualsString(objectItem.Schema, "dbo"))
						return objectItem;
			}
			return null;
		}

		internal override bool ExistDatabase(string databaseName)
		{
			foreach (MetadataHelper metadataHelper in m_metadataHelpers)
			{
				if (metadataHelper.ExistDatabase(databaseName))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Case sensitivity is copied from the first helper after each add, so adding later helpers
		/// does not change it.
		/// </summary>
		internal void AddMetadataHelper(MetadataHelper metadataHelper)
		{
			m_metadataHelpers.Add(metadataHelper);
			if (m_metadataHelpers.Count > 0)
			{
				IsCaseInsensitive = m_metadataHelpers[0].IsCaseInsensitive;
			}
		}

		internal override List<ScriptAction> ConvertToScriptActions()
		{
			List<ScriptAction> result = new List<ScriptAction>();
			// Actions are appended in helper order, so helpers giving 2 and 3 actions yield 5,
			// with the first helper's two at the front.
			m_metadataHelpers.ForEach(metadataHelper => result.AddRange(metadataHelper.ConvertToScriptActions()));
			return result;
		}

		internal MetadataHelper GetHelper(int index)
		{
			// The index must be below MetadataHelpersCount, or the list indexer throws
			// ArgumentOutOfRangeException.
			return m_metadataHelpers[index];
		}
	}
}
