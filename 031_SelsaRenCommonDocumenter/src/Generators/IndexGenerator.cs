/*
 * Writes the documentation section for one index: a bookmarked header, the description, a property
 * table, a table of the index's columns, a statistics table for indexes that are not XML indexes,
 * then extended properties and the SQL script. Generate classifies Index once by its runtime type,
 * and those flags, together with the database's compatibility level, decide which columns each
 * table receives. Index must be set before Generate is called. The cell values are read through
 * DelegateHelper delegates when TableGenerator renders each table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
  /// <summary>
  /// The index generator of the Index objects
  /// </summary>
  internal class IndexGenerator : ObjectGenerator
  {
    /// <summary>
    /// The default constructor of the IndexGenerator
    /// </summary>
    /// <param name="context">The context of the current database</param>
    public IndexGenerator(IDatabaseContext<IDatabaseDatasource> context)
      : base(context)
    {
    }

    #region Properties

    /// <summary>
    /// The index which properties and values will be written
    /// </summary>
    public SqlSubObject Index { get; set; }

    #endregion

    #region Overrides

    internal override void Generate(DocumentGenerator generator)
    {
      // The as and is tests give null or false when Index is some other type, so for a plain index
      // every flag is false. isColumnStoreIndex is true only for a Sql2012Index whose
      // IsColumnstoreIndex is set, and sql2014Index is non-null only for a Sql2014PrimaryKey.
      var xmlIndex = Index as Sql2005XmlIndex;
      var isPrimaryKey = Index is SqlPrimaryKey;
      var isUniqueConstraint = Index is SqlUnique;
      var isSecondaryXmlIndex = xmlIndex != null;
      var sql2012Index = Index as Sql2012Index;
      var isColumnStoreIndex = sql2012Index != null && sql2012Index.IsColumnstoreIndex;
      var sql2014Index = Index as Sql2014PrimaryKey;

      // The header is wrapped between StartBookmark and EndBookmark so the index is bookmarked
      // under its own context. The line reads, for example, "Index: IX_Date on Orders", with the
      // name formatted according to generator.Options. Index.Parent is dereferenced here, so the
      // index must have a parent.
      generator.SetStyle(StyleTypes.Header);
      generator.StartBookmark(Context, Index);
      generator.Write("Index: ");
      // The invariant culture keeps the header text the same on every machine culture.
      generator.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0} on {1}", GeneralHelper.GetSubObjectName(Index, generator.Options), Index.Parent.Name));
      generator.EndBookmark();

      GenerateDescription(generator, Index);

      // The secondary header is written before the property table it introduces.
      generator.SetStyle(StyleTypes.SecondaryHeader);
      generator.WriteLine("Index properties");

      // This table describes the single Index object, so the counter is hidden and an empty list
      // prints nothing.
      TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> table = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
      table.ShowCount = false;
      table.OnEmptyList = String.Empty;
      table.ObjectNameForCounter = "column(s)";

      // The Id column is added for every kind of index and every compatibility level.
      table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetIndexId), Resources.COLUMN_ID));
      // The columnstore flag is only offered when the database is SQL 2012 compatible.
      if (Context.Database.IsSql2012Compatible)
      {
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIsColumnstoreIndex), "Columnstore index", new WidthDescription(140.0f)));
      }
      // The filestream, filter and spatial columns need SQL 2008 compatibility and apply only to
      // an ordinary index: not a primary key, unique constraint, columnstore index or XML index.
      if (Context.Database.IsSql2008Compatible &&
          isPrimaryKey == false &&
          isUniqueConstraint == false &&
          isColumnStoreIndex == false &&
          isSecondaryXmlIndex == false)
      {
        table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetIndexFileStreamFileGroup), "FileStreamFileGroup"));
        table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetIndexFileStreamPartitionScheme), "FileStreamPartitionScheme"));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIndexHasFilter), "HasFilter", new WidthDescription(100.0f)));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIsSpatialIndex), "IsSpatialIndex", new WidthDescription(110.0f)));
      }
      // The full-text and lock option columns need SQL 2005 compatibility and are dropped for
      // columnstore indexes.
      if (Context.Database.IsSql2005Compatible && isColumnStoreIndex == false)
      {
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIsFullTextIndex), "Fulltext index"));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIndexAllowPageLocks), "Allow page locks", new WidthDescription(120.0f)));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIndexAllowRowLocks), "Allow row locks", new WidthDescription(120.0f)));
      }
      // Fill factor is left out for columnstore indexes.
      if (isColumnStoreIndex == false)
      {
        table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetIndexFillFactor), "Fill factor"));
      }

      // Size is shown for every index kind.
      table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringData(DelegateHelper.GetIndexSize), "Size, KB"));
      // The unique, primary key and clustered flags are left out for columnstore and XML indexes.
      if (isColumnStoreIndex == false &&
          isSecondaryXmlIndex == false)
      {
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.IsSqlIndexesUnique), "Unique index", new WidthDescription(100.0f)));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.IsSqlIndexesPrimary), "Primary key index", new WidthDescription(130.0f)));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIsClusteredIndex), "Clustered index", new WidthDescription(130.0f)));
      }
      // The hash and bucket count columns appear only when Index is a Sql2014PrimaryKey.
      if (sql2014Index != null)
      {
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.IsHashIndex), "Is hash index", new WidthDescription(110.0f)));
        table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringData(DelegateHelper.GetBucketCount), "Bucket count"));
      }
      // The location column is left out for XML indexes.
      if (isSecondaryXmlIndex == false)
      {
        table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetIndexLocatedOn), "Located OK "));
      }
      // As with the filestream block, these options apply only to an ordinary index, but here no
      // compatibility level is required.
      if (isPrimaryKey == false &&
          isUniqueConstraint == false &&
          isColumnStoreIndex == false &&
          isSecondaryXmlIndex == false)
      {
        //note: IgnoreDupKey is not displayed for the Clustered Columnstore index type.
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIndexIgnoreDuplicates),"Ignore duplicates", new WidthDescription(140.0f)));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIndexDontRecompute), "Don't recompute statistics", new WidthDescription(200.0f)));
        table.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIndexPadIndex), "Pad index", new WidthDescription(80.0f)));
      }
      // A filter definition column is added only for unique constraints.
      if (isUniqueConstraint)
      {
        table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetFilterDefinition), "Filter definition"));
      }
      // Any Sql2005XmlIndex gets an index type column. Only when it is not primary does it also
      // get its secondary type and a link to the primary XML index it depends on.
      if (isSecondaryXmlIndex)
      {
        table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringData(DelegateHelper.GetIndexType), "Index type"));
        if (!xmlIndex.IsPrimary)
        {
          table.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringData(DelegateHelper.GetSecondaryXmlIndexType), "Type of secondary XML index"));

          table.Columns.Add(new TableColumnLinkSubObjGenerator<SqlSubObject>(new TableColumnLinkSubObjGenerator<SqlSubObject>.GetLinkedSubObject(DelegateHelper.GetSecondaryXmlIndexPrimaryXmlIndex),"Primary XML index"));  
        }
      }
      // The assembled column set is rendered against the single Index object.
      TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GeneratePropertyTable(generator, Context, Index, table);

      /// generate Index columns Table (including columnstore indexes)
      TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlIndexColumn> indexColumnTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlIndexColumn>();
      // When the index yields no columns, this message is printed instead of the table.
      indexColumnTable.Header = "Index columns";
      indexColumnTable.OnEmptyList = "No recordsets returned";
      indexColumnTable.ShowCount = false;
      indexColumnTable.TableWidth = new WidthDescription(95, true);

      // The name column is always present. Sort direction is omitted for XML indexes, whose single
      // listed column is created below without one.
      indexColumnTable.Columns.Add(new TableColumnDataGenerator<SqlIndexColumn>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlIndexColumn>.GetStringDataSimple(DelegateHelper.GetSortNameIndexColumn), Resources.NAME_COLUMN_CAPTION, new WidthDescription(30, true)));
      if(isSecondaryXmlIndex == false)
      {
        indexColumnTable.Columns.Add(new TableColumnDataGenerator<SqlIndexColumn>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlIndexColumn>.GetStringDataSimple(DelegateHelper.GetSortDirectionIndexColumn), "Sort direction", new WidthDescription(30, true)));
      }
      // Non-null entries of Columns are copied into a new list, so null slots never reach the
      // table. The explicit cast requires Index to be a SqlIndexedConstraint; any other type
      // throws InvalidCastException here.
      List<SqlIndexColumn> columnStoreColumns = new List<SqlIndexColumn>();
      foreach (SqlIndexColumn storeColumn in ((SqlIndexedConstraint)Index).Columns)
      {
          if (storeColumn != null)
          {
              columnStoreColumns.Add(storeColumn);
          }
      }
      // For an XML index a new SqlIndexColumn carrying only xmlIndex.ColumnName is appended, so
      // the table still shows the indexed XML column.
      if (isSecondaryXmlIndex)
      {
          //Secondary XML index parsed like a regular index hasn't set xml columls.
          SqlIndexColumn secondaryXmlIndexColumn = new SqlIndexColumn();
          secondaryXmlIndexColumn.Name = xmlIndex.ColumnName;
          columnStoreColumns.Add(secondaryXmlIndexColumn);
      }
       
      // The collected list is rendered. An empty list prints the OnEmptyList message set above.
      TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlIndexColumn>.GenerateTable(generator, Context, columnStoreColumns, indexColumnTable);
      
      /// generate statistics table
      if(isSecondaryXmlIndex == false)
      { 
        // Statistics are loaded from the database for the current Index using the generator
        // options, and only for indexes that are not XML indexes.
        IndexStatistics stat = Database.LoadIndexStatistics(Index, generator.Options);

        generator.SetStyle(StyleTypes.SecondaryHeader);
        generator.WriteLine("Index statistics structure and age");

        // Each statistics column reads one value from the loaded IndexStatistics object.
        TableDescription<IDatabaseContext<IDatabaseDatasource>, IndexStatistics> statisticsTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>();
        table.ShowCount = false;
        table.OnEmptyList = String.Empty;
        table.ObjectNameForCounter = "column(s)";

        statisticsTable.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatUpdated), "Updated"));
        statisticsTable.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatAverageKeyLength), "Average key length"));
        statisticsTable.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatDensity), "Density"));
        statisticsTable.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatRowsInTable), "Rows in the table"));
        statisticsTable.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatRowsSampledForStatisticsData), "Rows sampled for statistics data"));
        statisticsTable.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatDistributionSteps), "Distribution steps"));

        // The single statistics object is rendered as a property table under the header written
        // above.
        TableGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GeneratePropertyTable(generator, Context, stat, statisticsTable);
      }
      // Extended properties and then the SQL script close the section for every index kind, after
      // all the tables.
      GenerateExtendedProperties(generator, Index);
      GenerateSqlScript(generator, this.Index);
    }

    #endregion
  }
}
