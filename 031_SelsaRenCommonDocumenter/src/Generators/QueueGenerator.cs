/*
 * Writes the documentation page for the single queue held in the Queue property, which must be set
 * before Generate runs. Generate emits a bookmarked title, then the description, a one-row
 * property table, dependencies, extended properties, permissions and the SQL script, in that
 * order. Several sections are switched by per-object options looked up under DictKey. DictKey is
 * rebuilt from Queue and the context on each read, so reassigning Queue also changes which options
 * apply. One instance can therefore be reused across queues by setting Queue between calls.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
  internal class QueueGenerator : ObjectGenerator
  {

    public QueueGenerator(IDatabaseContext<IDatabaseDatasource> context)
      : base(context)
    {
    }

    internal string DictKey
    {
      get { return DictKeyProvider.GetObjectKey(ObjectType.Queue, Queue, Context); }
    }

    public Sql2005Queue Queue { get; set; }

    //PermissionDescription objects array
    private static readonly PermissionDescription[] permissionDescriptions = new[]
    {
      new PermissionDescription("ALTER", "Alter"),
      new PermissionDescription("CONTROL", "Control"),
      new PermissionDescription("REFERENCES", "DRI"),
      new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
      new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition"),
      new PermissionDescription("RECEIVE", "Receive")
    };

    #region Implementation of ISqlGenerator

    /// <summary>
    /// Only the description's extended-property part, the property table and the permissions table
    /// are gated by option checks in this method; title, dependencies, extended properties and
    /// script are called unconditionally from here.
    /// </summary>
    internal override void Generate(DocumentGenerator generator)
    {
      generator.StartBookmark(Context, Queue);
      GenerateTitle(generator, Queue, "Queue", GeneralHelper.GetFullObjectName(Database, Queue, generator.Options));
      generator.EndBookmark();

      // The flag tells GenerateDescription whether the ExtendedProperties option is on for this
      // queue; GenerateExtendedProperties below is called without such a flag.
      GenerateDescription(generator, Queue, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
      GenerateProperties(generator);
      // Advances partial progress once per queue, after the property table and before
      // dependencies; QueuesGenerator sets the matching maximum before its loop.
      generator.SetPartialProgressInc();

      GenerateDependencies(generator, Queue);

      // Extended properties come before the optional permissions table, which uses
      // permissionDescriptions: six SQL permission names, each paired with a column caption, two
      // of them split over two lines by the embedded line break.
      GenerateExtendedProperties(generator, Queue);
      //SQL permissions
      if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
        GenerateObjectPermissions(generator, Queue, permissionDescriptions);

      GenerateSqlScript(generator, Queue);
    }

    #endregion

    #region Internal Functions

    /// <summary>
    /// Builds a single-row table for Queue through GeneratePropertyTable; when the Properties
    /// option is off, nothing is written, not even the secondary heading.
    /// </summary>
    private void GenerateProperties(DocumentGenerator generator)
    {
      if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
      {
        generator.SetStyle(StyleTypes.SecondaryHeader);
        generator.WriteLine("Queue properties");

        var tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
        tableDesc.Columns.Add(new TableColumnObjectNameGenerator(false));
        tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(
          new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
            DelegateHelper.GetCreationDate), Resources.COLUMN_CREATION_DATE));
        tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
          new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetSchemaObject), "Schema"));
        tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
          new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetOwnerObject), Resources.COLUMN_OWNER));
        // Status, Retention and Activation each read a boolean from the queue through a
        // DelegateHelper getter and render it with TableColumnYesNoGenerator at width 100.
        tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetQueueStatus), "Status", new WidthDescription(100)));
        tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetQueueRetention), "Retention", new WidthDescription(100)));
        tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetQueueActivation), "Activation", new WidthDescription(100)));

        tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(
          new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
            DelegateHelper.GetQueueProcedure),  "Procedure"));

        tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
          new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetQueueExecuteAs), "Execute as"));

        tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(
          new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
            DelegateHelper.GetMaxQueueReaders), "Max queue readers"));

        // The Poison message handling column is added only for databases flagged
        // IsSql2012Compatible, so other databases get a table with one column fewer and File group
        // follows Max queue readers directly.
        if(Context.Database.IsSql2012Compatible)
          tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetQueuePoisonMessageHandling), "Poison message handling", new WidthDescription(100)));

        tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(
          new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
            DelegateHelper.GetQueueFileGroup), "File group"));
        tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(
          new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
            DelegateHelper.GetId), Resources.COLUMN_ID));

        TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, Queue, tableDesc);
      }
    }

    #endregion
  }
}
