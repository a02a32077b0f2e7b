/*
 * Writes a "Columns" section for one dimension. It first builds a summary table with one row per
 * attribute, then a detailed property section for each attribute through TableColumnGenerator. The
 * attribute list is filled only by the two-argument constructor, from the table's dimension. Both
 * loops walk that same list, so the detailed sections come out in the same order as the table
 * rows.
 */
namespace SelsaRen.Common.Documenter.SsasGenerators
{
	using System.Collections.Generic;
	using Contexts;
	using SelsaRen.Common.Documenter.Helpers;
	using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
	using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;

	/// <summary>
	/// Class that provides logic for documenting table columns
	/// </summary>
	internal class TableColumnsGenerator : ObjectsGenerator
	{
        #region Private fields

		/// <summary>
		/// Columns
		/// </summary>
		private readonly List<DimensionAttributeMetadata> m_columns;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TableColumnsGenerator" /> class.
		/// </summary>
		/// <param name="context">SQL database context</param>
		public TableColumnsGenerator(SsasDatabaseContext context) : base(context)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TableColumnsGenerator" /> class.
		/// </summary>
		/// <param name="context">SQL database context</param>
		/// <param name="table">Document table</param>
		public TableColumnsGenerator(SsasDatabaseContext context, CubeDimensionMetadata table) : base(context)
		{
			// Keeps a reference to the dimension's attribute list, and Generate enumerates it
			// twice.
			this.m_columns = table.Dimension.Attributes;
		}

		#endregion

        #region Protected methods

		/// <summary>
		/// Documents this instance
		/// </summary>
		/// <param name="generator">The document builder</param>
		internal override void Generate(DocumentGenerator generator)
		{
			generator.SetStyle(StyleTypes.Header);
			generator.InsertHtml("<h5>Columns</h5>");
			generator.WriteLine("List of columns");

			generator.SetStyle(StyleTypes.TableCaption);
			// Six column widths, one for each header cell written below, adding up to 100, plus a
			// width of 95 for the whole table.
			generator.StartTable(new[] {
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(10, true),
                new WidthDescription(10, true) },
				new WidthDescription(95, true));

			generator.SaveStyle();
		    generator.InsertCell();
			generator.RestoreStyle();
			generator.Write("Name");
			generator.InsertCell();
			generator.Write("Row identifier");
			generator.InsertCell();
			generator.Write("Data type");
			generator.InsertCell();
			generator.Write("Format");
			generator.InsertCell();
			generator.Write("Hidden");
			generator.InsertCell();
			generator.Write("Is expression");
			generator.EndRow();

			// Switches to the Table style after the header row, so every data row below uses it.
			generator.SaveStyle();
			generator.SetStyle(StyleTypes.Table);

			foreach (var column in this.m_columns)
			{
				generator.InsertCell();
				generator.InsertHyperlink(column.Name);
				generator.InsertCell();
				this.InsertHyperlinkIfNotNullOrEmpty(generator, column.RowIdentifier);
				generator.InsertCell();
				// A null DataType leaves the data type cell empty instead of reading Name from it.
				if (null != column.DataType)
					this.InsertHyperlinkIfNotNullOrEmpty(generator, column.DataType.Name);
				generator.InsertCell();
				this.InsertHyperlinkIfNotNullOrEmpty(generator, column.Format);
				generator.InsertCell();
				// Hidden is the negation of AttributeHierarchyVisible, written as "True" or
				// "False", the same rule TableColumnGenerator.GetIsHidden uses.
				generator.InsertHyperlink((!column.AttributeHierarchyVisible).ToString());
				generator.InsertCell();
				this.InsertHyperlinkIfNotNullOrEmpty(generator, column.IsExpression);
				generator.EndRow();
			}
			
			generator.EndTable();
			generator.WriteLine(" ");

			// One generator is reused for every attribute.
			var columnGenerator = new TableColumnGenerator(this.Context);

			foreach (var column in this.m_columns)
			{
				// SetColumn must come before each Generate, because Generate reads the column
				// stored by the last SetColumn call.
				columnGenerator.SetColumn(column);
				columnGenerator.Generate(generator);
			}
		}

        #endregion
	}
}
