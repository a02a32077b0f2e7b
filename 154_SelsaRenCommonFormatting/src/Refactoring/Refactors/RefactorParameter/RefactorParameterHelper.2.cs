/*
 * Applies a changed parameter signature to a routine and to the objects that depend on it. The
 * helper keeps the routine being changed, found through GetSynchronizeSqlObject and registered
 * with OrderHelper, together with the target Signature. It then drives several separate passes:
 * rewriting the routine's own bodies, rewriting a dependent's body, rebuilding the scripted
 * parameter collection, renumbering or dropping parameter extended properties, and rewriting table
 * computed columns and check and default constraints. Each text pass parses a script with the
 * shared Parser and runs a RefactorEntryList of keyed refactors over the token tree. The new text
 * is written back only when the context reports a modification. Warnings collected on the
 * signature are moved into RefactorMessages at the end of most passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using Parameter = SelsaRen.Common.Refactoring.Types.Parameter;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
	using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;


	internal class RefactorParameterHelper : RefactorTextObjectHelper
	{

		/// <summary>
		/// The routine whose signature changes; it is null when the synchronized object is not a
		/// SqlCommentedObject, a case that ChangeSignatureForScripting checks for.
		/// </summary>
		private readonly SqlCommentedObject m_parent;
		private readonly Signature m_signature;


		internal RefactorParameterHelper(SqlObject obj, Signature signature, MetadataHelper metadataHelper,
			IProgressInfo progressInfo, FormattingLogger logger, RefactorOutputOptions outputOptions)
			: base(metadataHelper, progressInfo, logger, outputOptions)
		{

			// Works on the object returned by GetSynchronizeSqlObject rather than on obj itself,
			// and registers that object with OrderHelper under its object name.
			m_parent = GetSynchronizeSqlObject(obj) as SqlCommentedObject;
			OrderHelper.AddParent(ObjectName.GetObjectName(m_parent), m_parent, true, null);

			m_signature = signature;
		}


		internal SqlCommentedObject Parent
		{
			get { return m_parent; }
		}


		/// <summary>
		/// Only the parent routine is reported as processed, even when ChangeSignature or
		/// ProcessInExpressions rewrite other objects.
		/// </summary>
		internal override ISqlObject[] ProcessedObjects
		{
			get
			{
				return new ISqlObject[] { m_parent };
			}
		}


		/// <summary>
		/// Callback handed to RenameExPropertyRefactor in GetRefactorList. For each renamed
		/// parameter that already existed, it requires the level-0 schema, the level-1 class and
		/// name and the level-2 class and name to match the original parameter and its parent
		/// before it renames the level-2 name token. Returns true if any token was renamed.
		/// </summary>
		private bool ChangeSignatureRenameExtendedProperty(
			Token level0Type,
			Token level0Name,
			Token level1Type,
			Token level1Name,
			Token level2Type,
			Token level2Name)
		{

			bool modifiedScript = false;

			foreach (Parameter renamedParameter in m_signature.Parameters)
			{
				if (renamedParameter.OriginalParameter != null
					&& renamedParameter.IsRenamed
					&& IsValidExPropertySchema(level0Type, level0Name, renamedParameter.OriginalParameter.Parent)
					&& CheckExPropertyLevelValue(level1Type, renamedParameter.OriginalParameter.Parent.ObjectClassName)
					&& CheckExPropertyLevelValue(level1Name, renamedParameter.OriginalParameter.Parent.Name)
					&& CheckExPropertyLevelValue(level2Type, renamedParameter.OriginalParameter.ObjectClassName)
					&& CheckExPropertyLevelValue(level2Name, renamedParameter.OriginalParameter.Name))
				{
					RenameToken(level2Name, renamedParameter.Name);
					modifiedScript = true;
				}
			}

			return modifiedScript;
		}


		//alter bodies functions & procedures
		internal void ChangeSignature(SqlCommentedObject obj, Parser parser, RefactorEntryList refactors)
		{
			// Rewrites a dependent object's body through the general text-object pipeline, with a
			// context generator built for this signature and object.
			ProcessTextObject(obj, refactors, new ChangeSignatureContextGenerator(MetadataHelper, m_signature, this, obj), parser);

			AddSignatureWarnings();
		}


		/// <summary>
		/// Rewrites every body of the routine itself. Each body is parsed on its own, and a failed
		/// parse returns at once, skipping the remaining bodies and the final warning transfer.
		/// </summary>
		internal void ChangeSignatureForParent(SqlCommentedObject obj)
		{
			if (!CheckTextObjectHasBody(obj))
				return;

			foreach (SqlBody sqlBody in obj.Bodies)
			{
				Parser.Run(sqlBody.Body, DataSource.String);
				if (Parser.RootToken == null)
					return;

				RefactorEntryList refactors = new RefactorEntryList();
				Int32 index = 1957;
				// The same header-rename instance is registered under two keys, and likewise the
				// parameter-list refactor below, so one instance handles both kinds of entry.
				RenameParameterFunctionHeader renameRefactor = new RenameParameterFunctionHeader(Logger);
				refactors.Add(new RefactorEntry(index, renameRefactor));
				index = 1974;
				refactors.Add(new RefactorEntry(index, renameRefactor));

				index = 1570;
				refactors.Add(new RefactorEntry(index, new RenameParameterUsagesInParentBody(Logger)));

				ChangeParametersListRefactor changeParameterTypeRefactor = new ChangeParametersListRefactor(Logger);

				index = 2476;
				refactors.Add(new RefactorEntry(index, changeParameterTypeRefactor));

				index = 2205;
				refactors.Add(new RefactorEntry(index, changeParameterTypeRefactor));

				RefactorContext localRefactorContext = new RefactorContext()
				{
					MetadataHelper = MetadataHelper
				};

				// The ChangeSignatureAction fills UsedParameters, UsedChangeTypeParameters and
				// DeclaredParameters while the refactors run, and the warnings below are built
				// from those collections.
				RefactorParameterContext globalRefactorContext = new RefactorParameterContext(new ChangeSignatureAction(MetadataHelper, m_signature), this, obj);

				InternalProcessTextObject(Parser.RootToken, refactors, localRefactorContext, globalRefactorContext);

				ChangeSignatureAction localDefinedAction = globalRefactorContext.ParameterAction as ChangeSignatureAction;
				if (localDefinedAction != null)
				{
					// Emits one warning per entry, naming the parameter, the routine and its class
					// name in lower case.
					foreach (string str in localDefinedAction.UsedParameters.Keys)
					{
						AddWarning(
							Resource.WARNINGREMOVEUSAGEPARAMETER,
							obj,
							str, obj.Name, obj.ObjectClassName.ToLowerInvariant());
					}

					StringBuilder builder = new StringBuilder();
					// Joins all names into a single warning, so two entries give text such as "@a,
					// @b".
					foreach (string str in localDefinedAction.UsedChangeTypeParameters.Keys)
					{
						if (builder.Length > 0)
							builder.Append(", ");

						builder.Append(str);
					}

					if (builder.Length > 0)
					{
						AddWarning(
							Resource.WARNINGMODIFYDECLAREMANUALLY,
							obj,
							builder.ToString(), obj.Name, obj.ObjectClassName.ToLowerInvariant());
					}

					if (localDefinedAction.DeclaredParameters.Count > 0)
					{
						StringBuilder builder2 = new StringBuilder();
						// Keys are joined with "," and no space, and this message is formatted
						// here with the invariant culture rather than through AddWarning's
						// arguments.
						foreach (KeyValuePair<string, Parameter> pair in localDefinedAction.DeclaredParameters)
						{
							if (builder2.Length > 0)
								builder2.Append(",");

							builder2.Append(pair.Key);
						}

						AddWarning(String.Format(CultureInfo.InvariantCulture, Resource.
							WARNINGRENAMEDECLAREPARAMETER, builder2), obj);
					}
				}

				// The body is replaced, rebuilt from the token tree via TextWithGarbage, only when
				// a refactor set Modified; otherwise the original text stays.
				if (globalRefactorContext.Modified)
				{
					sqlBody.Body = Parser.RootToken.TextWithGarbage;
				}
			}

			AddSignatureWarnings();
		}


		/// <summary>
		/// Rebuilds m_parent.Parameters in signature order. All current parameters are removed and
		/// kept by name. Each signature entry then reuses its original SqlParameter, renamed if
		/// needed, or creates a new one for an AddedParameter. Entries that yield neither are not
		/// added back. Example: signature [b (original), x (added), a (original)] gives b ColumnId
		/// 1, x 2, a 3.
		/// </summary>
		internal void ChangeSignatureForScripting()
		{
			if (m_parent != null)
			{
				// Parameters are keyed by name, so a repeated name would make Add throw before any
				// parameter is removed.
				SortedDictionary<string, SqlParameter> parameters = new SortedDictionary<string, SqlParameter>();
				foreach (SqlParameter parameter in m_parent.Parameters)
				{
					parameters.Add(parameter.Name, parameter);
				}

				foreach (KeyValuePair<string, SqlParameter> item in parameters)
				{
					m_parent.RemoveParameter(item.Value);
				}

				int index = 1; 

				foreach (Parameter parameter in m_signature.Parameters)
				{
					SqlParameter newParameter = null;
					if (parameter.OriginalParameter != null)
					{
						// When OriginalName is not found, newParameter stays null and the entry is
						// skipped.
						parameters.TryGetValue(parameter.OriginalName, out newParameter);
						if (newParameter != null && parameter.IsRenamed)
						{
							newParameter.Name = parameter.Name;
						}
					}
					else
					{
						AddedParameter addedParameter = parameter as AddedParameter;
						if (addedParameter != null)
						{
							newParameter = CreateParameter(m_parent);
							newParameter.Name = addedParameter.Name;
							newParameter.NativeTypeName = addedParameter.ParameterType;
							newParameter.Formater = m_parent.Formater;
						}
					}

					if (newParameter != null)
					{
						// ColumnId counts only parameters that are actually added, starting at 1.
						newParameter.ColumnId = index;
						m_parent.AddParameter(newParameter);
						index++;
					}
				}
			}
		}


		/// <summary>
		/// Extended properties are updated on the routine and on each of its current parameters.
		/// </summary>
		internal void ChangeSignatureInExtendedProperties()
		{
			ChangeSignatureInExtendedProperties(m_parent.ExProperties);
			foreach (SqlParameter parameter in m_parent.Parameters)
			{
				ChangeSignatureInExtendedProperties(parameter.ExProperties);
			}
        }


        /// <summary>
        /// Handles properties whose Level2Type is PARAMETER, in any case. A property whose MinorId
        /// belongs to a deleted parameter is queued for removal. Otherwise the signature entry with
        /// OriginalIndex + 1 equal to MinorId is found, MinorId becomes that entry's 1-based
        /// position, and Level2Name is updated if the parameter was renamed. Example: MinorId 3,
        /// whose parameter now comes first, becomes 1.
        /// </summary>
        private void ChangeSignatureInExtendedProperties(SubObjectsCollection exProperties)
		{
			List<SqlExProperty> exPropertiesForRemoving = new List<SqlExProperty>();
			foreach (SqlExProperty item in exProperties)
			{
				string str = item.Level2Type as string;
				if (str != null && str.ToUpperInvariant() == "PARAMETER")
				{
					if (m_signature.IsDeletedParameter(item.MinorId))
					{
						exPropertiesForRemoving.Add(item);
					}
					else
					{
						// newIndex counts every signature entry before the match, including added
						// parameters.
						int newIndex = 1;
						foreach (Parameter parameter in m_signature.Parameters)
						{
							if (parameter.OriginalParameter != null && parameter.OriginalIndex + 1 == item.MinorId)
							{
								if (parameter.IsRenamed)
								{
									item.Level2Name = parameter.Name;
								}

								item.MinorId = newIndex;
								break;
							}
							newIndex++;
						}
					}
				}
			}

			// Removal happens after the loop, so the collection is not changed while it is being
			// enumerated.
			foreach (SqlExProperty item in exPropertiesForRemoving)
			{
				m_parent.ExProperties.Remove(item.Key);
			}
		}


		/// <summary>
		/// Rewrites parameter references in a table's computed columns, check constraints and
		/// default constraints, all sharing one schema-binding context. The table is registered
		/// with OrderHelper only when it has at least one of these to process.
		/// </summary>
		internal void ProcessInExpressions(SqlTable table)
		{
			RefactorParameterContext globalRefactorContext = new RefactorParameterContext(new ChangeSignatureAction(MetadataHelper, m_signature), this, table);
			globalRefactorContext.IsSchemaBinding = true;

			if (table.HasComputedColumns || table.Checks.Count > 0 || table.Defaults.Count > 0)
				OrderHelper.AddParent(ObjectName.GetObjectName(table), table);

			if (table.HasComputedColumns)
			{
				ProcessComputedColumnsOfTable(table, globalRefactorContext);
			}

			if (table.Checks.Count > 0)
			{
				foreach (SqlColumnConstraint item in table.Checks)
				{
					ProcessConstraintOfTable(item, globalRefactorContext);
				}
			}

			if (table.Defaults.Count > 0)
			{
				foreach (SqlColumnConstraint item in table.Defaults)
				{
					ProcessConstraintOfTable(item, globalRefactorContext);
				}
			}

			AddSignatureWarnings();
		}


		/// <summary>
		/// Warnings move only when AddToDoInText is set; clearing them stops a later pass from
		/// adding the same warnings again. When the flag is off they stay on the signature.
		/// </summary>
		private void AddSignatureWarnings()
		{
			if (AddToDoInText && m_signature != null)
			{
				RefactorMessages.AddRange(m_signature.Warnings);
				m_signature.Warnings.Clear();
			}
		}


		/// <summary>
		/// Scripts the whole table body and collects rewritten computed-column definitions in
		/// ColumnsDefinition, mapping column name to text. The table is marked modified in
		/// OrderHelper only if at least one column's text actually changed.
		/// </summary>
		private void ProcessComputedColumnsOfTable(SqlTable table, RefactorParameterContext globalRefactorContext)
		{
			string tableBody = table.ScriptTableBody();

			RefactorEntryList refactors = new RefactorEntryList();
			Int32 index = 1895;
			ProcessParametersInComputedColumns processComputedColumnRefactor = new ProcessParametersInComputedColumns(Logger);
			refactors.Add(new RefactorEntry(index, processComputedColumnRefactor));

			RefactorParameterInComputedColumnsContext refactorContext = new RefactorParameterInComputedColumnsContext()
			{
				MetadataHelper = MetadataHelper
			};

			// The global context is shared by the computed-column pass and every constraint of the
			// table, so Modified is reset to keep an earlier result from counting here.
			globalRefactorContext.Modified = false;

			if (RefactorScript(tableBody, refactors, refactorContext, globalRefactorContext))
			{
				if (refactorContext.ColumnsDefinition.Count > 0)
				{
					bool modifiedScript = false;
					foreach (KeyValuePair<string, string> pair in refactorContext.ColumnsDefinition)
					{
						modifiedScript |= UpdateDefinitionOfComputedColumn(table, pair.Key, pair.Value);
					}

					if (modifiedScript)
					{
						OrderHelper.SetModified(ObjectName.GetObjectName(table), true);
					}
				}
			}
		}


		/// <summary>
		/// Updates the first computed column whose name matches under MetadataHelper.EqualsString
		/// and whose text differs by ordinal comparison. Identical text returns false, so the table
		/// is not marked as changed.
		/// </summary>
		private bool UpdateDefinitionOfComputedColumn(ITabledObject table, string columnName, string definition)
		{
			foreach (SqlColumn column in table.Columns)
			{
				if (column.IsComputed && MetadataHelper.EqualsString(column.Name, columnName) && !String.Equals(column.ComputedText, definition, StringComparison.Ordinal))
				{
					column.ComputedText = definition;
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// A constraint that cannot be scripted is skipped. Check and default constraints get
		/// different refactors, and Body is replaced only when the script was modified and
		/// Expression is non-empty.
		/// </summary>
		private void ProcessConstraintOfTable(SqlColumnConstraint constraint, RefactorParameterContext globalRefactorContext)
		{
			string tableConstraint;
			if (!constraint.ScriptCreate(out tableConstraint))
				return;

			RefactorEntryList refactors = new RefactorEntryList();

			if (constraint is SqlCheckConstraint)
			{
				Int32 index = 1907;
				ProcessParametersInConstraintExpression processCheckConstraintRefactor = new ProcessParametersInConstraintExpression(Logger);
				refactors.Add(new RefactorEntry(index, processCheckConstraintRefactor));
			}

			if (constraint is SqlDefaultConstraint)
			{
				Int32 index = 2651;
				ProcessParametersInDefaultExpression processDefaultConstraintRefactor = new ProcessParametersInDefaultExpression(Logger);
				refactors.Add(new RefactorEntry(index, processDefaultConstraintRefactor));
			}

			RefactorParameterInConstraintExpressionContext refactorContext = new RefactorParameterInConstraintExpressionContext()
			{
				MetadataHelper = MetadataHelper
			};

			globalRefactorContext.Modified = false;

			if (RefactorScript(tableConstraint, refactors, refactorContext, globalRefactorContext))
			{
				if (!string.IsNullOrEmpty(refactorContext.Expression))
				{
					constraint.Body = refactorContext.Expression;
				}
			}
		}


		/// <summary>
		/// Shared parse-and-run step. It returns false when parsing fails or no refactor set
		/// Modified, and each call replaces the shared Parser's RootToken.
		/// </summary>
		private bool RefactorScript(string script, RefactorEntryList refactors, RefactorContext localContext, RefactorParameterContext globalRefactorContext)
		{
			Parser.Run(script, DataSource.String);
			if (Parser.RootToken == null)
				return false;

			InternalProcessTextObject(Parser.RootToken, refactors, localContext, globalRefactorContext);

			if (globalRefactorContext.Modified)
				return true;

			return false;
		}


		/// <summary>
		/// Extends the base list with the parameter-list refactor under two keys and an
		/// extended-property rename that uses ChangeSignatureRenameExtendedProperty as its
		/// callback.
		/// </summary>
		internal override RefactorEntryList GetRefactorList()
		{
			RefactorEntryList refactors = base.GetRefactorList();

			ChangeParametersListRefactor changeParameterTypeRefactor = new ChangeParametersListRefactor(Logger);
			var index = 2476;
			refactors.Add(new RefactorEntry(index, changeParameterTypeRefactor));

			index = 2205;
			refactors.Add(new RefactorEntry(index, changeParameterTypeRefactor));

			index = 2205;
			refactors.Add(new RefactorEntry(
				index,
				new RenameExPropertyRefactor(
				Logger,
				ChangeSignatureRenameExtendedProperty)));

			return refactors;
		}

	}
}
