/*
 * Adds a column-set column to the parent table from a parsed definition. The last ID among the
 * root's direct children names the column, and nothing is added without one. The column is
 * initialised as a column set, takes its table id and next id from ParentTable, and is always
 * nullable.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class TableXmlColumnSetLoader: TableColumnLoader
    {
        public TableXmlColumnSetLoader(MetadataSource source) : base(source){ }

        public override void LoadObject(NonterminalToken root)
        {
            // Get token with column name
            Token columnNameToken = null;
            // Later ID children overwrite earlier ones, so the last one found names the column.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                if (token.Symbol.Index == GrammarModifiedConstants.ID) columnNameToken = token;
            }

            if (columnNameToken != null)
            {
                ObjectName name = ObjectName.GetObjectName(columnNameToken);

                // Create a new sql column 
                TableColumn column = new TableColumn(source.DataObjectsStore);
                column.InitializeColumnSet();

                column.TableId = ParentTable.Id;
                column.Id = GetNextId(ParentTable);
                column.Name = name.Name;
                column.IsNullable = true;

                // Add a new sql column
                source.DataObjectsStore.AddDataObject(column);
            }
        }
    }
}
