/*
 * Handles column and table constraints inside table-valued definitions of procedures and
 * functions, using the Column, TableName, SchemaName and TableId set on the loader. GetDataObject
 * scans the direct children of root. Column-definition children go to the loader registered for
 * ColumnDefDef, and ConstraintDefinition children go to the loader chosen for that token; each
 * delegate gets this loader's context. The resulting object is always given a generated system
 * name. This method does not store anything; the inherited LoadObject adds the object.
 */
using System;
using System.Linq;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class TableConstrainForFunctionLoader : TableConstraintLoader
    {
        public TableConstrainForFunctionLoader(MetadataSource source)
            : base(source)
        { }

        public override Internal.Objects.DataObject GetDataObject(GrammarParser.Tokens.NonterminalToken root)
        {
            // While Suspended, no object is built; an error is saved and null is returned.
            if (Suspended)
            {
                this.Source.DataObjectsStore.SaveError("Internal error: can't call GetDataObject when loader is suspended.");
                return null;
            }

            DataObject dataObject = null;

            // Each matching child overwrites dataObject, so when several match, the last one's
            // object is returned.
            for (int i = 0; i < root.AsNonterminal.Tokens.Length; i++)
            {
                GrammarParser.Tokens.Token token = root.AsNonterminal.Tokens[i];
                int symbolIndex = token.Symbol.Index;
                // The first case label below also covers ColumnDefDef, and both labels use the
                // loader registered for ColumnDefDef.
                switch (symbolIndex)
                {
                    /*
                     * Command with a tabular-valued expression in procedure and function definition
                     * Column and table constraint is depending on what type the token contains
                     */
                    case (short)SqlGrammarMap.ColumnDefDef:
                    case (short)SqlGrammarMap.ColPrintsTableConstraint:

                        //we need this one to get constraint from ColumnDefDef.
                        ILoader columnLoader;

                        //this will look up to dictionary and it will take the first one of that type.
                        this.Source.GetLoaderForToken((short)SqlGrammarMap.ColumnDefDef, out columnLoader);

                        ColumnConstraintLoader columnConstraintLdr = columnLoader as ColumnConstraintLoader;
                        if (columnConstraintLdr == null)
                            continue;

                        //this is a table column that is connected with FUNCTION body
                        columnConstraintLdr.Column = this.Column;

                        columnConstraintLdr.TableName = this.TableName;
                        columnConstraintLdr.SchemaName = this.SchemaName;

                        columnConstraintLdr.TableId = this.TableId;

                        // This delegate receives the whole root rather than the single child
                        // token.
                        dataObject = columnConstraintLdr.GetDataObject(root.AsNonterminal);

                        break;

                    case (short)SqlGrammarMap.ConstraintDefinition:
                        {
                            ILoader tableConstraintLoader;
                            this.Source.GetLoaderForToken(token.AsNonterminal, out tableConstraintLoader);

                            ColumnConstraintLoader tableConstraintLoaderGetDataObject = tableConstraintLoader as ColumnConstraintLoader;
                            if (tableConstraintLoaderGetDataObject == null)
                                continue;

                            //this is a table column that is connected with FUNCTION body
                            tableConstraintLoaderGetDataObject.Column = this.Column;

                            tableConstraintLoaderGetDataObject.TableName = this.TableName;
                            tableConstraintLoaderGetDataObject.SchemaName = this.SchemaName;

                            tableConstraintLoaderGetDataObject.TableId = this.TableId;

                            // Unlike the case above, only this child token is passed to the
                            // delegate.
                            dataObject = tableConstraintLoaderGetDataObject.GetDataObject(token.AsNonterminal);

                            break;
                        }
                }
            }

            if (dataObject != null)
            {
                // The name is always generated from the object type, table name, column and id,
                // replacing any name the delegate set.
                dataObject.Name = GeneratingHelper.GenerateSystemName(((SqlObject)dataObject).ObjectType, this.TableName, this.Column, dataObject.Id);
            }

            return dataObject;
        }
    }
}
