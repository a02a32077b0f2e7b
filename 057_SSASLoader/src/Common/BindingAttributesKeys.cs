/*
 * String constants used as the keys of binding attributes, covering tables, columns, dimensions,
 * cubes, measures, calendars and refresh settings. Each field name is the upper-case form of its
 * value, except ATTRIBUTE_ID, whose value is itself upper-case. Because the members are const,
 * their text is compiled into every assembly that uses them, so a changed value reaches other
 * assemblies only when those are rebuilt.
 */
namespace SSASLoader.Common
{
	public static class BindingAttributesKeys
	{
		/// <summary>
		/// A case-sensitive comparison against "AttributeId" would not match this key, since the
		/// value keeps the underscore and upper case.
		/// </summary>
		public const string ATTRIBUTE_ID = "ATTRIBUTE_ID";
		public const string CALENDAR_END_DATE = "CalendarEndDate";
		public const string CALENDAR_LANGUAGE = "CalendarLanguage";
		public const string CALENDAR_START_DATE = "CalendarStartDate";
		public const string COLUMN_ID = "ColumnId";
		public const string CUBE_DIMENSION_ID = "CubeDimensionId";
		public const string CUBE_ID = "CubeId";
		public const string DATA_EMBEDDING_STYLE = "DataEmbeddingStyle";
		public const string DATA_SOURCE_ID = "DataSourceId";
		public const string DATA_SOURCE_VIEW_ID = "DataSourceViewId";
		/// <summary>
		/// This is the same text as TablePropertiesKeys.DB_SCHEMA_NAME, so both key sets agree on
		/// it. DB_TABLE_NAME and QUERY_DEFINITION match in the same way.
		/// </summary>
		public const string DB_SCHEMA_NAME = "DbSchemaName";
		public const string DB_TABLE_NAME = "DbTableName";
		public const string DIMENSION_ID = "DimensionId";
		public const string EXPRESSION = "Expression";
		public const string FILTER = "Filter";
		public const string FIRST_DAY_OF_WEEK = "FirstDayOfWeek";
		public const string FISCAL_FIRST_DAY_OF_MONTH = "FiscalFirstDayOfMonth";
		public const string FISCAL_FIRST_MONTH = "FiscalFirstMonth";
		public const string FISCAL_YEAR_NAME = "FiscalYearName";
		public const string MANUFACTURING_EXTRA_MONTH_QUARTER = "ManufacturingExtraMonthQuarter";
		public const string MANUFACTURING_FIRST_MONTH = "ManufacturingFirstMonth";
		public const string MANUFACTURING_FIRST_WEEK_OF_MONTH = "ManufacturingFirstWeekOfMonth";
		public const string MEASURE_GROUP_ID = "MeasureGroupId";
		public const string MEASURE_ID = "MeasureId";
		public const string MEASURE_NAME = "MeasureName";
		public const string NOTIFICATION_TECHNIQUE = "NotificationTechnique";
		public const string ORDINAL = "Ordinal";
		public const string PERSISTENCE = "Persistence";
		public const string QUERY_DEFINITION = "QueryDefinition";
		public const string REFRESH_INTERVAL = "RefreshInterval";
		public const string REFRESH_POLICY = "RefreshPolicy";
		public const string REPORTING_FIRST_MONTH = "ReportingFirstMonth";
		public const string REPORTING_FIRST_WEEK_OF_MONTH = "ReportingFirstWeekOfMonth";
		public const string TABLE_ID = "TableId";
		/// <summary>
		/// This has the same value, "Type", as StateConstants.TYPE, so a string comparison cannot
		/// tell the two keys apart.
		/// </summary>
		public const string TYPE = "Type";
	}
}
