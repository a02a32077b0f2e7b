/*
 * Lists the sub-contexts a parser position can fall into, such as data type parts, function
 * arguments, OPENROWSET and OPENQUERY parameters, and OPTION clause hints.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
  /// <summary>
  /// Values are implicit and sequential, so inserting a member anywhere but the end shifts the
  /// numeric value of every later member.
  /// </summary>
  public enum ParserSubContext
  {
    /// <summary>
    /// None is member zero, so it is also the default value of this enum.
    /// </summary>
    None,
    QualifiedFunctionCall,
    ObjectName,
    DataType,
    SqlType,
    SqlTypePrecision,
    SqlTypeScale,
    SqlTypeXmlDocument,
    RowSetFunctions,
    NextValueFor,
    CaseFunction,
    AggregateDistinctColumn,
    Assigning,
    OverOrderByExpression,
    OverPartitionByExpression,
    ArithmeticOperator,
    BracketInExpression,
    BracketInCondition,
    LogicalOperator,
    TextFunctionTable,
    TextFunctionColumn,
    TextFunctionParameter,
    ExpressionSubObject,
    OpenXMLWithSchema,
    OpenQueryFirstParameter,
    OpenQueryOtherParameters,
    OpenRowSet,
    OpenRowSetBulkOptions,
    OpenRowSetBulkOptions2,
    OptionClauseOptimizeFor,
    OptionClauseTableHint,
    OptionClauseTableHintExposedObjName,
    ExposedObjNameIndex,
    ForceSeekIndexColumn
  }
}
