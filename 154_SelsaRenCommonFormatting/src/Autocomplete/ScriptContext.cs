/*
 * Holds the cursors, databases, labels, script objects and variables declared in one GO block,
 * each in a list kept sorted by location. Contexts can be merged with AddNew, copied with Clone,
 * and kept in step with text edits through UpdateLocations.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete
{
	internal class ScriptContext
	{
		internal ScriptContext(GoBlock block)
		{
			if (block == null)
			{
				// With no block given, the context spans from location (0,0,0) to int.MaxValue in
				// every coordinate, so it covers the whole text.
				this.Block = new GoBlock(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue));
			}
			else
			{
				this.Block = block;
			}
		}

		internal DeclarationList<Declaration> Cursors { get; } = new DeclarationList<Declaration>();

		internal DeclarationList<Declaration> Databases { get; } = new DeclarationList<Declaration>();

		internal GoBlock Block { get; }

		internal DeclarationList<Declaration> Labels { get; } = new DeclarationList<Declaration>();

		internal DeclarationList<ScriptObject> Objects { get; } = new DeclarationList<ScriptObject>();

		internal DeclarationList<Variable> Variables { get; } = new DeclarationList<Variable>();

		/// <summary>
		/// Items go in through DeclarationList.Add, so each list stays sorted by location; the same
		/// declaration objects end up in both contexts.
		/// </summary>
		internal virtual void AddNew(ScriptContext context)
		{
			this.Labels.AddRange(context.Labels);
			this.Variables.AddRange(context.Variables);
			this.Cursors.AddRange(context.Cursors);
			this.Databases.AddRange(context.Databases);
			this.Objects.AddRange(context.Objects);
		}

		/// <summary>
		/// Labels are kept; only variables, cursors, databases and objects are emptied.
		/// </summary>
		internal virtual void Clear()
		{
			this.Variables.Clear();
			this.Cursors.Clear();
			this.Databases.Clear();
			this.Objects.Clear();
		}

		/// <summary>
		/// Cursors, databases, labels and variables are rebuilt as new declaration objects with the
		/// same name and location, so later edits to the clone's lists leave this context's lists
		/// unchanged.
		/// </summary>
		internal ScriptContext Clone()
		{
			ScriptContext clone = new ScriptContext(this.Block);

			foreach (Declaration item in this.Cursors)
			{
				clone.Cursors.Add(new Declaration(item.Name, item.Location));
			}

			foreach (Declaration item in this.Databases)
			{
				clone.Databases.Add(new Declaration(item.Name, item.Location));
			}

			foreach (Declaration item in this.Labels)
			{
				clone.Labels.Add(new Declaration(item.Name, item.Location));
			}

			foreach (Variable item in this.Variables)
			{
				
				Variable variable;

				// Table variables need their own branch so that each column is rebuilt with its
				// name, identity flag and type.
				if (item is TableVariable tableVariable)
				{
					TableVariable newVariable = new TableVariable(item.Name, item.Location);
					variable = newVariable;

					foreach (TableVariableColumn column in tableVariable.Columns)
					{
						TableVariableColumn newColumn = new TableVariableColumn(column.Name, column.IsIdentity);
						newColumn.Type = column.Type;
						newVariable.Columns.Add(newColumn);
					}
				}
				else
				{
					variable = new Variable(item.Name, item.Type, item.Location);
				}

				clone.Variables.Add(variable);
			}

			return clone;
		}

		/// <summary>
		/// Each list drops declarations inside a removed range and shifts the rest by the edit.
		/// </summary>
		internal virtual void UpdateLocations(TextRange range, Location beginUpdate, Location endUpdate)
		{
			this.Variables.UpdateLocations(range);
			this.Labels.UpdateLocations(range);
			this.Cursors.UpdateLocations(range);
			this.Databases.UpdateLocations(range);
		}
	}
}
