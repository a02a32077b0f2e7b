/*
 * Completes calls to procedures and functions. ProcessHint inserts the object name and one 'name =
 * value' line per parameter, as an editor snippet with editable placeholders when the collection
 * allows it, and as plain text otherwise. CheckHint and UnCheckHint let parameters be ticked one
 * at a time. Each tick appends text and each untick deletes it, tracked in CheckedHints as
 * HintItem pieces whose texts, replayed in order from the hint location, rebuild the inserted text
 * and locate any piece of it. m_parentHint pins all ticked parameters to one parent until the list
 * empties.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Scripting;
using BaseColumn = SelsaRen.Common.Formatting.Metadata.BaseScriptObject.BaseColumn;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
	internal class ExecuteHintProcessor : BaseHintProcessor
	{
		/// <summary>
		/// Parent of the first checked parameter. While set, only parameters whose parent has the
		/// same Id can be checked or unchecked; it is cleared when CheckedHints becomes empty.
		/// </summary>
		private IHint m_parentHint;

		/// <summary>
		/// HintItem kinds are COMMA for a separator, COLUMN for a parameter line and PREFIX for the
		/// leading object name. UnCheckHint also compares PREFIX's value 2 with the list count.
		/// </summary>
		private const int COLUMN = 1;
		private const int COMMA = 0;
		/// <summary>
		/// Snippet literal declaration, filled with the parameter name as ID, a tooltip and a
		/// default value.
		/// </summary>
		private const string LITERAL = "<Literal><ID>{0}</ID><ToolTip>{1}</ToolTip><Default>{2}</Default></Literal>";
		private const int PREFIX = 2;

		public ExecuteHintProcessor(HintCollection hintCollection, string indentString)
			: base(hintCollection, indentString)
		{ }

		public override bool CheckHint(IHint hint)
		{
			//Allowed when false or parent == parent
			if (!AllowCheckedHint(hint))
			{
				return false;
			}

			if (hint == null || hint.HintType != HintType.Parameter)
			{
				return false;
			}

			string parameterName = hint.DisplayName;

			string textForInsert;
			Location newLocation;
			bool deletePartialName = false;

			// On the first tick, the object name and the first parameter line are inserted
			// together in place of the partial name. For parameter @a, the list becomes a PREFIX
			// item with the name and a COLUMN item with a line break, the indent, four spaces and
			// @a.
			if (CheckedHints.Count == 0)
			{
				m_parentHint = hint.Parent;
				deletePartialName = true;
				textForInsert = string.Format(CultureInfo.InvariantCulture, "{0}", GenerateObjectName(m_parentHint as ObjectHint));
				CheckedHints.AddLast(new HintItem(textForInsert, null, PREFIX));
				string part = string.Format(CultureInfo.InvariantCulture, "\r\n{1}    {0}", parameterName, Indent);
				textForInsert = string.Format(CultureInfo.InvariantCulture, "{0}{1}", textForInsert, part);
				CheckedHints.AddLast(new HintItem(part, hint, COLUMN));
				newLocation = new Location(HintCollection.HintLocation);
			}
			else
			{
				// On later ticks, the insert point is found by replaying every stored text from
				// the hint location, which lands at the end of everything inserted so far.
				newLocation = new Location(HintCollection.HintLocation);
				char chrTemp = '\0';
				foreach (HintItem hintItem in CheckedHints)
				{
					var text = hintItem.Text;
					for (int i = 0; i < text.Length; i++)
					{
						var textSymbol = text[i];
						newLocation.ProcessSymbol(textSymbol, ref chrTemp);
					}
				}
				string part = string.Format(CultureInfo.InvariantCulture, " \r\n{1}    {0}", parameterName, Indent);
				textForInsert = string.Format(CultureInfo.InvariantCulture, ",{0}", part);
				// The comma and the line are stored as separate items, so unchecking can remove
				// the comma on either side of a line.
				CheckedHints.AddLast(new HintItem(",", null, COMMA));
				CheckedHints.AddLast(new HintItem(part, hint, COLUMN));
			}

			if (deletePartialName)
			{
				DeletePartialName();
			}

			HintCollection.InsertTextRange(newLocation, textForInsert);
			return true;
		}

		/// <summary>
		/// Requires a parameter hint whose parent matches m_parentHint, or any parent when none is
		/// pinned yet.
		/// </summary>
		private bool AllowCheckedHint(IHint hint)
		{
			return hint != null && hint.HintType == HintType.Parameter && (m_parentHint == null || m_parentHint.Id == hint.Parent.Id);
		}

		public override ProcessHintResult ProcessHint(IHint hint, char typedCharacter)
		{
			// Only procedures, scalar functions and table-valued functions are handled; any other
			// hint type returns NotProcessed.
			if (hint.HintType != HintType.Procedure && hint.HintType != HintType.ScalarFunction && hint.HintType != HintType.TableValuedFunction)
			{
				return ProcessHintResult.NotProcessed;
			}

			// A ScriptObjectHint always has its parameters expanded. An ObjectHint has them
			// expanded only when InsertProcedureParametersAutomatically is on.
			ScriptObjectHint scriptObjectHint = hint as ScriptObjectHint;

			if (scriptObjectHint != null)
			{
				// Parameters are loaded on demand from a scripting data source before they are
				// read.
				LoadDataSourceParameters(scriptObjectHint.DataSource);
				if (HintCollection.CanInsertSnippet)
				{
					ProcessHintForSnippet(scriptObjectHint);
				}
				else
				{
					SimpleProcessHint(scriptObjectHint);
				}
				return ProcessHintResult.Processed;
			}

			ObjectHint objectHint = hint as ObjectHint;

			if (objectHint != null)
			{
				if (!ProcessInsertObjectHint(objectHint))
				{
					return ProcessHintResult.NotProcessed;
				}
				return ProcessHintResult.Processed;
			}

			return ProcessHintResult.NotProcessed;
		}

		private static void LoadDataSourceParameters(HintDataSource dataSource)
		{
			ScriptingHintDataSource scriptingHintDataSource = dataSource as ScriptingHintDataSource;
			if (scriptingHintDataSource != null)
			{
				ReloadOnDemandHelper.LoadParameters(scriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
			}
		}

		/// <summary>
		/// Declares one placeholder per SqlParameter, with its definition in the tooltip and its
		/// default, or NULL, as the placeholder value. The body gets 'name = $name$' lines, with
		/// OUTPUT added for output parameters. Entries that are not SqlParameter are skipped.
		/// </summary>
		private void ProcessHintForSnippet(ObjectHint objectHint, ISqlCommentedObject table)
		{
			var parameters = new StringBuilder();
			var values = new StringBuilder();

			values.AppendLine(GenerateObjectName(objectHint));
			bool needComma = false;
			for (int i = 0; i < table.Parameters.Count; i++)
			{
				var parameter = table.Parameters[i] as SqlParameter;
				if (parameter != null)
				{
					if (needComma)
					{
						values.AppendLine(",");
					}

					string tooltip = string.Format(CultureInfo.InvariantCulture, AutocompleteResource.PARAMETER_TOOLTIP, parameter.ParameterDefinition);
					parameters.AppendFormat(CultureInfo.InvariantCulture, LITERAL, parameter.Name, tooltip, parameter.DefaultValue == null ? "NULL" : parameter.DefaultValue);
					values.AppendFormat(CultureInfo.InvariantCulture, parameter.IsOutput ? "\t{0} = ${0}$ OUTPUT" : "\t{0} = ${0}$", parameter.Name);
					needComma = true;
				}
			}

			// When no parameter line was written and the scripting source has not finished
			// loading, a comment line saying the parameters are not loaded is added.
			if (!needComma)
			{
				var scriptingHintDataSource = objectHint.DataSource as ScriptingHintDataSource;
				if (scriptingHintDataSource != null && !scriptingHintDataSource.ScriptingLoadingComplete)
				{
					values.AppendFormat(CultureInfo.InvariantCulture, "\t-- {0}", AutocompleteResource.PARAMETERS_ARE_NOT_LOADED);
				}
			}

			// The snippet template receives the display name three times, then the literal
			// declarations, the call body and a fixed string.
			var textForInsert = string.Format(CultureInfo.InvariantCulture, AutocompleteResource.SnippetTemplate, 
				objectHint.DisplayName, objectHint.DisplayName, objectHint.DisplayName,
				parameters, values, "SelsaRen");

			DeletePartialName();
			HintCollection.InsertSnippet(HintCollection.HintLocation, textForInsert);

		}

		/// <summary>
		/// The script-object variant lists every parameter, uses the parameter name as the tooltip
		/// and NULL as the default, and adds neither OUTPUT nor the not-loaded note.
		/// </summary>
		private void ProcessHintForSnippet(ScriptObjectHint hint)
		{
			var parameters = new StringBuilder();
			var values = new StringBuilder();

			values.AppendLine(GenerateObjectName(hint));
			bool needComma = false;
			for (int i = 0; i < hint.ScriptObject.Parameters.Count; i++)
			{
				BaseColumn parameter = hint.ScriptObject.Parameters[i];
				
				if (needComma)
				{
					values.AppendLine(",");
				}

				string tooltip = string.Format(CultureInfo.InvariantCulture, AutocompleteResource.PARAMETER_TOOLTIP, parameter.Name);
				parameters.AppendFormat(CultureInfo.InvariantCulture, LITERAL, parameter.Name, tooltip, "NULL");
				values.AppendFormat(CultureInfo.InvariantCulture, "\t{0} = ${0}$", parameter.Name);
				needComma = true;
				
			}

			var textForInsert = string.Format(CultureInfo.InvariantCulture, AutocompleteResource.SnippetTemplate,
				hint.DisplayName, hint.DisplayName, hint.DisplayName,
				parameters, values, "SelsaRen");

			DeletePartialName();
			HintCollection.InsertSnippet(HintCollection.HintLocation, textForInsert);
		}

		/// <summary>
		/// Returns false only when the object is not an ISqlCommentedObject; ProcessHint then
		/// reports NotProcessed, and the partial name is not deleted.
		/// </summary>
		private bool ProcessInsertObjectHint(ObjectHint objectHint)
		{
			ISqlCommentedObject table = objectHint.Object as ISqlCommentedObject;
			if (table == null)
			{
				return false;
			}

			if (HintCollection.Autocomplete.Options.InsertProcedureParametersAutomatically)
			{
				LoadDataSourceParameters(objectHint.DataSource);
				if (HintCollection.CanInsertSnippet)
				{
					ProcessHintForSnippet(objectHint, table);
				}
				else
				{
					SimpleProcessHint(objectHint, table);
				}
			}
			else
			{
				// With parameter insertion off, only the generated name replaces the partial name.
				DeletePartialName();
				string textForInsert = GenerateObjectName(objectHint);
				HintCollection.InsertTextRange(HintCollection.HintLocation, textForInsert);
			}

			return true;
		}

		private void SimpleProcessHint(ObjectHint hint, ISqlCommentedObject table)
		{
			var values = new System.Text.StringBuilder();
			values.AppendLine(GenerateObjectName(hint));
			bool needComma = false;
			for (int i = 0; i < table.Parameters.Count; i++)
			{
				var parameter = table.Parameters[i] as SqlParameter;
				if (parameter != null)
				{
					if (needComma)
					{
						values.AppendLine(",");
					}
					values.AppendFormat(CultureInfo.InvariantCulture, 
						parameter.IsOutput? "\t{0} = {1} OUTPUT" : "\t{0} = {1}", 
						parameter.Name, parameter.DefaultValue == null ? "NULL" : parameter.DefaultValue);
					needComma = true;
				}
			}

			if (!needComma)
			{
				var scriptingHintDataSource = hint.DataSource as ScriptingHintDataSource;
				if (scriptingHintDataSource != null && !scriptingHintDataSource.ScriptingLoadingComplete)
				{
					values.AppendFormat(CultureInfo.InvariantCulture, "\t-- {0}", AutocompleteResource.PARAMETERS_ARE_NOT_LOADED);
				}
			}

			DeletePartialName();
			HintCollection.InsertTextRange(HintCollection.HintLocation, values.ToString());
		}

		/// <summary>
		/// Plain-text variant for script objects: every parameter is written as 'name = NULL', with
		/// no OUTPUT marking.
		/// </summary>
		private void SimpleProcessHint(ScriptObjectHint hint)
		{
			var values = new System.Text.StringBuilder();
			values.AppendLine(GenerateObjectName(hint));
			bool needComma = false;
			for (int i = 0; i < hint.ScriptObject.Parameters.Count; i++)
			{
				BaseColumn parameter = hint.ScriptObject.Parameters[i];
				
				if (needComma)
				{
					values.AppendLine(",");
				}
				values.AppendFormat(CultureInfo.InvariantCulture,
					"\t{0} = NULL", parameter.Name);
				needComma = true;
			}

			if (!needComma)
			{
				var scriptingHintDataSource = hint.DataSource as ScriptingHintDataSource;
				if (scriptingHintDataSource != null && !scriptingHintDataSource.ScriptingLoadingComplete)
				{
					values.AppendFormat(CultureInfo.InvariantCulture, "\t-- {0}", AutocompleteResource.PARAMETERS_ARE_NOT_LOADED);
				}
			}

			DeletePartialName();
			HintCollection.InsertTextRange(HintCollection.HintLocation, values.ToString());
		}

		public override bool UnCheckHint(IHint hint)
		{
			//Allowed when false or parent == parent
			if (!AllowCheckedHint(hint))
			{
				return false;
			}

			LinkedListNode<HintItem> itemToDelete;

			// Finds the node holding this exact hint instance by reference; false is returned if
			// it was never checked.
			for (itemToDelete = CheckedHints.First; itemToDelete != null; itemToDelete = itemToDelete.Next)
			{
				if (itemToDelete.Value.Hint == hint)
				{
					break;
				}
			}

			if (itemToDelete == null)
			{
				return false;
			}

			// start and itemToDelete2 bound the nodes to remove; by default both are the parameter
			// line alone.
			LinkedListNode<HintItem> itemToDelete2 = itemToDelete;

			LinkedListNode<HintItem> start = itemToDelete;

			// The three cases follow the list [PREFIX, COLUMN a, COMMA, COLUMN b]. Unchecking a
			// removes a with the comma after it. Unchecking b, the last line, removes it with the
			// comma before it. Unchecking the only line, when the list holds just two items,
			// removes the prefix too.
			if (itemToDelete.Next != null && itemToDelete.Next.Value.Type == COMMA)
			{
				itemToDelete2 = itemToDelete.Next;
			}
			else if (itemToDelete.Previous != null && itemToDelete.Previous.Value.Type == PREFIX
				&& CheckedHints.Count == PREFIX)
			{
				start = itemToDelete.Previous;
			}
			else if (itemToDelete.Next == null && itemToDelete.Previous != null
				&& itemToDelete.Previous.Value.Type == COMMA)
			{
				start = itemToDelete.Previous;
			}

			// The deleted range starts where replaying every item before start from the hint
			// location ends. It extends over start's text and, when different, itemToDelete2's
			// text, which in each case is the node right after start.
			Location deleteFromLocation = new Location(HintCollection.HintLocation);

			char chrTemp = '\0';

			for (itemToDelete = CheckedHints.First; itemToDelete != null; itemToDelete = itemToDelete.Next)
			{
				if (itemToDelete == start)
				{
					break;
				}

				deleteFromLocation.ProcessText(itemToDelete.Value.Text, ref chrTemp);

			}

			Location deleteToLocation = new Location(deleteFromLocation);
			deleteToLocation.ProcessText(start.Value.Text, ref chrTemp);

			CheckedHints.Remove(start);

			if (start != itemToDelete2)
			{
				deleteToLocation.ProcessText(itemToDelete2.Value.Text, ref chrTemp);
				CheckedHints.Remove(itemToDelete2);
			}

			if (CheckedHints == null)
			{
				m_parentHint = null;
			}

			// Clearing the pinned parent lets parameters of another object be checked next.
			if (CheckedHints != null && CheckedHints.Count == 0)
			{
				m_parentHint = null;
			}

			HintCollection.DeleteTextRange(deleteFromLocation, deleteToLocation);
			return true;
		}
	}
}
