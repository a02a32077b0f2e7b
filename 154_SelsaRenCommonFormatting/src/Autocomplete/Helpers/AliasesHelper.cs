using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	/// <summary>
	/// Class that provides method to calculating aliases
	/// </summary>
	internal static class AliasesHelper
	{
		#region Public methods

		/// <summary>
		/// Gets the unique alias from database description for choosen object in autocomplete.
		/// </summary>
		/// <param name="hint">The hint.</param>
		/// <param name="globalAliases">The global aliases.</param>
		/// <param name="usedNames">The used names.</param>
		/// <param name="useFirstLettersForAlias">Use first three letters for generated alias</param>
        /// <param name="useUpperCaseAlias">Use upper case for generated alias</param>
        internal static string GetUniqueAlias(IHint hint, GlobalAliases globalAliases, IEnumerable<string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
		{
			// Tables, views, table-valued functions and join targets use their full object name,
			// so a configured global alias can apply. A global alias hint uses its own alias.
			// Everything else falls back to the display name.
			switch (hint.HintType)
			{
				case HintType.Table:
				case HintType.View:
				case HintType.TableValuedFunction:
					ObjectHint objHint = hint as ObjectHint;
					if (objHint != null)
					{
						return GetUniqueAlias(new ObjectName() { ServerName = objHint.DbDescription.ServerName, DatabaseName = objHint.DbDescription.Name, SchemaName = objHint.Object.Owner, Name = objHint.Object.Name}, globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
					}
					break;
				case HintType.JoinCondition:
					JoinConditionHint joinConditionHint = hint as JoinConditionHint;
					if (joinConditionHint != null)
					{
						return GetUniqueAlias(new ObjectName() { ServerName = joinConditionHint.DbDescription.ServerName, DatabaseName = joinConditionHint.DbDescription.Name, SchemaName = joinConditionHint.Table2.Owner, Name = joinConditionHint.Table2.Name}, globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
					}
					break;
				case HintType.GlobalAlias:
					GlobalAliasHint aliasHint = hint as GlobalAliasHint;
					if (aliasHint != null && !string.IsNullOrEmpty(aliasHint.Alias))
					{
						// A null usedNames skips the uniqueness check, and the alias is returned
						// as is.
						if (usedNames != null)
							return MakeAliasUnique(aliasHint.Alias, usedNames);
						else
							return aliasHint.Alias;
					}
					break;
			}

			string alias;
			if (useFirstLettersForAlias)
				alias = GetFirstLettersAlias(hint.DisplayName.Replace("[", "").Replace("]", ""), useUpperCaseAlias);
			else
				alias = GetDefaultAlias(hint.DisplayName, useUpperCaseAlias);
			
			if (usedNames != null)
				return MakeAliasUnique(alias, usedNames);

			return alias;
		}

		/// <summary>
		/// Gets the unique alias for the parameter provided in the <see cref="ObjectName"/>.
		/// </summary>
		/// <param name="objectName">The object name.</param>
		/// <param name="globalAliases">The global aliases.</param>
		/// <param name="usedNames">The used names.</param>
		/// <param name="useFirstLettersForAlias">Use first three letters for generated alias</param>
        /// <param name="useUpperCaseAlias">Use upper case for generated alias</param>
        internal static string GetUniqueAlias(ObjectName objectName, GlobalAliases globalAliases, IEnumerable<string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
		{
			// A configured global alias takes precedence over a generated one. A null or empty
			// result falls back to generation.
			string alias = globalAliases == null ? null : globalAliases.GetAlias(objectName);

			if (string.IsNullOrEmpty(alias))
			{
				if (useFirstLettersForAlias)
					alias = GetFirstLettersAlias(objectName.Name, useUpperCaseAlias);
				else
					alias = GetDefaultAlias(objectName.Name, useUpperCaseAlias);
			}

			if (usedNames != null)
				return MakeAliasUnique(alias, usedNames);

			return alias;
		}

		/// <summary>
		/// Gets the unique alias for object in join condition.
		/// </summary>
		/// <param name="dbDescription">The database description. This description is intended for the given table.</param>
		/// <param name="table">Name and owner of the table for which the unique alias is requested.</param>
		/// <param name="globalAliases">The global aliases.</param>
		/// <param name="usedNames">The used names.</param>
		/// <param name="useFirstLettersForAlias">Use first three letters for generated alias</param>
        /// <param name="useUpperCaseAlias">Use upper case for generated alias</param>
        internal static string GetUniqueAliasForJoinConditionSource(DbDescription dbDescription, ISqlObject table, GlobalAliases globalAliases, IEnumerable<string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
		{
			return GetUniqueAlias( new ObjectName() { ServerName = dbDescription.ServerName, DatabaseName = dbDescription.Name, SchemaName = table.Owner, Name = table.Name }, globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
		}

		/// <summary>
		/// Gets the unique alias from database description for choosen object in autocomplete.
		/// </summary>
		/// <param name="hint">The hint.</param>
		/// <param name="globalAliases">The global aliases.</param>
		/// <param name="usedNames">The used names.</param>
		/// <param name="useFirstLettersForAlias">Use first three letters for generated alias</param>
        /// <param name="useUpperCaseAlias">Use upper case for generated alias</param>
        internal static string GetUniqueAliasFromExistingDataSource(IHint hint, GlobalAliases globalAliases, Dictionary<string, string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
		{
			switch (hint.HintType)
			{
				case HintType.Table:
				case HintType.View:
				case HintType.TableValuedFunction:
					ObjectHint objHint = hint as ObjectHint;
					if (objHint != null)
					{
						return GetUniqueAliasFromExistingDS(new ObjectName() { ServerName = objHint.DbDescription.ServerName, DatabaseName = objHint.DbDescription.Name, SchemaName = objHint.Object.Owner, Name = objHint.Object.Name }, globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
					}
					break;
				case HintType.JoinCondition:
					JoinConditionHint joinConditionHint = hint as JoinConditionHint;
					if (joinConditionHint != null)
					{
						return GetUniqueAlias(new ObjectName() { ServerName = joinConditionHint.DbDescription.ServerName, DatabaseName = joinConditionHint.DbDescription.Name, SchemaName = joinConditionHint.Table2.Owner, Name = joinConditionHint.Table2.Name }, globalAliases, usedNames.Values, useFirstLettersForAlias, useUpperCaseAlias);
					}
					break;
				case HintType.GlobalAlias:
					GlobalAliasHint aliasHint = hint as GlobalAliasHint;
					if (aliasHint != null && !string.IsNullOrEmpty(aliasHint.Alias))
					{
						// An empty dictionary means nothing can clash, so the alias is returned
						// unchanged.
						if (usedNames.Values.Count != 0)
							return MakeAliasUnique(aliasHint.Alias, usedNames.Values);
						else
							return aliasHint.Alias;
					}
					break;
			}

			string alias;
			if (useFirstLettersForAlias)
				alias = GetFirstLettersAlias(hint.DisplayName.Replace("[", "").Replace("]", ""), useUpperCaseAlias);
			else
				alias = GetDefaultAlias(hint.DisplayName, useUpperCaseAlias);

			if (usedNames.Values.Count != 0)
				return MakeAliasUnique(alias, usedNames.Values);

			return alias;
		}

		/// <summary>
		/// Gets the unique alias for the parameter provided in the <see cref="ObjectName"/>.
		/// </summary>
		/// <param name="objectName">The object name.</param>
		/// <param name="globalAliases">The global aliases.</param>
		/// <param name="usedNames">The used names.</param>
		/// <param name="useFirstLettersForAlias">Use first three letters for generated alias</param>
        /// <param name="useUpperCaseAlias">Use upper case for generated alias</param>
        internal static string GetUniqueAliasFromExistingDS(ObjectName objectName, GlobalAliases globalAliases, Dictionary<string, string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
		{
			string alias = globalAliases == null ? null : globalAliases.GetAlias(objectName);

			if (string.IsNullOrEmpty(alias))
			{
				if (useFirstLettersForAlias)
					alias = GetFirstLettersAlias(objectName.Name, useUpperCaseAlias);
				else
					alias = GetDefaultAlias(objectName.Name, useUpperCaseAlias);
			}

			// If the same object is already among the used names, that data source's alias is
			// reused.
			foreach (var d in usedNames)
			{
				if (ObjectNameHelper.AreEqualFullObjectNameOrPartial(new ObjectName(d.Key), objectName))
					return d.Value;
			}
			// The alias is made unique only against the aliases themselves, which are the
			// dictionary values.
			return MakeAliasUnique(alias, usedNames.Values);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Gets the default alias for given base name
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="useUpperCaseAlias">Use upper case for generated alias</param>
		private static string GetDefaultAlias(string name, bool useUpperCaseAlias)
		{
			// Takes the first letter of each word, where a word starts after an underscore, at a
			// lower-to-upper change, or at the start. For example, "OrderDetails" and
			// "order_details" both give "od", and "ABC" gives "a".
			var sb = new System.Text.StringBuilder();
			CharCase prevCharCase = CharCase.None;

			foreach (char c in name)
			{
				CharCase currCharCase = (Char.IsLower(c) ? CharCase.Lower : (Char.IsUpper(c) ? CharCase.Upper : CharCase.None));
				if (currCharCase != prevCharCase)
				{
					if (currCharCase == CharCase.None)
					{
						// Digits and other symbols keep the current state, so "Table1" gives "t".
						// Only an underscore starts a new word.
						if (c == '_')
							prevCharCase = CharCase.None;
					}
					else
					{
						// A run of capitals contributes only its first letter.
						if (prevCharCase != CharCase.Upper)
							sb.Append(Char.ToLowerInvariant(c));

						prevCharCase = currCharCase;
					}
				}
			}

			if(!useUpperCaseAlias)
				return sb.ToString().ToLower();
			else
				return sb.ToString().ToUpper();
		}


		private static string GetFirstLettersAlias(string name, bool useUpperCaseAlias)
		{
            // A name shorter than three characters returns its first character with its case
            // unchanged. An empty name throws.
            if (name.Length < 3)
                return name.Substring(0, 1);

            if (!useUpperCaseAlias)
                return name.Substring(0, 3).ToLower();
            else
                return name.Substring(0, 3).ToUpper();
		}

		/// <summary>
		/// Makes the alias unique in the given context
		/// </summary>
		/// <param name="baseAlias">The base alias.</param>
		/// <param name="usedNames">The used names.</param>
		private static string MakeAliasUnique(string baseAlias, IEnumerable<string> usedNames)
		{
			// Names are compared ignoring case and with brackets removed, so "[O]" blocks "o".
			Dictionary<string, bool> usedTempNames = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
			foreach (string name in usedNames)
			{
				string newName = name.Replace("[", "");
				newName = newName.Replace("]", "");
				usedTempNames[newName] = true;
			}
			string result = baseAlias;
			// Suffixes start at 2. For example, if "o" and "o2" are used, the result is "o3".
			int counter = 1;
			while (usedTempNames.ContainsKey(result))
			{
				counter++;
				result = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", baseAlias, counter);
			}
			return result;
		}

		#endregion

		/// <summary>
		/// Enum for defining is character is upper, lower or none
		/// </summary>
		private enum CharCase
		{
			/// <summary>
			/// None case
			/// </summary>
			None,

			/// <summary>
			/// Upper case
			/// </summary>
			Upper,

			/// <summary>
			/// Lower case
			/// </summary>
			Lower
		}
	}
}
