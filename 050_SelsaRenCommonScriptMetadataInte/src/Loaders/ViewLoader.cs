/*
 * Loads views from create and alter statements, and LoadObject chooses the path by the root
 * symbol. A view definition builds a new View with its name, definition text, attributes, optional
 * column list and select body, then adds it. An alter statement finds the existing view, removes
 * its columns, and rereads its text, attributes and column list. Columns from an explicit column
 * list are stored as separate column objects tied to the view's id. Roots with any other symbol
 * are ignored.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class ViewLoader : ObjectLoader
    {
        public ViewLoader(MetadataSource source)
            : base(source)
        {
        }

        #region ILoader members

        public override void LoadObject(NonterminalToken root)
        {

            if (root.Symbol.Index == GrammarModifiedConstants.view_def)
            {
                LoadCreateObject(root);
            }
            if (root.Symbol.Index == GrammarModifiedConstants.alter_view)
            {
                LoadAlterObject(root);
            }

        }

        public void LoadCreateObject(NonterminalToken root)
        {
            View view = new View(Source.DataObjectsStore);

            //we cannot find token in whole token tree because masking function will be find first
            Token nameToken = ParsedTreeHelper.FindToken(root, GrammarModifiedConstants.ID, false);
            // Without a name, no view is created or added.
            if (nameToken == null) return;
            ObjectName name = ObjectName.GetObjectName(nameToken);
            // The id is assigned before the children are read, because the column list parsed
            // below uses it as each column's TableId.
            view.Id = GetNextId();
            view.Name = name.Name;
            view.SchemaName = name.SchemaName;


            // The stored definition is the commented text of the whole statement, derived from the
            // root and the store's PreviousGo.
            view.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);

            view.SetViewRows(0);

            // Set when a column list creates at least one column; after that, neither AS nor the
            // select statement is stored as SelectDefinition. Child order matters, so a list that
            // comes after the body does not suppress it.
            bool isColumnList = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case GrammarModifiedConstants.opt_view_attribute:
                        // Attributes are parsed only if the option node directly contains an
                        // attribute list, but the whole option node is passed to
                        // ParseAttributeList.
                        NonterminalToken attributeListToken = root.Tokens[i].AsNonterminal.FindTokenNonRecursive(GrammarModifiedConstants.view_attribute_list)?.AsNonterminal;
                        if (attributeListToken != null)
                            ParseAttributeList(root.Tokens[i].AsNonterminal, view);
                        break;
                    case GrammarModifiedConstants.view_attribute_list:
                        ParseAttributeList(root.Tokens[i].AsNonterminal, view);
                        break;
                    case GrammarConstants.LPAREN:
                            isColumnList = ParseColumnList(root.Tokens[i].AsNonterminal, view);
                        break;
                    case GrammarConstants.AS:
                        if (!isColumnList)
                        {
                            view.SelectDefinition = root.Tokens[i].AsNonterminal;
                        }
                        break;
                    case GrammarModifiedConstants.select_or_set_op_stmt:
                        if (!isColumnList)
                        {
                            view.SelectDefinition = root.Tokens[i].AsNonterminal;
                        }
                        break;
                }
            }

            Source.DataObjectsStore.AddDataObject(view);
        }

        public void LoadAlterObject(NonterminalToken root)
        {
            View view = null;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.ID)
                {
                    ObjectName viewName = ObjectName.GetObjectName(root.Tokens[i]);
                    // The view is looked up under the schema from the script, or the default schema
                    // when none is given.
                    view = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.View, viewName.SchemaName, viewName.Name) as View;

                    // A view that is not found is recorded as an error in the store, and the alter
                    // then has no other effect.
                    if (view == null)
                        Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’",
                            SqlTypes.View, viewName.SchemaName, viewName.Name));
                }
            }

            if (view != null)
            {
                //Remove all columns from view
                foreach (DataObject dataObject in Source.DataObjectsStore.FindAllSubObjects(SqlTypes.TableColumn, view.Id))
                {
                    Source.DataObjectsStore.RemoveDataObject(dataObject);
                }

                ParseAlterViewToken(root, view);
            }
        }

        #endregion

        /// <summary>
        /// Scans every terminal under the node, where ENCRYPTION and SCHEMABINDING set flags and
        /// all others are ignored. Flags are only ever set, never cleared, so an alter without them
        /// keeps the earlier values.
        /// </summary>
        private static void ParseAttributeList(NonterminalToken attributeListToken, View view)
        {
            foreach (TerminalToken terminalToken in attributeListToken.FindTerminals())
            {
                switch (terminalToken.Symbol.Index)
                {
                    case GrammarModifiedConstants.ENCRYPTION:
                        view.IsEncrypted = true;
                        break;
                    case GrammarModifiedConstants.SCHEMABINDING:
                        view.IsSchemaBound = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Creates one int-typed column for each ID found in the list, each with the next id for
        /// the view. It returns true when at least one column was added; for example (a, b) adds
        /// two columns and returns true, and a list with no ID returns false.
        /// </summary>
        private bool ParseColumnList(NonterminalToken columnListToken, View view)
        {
            List<int> skipTokens = new List<int>();
            skipTokens.Add(GrammarModifiedConstants.ID);

            List<Token> columnsTokens = ParsedTreeHelper.FindTokens(columnListToken, skipTokens, null, skipTokens);
            bool columnListCreated = false;
            foreach (Token token in columnsTokens)
            {
                //TableColumn must have TableId
                TableColumn column = new TableColumn(Source.DataObjectsStore);
                column.InitializeColumnDefinition();
                column.TableId = view.Id;
                column.Name = ObjectName.GetObjectName(token).Name;
                column.Id = TableColumnLoader.GetNextId(view);
                column.SqlDataType = new SqlDataType("int", Source);

                Source.DataObjectsStore.AddDataObject(column);
                columnListCreated = true;
            }
            return columnListCreated;
        }

        /// <summary>
        /// On alter only the definition text, attributes and column list are reread;
        /// SelectDefinition keeps its earlier value.
        /// </summary>
        private void ParseAlterViewToken(NonterminalToken root, View view)
        {
            view.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.view_attribute_list)
                    ParseAttributeList(root.Tokens[i].AsNonterminal, view);

                if (root.Tokens[i].Symbol.Index == GrammarConstants.LPAREN)
                    ParseColumnList(root.Tokens[i].AsNonterminal, view);
            }
        }
    }
}
