/*
 * Reports invalid objects, columns and aliases found while the base select-column check parses
 * tokens. InitialSpecificChecks hooks three handlers onto the SyntaxColumnParser, which calls them
 * as it meets non-allowed columns, object names and aliases. Each handler records findings through
 * AddError. The static IsDataTypeMethod is also used by ObjectNotExistCheck to skip method names
 * that DataTypesMethods lists for the current server version.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	///     Class checks select column
	/// </summary>
	internal class ObjectCheck : SelectColumnCheck
	{
		internal ObjectCheck(Token token, Location baseLocation, IEnumerable<DataSource> dataSources) : base(token, baseLocation, dataSources)
		{
			// no code
		}

		/// <summary>
		/// Returns true when the name appears in any DataTypesMethods list whose version key is at
		/// or below helper.ServerVersion. A name whose Name and SchemaName are both empty returns
		/// false at once.
		/// </summary>
		public static bool IsDataTypeMethod(ObjectName objectName, MetadataHelper helper)
		{
			if (string.IsNullOrEmpty(objectName.Name) && string.IsNullOrEmpty(objectName.SchemaName)) return false;

			var supportedTypesMethods = 
			from m in DataTypesMethods.Methods.Values
				from k in m
				where helper.ServerVersion >= k.Key
				select k;

			foreach (KeyValuePair<ServerVersion, List<string>> typeDataMethod in supportedTypesMethods)
			{
				// BinarySearch uses helper as the comparer, so a name is only found if each list
				// is sorted by that same comparer.
				bool founded = typeDataMethod.Value.BinarySearch(objectName.Name, helper) >= 0;
				if (helper.ServerVersion >= typeDataMethod.Key && founded) return true;
			}

			return false;
		}

		protected override void InitialSpecificChecks(SyntaxColumnParser syntaxColumnParser)
		{
			// This handler is assigned rather than added, so it replaces any earlier one, while
			// the other two events gain handlers.
			syntaxColumnParser.ProcessNonAllowedColumnEvent = NonAllowedColumn;
			syntaxColumnParser.OnObjectFoundEvent += CheckInvalidObject;
			syntaxColumnParser.CheckAliasNameEvent += CheckAlias;
		}

		private void CheckAlias(Token alias)
		{
			//double point in alias
			var parentAs = alias?.AsNonterminal?.FindParent((int)SqlTerminals.NmAs);

			// From the AS node, looks for ColumnList tokens, with Select passed as the second set,
			// and keeps only the first match.
			var columnAliasParent = parentAs?.AsNonterminal.FindTokens(
				new[] { (int)SqlNonterminals.ColumnList }, 
				new[] { (int)SqlTerminals.Select }, 
				null)?.FirstOrDefault();

			// A dot at index 0 is not counted. For alias text "a.b", IndexOf returns 1, so an
			// error is reported on the dot.
			if (columnAliasParent?.Text.IndexOf(".", System.StringComparison.Ordinal) > 0)
			{
				AddError(new SyntaxError(Resource.ERRORINCORRECTSYNTAX, ".", columnAliasParent));
			}
		}

		private void CheckInvalidObject(Token nameToken)
		{
			// Names directly under a Convert token are skipped, and nothing is checked when no
			// metadata helper is available.
			if (nameToken != null && nameToken.Parent != null && nameToken.Parent.AsToken.Symbol.Index == (int)SqlTerminals.Convert) return;
			if (MetadataHelper == null) return;

			var objectName = ObjectName.GetObjectName(nameToken);
			if (objectName == null) return;

			var column = new ParsedColumn(nameToken, MetadataHelper);
			// Internal functions and names of the form Type::method are never looked up in
			// metadata.
			if (column.ColumnName.IsInternalFunction()) return;
			if (IsSpecialDataType(column)) return;

			var obj = MetadataHelper.FindObject(objectName, SqlTypes.Object);
			// Both flags hold a negated test: each is true when the name is not an internal
			// function or not a data-type method. An error therefore needs a missing object and
			// both flags true.
			var isInternalFunction = objectName.IsInternalFunction() == false;
			var isDataTypeMethod = IsDataTypeMethod(objectName, MetadataHelper) == false;
			if (obj == null && isInternalFunction && isDataTypeMethod)
			{
				AddError(new SyntaxError(Resource.ERRORINVALIDOBJECTNAME, objectName.ToString(), nameToken));
				// A database-qualified name also marks its database as not loaded.
				if (string.IsNullOrEmpty(objectName.DatabaseName) == false) AddNotLoadedDatabase(objectName.DatabaseName);
			}
		}

		private static bool IsSpecialDataType(ParsedColumn column)
		{
			string currentToken = column.ColumnToken.AsNonterminal.FirstTokenNonComment.Text;

			string dataTypePrefix = string.Empty;
			// Example: "T::M" gives index 1 and prefix "T". A leading "::" (index 0), or no "::"
			// at all, leaves the prefix empty, and the method returns false.
			int firstDotIndex = currentToken.IndexOf("::", System.StringComparison.Ordinal);

			if (firstDotIndex > 0)
			{
				dataTypePrefix = currentToken.Substring(0, firstDotIndex);
			}

			if (!string.IsNullOrEmpty(dataTypePrefix))
			{
				// A prefix counts as a special data type only when it is a key in
				// DataTypesMethods.Methods.
				DataTypesMethods.Methods.TryGetValue(dataTypePrefix, out var dataTypeMethods);
				if (dataTypeMethods != null)
					return true;
			}

			return false;
		}

		private void NonAllowedColumn(ParsedColumn column)
		{
			//if not find one token
			if (!CheckIfParentNameIsEmpty(column) && !m_multiPartErrorNotColumnTokens.Contains(column.ColumnToken) &&
			    !string.Equals(column.ColumnName, "expression"))
			{
				AddError(new SyntaxError(Resource.ERRORINVALIDCOLUMNAME, column.ColumnName, column.ColumnToken));
				// AfterAddColumnError runs after each column error that is reported.
				AfterAddColumnError(column.ColumnToken);
			}
		}
	}
}
