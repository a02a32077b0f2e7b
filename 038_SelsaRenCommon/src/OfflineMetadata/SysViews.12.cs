/*
 * Builds tables shaped like system catalog views for assembly files, assembly modules, triggers
 * and trigger events, using the raw system tables that the data source provides. Each loader
 * chains evaluators together. Predicates pick rows from sysschobjs, sysobjvalues or single object
 * references, joins attach related rows, and column selectors rename source columns or turn single
 * bits of a status or value column into bool flags. Calling GetResult on the last evaluator in a
 * chain produces the returned OfflineDataTable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using DataColumn = System.Data.DataColumn;
using DataTable = System.Data.DataTable;


namespace SelsaRen.Common.OfflineMetadata
{
  public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
  {
    #region private

    /// <summary>
    /// Reads two slices of the class 10 object values. Rows with value_number 1 supply each
    /// assembly's name, and rows with value_number 2 supply the definition bytes that become the
    /// file content.
    /// </summary>
    private Internal.OfflineDataTable LoadSysAssemblyFiles2005_2008_2012()
    {
      List<Predicate> predicates1 = new List<Predicate>();
      predicates1.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(10)));
      predicates1.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"), new ConstExpression(1)));
      Predicate predicateObjValueNumber1 = new LogicalBinaryOperator(LogicalOperation.And, predicates1);
      Evaluator assembliesData = ReadSysObjValuesByteDefinition2005(predicateObjValueNumber1);
      
      List<Predicate> predicates2 = new List<Predicate>();
      predicates2.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(10)));
      predicates2.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"), new ConstExpression(2)));
      Predicate predicateObjValueNumber2 = new LogicalBinaryOperator(LogicalOperation.And, predicates2);
      Evaluator fileData = ReadSysObjValuesByteDefinition2005(predicateObjValueNumber2);
      
      // The same two column names are used on both sides, so a row pairs only when object_id and
      // subobject_id both match, e.g. asm (5, 1) joins f (5, 1) but not f (5, 2).
      string[] joinColumnsNames = new[] {"object_id", "subobject_id"};
      ColumnSelector[] columnsToSelect = new ColumnSelector[]
      {
        new ColumnSelector("asm.object_id", "assembly_id"),
        new ColumnSelector("asm.value", "name"),
        new ColumnSelector("asm.subobject_id", "file_id"),
        new ColumnSelector("f.definition", "content")
      };
      
      // A left join keeps every name row; a file with no matching value_number 2 row still
      // appears, with a null content.
      Evaluator ev = new JoinEvaluator(assembliesData, fileData, new JoinConfigurator(JoinType.Left, joinColumnsNames, joinColumnsNames, "asm", "f", columnsToSelect));
      
      return ev.GetResult();
    }

    /// <summary>
    /// Returns class 11 object values for one value_number. LoadSysAssemblyModules2005 calls it
    /// with 1 for assembly_class and with 2 for assembly_method.
    /// </summary>
    private Evaluator GetAssemblyEvaluator(int valueNumber)
    {
      List<Predicate> predicates = new List<Predicate>();
      predicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(11)));
      predicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"), new ConstExpression(valueNumber)));
      Predicate predicateObjValueNumber = new LogicalBinaryOperator(LogicalOperation.And, predicates);

      return ReadSysObjValuesByteDefinition2005(predicateObjValueNumber);
    }

    private Internal.OfflineDataTable LoadSysAssemblyModules2005()
    {
      // Filters the raw sysschobjs table directly: pclass must not be 100 and type must be one of
      // AF, PC, FS, FT or TA.
      Internal.OfflineDataTable schObjs = LoadTable(m_dataSource, ("[sys].[sysschobjs]"));
      List<Predicate> predicates2 = new List<Predicate>();
      predicates2.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("pclass"), new ConstExpression(100)));
      predicates2.Add(new InPredicate(new ColumnExpression("type"), new[] { new ConstExpression("AF"), new ConstExpression("PC"), new ConstExpression("FS"), new ConstExpression("FT"), new ConstExpression("TA") }, false));
      Predicate p2 = new LogicalBinaryOperator(LogicalOperation.And, predicates2);
      WhereEvaluator schemaObjs = new WhereEvaluator(schObjs, p2);

      List<ColumnSelector> css = new List<ColumnSelector>();
      css.Add(new ColumnSelector("id", "object_id"));
      // null_on_null_input is the 2097152 bit of status converted to bool, so a status with that
      // bit clear yields false.
      css.Add(new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(2097152), ColumnType.BoolColumn)), "null_on_null_input", ColumnType.BoolColumn));

      SelectEvaluator schemaObjsNamed = new SelectEvaluator(schemaObjs, css);

      css = new List<ColumnSelector>();
      // Each later stage selects "a.*" so the columns gathered so far carry through, and then
      // appends one new column.
      css.Add(new ColumnSelector("a.*"));
      css.Add(new ColumnSelector("asm.indepid", "assembly_id"));

      // Inner join against class 11 object references on object_id = depid, so a module with no
      // such reference is dropped and assembly_id comes from indepid.
      JoinConfigurator jc3 = new JoinConfigurator(JoinType.Inner, "object_id", "depid", "a", "asm", css);
      JoinEvaluator schemaObjsAsm = new JoinEvaluator(schemaObjsNamed, ReadSysSingleObjRefsTable(11, 0, 0), jc3);

      css = new List<ColumnSelector>();
      css.Add(new ColumnSelector("a.*"));
      css.Add(new ColumnSelector("x.indepid", "execute_as_principal_id"));

      // Left join against class 22 references, so execute_as_principal_id is null when a module
      // has no such row instead of losing the module.
      JoinConfigurator jc4 = new JoinConfigurator(JoinType.Left, "object_id", "depid", "a", "x", css);
      JoinEvaluator schemaObjsPrin = new JoinEvaluator(schemaObjsAsm, ReadSysSingleObjRefsTable(22, 0, 0), jc4);

      css = new List<ColumnSelector>();
      css.Add(new ColumnSelector("a.*"));
      css.Add(new ColumnSelector("v.value", "assembly_class"));

      JoinConfigurator jc5 = new JoinConfigurator(JoinType.Left, "object_id", "object_id", "a", "v", css);
      // Both value lookups use left joins on object_id, so a missing class or method value leaves
      // that column null.
      JoinEvaluator schemaObjsClass = new JoinEvaluator(schemaObjsPrin, GetAssemblyEvaluator(1), jc5);

      css = new List<ColumnSelector>();
      css.Add(new ColumnSelector("a.*"));
      css.Add(new ColumnSelector("m.value", "assembly_method"));

      JoinConfigurator jc6 = new JoinConfigurator(JoinType.Left, "object_id", "object_id", "a", "m", css);
      JoinEvaluator schemaObjsMethod = new JoinEvaluator(schemaObjsClass, GetAssemblyEvaluator(2), jc6);
      
      return schemaObjsMethod.GetResult();
    }

    private Internal.OfflineDataTable LoadSysTriggers2005()
    {
      List<ColumnSelector> css = new List<ColumnSelector>();
      css.Add(new ColumnSelector("name"));
      css.Add(new ColumnSelector("id", "object_id"));
      css.Add(new ColumnSelector("pclass", "parent_class"));
      // pclass 0 maps to "DATABASE" and every other pclass to "OBJECT_OR_COLUMN". type_desc below
      // works the same way, with "TA" giving "CLR_TRIGGER" and any other type giving
      // "SQL_TRIGGER".
      css.Add(new ColumnSelector(new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("pclass"), new ConstExpression(0)), new ConstExpression("DATABASE"), new ConstExpression("OBJECT_OR_COLUMN")), "parent_class_desc", ColumnType.StringColumn));
      css.Add(new ColumnSelector("pid", "parent_id"));
      css.Add(new ColumnSelector("type"));
      css.Add(new ColumnSelector(new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("TA")), new ConstExpression("CLR_TRIGGER"), new ConstExpression("SQL_TRIGGER")), "type_desc", ColumnType.StringColumn));
      css.Add(new ColumnSelector("created", "create_date"));
      css.Add(new ColumnSelector("modified", "modify_date"));
      // Each flag column is one status bit: 1, 256, 512 and 1024 in order. For example, status
      // 1280 (256 + 1024) sets is_disabled and is_instead_of_trigger and clears the other two.
      css.Add(new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn)), "is_ms_shipped", ColumnType.BoolColumn));
      css.Add(new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(256), ColumnType.BoolColumn)), "is_disabled", ColumnType.BoolColumn));
      css.Add(new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(512), ColumnType.BoolColumn)), "is_not_for_replication", ColumnType.BoolColumn));
      css.Add(new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1024), ColumnType.BoolColumn)), "is_instead_of_trigger", ColumnType.BoolColumn));

      List<Predicate> predicates = new List<Predicate>();
      //where s.pclass<>100
      predicates.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("pclass"), new ConstExpression(100)));
      //and type in ('TA', 'TR')
      predicates.Add(new InPredicate(new ColumnExpression("type"), new[] { new ConstExpression("TA"), new ConstExpression("TR") }, false));
      Predicate p = new LogicalBinaryOperator(LogicalOperation.And, predicates);

      // The predicate goes to the sysschobjs reader, so only trigger rows (type TA or TR, pclass
      // not 100) reach the column projection.
      Evaluator ev = new SelectEvaluator(ReadSysSchObjsTable(p), css);

      // Sorts the result on the renamed object_id column, so the ordering must come after the
      // SelectEvaluator that creates that name.
      OrderByConfigurator ob = new OrderByConfigurator(new OrderByExpression(true, "object_id"));
      ev = new OrderByEvaluator(ev, ob);
      return ev.GetResult();
    }

    private Internal.OfflineDataTable LoadSysTriggerEvents2005()
    {
      // Builds a lookup table in memory that maps each event type number to its description,
      // filled from an embedded resource.
      Internal.OfflineDataTable types = new Internal.OfflineDataTable();
      types.Columns.Add(new SimpleDataColumn("type", ColumnType.IntColumn));
      types.Columns.Add(new SimpleDataColumn("type_desc", ColumnType.StringColumn));

      Stream stream = Assembly.GetAssembly(typeof(SysViews<TDataSource>)).GetManifestResourceStream("SelsaRen.Common.OfflineMetadata.SystemObjects.TriggerEventDescriptions2005");
      // If the resource is absent, the lookup stays empty, and the inner join below then returns
      // no rows at all.
      if (stream != null)
      {
        StreamReader sr = new StreamReader(stream);
        while (!sr.EndOfStream)
        {
          // Each line must be "number<TAB>text". int.Parse throws on a non-numeric first field,
          // and a line without a tab has no values[1] and throws when it is indexed.
          string[] values = sr.ReadLine().Split('\t');
          types.Rows.Add(int.Parse(values[0], CultureInfo.InvariantCulture), values[1]);
        }
        sr.Close();
      }

      List<Predicate> predicates = new List<Predicate>();
      predicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(70)));
      // Takes class 70 string values and excludes value_number 100; the remaining rows each
      // describe one event of a trigger.
      predicates.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("value_number"), new ConstExpression(100)));

      LogicalBinaryOperator predicateObjValueNumber = new LogicalBinaryOperator(LogicalOperation.And, predicates);
      Evaluator valuesData = ReadSysObjValuesStringDefinition2005(predicateObjValueNumber);

      List<ColumnSelector> columnsToSelect2 = new List<ColumnSelector>();
      // select e.[object_id], e.subobject_id [type],t.type_desc
      //  ,iif(e.value&1 = 1,1,0) is_first
      //  ,iif(e.value&2 = 2,1,0) is_last
      //from [sys].[sysobjvalues] e join @types t
      //  on e.subobject_id = t.[type]
      //where e.class = 70
      //  and value_number<>100;

      columnsToSelect2.Add(new ColumnSelector("e.object_id", "object_id"));
      columnsToSelect2.Add(new ColumnSelector("e.subobject_id", "type"));
      columnsToSelect2.Add(new ColumnSelector("t.type_desc", "type_desc"));
      // The JoinExpression evaluates against the left side (e), where value lives. is_first is bit
      // 1 and is_last is bit 2, so value 3 sets both and value 2 sets only is_last.
      columnsToSelect2.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("value"), new ConstExpression(1), ColumnType.BoolColumn))), "is_first", ColumnType.BoolColumn));
      columnsToSelect2.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("value"), new ConstExpression(2), ColumnType.BoolColumn))), "is_last", ColumnType.BoolColumn));

      // The inner join keeps only events whose subobject_id appears as a type in the lookup table,
      // and that type supplies type_desc.
      JoinConfigurator jc2 = new JoinConfigurator(JoinType.Inner, "subobject_id", "type", "e", "t", columnsToSelect2);
      JoinEvaluator ev = new JoinEvaluator(valuesData, types, jc2);

      return ev.GetResult();
    }
    #endregion
  }
}
