/*
 * Writes the procedures section of a document: a bookmarked header, a seven-column summary table
 * of procedures sorted by name and, when built with the database-only constructor, a full page for
 * each procedure. The first constructor takes the database's own procedure list and turns
 * per-procedure output on. The second takes any caller-supplied list and bookmark suffix and
 * writes only the table. Generate reuses one ProcedureGenerator for every procedure, setting its
 * Procedure before each call, so the pages follow the order of the list the table call returns.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
  internal class ProceduresGenerator : ObjectsGenerator
  {
  
    /// <summary>
    /// True only through the database-only constructor; it gates the progress setup and the
    /// per-procedure pages that follow the table.
    /// </summary>
    private readonly bool generateContents;
    /// <summary>
    /// Passed to StartBookmark together with the context to name the header's bookmark; the
    /// database-only constructor uses "Procedures".
    /// </summary>
    private readonly string linkSuffix;
    private readonly List<SqlObject> objectList;

    public ProceduresGenerator(IDatabaseContext<IDatabaseDatasource> context)
        : base(context)
    {
      objectList = context.Database.Procedures;
      linkSuffix = "Procedures";
      generateContents = true;
    }

    public ProceduresGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix)
        : base(context)
    {
      this.objectList = objectList;
      this.linkSuffix = linkSuffix;
      generateContents = false;
    }

    internal override void Generate(DocumentGenerator generator)
    {
      if (ConsoleHelper.IsBatchMode)
        ConsoleHelper.WriteVerboseLn.Invoke(string.Format(Resources.DocumentingProcedures, Database.Name));

      generator.SetStyle(StyleTypes.Header);
      generator.StartBookmark(Context, linkSuffix);
      generator.WriteLine("List of procedures");
      generator.EndBookmark();

      var tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>
      {
        Header = "Procedures",
        TableWidth = new WidthDescription(95, true),
        ObjectNameForCounter = "procedure(s)",
        OnEmptyList = "No procedures exist"
      };

      tableDesc.Columns.Add(new TableColumnObjectNameGenerator("Name", new WidthDescription(130), false));
      tableDesc.Columns.Add(new TableColumnOwnerGenerator(Context.Database, new WidthDescription(60)));
      tableDesc.Columns.Add(new TableColumnDescriptionGenerator("Description", new WidthDescription(200)));
      tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetProcedureInput), "Input", new WidthDescription(65)));
      tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetProcedureOutput), "Output", new WidthDescription(65)));
      tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetEncrypted), "Encrypted", StyleTypes.VerticalMiddle, new WidthDescription(100)));
      tableDesc.Columns.Add(new TableColumnCreationDateGenerator("Creation date", new WidthDescription(80)));

      // Sorts the list in place, so a list handed to the second constructor is reordered for the
      // caller as well; names compare with string.CompareTo, which is culture-sensitive, and a
      // null Name on the left side throws a NullReferenceException.
      objectList.Sort(delegate(SqlObject a, SqlObject b)
      {
        return a.Name.CompareTo(b.Name);
      });

      var lSortedList = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, objectList, tableDesc);
      if (generateContents)
      {
        // The progress maximum comes from the count of rows GenerateTable returned, not from
        // objectList, and is set before any procedure page is written.
        generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, lSortedList.Count,
          ObjectType.Procedure));
        var lProcedureGenerator = new ProcedureGenerator(Context);

        //Go through all procedures and document each one
        foreach (SqlProcedure lProcedure in lSortedList)
        {
          if (ConsoleHelper.IsBatchMode)
            ConsoleHelper.WriteVerboseLn.Invoke(string.Format(Resources.Documenting, lProcedure.Owner, lProcedure.Name));
          // The foreach casts each item to SqlProcedure, so the list must hold only procedures or
          // an InvalidCastException is thrown; the single generator is repointed here rather than
          // created for each item.
          lProcedureGenerator.Procedure = lProcedure;
          lProcedureGenerator.Generate(generator);
        }
      }
    }
  }
}
