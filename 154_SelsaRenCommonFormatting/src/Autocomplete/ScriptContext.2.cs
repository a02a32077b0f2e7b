namespace SelsaRen.Common.Formatting.Autocomplete
{
    using SelsaRen.Common.Formatting.Autocomplete.Types;
    using SyntaxHighlighting;

    /// <summary>
    /// Represent the script context
    /// </summary>
    internal class ScriptContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptContext"/> class.
        /// </summary>
        /// <param name="block">The block.</param>
        internal ScriptContext(GoBlock block)
        {
            // A null block yields a block spanning from (0,0,0) to int.MaxValue on every
            // coordinate, so this context is treated as covering the whole script.
            if (block == null)
            {
                m_block = new GoBlock(
                    new Location(0, 0, 0), 
                    new Location(int.MaxValue, int.MaxValue, int.MaxValue));
            }
            else
            {
                m_block = block;
            }
        }

        #region Variables

        /// <summary>
        /// Variables lists
        /// </summary>
        readonly DeclarationList<Variable> m_variables = new DeclarationList<Variable>();

        /// <summary>
        /// Gets the variables list.
        /// </summary>
        /// <value>
        /// The variables list.
        /// </value>
        internal DeclarationList<Variable> Variables
        {
            get { return m_variables; }
        }

        #endregion

        #region Labels

        /// <summary>
        /// Labels lists
        /// </summary>
        readonly DeclarationList<Declaration> m_labels = new DeclarationList<Declaration>();

        /// <summary>
        /// Gets the labels list.
        /// </summary>
        /// <value>
        /// The labels list.
        /// </value>
        internal DeclarationList<Declaration> Labels
        {
            get { return m_labels; }
        }

        #endregion

        #region Cursor

        /// <summary>
        /// Cursors lists
        /// </summary>
        readonly DeclarationList<Declaration> m_cursors = new DeclarationList<Declaration>();

        /// <summary>
        /// Gets the cursors lists.
        /// </summary>
        /// <value>
        /// The cursors.
        /// </value>
        internal DeclarationList<Declaration> Cursors
        {
            get { return m_cursors; }
        }

        #endregion

        /// <summary>
        /// Databases defined by USE operator
        /// </summary>
        readonly DeclarationList<Declaration> m_databases = new DeclarationList<Declaration>();

        /// <summary>
        /// Gets the databases.
        /// </summary>
        /// <value>
        /// The databases.
        /// </value>
        internal DeclarationList<Declaration> Databases
        {
            get { return m_databases; }
        }

        /// <summary>
        /// Go block of the current context.
        /// </summary>
        readonly GoBlock m_block;

        /// <summary>
        /// Gets the block.
        /// </summary>
        /// <value>
        /// The block.
        /// </value>
        internal GoBlock Block
        {
            get { return m_block; }
        }

        /// <summary>
        /// The returnable objects in this context
        /// </summary>
        readonly DeclarationList<ScriptObject> m_objects = new DeclarationList<ScriptObject>();

        /// <summary>
        /// Gets the objects.
        /// </summary>
        /// <value>
        /// The objects.
        /// </value>
        internal DeclarationList<ScriptObject> Objects
        {
            get { return m_objects; }
        }

        /// <summary>
        /// Updates the locations.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="beginUpdate">The begin update.</param>
        /// <param name="endUpdate">The end update.</param>
        internal virtual void UpdateLocations(TextRange range, Location beginUpdate, Location endUpdate)
        {
            // Only variables, labels, cursors and databases are shifted by the edited range;
            // objects keep their stored locations, and beginUpdate and endUpdate are not used
            // here.
            Variables.UpdateLocations(range);
            Labels.UpdateLocations(range);
            Cursors.UpdateLocations(range);
            Databases.UpdateLocations(range);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        internal virtual void Clear()
        {
            // Labels are not cleared here, so they survive a Clear while variables, cursors,
            // databases and objects are emptied.
            m_variables.Clear();

            m_cursors.Clear();

            m_databases.Clear();

			m_objects.Clear();
        }

        /// <summary>
        /// Adds the new.
        /// </summary>
        /// <param name="context">The context.</param>
        internal virtual void AddNew(ScriptContext context)
        {
	        // Items are appended from the other context, so calling this twice with the same
	        // context adds its declarations twice; the same object references end up in both
	        // lists.
	        m_labels.AddRange(context.m_labels);
			
            m_variables.AddRange(context.m_variables);

            m_cursors.AddRange(context.m_cursors);

            m_databases.AddRange(context.m_databases);

            // Objects are merged but not copied by Clone, so a cloned context starts with an empty
            // object list.
            Objects.AddRange(context.Objects);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        internal ScriptContext Clone()
        {
            // The clone shares the same GoBlock instance; only the declaration lists are copied
            // item by item.
            ScriptContext result = new ScriptContext(m_block);

            foreach (var cur in Cursors)
                result.m_cursors.Add(new Declaration(cur.Name, cur.Location));

            foreach (var db in Databases)
                result.m_databases.Add(new Declaration(db.Name, db.Location));

            foreach (var lab in Labels)
                result.m_labels.Add(new Declaration(lab.Name, lab.Location));

            // Table variables must be rebuilt as TableVariable with their columns, or the copy
            // would lose column names, types and identity flags used for completion.
            foreach (var var in Variables)
            {
                Variable newVar;
                var table = var as TableVariable;

                if (table != null)
                {
                    // The TableVariable is built from name and location only, so the variable's
                    // own Type is not carried over for table variables.
                    TableVariable tableVar = new TableVariable(var.Name, var.Location);
                    newVar = tableVar;

                    foreach (var column in table.Columns)
                    {
                        // Columns are recreated rather than reused, so edits to the clone's
                        // columns leave this context's columns unchanged.
                        TableVariableColumn newColumn = new TableVariableColumn(column.Name, column.IsIdentity) { Type = column.Type };
                        tableVar.Columns.Add(newColumn);
                    }
                }
                else
                    newVar = new Variable(var.Name, var.Type, var.Location);

                result.m_variables.Add(newVar);
            }

            return result;
        }
    }
}
