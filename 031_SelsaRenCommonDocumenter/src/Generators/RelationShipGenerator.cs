/*
 * Writes the documentation section for one foreign key of a table, and does nothing if the key's
 * parent is not a table. Generate first writes a bookmarked header and the description. It then
 * writes a properties table whose columns depend on the key's cascade flags, and a table that
 * pairs each foreign-key column with its referenced column. It ends with extended properties and
 * the SQL script. The key comes from the ForeignKey setter, which must be set before Generate
 * runs.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class RelationShipGenerator : ObjectGenerator
    {
        /// <summary>
        /// Holds the key being documented; Generate reads it without a null check, so ForeignKey
        /// must be assigned first.
        /// </summary>
        private SqlForeignKey m_foreignKey;

        internal RelationShipGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        /// <summary>
        /// Write-only, and the only way to give the generator its key; assigning it again points
        /// the next Generate call at another key.
        /// </summary>
        internal SqlForeignKey ForeignKey
        {
            set
            {
                m_foreignKey = value;
            }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            SqlTable table = m_foreignKey.Parent as SqlTable;
            // When the parent is not a SqlTable, the method returns before writing anything, not
            // even the header.
            if (table == null)
                return;

            generator.SetStyle(StyleTypes.Header);
            // The bookmark opens before the header text and closes after WriteLine, so it spans
            // the whole header line.
            generator.StartBookmark(Context, table, m_foreignKey);
            generator.Write("Relationship: ");
            // For a key named FK_Orders_Customers on table Orders, the header reads "Relationship:
            // FK_Orders_Customers on Orders", though the name part comes from GetSubObjectName and
            // the options.
            generator.WriteLine(String.Format(
                CultureInfo.InvariantCulture,
                "{0} on {1}",
                GeneralHelper.GetSubObjectName(m_foreignKey, generator.Options),
                table.Name));
            generator.EndBookmark();

            GenerateDescription(generator, m_foreignKey);

            //properties
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Relationship properties");
            // "Not for replication" is always a column; "On delete" and "On update" are added only
            // when the matching cascade flag is set, so a key with neither flag gets a one-column
            // table.
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> popertiesDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
            popertiesDesc.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(
                new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetForeignNotForReplication),
                "Not for replication",
                StyleTypes.VerticalMiddle,
                new WidthDescription(180)));
            if (m_foreignKey.DeleteCascade)
            {
                popertiesDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetOnDeleteAction),
                    "On delete"));
            }
            if (m_foreignKey.UpdateCascade)
            {
                popertiesDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetOnUpdateAction),
                    "On update"));
            }
            // Renders the description as a property table for the single key.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GeneratePropertyTable(generator, Context, m_foreignKey, popertiesDesc);

            //descripton table
            TableDescription<IDatabaseContext<IDatabaseDatasource>, ReferenceColumn> refColumnsDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, ReferenceColumn>();
            refColumnsDesc.Header = "FK columns";
            refColumnsDesc.OnEmptyList = "No columns exist";
            refColumnsDesc.TableWidth = new WidthDescription(95, true);
            refColumnsDesc.ShowCount = false;
            refColumnsDesc.Columns.Add(new TableColumnConstImageGenerator<ReferenceColumn>(ImageType.FilterColumn, 18));
            // Column headers come from the two table names, e.g. Orders referencing Customers
            // gives "Orders column" and "Customers column".
            refColumnsDesc.Columns.Add(new TableColumnDataGenerator<ReferenceColumn>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, ReferenceColumn>.GetStringDataSimple(ReferenceColumn.GetForeignKeyColumnName),
                String.Format(CultureInfo.InvariantCulture, "{0} column", table.Name),
                new WidthDescription(30, true)));
            refColumnsDesc.Columns.Add(new TableColumnDataGenerator<ReferenceColumn>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, ReferenceColumn>.GetStringDataSimple(ReferenceColumn.GetReferenceColumnName),
                String.Format(CultureInfo.InvariantCulture, "{0} column", m_foreignKey.RefTable.Name),
                new WidthDescription(30, true)));
            refColumnsDesc.Columns.Add(new TableColumnDataGenerator<ReferenceColumn>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, ReferenceColumn>.GetStringDataSimple(ReferenceColumn.GetTypeName),
                "Type"));

            // Pairs columns by position: the i-th entry of FKColumns goes with the i-th entry of
            // RefColumns, so the two lists must line up in order and RefColumns must hold at least
            // as many entries.
            List<ReferenceColumn> refColumns = new List<ReferenceColumn>();
            int i = 0;
            foreach (SqlReferenceColumn fkCol in m_foreignKey.FKColumns)
            {
                refColumns.Add(new ReferenceColumn(
                    fkCol,
                    m_foreignKey.RefColumns[i] as SqlReferenceColumn,
                    m_foreignKey));
                i++;
            }
            // When the list is empty, the table shows the OnEmptyList text "No columns exist".
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, ReferenceColumn>.GenerateTable(generator, Context, refColumns, refColumnsDesc);

            //extended properties
            GenerateExtendedProperties(generator, m_foreignKey);

            //scripts
            GenerateSqlScript(generator, m_foreignKey);
        }
    }
}
