namespace SelsaRen.Common.Documenter.SsasGenerators
{
	using System;
	using SelsaRen.Common.Documenter.Helpers;
	using SelsaRen.Common.Documenter.Internal;
	using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
	using SelsaRen.Common.Documenter.Internal.DataSources;
	using SSASLoader.MetadataEnums;
	using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;

	/// <summary>
	/// Class that provides logic for documenting a single table column
	/// </summary>
	internal class TableColumnGenerator : ObjectsGenerator
	{
        #region Private fields

		/// <summary>
		/// Column instance
		/// </summary>
        private DimensionAttributeMetadata m_column;

        #endregion

        #region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TableColumnGenerator" /> class.
		/// </summary>
		/// <param name="context">SQL database context</param>
		public TableColumnGenerator(SelsaRen.Common.Documenter.Contexts.SsasDatabaseContext context) : base(context)
		{
		}

		#endregion

        #region Column generators

        /// <summary>
        /// Generate object
        /// </summary>
        /// <param name="column">Column metadata instance</param>
        public void SetColumn(DimensionAttributeMetadata column)
        {
            // The same instance is reused for every column, so each call replaces the previously
            // set column and Generate documents whichever column was set last.
            this.Column(column);
        }

		/// <summary>
		/// Documents this instance
		/// </summary>
		/// <param name="generator">The document builder</param>
		internal override void Generate(DocumentGenerator generator)
		{
			// The heading carries the column name, and its property table follows directly beneath
			// it.
			generator.SetStyle(StyleTypes.Header);
			generator.InsertHtml($"<h6>{this.m_column.Name}</h6>");

			// Properties are written after the heading so each property table sits under its own
			// column name.
			this.GenerateProperties(generator);
		}

        /// <summary> Get a string that represents data category of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetDataCategory(DimensionAttributeMetadata column)
        {
            // Each string property goes through the shared base helper so that every cell is
            // formatted the same way.
            return this.ParameterToStringIfNotNullOrEmpty(column.DataCategory);
        }

        /// <summary> Get a string that represents data type of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetDataType(DimensionAttributeMetadata column)
        {
	        // DataType is checked before its Name is read, because reading Name from a null
	        // DataType would throw; a missing type gives an empty cell.
	        if (null == column.DataType)
		        return string.Empty;
	        return this.ParameterToStringIfNotNullOrEmpty(column.DataType.Name);
        }

        /// <summary> Get a string that represents default image of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetDefaultImage(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.DefaultImage);
        }

        /// <summary> Get a string that represents default label of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetDefaultLabel(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.DefaultLabel);
        }

        /// <summary> Get a string that represents description of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetDescription(DimensionAttributeMetadata column)
        {
	        // Description does not go through the helper: a null description becomes an empty
	        // string, and any other text is returned unchanged.
	        return column.Description ?? string.Empty;
        }

        /// <summary> Get a string that represents format of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetFormat(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.Format);
        }

        /// <summary> Get a string that represents hidden of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetHidden(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.Hidden);
        }

        /// <summary> Get a string that represents is expression of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetIsExpression(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.IsExpression);
        }

        /// <summary> Get hidden status of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> boolean </returns>
        internal bool GetIsHidden(DimensionAttributeMetadata column)
        {
	        // Hidden is the inverse of AttributeHierarchyVisible, so a visible attribute hierarchy
	        // gives false and is shown as not hidden.
	        return !column.AttributeHierarchyVisible;
        }

        /// <summary> Get a string that represents keep unique rows of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetKeepUniqueRows(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.KeepUniqueRows);
        }

        /// <summary> Get a string that represents nullable of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetNullable(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.Nullable);
        }

        /// <summary> Get a string that represents processing state of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetProcessingState(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.ProcessingState);
        }

        /// <summary> Get a string that represents row identifier of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetRowIdentifier(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.RowIdentifier);
        }

        /// <summary> Get a string that represents source column name of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetSourceColumnName(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.SourceColumnName);
        }

        /// <summary> Get a string that represents source schema name of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetSourceSchemaName(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.SourceSchemaName);
        }

        /// <summary> Get a string that represents source table name of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetSourceTableName(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.SourceTableName);
        }

        /// <summary> Get a string that represents summarize by of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetSummarizeBy(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.SummarizeBy);
        }

        /// <summary> Get a string that represents unique of the given column metadata, that can be used for documenting </summary>
        /// <param name="column"> Instance of the DimensionAttribute Metadata model, that is to be documented </param>
        /// <returns> string </returns>
        internal string GetUnique(DimensionAttributeMetadata column)
        {
	        return this.ParameterToStringIfNotNullOrEmpty(column.Unique);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Set column metadata instance
        /// </summary>
        /// <param name="column"></param>
        private void Column(DimensionAttributeMetadata column)
        {
            // Only the reference is stored; the metadata object is not copied.
            this.m_column = column;
        }

		/// <summary>
		/// Documents column properties using document builder
		/// </summary>
		/// <param name="generator">The document builder</param>
		private void GenerateProperties(DocumentGenerator generator)
		{
			// The secondary header separates the property table from the column heading above it.
			generator.SetStyle(StyleTypes.SecondaryHeader);
			generator.WriteLine("Column properties");

			// Rows appear in the property table in the same order as the Add calls below.
			var table = new TableDescription<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>();

			table.Columns.Add(
			    new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(new TableColumnDataGenerator
			            <Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GetStringDataSimple(
				    this.GetDataType), "Data type"));
			table.Columns.Add(
			    new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(new TableColumnDataGenerator
			            <Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GetStringDataSimple(
				    this.GetFormat), "Format"));
			// Hidden uses the yes/no generator because its value is a boolean computed by
			// GetIsHidden, not a string property.
			table.Columns.Add(
			    new TableColumnYesNoGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(new TableColumnYesNoGenerator
			            <Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GetBooleanValueSimple(
				    this.GetIsHidden), "Hidden"));
			table.Columns.Add(
			    new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(new TableColumnDataGenerator
			            <Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GetStringDataSimple(
				    this.GetIsExpression), "Is expression"));
			table.Columns.Add(
				new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GetStringDataSimple(this.GetProcessingState), "Processing state"));
			table.Columns.Add(
				new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GetStringDataSimple(this.GetRowIdentifier), "Row identifier"));
			table.Columns.Add(
				new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GetStringDataSimple(this.GetDescription), "Description"));
			
			// The comparison is ordinal and case-sensitive, so only a language of exactly "TMSL"
			// adds the rows below; any other value leaves the table at its first seven rows.
			if (SsasDatabaseDatasource.m_databaseMetadata.ScriptingLanguage == "TMSL")
			{
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetDataCategory), "Data category"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetDefaultImage), "Default Image"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetDefaultLabel), "Default label"));
				// This row shows the Hidden property as text, which is separate from the boolean
				// Hidden row derived from AttributeHierarchyVisible above.
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetHidden), "Hidden"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetKeepUniqueRows), "Keep unique rows"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetNullable), "Nullable"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetSourceSchemaName), "Source schema name"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetSourceTableName), "Source table name"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetSourceColumnName), "Source column name"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetSummarizeBy), "Summarize by"));
				table.Columns.Add(
					new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>(
						new TableColumnDataGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>
							.GetStringDataSimple(this.GetUnique), "Unique"));
			}

			// A new context is built from the current server and database on each call and is
			// passed with the stored column and the collected rows.
			TableGenerator<Contexts.SsasDatabaseContext, DimensionAttributeMetadata>.GeneratePropertyTable(generator,
				new Contexts.SsasDatabaseContext(this.Context.Server, this.Context.Database), this.m_column, table);

			// The blank line keeps this property table apart from the heading of the next column.
			generator.WriteLine(" ");
		
		}

        #endregion
	}
}
