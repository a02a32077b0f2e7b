/*
 * Turns the constraint definitions of a table into data objects and stores them. Callers set the
 * table id, name, schema, column and constraint name on the loader before calling LoadObject.
 * While Suspended, LoadObject queues the root with a copy of that context; clearing Suspended
 * replays the queue in FIFO order, restoring each context in turn. GetDataObject walks the
 * ColumnDefinition child and hands each constraint kind to another loader configured with the same
 * context, then names the result with either the declared name or a generated one. LoadObject
 * marks check constraints not trusted when flagged, stores the object, and removes an index
 * constraint's keys if the store rejects it.
 */
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using NonterminalToken = SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;


namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class TableConstraintLoader : ColumnConstraintLoader
    {
        /// <summary>
        /// A snapshot of the loader's context taken when LoadObject is called while suspended, so
        /// later property changes don't alter queued constraints.
        /// </summary>
        private class Item
        {
            public NonterminalToken Root;
            public int TableId;
            public string TableName;
            public string SchemaName;
            public TableColumn Column;
            public string ConstraintName;
        }

        #region private filds

        /// <summary>
        /// False by default, so loads run immediately unless a caller suspends the loader.
        /// </summary>
        private bool suspended = false;

        /// <summary>
        /// The declared name for the next constraint; GetDataObject reads it and clears it at the
        /// end.
        /// </summary>
        private string constraintName;

        /// <summary>
        /// Applies to check constraints stored by LoadObject; it is reset to false only when the
        /// loader leaves suspended mode.
        /// </summary>
        private bool constraintNotTrusted = false;

        /// <summary>
        /// Deferred loads in arrival order; drained only by setting Suspended to false.
        /// </summary>
        private readonly Queue<Item> queue = new Queue<Item>();
        #endregion

        #region constructors

        public TableConstraintLoader(MetadataSource source)
            : base(source)
        { }

        #endregion

        #region public members
        public string ConstraintName
        {
            set { this.constraintName = value; }
            get { return this.constraintName; }
        }

        /// <summary>
        /// Gets or sets whether loading is deferred. Clearing it loads the queued constraints.
        /// </summary>
        public bool Suspended
        {
            get { return this.suspended; }

            set
            {
                // The field is updated before the replay, so the LoadObject calls below take the
                // immediate path instead of re-queuing.
                this.suspended = value;
                if (!this.suspended)
                {
                    // Setting false with an empty queue only resets the trust flag; setting true
                    // changes nothing else.
                    while (this.queue.Count > 0)
                    {
                        //restore the state when it was in suspended.
                        var item = this.queue.Dequeue();

                        this.TableId = item.TableId;
                        this.TableName = item.TableName;
                        this.SchemaName = item.SchemaName;
                        this.Column = item.Column;
                        this.constraintName = item.ConstraintName;

                        // Each replayed item runs with its own restored context; for example, two
                        // constraints queued for different columns are each built against their
                        // own column.
                        LoadObject(item.Root);

                        //reset the column to avoid this state to go and to alter columns that they shoudn't be
                        this.Column = null;
                    }

                    // Because the reset happens after the replay, a trust flag set while suspended
                    // applies to every constraint replayed here.
                    this.constraintNotTrusted = false;
                }
            }
        }

        internal bool ConstraintNotTrusted
        {
            get { return this.constraintNotTrusted; }
            set { this.constraintNotTrusted = value; }
        }
        #endregion

        #region public methods

        public override void LoadObject(NonterminalToken root)
        {
            if (this.Suspended)
            {
                // The context is copied by value into the item, except that Column still refers to
                // the same column object.
                Item item = new Item();

                item.Root = root;
                item.TableId = this.TableId;
                item.TableName = this.TableName;
                item.SchemaName = this.SchemaName;
                item.Column = this.Column;
                item.ConstraintName = this.constraintName;

                this.queue.Enqueue(item);
            }
            else
            {
                DataObject dataObject = GetDataObject(root);

                // Only objects implementing ICheckConstraint are marked, and the flag is only ever
                // set to true here, never cleared.
                if (this.constraintNotTrusted && dataObject as ICheckConstraint != null)
                {
                    (dataObject as ICheckConstraint).IsNotTrusted = this.constraintNotTrusted;
                }

                // When the store rejects the object and it is an IndexConstraint, the index keys
                // recorded under its parent table id and index id are removed from the store.
                if (!this.Source.DataObjectsStore.AddDataObject(dataObject))
                {
                    IndexConstraint indexConstraint = dataObject as IndexConstraint;
                    if (indexConstraint != null)
                    {
                        Source.DataObjectsStore.RemoveIndexKeys(indexConstraint.ParentTableId, indexConstraint.IndexId);
                    }
                }
            }
        }

        public override SelsaRen.Common.ScriptMetadata.Internal.Objects.DataObject GetDataObject(GrammarParser.Tokens.NonterminalToken root)
        {
            // Same guard as the derived loader: while suspended, an error is saved and null is
            // returned.
            if (this.Suspended)
            {
                this.Source.DataObjectsStore.SaveError("Internal error: can't call GetDataObject when loader is suspended.");
                return null;
            }

            DataObject dataObject = null;

            // Only direct children that are an ObjectIdentifier or a ColumnDefinition matter; all
            // others are skipped.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                //token represent terminal token or complete nonterminal token or terminal token.
                GrammarParser.Tokens.Token token = root.Tokens[i];
                int symbolIndex = token.Symbol.Index;
                switch (symbolIndex)
                {
                    case (short)SqlGrammarMap.ObjectIdentifier:
                        // A name given before the definition becomes the declared constraint name,
                        // e.g. "CONSTRAINT pk_x ..." names the resulting object pk_x.
                        this.constraintName = ObjectName.GetObjectName(token).Name;
                        continue;

                    case (short)SqlGrammarMap.ColumnDefinition:
                        // Each child of the definition is handled by its kind; if several match,
                        // the last delegate's object is the one returned.
                        for (int j = 0; j < token.AsNonterminal.Tokens.Length; j++)
                        {
                            GrammarParser.Tokens.Token internalToken = token.AsNonterminal.Tokens[j];
                            int internalSymbolIndex = internalToken.Symbol.Index;
                            switch (internalSymbolIndex)
                            {
                                case (short)SqlGrammarMap.ColumnConstraint:
                                    {
                                        //this will look up to dictionary and it will take the first one of that type.
                                        ILoader loader;
                                        // The loader is fetched by symbol, so every
                                        // ColumnConstraint child uses the single loader registered
                                        // for that symbol.
                                        this.Source.GetLoaderForToken((short)SqlGrammarMap.ColumnConstraint, out loader);

                                        //because CreateColumnLoader also inharitance from ColumnConstraintLoader
                                        ColumnConstraintLoader idLoader = loader as ColumnConstraintLoader;
                                        if (idLoader == null)
                                            continue;

                                        //this is a table column that is connected with table body
                                        idLoader.Column = this.Column;

                                        idLoader.TableName = this.TableName;
                                        idLoader.SchemaName = this.SchemaName;

                                        idLoader.TableId = this.TableId;

                                        dataObject = idLoader.GetDataObject(token.AsNonterminal);

                                        // The delegate's name is copied into constraintName, so
                                        // the final naming step keeps that name instead of
                                        // generating one.
                                        this.constraintName = dataObject.Name;

                                        continue;
                                    }

                                case (short)SqlGrammarMap.ColumnDefDef:
                                case (short)SqlGrammarMap.ColPrintsTableConstraint:
                                    {
                                        //this will look up to dictionary and it will take the first one of that type.
                                        ILoader loader;
                                        // Both of these kinds share the loader registered for
                                        // ColumnDefDef.
                                        this.Source.GetLoaderForToken((short)SqlGrammarMap.ColumnDefDef, out loader);

                                        //because CreateColumnLoader also inharitance from ColumnConstraintLoader
                                        ColumnConstraintLoader idLoader = loader as ColumnConstraintLoader;
                                        if (idLoader == null)
                                            continue;

                                        //this is a table column that is connected with table body
                                        idLoader.Column = this.Column;

                                        idLoader.TableName = this.TableName;
                                        idLoader.SchemaName = this.SchemaName;

                                        idLoader.TableId = this.TableId;

                                        dataObject = idLoader.GetDataObject(token.AsNonterminal);
                                        continue;
                                    }

                                case (short)SqlGrammarMap.TableDefinition:
                                case (short)SqlGrammarMap.ColumnDefTableConstraint:
                                    {
                                        //this will look up to dictionary and it will take the first one of that type.
                                        ILoader loader;
                                        // Both TableDefinition and ColumnDefTableConstraint
                                        // children use the loader registered for
                                        // ColumnDefTableConstraint.
                                        this.Source.GetLoaderForToken((short)SqlGrammarMap.ColumnDefTableConstraint, out loader);

                                        //because CreateColumnLoader also inharitance from ColumnConstraintLoader
                                        ColumnConstraintLoader idLoader = loader as ColumnConstraintLoader;
                                        if (idLoader == null)
                                            continue;

                                        //this is a table column that is connected with table body
                                        idLoader.Column = this.Column;

                                        idLoader.TableName = this.TableName;
                                        idLoader.SchemaName = this.SchemaName;

                                        idLoader.TableId = this.TableId;

                                        dataObject = idLoader.GetDataObject(token.AsNonterminal);
                                        continue;
                                    }

                                case (short)SqlGrammarMap.ConstraintDefinition:
                                    {
                                        ILoader loader;
                                        // This loader is chosen by the child token itself rather
                                        // than by a fixed symbol.
                                        this.Source.GetLoaderForToken(internalToken.AsNonterminal, out loader);

                                        //because CreateColumnLoader also inharitance from ColumnConstraintLoader
                                        ColumnConstraintLoader idLoader = loader as ColumnConstraintLoader;
                                        if (idLoader == null)
                                            continue;

                                        //this is a table column that is connected with table body
                                        idLoader.Column = this.Column;

                                        idLoader.TableName = this.TableName;
                                        idLoader.SchemaName = this.SchemaName;

                                        idLoader.TableId = this.TableId;

                                        dataObject = idLoader.GetDataObject(internalToken.AsNonterminal);
                                        continue;
                                    }

                                case (short)SqlGrammarMap.ColumnReference:
                                case (short)SqlGrammarMap.ColumnDefinitionForeignKey:
                                    {
                                        ILoader loader;
                                        // The foreign key loader is chosen by the child's symbol;
                                        // children whose loader is not a ForeignKeyLoader are
                                        // skipped.
                                        this.Source.GetLoaderForToken(internalToken.Symbol.Index, out loader);

                                        ForeignKeyLoader foreignLoader = loader as ForeignKeyLoader;
                                        if (foreignLoader == null)
                                            continue;

                                        // The declared name is handed over here, before it is
                                        // cleared at the end of this method.
                                        foreignLoader.ConstraintName = constraintName;

                                        //this is a table column that is connected with table body
                                        foreignLoader.Column = this.Column;

                                        foreignLoader.TableName = this.TableName;
                                        // Unlike the other delegates, the foreign key loader
                                        // receives no SchemaName; the schema is applied to the
                                        // result below.
                                        foreignLoader.TableId = this.TableId;

                                        dataObject = foreignLoader.GetDataObject(internalToken.AsNonterminal);
                                    }
                                    continue;

                                default:
                                    continue;
                            }
                        }
                        continue;

                    default:
                        continue;
                }
            }

            if (dataObject != null)
            {
                // A declared or delegate-supplied name wins; otherwise the name is generated from
                // the object type, table name, column and id.
                if (constraintName != null)
                {
                    dataObject.Name = constraintName;
                }
                else
                {
                    dataObject.Name = GeneratingHelper.GenerateSystemName(((SqlObject)dataObject).ObjectType, this.TableName, this.Column, dataObject.Id);
                }

                ISchemaObject schemaObject = dataObject as ISchemaObject;
                if (schemaObject != null)
                {
                    // Schema-bound results take the table's schema, overriding any schema the
                    // delegate set.
                    schemaObject.SchemaName = this.SchemaName;
                }
            }

            // The name is cleared even when no object was built, so it never carries over to the
            // next constraint loaded by this instance.
            constraintName = null;

            return dataObject;
        }
        #endregion
    }
}
