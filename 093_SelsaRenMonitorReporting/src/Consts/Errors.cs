/*
 * Holds fixed error message texts as public string constants, grouped into three regions: report
 * definition errors, parameter expression errors and rendering errors. Nothing is computed here,
 * and each member is a literal. Because they are const, C# copies each value into any assembly
 * that references it at compile time. A changed text therefore only reaches callers after they are
 * rebuilt.
 */
namespace SelsaRen.Monitor.Reporting.Consts
{
    public static class Errors
    {
        #region Report Definition Erros

        public const string XmlError = "XML error in report definition";
        public const string ValueCannotBeNull = "Value cannot be null";
        public const string DataSourceCannotBeEmpty = "Data source cannot be empty";
        public const string ChildrenCannotBeNull = "Children cannot be null";
        public const string StaticContentOrDataSourceRequired = "Table requires either static content or sql data source";
        public const string AtLeastOneChildExpected = "At least one child node expected";
        public const string ReportNameRequired = "Name attribute is required in Report";
        /// <summary>
        /// The message states the rule that every row must have the same number of columns; the
        /// rule itself is not checked here.
        /// </summary>
        public const string SameNumberOfColumnsRequired = "All rows should have the same number of columns";
        /// <summary>
        /// The unit list px, pt, pc, in, mm, cm is written into the literal as fixed text, so it
        /// would need editing by hand if the accepted units ever change.
        /// </summary>
        public const string InvalidUnitSpecifier = "Expecting one of the following units: px,pt,pc,in,mm,cm";
        public const string InvalidSizeSpecification = "Invalid row or column size specification";
        public const string InvalidNumberOfEntriesInSizeSpecification = "Invalid number of entries in size specification";
        public const string NoDetailSectionInTheTemplate = "Cannot find the required section called 'detail' in the report template";
        /// <summary>
        /// The text asks for query columns aliased X and Y and gives an example SELECT. The literal
        /// also ends with trailing spaces, which are part of the value.
        /// </summary>
        public const string InvalidSourceSql = "The SQL query should generate columns 'X' and 'Y', for example, SELECT Field1 as X, Field2 as Y, ...   ";
        public const string DateTimeChartsRequireSqlSource = "Charts with date/time x-axis only support SqlDataSource";

        #endregion

        #region Parameters

        public const string UnbalancedCurlyBraces = "Unbalanced '{' and '}'";
        public const string NoWhitespaceBetweenCurlyBraces = "Whitespace in '{}' is not supported";
        public const string UnsupportedParameterName = "A given parameter name is incorrect or is not supported";
        public const string WhitespaceBeforeAndAfterBracesRequired = "Put whitespace before '{' and after '}'";
        /// <summary>
        /// Several messages in this region start with "If:" or "For:" to name the construct they
        /// refer to.
        /// </summary>
        public const string IfConditionRequired = "If: Define a condition";
        public const string MultipleIfConditions = "If: Multiple conditions are not supported";
        public const string VarRequired = "For: Var required";
        public const string ExprRequired = "If: Expr required";
        public const string InRequired = "For: In required";
        public const string PropertyError = "Property error in a parameter expression (the specified property is missing or inaccessible)";
        public const string SqlTypeNotSupported = "The type of a SQL parameter is not supported";
        public const string DuplicateIdentifier = "Duplicate identifier";
        public const string SingleParameterEntryRequired = "A parameter expression with exactly one parameter entry is expected";
        public const string InShouldEvaluateToIEnumerable = "In='...' parameter expression should evaluate to an IEnumerable";
        public const string ComparableExpressionRequired = "Expression should evaluate to an IComparable";
        public const string CannotCastRhsToLhs = "If: cannot cast right hand side to the left hand side's type";

        #endregion

        #region Rendering Erros

        public const string NotEnoughData = "Not enough data for this chart";
        public const string CannotWriteToFile = "Cannot write to file";
        public const string EmptyOrNullArguments = "Table: empty or null arguments";
        public const string NameRequired = "Name required";
        /// <summary>
        /// The text states the shape a scalar result must have: exactly one field and exactly one
        /// row.
        /// </summary>
        public const string ScalarResultRequired = "Scalar variable requires one field and one row";
        public const string NumericResultRequired = "The query should return numeric result";
        public const string SqlError = "SQL error";
        public const string NotSupported = "Not supported";
        public const string ChartError = "Failed to generate chart report item";
        /// <summary>
        /// ChartError and TableError are the broad failure texts for generating a chart or a table
        /// report item.
        /// </summary>
        public const string TableError = "Failed to generate table report item";

        #endregion
    }
}
