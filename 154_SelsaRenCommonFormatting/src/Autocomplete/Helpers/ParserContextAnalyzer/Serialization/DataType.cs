namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization
{
  // !!! Important !!!
  // For removing elements from enum - gaps should be filled with the last elements
  // Example :=> remove from enum "Start, Element2, Element3, Element4, End" => "Element2" should be deleted:
  //            => so last element - "End" should be used so the result is replacement of "Element2" with "End"
  //            => transformed enum: "Start, End, Element3, Element4"

  internal enum DataType : byte
  {
    Null,
    IntArray,
    Object,
    TailStackAnalyzer,
    ObjectNameStackAnalyzer,
    SqlTypeStackAnalyzer,
    QualifiedFunctionAnalyzer,
    AlterTableAddConstraintStackAnalyzer,
    AlterTableAddForeignKeyStackAnalyzer,
    AlterTableEnableConstraintStackAnalyzer,
    AlterTableStackAnalyzer,
    CreateFullTextIndexStackAnalyzer,
    CreateIndexStackAnalyzer,
    CreateIndexWhereColumnsStackAnalyzer,
    CreateXmlIndexUsingStackAnalyzer,
    DataSourcesStackAnalyzer,
    DbccDbReIndexIndexStackAnalyzer,
    DropObjectListStackAnalyzer,
    ExecuteStatementStackAnalyzer,
    FindDestinationObjectStackAnalyzer,
    InsertTableStackAnalyzer,
    JoinConditionStackAnalyzer,
    JoinDataSourceStackAnalyzer,
    SimpleStackAnalyzer,
    TriggerEventAnalyzer,
    UpdateStatisticStackAnalyzer,

    /// <summary>
    /// Members from here on are appended after the original list so that earlier byte values stay
    /// unchanged.
    /// </summary>
    HeaderItem,
    TailsHash,
    NextValueForStackAnalyzer,
    TextFunctionAnalyzer,
    CreateTableAddConstraintStackAnalyzer,
    MergeWhenMatchStackAnalyzer,
    GetTableFromDeclareCursorForStackAnalyzer,
    ShowStatisticsStackAnalyzer,
  }
}
