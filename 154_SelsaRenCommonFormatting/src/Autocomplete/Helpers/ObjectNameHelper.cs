/*
 * Works out which dotted database object name precedes a position in SQL text, and compares or
 * trims its server, database, schema and object parts. GetObjectName takes the fragment being
 * typed through GetPartialName, then scans backwards collecting dotted, quoted or bracketed parts
 * into an ObjectName. RemoveDefaultParts and RemoveEnteredParts blank parts that match the current
 * connection or the typed input by writing string.Empty into the given ObjectName, and
 * SplitByNames lists an ObjectName's parts from the highest one set for that matching.
 */
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class ObjectNameHelper
	{
		#region Internal Members
		/// <summary>
		/// A name-only input needs just an ordinal, case-sensitive match on Name; otherwise schemas
		/// must match ignoring case, and a differing database or server is accepted only when Name
		/// matches and the input leaves that part empty.
		/// </summary>
		internal static bool AreEqualFullObjectNameOrPartial(ObjectName objectName, ObjectName fullName)
		{
			if (objectName.HasOnlyName)
			{
				if (string.Equals(fullName.Name, objectName.Name))
					return true;
			}

			if (!AreEqualStrings(objectName.SchemaName, fullName.SchemaName, true))
				return false;

			if (!AreEqualStrings(objectName.DatabaseName, fullName.DatabaseName, true))
			{
				var isSchemaObjectOnly = string.Equals(fullName.Name, objectName.Name);
				if (isSchemaObjectOnly && string.IsNullOrEmpty(objectName.DatabaseName))
					return true;

				return false;
			}

			if (!AreEqualStrings(objectName.ServerName, fullName.ServerName, true))
			{
				var isSchemaDatabaseObject = string.Equals(fullName.Name, objectName.Name);
				if (isSchemaDatabaseObject && string.IsNullOrEmpty(objectName.ServerName))
					return true;

				return false;
			}

			if (string.Equals(fullName.Name, objectName.Name))
				return true;

			return false;
		}

		/// <summary>
		/// Compares two strings.
		/// </summary>
		internal static bool AreEqualStrings(string value1, string value2, bool ignoreCase)
		{
			var comparison = ignoreCase ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal;
			return string.Equals(value1, value2, comparison);
		}

		internal static void GetObjectName(string text, int index, out ObjectName objectName, out string partialName)
		{
			partialName = GetPartialName(text, ref index);

			var names = new System.Collections.Generic.List<string>();
			// point is true when the scan has just passed a name, or is at its start, and so
			// expects a dot; a name or closing quote met then ends the scan, while a dot sets it
			// false so one part may follow.
			var point = true;
			var isComplete = false;
			while (index >= 0)
			{
				var ch = text[index];

				switch (ch)
				{
					case '.':
						names.Add(".");
						point = false;
						break;
					case '"':
						if (point)
						{
							isComplete = true;
							break;
						}

						int end = index, start = -1;
						bool isNewLine = false;
						// Scans left to the start of the line, so start ends at the leftmost
						// opening character on that line whose span to end passes IsIdentifier.
						while (index >= 0)
						{
							ch = text[index];
							if (ch == '\n' || ch == '\r')
							{
								isNewLine = true;
							}
							if (ch == '"' &&
								text.Substring(index, end - index + 1).IsIdentifier())
								start = index;
							if (isNewLine) break;
							index--;
						}

						if (start >= 0)
						{
							names.Add(text.Substring(start, end - start + 1));
							point = true;
							// Setting index to the opening character lets the decrement at the
							// loop end step past it.
							index = start;
						}
						else
						{
							isComplete = true;
						}
						break;

					case ']':
						if (point)
						{
							isComplete = true;
							break;
						}

						end = index;
						start = -1;
						isNewLine = false;
						while (index >= 0)
						{
							ch = text[index];
							if (ch == '\n' || ch == '\r')
							{
								isNewLine = true;
							}
							if (ch == '[' &&
								text.Substring(index, end - index + 1).IsIdentifier())
								start = index;
							if (isNewLine) break;
							index--;
						}

						if (start >= 0)
						{
							names.Add(text.Substring(start, end - start + 1));
							point = true;
							index = start;
						}
						else
						{
							isComplete = true;
						}
						break;

					default:
						if (char.IsLetterOrDigit(text[index]))
						{
							if (point)
							{
								isComplete = true;
								break;
							}

							end = index;
							while (index >= 0 &&
								(char.IsLetterOrDigit(text[index]) || text[index] == '@'))
							{
								index--;
							}
							names.Add(text.Substring(index + 1, end - index));
							point = true;

							// When this is the first part read and an opening [ or " precedes it,
							// that character is skipped.
							if (index >= 0 && names.Count == 1 && (text[index] == '[' || text[index] == '"'))
							{
								index--;
							}
							// The inner loop has already moved index before the name, so the
							// loop-end decrement is skipped.
							continue;
						}

						if (char.IsWhiteSpace(text[index]))
						{
							index--;
							continue;
						}

						isComplete = true;
						break;
				}

				if (isComplete)
					break;

				index--;
			}

			if (names.Count > 0)
			{
				names.Reverse();
				// An ObjectName is built only when the text before the fragment ended in a dot;
				// for dbo.Ta with index after a, the fragment is Ta, the entries read are "." then
				// dbo, reversed to dbo and ".", and ObjectName("dbo.") is created.
				objectName = names[names.Count - 1] == "." ?
					new ObjectName(string.Concat(names.ToArray())) :
					null;

				// A lone unquoted schema part starting with @ is flagged as a variable.
				if (objectName != null && objectName.HasOnlySchemaName &&
					objectName.SchemaName.StartsWith("@", System.StringComparison.Ordinal) &&
					objectName.QuoteSchema == StringHelper.QuoteType.None)
				{
					objectName.IsVariable = true;
				}
			}
			else
			{
				objectName = null;
			}
		}

		/// <summary>
		/// Removes object name parts that are similar to default server, database and schema name.
		/// </summary>
		internal static void RemoveDefaultParts(ObjectName objectName, HintCollection hintCollection)
		{
			RemoveDefaultParts(objectName, hintCollection, false);
		}

		internal static void RemoveDefaultParts(ObjectName objectName, HintCollection hintCollection, bool ignoreCurrentObjectName)
		{
			// Nothing is trimmed when there is no hint collection or, unless
			// ignoreCurrentObjectName is set, when a current object name exists.
			if (hintCollection == null ||
				hintCollection.CurrentObjectName != null && !ignoreCurrentObjectName)
				return;

			if (hintCollection?.Autocomplete.Options.ShowLinkedServersHints == true &&
				hintCollection.Autocomplete.LinkedServers.Any(lsv => lsv.ServerName == objectName.ServerName))
				return;

			// Each level is cleared only after the level above it was empty or matched the current
			// database description, so the database can be dropped only once the server has been.
			if (string.IsNullOrEmpty(objectName.ServerName) ||
				hintCollection.CurrentDbDescription != null &&
				string.Equals(objectName.ServerName, hintCollection.CurrentDbDescription.ServerName,
								System.StringComparison.OrdinalIgnoreCase))
			{
				objectName.ServerName = string.Empty;

				if (string.IsNullOrEmpty(objectName.DatabaseName) ||
					hintCollection.CurrentDbDescription != null &&
					string.Equals(objectName.DatabaseName, hintCollection.CurrentDbDescription.Name,
									System.StringComparison.OrdinalIgnoreCase))
				{
					var connectionString = hintCollection.Autocomplete.GetConnectionString(hintCollection.TabKey);
					var useDatabase = hintCollection.Autocomplete.GetUseDatabase(hintCollection.TabKey);
					// An empty DatabaseName always passes the Contains check, since every string
					// contains the empty string.
					if (connectionString.Contains(objectName.DatabaseName) ||
						string.Equals(useDatabase, hintCollection.CurrentDbDescription.Name,
										System.StringComparison.OrdinalIgnoreCase))
					{
						objectName.DatabaseName = string.Empty;

						CommonHelper.IsCaseInsensitiveDb(hintCollection.CurrentDbDescription);
						var sqlMetadataScripting = hintCollection.CurrentDbDescription == null ? null : new SelsaRen.Common.Scripting.SqlMetadataSource(
							hintCollection.Autocomplete.ConnectionStringManager.GetConnectionString(
								hintCollection.CurrentDbDescription.ServerName,
								hintCollection.CurrentDbDescription.Name));
						// The schema is dropped when owner names are not to be inserted and it
						// equals the default schema of a metadata source opened on the current
						// server and database.
						if (hintCollection.Autocomplete.Options.InsertOwnerObjectName == false &&
							!string.IsNullOrEmpty(objectName.SchemaName) &&
							sqlMetadataScripting != null &&
							sqlMetadataScripting.DefaultSchema.Equals(objectName.SchemaName))
						{
							objectName.SchemaName = string.Empty;
						}

						if (!string.IsNullOrEmpty(objectName.SchemaName) && objectName.Name.StartsWith("#"))
						{
							objectName.SchemaName = string.Empty;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the entered name from the <see cref="ObjectName"/>.
		/// </summary>
		internal static void RemoveEnteredParts(ObjectName objectName, ObjectNamePart[] objectParts, ObjectName inputName, bool ignoreCase)
		{
			if (inputName == null)
				return;

			// A trailing empty entry, as when nothing has been typed after the last dot, is
			// dropped so it takes no part in matching.
			var names = SplitByNames(inputName);
			if (names.Count > 0 && string.IsNullOrEmpty(names[names.Count - 1]))
				names.RemoveAt(names.Count - 1);

			RemoveEnteredParts(objectName, objectParts, names, ignoreCase, inputName.IsLinkedServer);
		}

		/// <summary>
		/// Removes the entered name from the <see cref="ObjectName"/>.
		/// </summary>
		internal static void RemoveEnteredParts(ObjectName objectName, ObjectNamePart[] objectParts, System.Collections.Generic.List<string> names, bool ignoreCase, bool linkedServer = false)
		{
			var namesCount = names.Count;

			// Tries windows of objectParts starting at i, moving left; i starts at Length -
			// namesCount - 1, so the window ending at the last part is never tried, and with 4
			// parts and 2 names i=1 compares parts 1 and 2, then i=0 compares parts 0 and 1.
			for (var i = objectParts.Length - namesCount - 1; i >= 0; i--)
			{
				bool thereIsMatch = true;
				for (var j = 0; j < namesCount; j++)
				{
					var name = names[j];
					// isMatch is true when the strings differ; an empty name is treated as
					// matching any part.
					var isMatch = !AreEqualStrings(name, objectName.GetObjectNamePart(objectParts[i + j]), ignoreCase);
					if (!string.IsNullOrEmpty(name) && isMatch)
					{
						thereIsMatch = false;
						break;
					}
				}

				if (thereIsMatch)
				{
					// On the first matching window every part from index 0 through the end of that
					// window is cleared, e.g. parts 0 to 2 for i=1 and two names.
					for (var j = 0; j < i + namesCount; j++)
						objectName.SetObjectNamePart(objectParts[j], string.Empty);
					break;
				}
			}
		}

		/// <summary>
		/// Lists parts from the highest non-empty one down to Name, or from the level inputPart
		/// forces (3 server, 2 database, 1 schema, 0 name), then ColumnName when set; database db,
		/// empty schema and name t give db, empty, t.
		/// </summary>
		internal static System.Collections.Generic.List<string> SplitByNames(ObjectName name, int inputPart)
		{
			var names = new System.Collections.Generic.List<string>();
			if (!string.IsNullOrEmpty(name.ServerName) || inputPart == 3)
			{
				names.Add(name.ServerName);
				names.Add(name.DatabaseName);
				names.Add(name.SchemaName);
				names.Add(name.Name);
			}
			else if (!string.IsNullOrEmpty(name.DatabaseName) || inputPart == 2)
			{
				names.Add(name.DatabaseName);
				names.Add(name.SchemaName);
				names.Add(name.Name);
			}
			else if (!string.IsNullOrEmpty(name.SchemaName) || inputPart == 1)
			{
				names.Add(name.SchemaName);
				names.Add(name.Name);
			}
			else if (!string.IsNullOrEmpty(name.Name) || inputPart == 0)
			{
				names.Add(name.Name);
			}

			if (!string.IsNullOrEmpty(name.ColumnName))
			{
				names.Add(name.ColumnName);
			}

			return names;
		}

		internal static System.Collections.Generic.List<string> SplitByNames(ObjectName name)
		{
			var names = new System.Collections.Generic.List<string>();

			if (!string.IsNullOrEmpty(name.ServerName))
			{
				names.Add(name.ServerName);
				names.Add(name.DatabaseName);
				names.Add(name.SchemaName);
				names.Add(name.Name);
			}
			else if (!string.IsNullOrEmpty(name.DatabaseName))
			{
				names.Add(name.DatabaseName);
				names.Add(name.SchemaName);
				names.Add(name.Name);
			}
			else if (!string.IsNullOrEmpty(name.SchemaName))
			{
				names.Add(name.SchemaName);
				names.Add(name.Name);
			}
			else if (!string.IsNullOrEmpty(name.Name))
			{
				names.Add(name.Name);
			}

			if (!string.IsNullOrEmpty(name.ColumnName))
			{
				names.Add(name.ColumnName);
			}

			return names;
		}
		#endregion Internal Members

		#region Private Members
		/// <summary>
		/// Gets the partial name from the input string where is placed cursor.
		/// </summary>
		private static string GetPartialName(string text, ref int index)
		{
			index--;
			int originalIndex = index;
			while (index >= 0)
			{
				// Letters, digits, a doubled ]] and a [ right after another [ stay in the
				// fragment; any other character ends it.
				if (char.IsLetterOrDigit(text[index]) == false &&
					IsEscapedClosedBracket(text, index) == false &&
					IsNonFirstEscapedOpenBracket(text, index) == false)
				{
					//Handle quoted, add one char to the start index
					if (text[index] == '[' || text[index] == '"') 
						index--;
					
					// When the stopping character is [ or ", index moves one further left so the
					// substring starts at that character and index is left before it; for [Ta the
					// fragment is [Ta.
					return text.Substring(index + 1, originalIndex - index);
				}
				index--;
			}
			return string.Empty;
		}

		/// <summary>
		/// Indicates whether the specified character is Escaped Closed Bracket character.
		/// </summary>
		/// <param name="text">The input text.</param>
		/// <param name="index">The index of searched character.</param>
		private static bool IsEscapedClosedBracket(string text, int index)
		{
			if (index == int.MinValue ||
				index == int.MaxValue)
			{
				throw new System.ArgumentOutOfRangeException(nameof(index));
			}

			var prevIsClosedBracket = index - 1 >= 0 && text[index - 1] == ']';
			var nextIsClosedBracket = index + 1 < text.Length && text[index + 1] == ']';

			// A ] counts as escaped when it is next to another ], as in the doubled ]] inside a
			// bracketed name.
			return text[index] == ']' && 
				(prevIsClosedBracket || nextIsClosedBracket);
		}

		/// <summary>
		/// Indicates whether the specified character is Non-first Escaped Open Bracket character.
		/// </summary>
		/// <param name="text">The input text.</param>
		/// <param name="index">The index of searched character.</param>
		private static bool IsNonFirstEscapedOpenBracket(string text, int index)
		{
			if (index == int.MinValue)
			{
				throw new System.ArgumentOutOfRangeException(nameof(index));
			}

			var prevIsOpenBracket = index - 1 >= 0 && text[index - 1] == '[';
			return text[index] == '[' && prevIsOpenBracket;
		}
		#endregion Private Members
	}
}
