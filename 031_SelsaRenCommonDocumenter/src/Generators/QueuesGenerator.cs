/*
 * Writes the queues section: a bookmarked header, a four-column table of queues sorted by name
 * and, when built from the database alone, a page for each queue through QueueGenerator. It
 * follows the same pattern as the procedures section. The second constructor takes a caller's list
 * and bookmark suffix and writes only the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
  internal class QueuesGenerator : ObjectsGenerator
  {
    /// <summary>
    /// Set only by the database-only constructor; a caller-supplied list yields the table without
    /// per-queue pages or progress setup.
    /// </summary>
    private readonly bool generateContents;
    private readonly string linkSuffix;
    private readonly List<SqlObject> objectList;

    public QueuesGenerator(IDatabaseContext<IDatabaseDatasource> context)
      : base(context)
    {
      objectList = context.Database.Queues;
      linkSuffix = "Queues";
      generateContents = true;
    }

    public QueuesGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix)
      : base(context)
    {
      this.objectList = objectList;
      this.linkSuffix = linkSuffix;
      generateContents = false;
    }

    #region Implementation of ISqlGenerator

    internal override void Generate(DocumentGenerator generator)
    {
      if (ConsoleHelper.IsBatchMode)
        ConsoleHelper.WriteVerboseLn.Invoke(string.Format(Resources.DocumentingQueues, Database.Name));

      //Generate header
      generator.SetStyle(StyleTypes.Header);
      generator.StartBookmark(Context, linkSuffix);
      generator.WriteLine("List of queues");
      generator.EndBookmark();

      //Write the queues table
      var tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>
      {
        Header = "Queues",
        TableWidth = new WidthDescription(95, true),
        ObjectNameForCounter = "queue(s)",
        OnEmptyList = "No queues exist"
      };

      // All four columns use parameterless or database-only constructors, so their captions and
      // widths are left to those column generators.
      tableDesc.Columns.Add(new TableColumnObjectNameGenerator());
      tableDesc.Columns.Add(new TableColumnOwnerGenerator(Database));
      tableDesc.Columns.Add(new TableColumnDescriptionGenerator());
      tableDesc.Columns.Add(new TableColumnCreationDateGenerator());
      
      // Sorts in place, so the database's or the caller's list is itself reordered by
      // culture-sensitive name comparison.
      objectList.Sort(delegate(SqlObject a, SqlObject b)
      {
        return a.Name.CompareTo(b.Name);
      });

      var lSortedList = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, objectList, tableDesc);
      if (generateContents)
      {
        generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, lSortedList.Count,
          ObjectType.Queue));
        var lQueueGenerator = new QueueGenerator(Context);

        //Go through all queues and write their properties and definition
        foreach (Sql2005Queue lQueue in lSortedList)
        {
          if (ConsoleHelper.IsBatchMode)
            ConsoleHelper.WriteVerboseLn.Invoke(string.Format(Resources.Documenting, lQueue.Owner, lQueue.Name));

          // The foreach casts every returned item to Sql2005Queue, so a list holding other object
          // types throws an InvalidCastException; one QueueGenerator is reused by swapping its
          // Queue before each Generate.
          lQueueGenerator.Queue = lQueue;
          lQueueGenerator.Generate(generator);
        }
      }
    }

    #endregion
  }
}
