/*
 * Holds fixed, readable messages for failures found while reading a report definition and its
 * template, evaluating parameter expressions, running SQL and drawing charts. Each message is a
 * public string constant, so the text alone carries no detail about the input that failed. Because
 * the values are const, other assemblies that use them only pick up a changed text after they are
 * rebuilt.
 */
namespace SelsaRen.Monitor.Reporting.Model
{
    public static class Errors
    {
        /// <summary>
        /// The first group covers structural rules of a report definition, such as required names,
        /// non-null children, a table's content source and equal column counts in every row.
        /// </summary>
        public const string XmlError = "XML error in report definition";
        public const string ValueCannotBeNull = "Value cannot be null";
        public const string DataSourceCannotBeEmpty = "Data source cannot be empty";
        public const string ChildrenCannotBeNull = "Children cannot be null";
        public const string StaticContentOrDataSourceRequired = "Table requires either static content or sql data source";
        public const string AtLeastOneChildExpected = "At least one child node expected";
        public const string ReportNameRequired = "Name attribute is required in Report";
        public const string SameNumberOfColumnsRequired = "All rows should have the same number of columns";
        /// <summary>
        /// The text lists six length units by abbreviation, so allowing another unit also means
        /// editing this message.
        /// </summary>
        public const string InvalidUnitSpecifier = "Expecting one of the following units: px,pt,pc,in,mm,cm";
        public const string InvalidSizeSpecification = "Invalid row or column size specification";
        public const string InvalidNumberOfEntriesInSizeSpecification = "Invalid number of entries in size specification";
        public const string NoDetailSectionInTheTemplate = "Cannot find the required section called 'detail' in the report template";
        /// <summary>
        /// Tells the user to alias the query's result columns as X and Y and gives a sample SELECT;
        /// the string ends with trailing spaces.
        /// </summary>
        public const string InvalidSourceSql = "The SQL query should generate columns 'X' and 'Y', for example, SELECT Field1 as X, Field2 as Y, ...   ";
        public const string DateTimeChartsRequireSqlSource = "Charts with date/time x-axis only support SqlDataSource";
        /// <summary>
        /// These four messages state the brace rules for placeholders: braces must pair up, hold no
        /// whitespace, name a supported parameter and be set off from the surrounding text by
        /// whitespace.
        /// </summary>
        public const string UnbalancedCurlyBraces = "Unbalanced '{' and '}'";
        public const string NoWhitespaceBetweenCurlyBraces = "Whitespace in '{}' is not supported";
        public const string UnsupportedParameterName = "A given parameter name is incorrect or is not supported";
        public const string WhitespaceBeforeAndAfterBracesRequired = "Put whitespace before '{' and after '}'";
        /// <summary>
        /// Messages prefixed "If:" or "For:" name the directive and its missing or repeated part: a
        /// condition, Var, Expr or In.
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
        public const string NotEnoughData = "Not enough data for this chart";
        public const string CannotWriteToFile = "Cannot write to file";
        public const string EmptyOrNullArguments = "Table: empty or null arguments";
        public const string NameRequired = "Name required";
        /// <summary>
        /// A scalar variable's query must give exactly one row of one field; for example, a single
        /// COUNT(*) result is 1 by 1.
        /// </summary>
        public const string ScalarResultRequired = "Scalar variable requires one field and one row";
        public const string NumericResultRequired = "The query should return numeric result";
        public const string SqlError = "SQL error";
        public const string NotSupported = "Not supported";
    }
}
