/*
 * Derives short table aliases for autocomplete hints and makes them unique against names already
 * used in the query. Table, view, function and join-condition hints are turned into an ObjectName
 * and routed to the ObjectName overloads, which ask GlobalAliases for a configured alias first and
 * otherwise derive one from the object name. Other hints, and hints whose class doesn't match
 * their type, fall back to the hint's display name. An alias is derived in one of two ways: the
 * first three letters, or the first letters of the name's word parts. MakeAliasUnique is always
 * the last step, adding a numeric suffix on a clash, and the FromExistingDataSource variants take
 * a name-to-alias dictionary so an object already used as a data source gets its existing alias
 * back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal static class AliasesHelper
    {
        /// <summary>
        /// Classifies a character for GetDefaultAlias; digits, underscores, spaces, brackets and
        /// other punctuation all count as None.
        /// </summary>
        private enum CharCase
        {
            None,
            Upper,
            Lower
        };

        /// <summary>
        /// usedNames may be null, in which case the derived alias is returned without any
        /// uniqueness check.
        /// </summary>
        internal static string GetUniqueAlias(IHint hint, GlobalAliases globalAliases, IEnumerable<string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
        {
            string baseAlias;

            switch (hint.HintType)
            {
                case HintType.Table:
                case HintType.View:
                case HintType.TableValuedFunction:
                    // A hint whose type says table but whose class isn't ObjectHint falls through
                    // to the display-name path below.
                    if (hint is Hints.ObjectHint)
                    {
                        var objectHint = hint as Hints.ObjectHint;
                        // Routing through the ObjectName overload means a configured global alias
                        // takes precedence over a derived one.
                        return GetUniqueAlias(new ObjectName()
                        {
                            ServerName = objectHint.DbDescription.ServerName,
                            DatabaseName = objectHint.DbDescription.Name,
                            SchemaName = objectHint.Object.Owner,
                            Name = objectHint.Object.Name
                        }, globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
                    }
                    break;
                case HintType.JoinCondition:
                    if (hint is Hints.JoinConditionHint)
                    {
                        var joinConditionHint = hint as Hints.JoinConditionHint;
                        // For a join condition the alias is made for Table2, the table being
                        // joined in.
                        return GetUniqueAlias(new ObjectName()
                        {
                            ServerName = joinConditionHint.DbDescription.ServerName,
                            DatabaseName = joinConditionHint.DbDescription.Name,
                            SchemaName = joinConditionHint.Table2.Owner,
                            Name = joinConditionHint.Table2.Name
                        }, globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
                    }
                    break;
                case HintType.GlobalAlias:
                    if (hint is Hints.GlobalAliasHint)
                    {
                        var globalAliasHint = hint as Hints.GlobalAliasHint;
                        // An empty global alias falls through to derivation from the display name.
                        if (globalAliasHint != null && !string.IsNullOrEmpty(globalAliasHint.Alias))
                        {
                            if (usedNames != null)
                            {
                                return MakeAliasUnique(globalAliasHint.Alias, usedNames);
                            }
                            return globalAliasHint.Alias;
                        }
                    }
                    break;
            }

            // Reached for other hint types and for hints whose class didn't match; globalAliases
            // is not consulted on this path.
            if (useFirstLettersForAlias)
            {
                // Brackets are stripped first so a display name like [Orders] yields 'ord' rather
                // than '[or'; GetDefaultAlias needs no stripping because it skips non-letters
                // itself.
                baseAlias = GetFirstLettersAlias(hint.DisplayName.Replace("[", "").Replace("]", ""), useUpperCaseAlias);
            }
            else
            {
                baseAlias = GetDefaultAlias(hint.DisplayName, useUpperCaseAlias);
            }

            if (usedNames != null)
            {
                return MakeAliasUnique(baseAlias, usedNames);
            }
            return baseAlias;
        }

        internal static string GetUniqueAliasForJoinConditionSource(DbDescription dbDescription, ISqlObject table, GlobalAliases globalAliases, IEnumerable<string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
        {
            // Wraps the table and its database's server and database names into an ObjectName and
            // defers to the ObjectName overload.
            return GetUniqueAlias(new ObjectName()
                                      {
                                          ServerName = dbDescription.ServerName,
                                          DatabaseName = dbDescription.Name,
                                          SchemaName = table.Owner,
                                          Name = table.Name
                                      },
                                  globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
        }

        internal static string GetUniqueAlias(ObjectName objectName, GlobalAliases globalAliases, IEnumerable<string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
        {
            // A null GlobalAliases, or a missing or empty configured alias, makes the code derive
            // one from the bare object name.
            var alias = globalAliases == null ? null : globalAliases.GetAlias(objectName);
            if (string.IsNullOrEmpty(alias))
            {
                if (useFirstLettersForAlias)
                {
                    alias = GetFirstLettersAlias(objectName.Name, useUpperCaseAlias);
                }
                else
                {
                    alias = GetDefaultAlias(objectName.Name, useUpperCaseAlias);
                }
            }

            if (usedNames != null)
            {
                return MakeAliasUnique(alias, usedNames);
            }
            return alias;
        }

        /// <summary>
        /// Same routing as GetUniqueAlias(IHint), but usedNames maps object names already in the
        /// query (keys) to their aliases (values); only the values take part in uniqueness checks.
        /// </summary>
        internal static string GetUniqueAliasFromExistingDataSource(IHint hint, GlobalAliases globalAliases, Dictionary<string, string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
        {
            string baseAlias;

            switch (hint.HintType)
            {
                case HintType.Table:
                case HintType.View:
                case HintType.TableValuedFunction:
                    if (hint is Hints.ObjectHint)
                    {
                        var objectHint = hint as Hints.ObjectHint;
                        // Only table-like hints go through GetUniqueAliasFromExistingDS and so can
                        // reuse the alias of a matching existing data source.
                        return GetUniqueAliasFromExistingDS(new ObjectName()
                        {
                            ServerName = objectHint.DbDescription.ServerName,
                            DatabaseName = objectHint.DbDescription.Name,
                            SchemaName = objectHint.Object.Owner,
                            Name = objectHint.Object.Name
                        }, globalAliases, usedNames, useFirstLettersForAlias, useUpperCaseAlias);
                    }
                    break;
                case HintType.JoinCondition:
                    if (hint is Hints.JoinConditionHint)
                    {
                        var joinConditionHint = hint as Hints.JoinConditionHint;
                        // Join-condition hints use plain GetUniqueAlias on the aliases only, so
                        // they get an alias distinct from the existing ones even if Table2 is
                        // already a source.
                        return GetUniqueAlias(new ObjectName()
                        {
                            ServerName = joinConditionHint.DbDescription.ServerName,
                            DatabaseName = joinConditionHint.DbDescription.Name,
                            SchemaName = joinConditionHint.Table2.Owner,
                            Name = joinConditionHint.Table2.Name
                        }, globalAliases, usedNames.Values, useFirstLettersForAlias, useUpperCaseAlias);
                    }
                    break;
                case HintType.GlobalAlias:
                    if (hint is Hints.GlobalAliasHint)
                    {
                        var globalAliasHint = hint as Hints.GlobalAliasHint;
                        if (globalAliasHint != null && !string.IsNullOrEmpty(globalAliasHint.Alias))
                        {
                            // An empty dictionary skips MakeAliasUnique, since nothing can clash.
                            if (usedNames.Values.Count > 0)
                            {
                                return MakeAliasUnique(globalAliasHint.Alias, usedNames.Values);
                            }
                            return globalAliasHint.Alias;
                        }
                    }
                    break;
            }

            if (useFirstLettersForAlias)
            {
                baseAlias = GetFirstLettersAlias(hint.DisplayName.Replace("[", "").Replace("]", ""), useUpperCaseAlias);
            }
            else
            {
                baseAlias = GetDefaultAlias(hint.DisplayName, useUpperCaseAlias);
            }

            if (usedNames.Values.Count > 0)
            {
                return MakeAliasUnique(baseAlias, usedNames.Values);
            }
            return baseAlias;
        }

        internal static string GetUniqueAliasFromExistingDS(ObjectName objectName, GlobalAliases globalAliases, Dictionary<string, string> usedNames, bool useFirstLettersForAlias, bool useUpperCaseAlias)
        {
            // The candidate alias is computed first but is discarded when the loop below finds the
            // object already in use.
            var alias = globalAliases == null ? null : globalAliases.GetAlias(objectName);
            if (string.IsNullOrEmpty(alias))
            {
                if (useFirstLettersForAlias)
                {
                    alias = GetFirstLettersAlias(objectName.Name, useUpperCaseAlias);
                }
                else
                {
                    alias = GetDefaultAlias(objectName.Name, useUpperCaseAlias);
                }
            }

            // If the object is already a data source, that source's alias is returned so both
            // references share it.
            foreach (var currentObjectName in usedNames)
            {
                // Each key is parsed back into an ObjectName; the first key that
                // AreEqualFullObjectNameOrPartial accepts decides, so enumeration order matters
                // when several keys match.
                if (ObjectNameHelper.AreEqualFullObjectNameOrPartial(new ObjectName(currentObjectName.Key), objectName))
                {
                    return currentObjectName.Value;
                }
            }
            // No match: the candidate is made unique against the existing aliases.
            return MakeAliasUnique(alias, usedNames.Values);
        }

        /// <summary>Makes alias from the first letters of the name's word parts.      </summary>
        private static string GetDefaultAlias(string name, bool useUpperCaseAlias)
        {
            StringBuilder alias = new StringBuilder();
            CharCase prevCharCase = CharCase.None;
            foreach (char ch in name)
            {
                CharCase charCase = char.IsLower(ch) ? CharCase.Lower : char.IsUpper(ch) ? CharCase.Upper : CharCase.None;
                if (charCase != prevCharCase)
                {
                    if (charCase == CharCase.None)
                    {
                        if (ch == '_')
                        {
                            // An underscore resets the state so the following letter starts a new
                            // word even if it is lowercase.
                            prevCharCase = CharCase.None;
                        }
                        continue;
                    }

                    // Previous Upper with current Lower is the rest of a capitalised word, so
                    // nothing is appended, though the state still changes.
                    if (prevCharCase != CharCase.Upper)
                    {
                        alias.Append(char.ToLowerInvariant(ch));
                    }
                    prevCharCase = charCase;
                }
            }
            // The appended letters are already lowercase; this step uppercases them when
            // requested.
            if(!useUpperCaseAlias)
            {
                return alias.ToString().ToLower();
            }

            return alias.ToString().ToUpper();
        }

        /// <summary>Makes alias from first 3 letters.      </summary>
        private static string GetFirstLettersAlias(string name, bool useUpperCaseAlias)
        {
            // Names shorter than three characters give only their first character, whose case
            // useUpperCaseAlias does not change.
            if (name.Length < 3)
            {
                return name.Substring(0, 1);
            }
            if (!useUpperCaseAlias)
            {
                return name.Substring(0, 3).ToLower();
            }
            return name.Substring(0, 3).ToUpper();
        }

        /// <summary>Makes alias unique against used ones.      </summary>
        private static string MakeAliasUnique(string baseAlias, IEnumerable<string> usedNames)
        {
            // Used names are compared case-insensitively and without brackets, so [od], OD and od
            // all block 'od'; duplicates just overwrite the same key.
            var names = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (var name in usedNames)
            {
                var usedName = name;
                usedName = usedName.Replace("[", "");
                usedName = usedName.Replace("]", "");
                names[usedName] = true;
            }

            string alias = baseAlias;
            // Numbering starts at 2: with base 'od' and used names od and od2, the loop tries od2,
            // then returns od3.
            int postfix = 1;
            while (names.ContainsKey(alias))
            {
                ++postfix;
                alias = string.Format(CultureInfo.InvariantCulture, "{0}{1}", baseAlias, postfix);
            }
            return alias;
        }
    }
}
