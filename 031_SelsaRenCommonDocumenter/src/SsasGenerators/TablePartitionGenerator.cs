/*
 * Renders the detail page for one partition: an h6 heading with its name, a Partition properties
 * header, a property table and a trailing blank line. SetPartition must be called before Generate,
 * since both the heading and the table read the stored partition; the same instance can be
 * re-pointed and reused for several partitions. The table is described as a list of columns, each
 * pairing a caption with a getter that reads one field of the partition and turns it into text or
 * a yes/no value. Ten columns are always added, and an eleventh, Data view, only when the shared
 * database metadata reports the TMSL scripting language.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using System.Globalization;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class TablePartitionGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Stays null until SetPartition is called, and keeps its value until the next call.
        /// </summary>
        private PartitionMetadata m_partition;

        /// <summary>
        /// Creates partition generator
        /// </summary>
        /// <param name="context">Database context</param>
        public TablePartitionGenerator(SsasDatabaseContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Sets partition for generator
        /// </summary>
        /// <param name="partition"> Partition</param>
        public void SetPartition(PartitionMetadata partition)
        {
            // Forwards to the private setter, which only stores the reference; nothing is rendered
            // here.
            Partition(partition);
        }

        /// <summary>
        /// Generates partition page with all properties
        /// </summary>
        /// <param name="generator">Document generator instance</param>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + m_partition.Name + "</h6>");

            // The property table sits between the heading and the blank line written next, so each
            // partition page ends with an empty separating line.
            GenerateProperties(generator);

            generator.WriteLine(" ");
        }

        /// <summary>
        /// Returns binding type from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal string GetBindingType(PartitionMetadata partition)
        {
            // Reports the Name of the partition source's ObjectType, passed through the base-class
            // helper ParameterToStringIfNotNullOrEmpty.
            return ParameterToStringIfNotNullOrEmpty(partition.Source.ObjectType.Name);
        }

        /// <summary>
        /// Returns data source from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal string GetDataSource(PartitionMetadata partition)
        {
            // A partition without a data source yields an empty cell instead of dereferencing
            // null.
            if (partition.DataSource == null)
            {
                return string.Empty;
            }

            return ParameterToStringIfNotNullOrEmpty(partition.DataSource.Name);
        }

        /// <summary>
        /// Returns data view from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal string GetDataView(PartitionMetadata partition)
        {
            // Returned as stored, without the helper the name getters use; this column is only
            // added for TMSL databases.
            return partition.DataView;
        }

        /// <summary>
        /// Returns date created from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal static string GetDateCreated(PartitionMetadata partition)
        {
            // Formatted with the invariant culture, so the text is the same whatever the regional
            // settings of the machine producing the document.
            return partition.CreatedTimestamp.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns is loaded from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal static bool GetIsLoaded(PartitionMetadata partition)
        {
            return partition.IsLoaded;
        }

        /// <summary>
        /// Returns last schema update from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal static string GetLastSchemaUpdate(PartitionMetadata partition)
        {
            // Uses the invariant culture for the same reason as the creation date.
            return partition.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns proactive caching from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal static bool GetProactiveCaching(PartitionMetadata partition)
        {
            // Only the Enabled flag of the proactive caching settings is shown, as a yes/no
            // column.
            return partition.ProactiveCaching.Enabled;
        }

        /// <summary>
        /// Returns processing mode from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal string GetProcessingMode(PartitionMetadata partition)
        {
            // This getter and the next three render their value with its own parameterless
            // ToString.
            return partition.ProcessingMode.ToString();
        }

        /// <summary>
        /// Returns processing priority from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal string GetProcessingPriority(PartitionMetadata partition)
        {
            return partition.ProcessingPriority.ToString();
        }

        /// <summary>
        /// Returns storage mode from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal string GetStorageMode(PartitionMetadata partition)
        {
            return partition.StorageMode.ToString();
        }

        /// <summary>
        /// Returns type from partition
        /// </summary>
        /// <param name="partition">SSAS partition</param>
        /// <returns></returns>
        internal string GetType(PartitionMetadata partition)
        {
            // Takes a PartitionMetadata argument, so it is an overload beside object.GetType()
            // rather than a replacement for it.
            return partition.Type.ToString();
        }

        /// <summary>
        /// Generates properties table
        /// </summary>
        /// <param name="generator">Document generator instance</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Partition properties");

            // Collects the column definitions; each pairs a getter delegate with its caption text.
            var description = new TableDescription<SsasDatabaseContext, PartitionMetadata>();

            // String properties use TableColumnDataGenerator with a string getter and boolean ones
            // use TableColumnYesNoGenerator with a boolean getter; both static and instance
            // getters fit these delegates.
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetBindingType)
                , "Binding type"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetDataSource)
                , "Data source"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetDateCreated),
                "Date created"));

            description.Columns.Add(new TableColumnYesNoGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnYesNoGenerator<SsasDatabaseContext, PartitionMetadata>.GetBooleanValueSimple(GetIsLoaded),
                "Is loaded"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetLastSchemaUpdate)
                , "Last schema update"));
            description.Columns.Add(new TableColumnYesNoGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnYesNoGenerator<SsasDatabaseContext, PartitionMetadata>.GetBooleanValueSimple(GetProactiveCaching),
                "Proactive caching enabled"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetProcessingMode),
                "Processing mode"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetProcessingPriority)
                , "Processing priority"));
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetStorageMode),
                "Storage mode"));
            // The delegate conversion picks GetType(PartitionMetadata), the overload matching the
            // delegate's one-parameter signature, not object.GetType().
            description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetType),
                "Type"));

            // Reads a static field shared across generators, so the result depends on the database
            // metadata currently stored there; string equality is exact and case-sensitive, so
            // only the value TMSL adds the Data view column.
            if (SsasDatabaseDatasource.m_databaseMetadata.ScriptingLanguage == "TMSL")
            {
                description.Columns.Add(new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>(
                    new TableColumnDataGenerator<SsasDatabaseContext, PartitionMetadata>.GetStringDataSimple(GetDataView),
                    "Data view"));
            }

            // Passes the finished column list, the stored partition and a new context built from
            // this generator's server and database to the shared table routine.
            TableGenerator<SsasDatabaseContext, PartitionMetadata>.GeneratePropertyTable(generator,
                new SsasDatabaseContext(Context.Server, Context.Database), m_partition, description);
        }

        /// <summary>
        /// Sets partition
        /// </summary>
        /// <param name="partition">Partition</param>
        private void Partition(PartitionMetadata partition)
        {
            // Overwrites any earlier partition.
            m_partition = partition;
        }
    }
}
