using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Writes one measure's section at a time: the same instance is reused for every measure of a
    /// table, so SetMeasure must be called before each Generate.
    /// </summary>
    internal class TableMeasureGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Null until SetMeasure is called; Generate and GenerateProperties read it without a
        /// check.
        /// </summary>
        private CubeMeasureMetadata m_measure;

        /// <summary>
        /// Creates measure generator
        /// </summary>
        /// <param name="context">Database context</param>
        public TableMeasureGenerator(SsasDatabaseContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Sets measure for generator
        /// </summary>
        /// <param name="measure"> Measure</param>
        public void SetMeasure(CubeMeasureMetadata measure)
        {
            Measure(measure);
        }

        /// <summary>
        /// Generates measure page with all properties
        /// </summary>
        /// <param name="generator">Document generator instance</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // The header style is set before the heading so the measure name is written in it; the
            // properties section then switches to the secondary header style.
            generator.SetStyle(StyleTypes.Header);
            // The measure name is concatenated into the HTML as it stands, so characters such as
            // "<" or "&" in a name are read as markup.
            generator.InsertHtml("<h6>" + m_measure.Name + "</h6>");

            // Properties come after the heading so each measure's table and script sit under its
            // own name.
            GenerateProperties(generator);
        }

        /// <summary>
        /// Returns data type from measure
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static string GetDataType(CubeMeasureMetadata measure)
        {
            // DataType is turned into text with ToString, so the table shows the value's own name
            // rather than a number.
            return measure.DataType.ToString();
        }

        /// <summary>
        /// Returns format from measure
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal string GetFormat(CubeMeasureMetadata measure)
        {
            return measure.Format;
        }

        /// <summary>
        /// Returns format string from measure
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal string GetFormatString(CubeMeasureMetadata measure)
        {
            return measure.FormatString;
        }

        /// <summary>
        /// Returns whether measure is in the default field set
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static bool GetInDefaultFieldSet(CubeMeasureMetadata measure)
        {
            return measure.InDefaultFieldSet;
        }

        /// <summary>
        /// Returns whether measure is removed
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static bool GetIsRemoved(CubeMeasureMetadata measure)
        {
            return measure.IsRemoved;
        }

        /// <summary>
        /// Returns whether measure is simple measure
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static bool GetIsSimpleMeasure(CubeMeasureMetadata measure)
        {
            return measure.IsSimpleMeasure;
        }

        /// <summary>
        /// Returns measure type from measure
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static string GetMeasureType(CubeMeasureMetadata measure)
        {
            return measure.MeasureType;
        }

        /// <summary>
        /// Returns state from measure
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static string GetState(CubeMeasureMetadata measure)
        {
            return measure.State.ToString();
        }

        /// <summary>
        /// Returns whether measure is visible
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static bool GetVisible(CubeMeasureMetadata measure)
        {
            // The table has a "Visible" column while the metadata keeps IsHidden, so the flag is
            // inverted here.
            return !measure.IsHidden;
        }

        /// <summary>
        /// Returns description from measure
        /// </summary>
        /// <param name="measure">Cube measure</param>
        /// <returns></returns>
        internal static string GetDescription(CubeMeasureMetadata measure)
        {
            return measure.Description;
        }

        /// <summary>
        /// Generates properties table
        /// </summary>
        /// <param name="generator">Document generator instance</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Measure properties");

            // Columns appear in the property table in the order they are added below.
            var description = new TableDescription<SsasDatabaseContext, CubeMeasureMetadata>();

            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetStringDataSimple(GetFormat)
                , "Format"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetStringDataSimple(GetFormatString)
                , "Format string"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetStringDataSimple(GetMeasureType)
                , "Measure type"));
            description.Columns.Add(new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetBooleanValueSimple(GetInDefaultFieldSet),
                "In default field set"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetStringDataSimple(GetDescription),
                "Description"));

            // The data type, removed, simple-measure, visibility and state rows are added only
            // when the database scripting language is exactly "TMSL"; any other value, including a
            // different letter case, gets just the first five rows.
            if (SsasDatabaseDatasource.m_databaseMetadata.ScriptingLanguage == "TMSL")
            {
                description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                    new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetStringDataSimple(GetDataType)
                    , "Data type"));
                description.Columns.Add(new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                    new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetBooleanValueSimple(GetIsRemoved),
                    "Is removed"));
                description.Columns.Add(new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                    new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetBooleanValueSimple(GetIsSimpleMeasure),
                    "Is simple measure"));
                description.Columns.Add(new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                    new TableColumnYesNoGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetBooleanValueSimple(GetVisible),
                    "Visible"));
                description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>(
                    new TableColumnDataGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GetStringDataSimple(GetState),
                    "State"));
            }

            // A new context is built from the current server and database for this table rather
            // than passing Context itself.
            TableGenerator<SsasDatabaseContext, CubeMeasureMetadata>.GeneratePropertyTable(generator,
                new SsasDatabaseContext(Context.Server, Context.Database), m_measure, description);

            // A blank line keeps the property table and the script apart in the document.
            generator.WriteLine(" ");

            // The measure's command is written out as its script after the property table.
            string command = m_measure.Command;

            Generator.GenerateSqlScript(generator, command);

            // Trailing blank line separates this measure from the next measure's heading.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Sets measure
        /// </summary>
        /// <param name="measure">Measure</param>
        private void Measure(CubeMeasureMetadata measure)
        {
            // Overwrites the previous measure; nothing else is reset between measures.
            m_measure = measure;
        }
    }
}
