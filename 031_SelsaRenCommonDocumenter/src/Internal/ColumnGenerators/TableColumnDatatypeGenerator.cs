using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator for database column datatypes
    /// </summary>
    internal class TableColumnDatatypeGenerator : TableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, SqlColumn>
    {
        private const string CLOSING_BRACKET = ")";
        private const string OPENING_BRACKET = "(";

        /// <summary>
        /// Initializes a new instance of the TableColumnDatatypeGenerator class with column caption
        /// </summary>
        public TableColumnDatatypeGenerator() : base("Data type", new WidthDescription(20, true))
        {
        }

        /// <summary>
        /// Generates data for the given object
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Scripting context</param>
        /// <param name="column">The column to generate data for</param>
        public override void InsertDataInCell(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context,
            SqlColumn column)
        {
            // Ids below 256 are written with the native type name; ids from 256 up are user types
            // and get the qualified user type name.
            string typeName = column.UserTypeId < 256 ? column.NativeTypeName : GeneralHelper.GetQualifiedName(column.UserTypeName, generator.Options);

            int id = column.UserTypeId;
            // Id 256 keeps only the bare name part, squared per the options, so the schema
            // qualifier is dropped for that one id.
            if (id == 256)
            {
                typeName = GeneralHelper.GetSquaredName(new ObjectName(typeName).Name, generator.Options);
            }

            // xml columns take their own path and never get a hyperlink, even when a data type
            // with this id exists.
            if (column.NativeTypeName == "xml")
            {
                GenerateXmlDatatype(generator, context, column);
                return;
            }

            SqlObject dataType = context.Database.GetDataTypeById(id);

            // An id of -1 never links, even if the lookup returned an object; anything without a
            // resolved data type is plain text.
            if (id != -1 && dataType != null)
            {
                generator.InsertHyperlink(typeName, context, dataType);
            }
            else
            {
                generator.Write(typeName);
            }
        }

        /// <summary>
        /// Generates column datatype
        /// </summary>
        /// <param name="generator">Document generator</param>
        /// <param name="context">Database context</param>
        /// <param name="column">The column to generate data for</param>
        private static void GenerateXmlDatatype(DocumentGenerator generator, IDatabaseContext<IDatabaseDatasource> context, SqlColumn column)
        {
            generator.Write("xml");
            // Only a Sql2005Column carries an xml schema collection; any other column type, or a
            // collection id of 0, writes bare "xml".
            Sql2005Column xmlColumn = column as Sql2005Column;
            if (xmlColumn != null && xmlColumn.XmlCollectionId != 0)
            {
                SqlObject collectionObj = context.Database.XmlSchemaCollections.Find(obj => obj.Id == xmlColumn.XmlCollectionId);
                // A collection id that is not found in the database is silently dropped, leaving
                // "xml" with no parentheses.
                if (collectionObj != null)
                {
                    generator.Write("(");
                    string xmlCollectionName = GeneralHelper.GetSquaredName(new ObjectName(xmlColumn.XmlCollectionName).Name, generator.Options);
                    generator.Write(xmlCollectionName);
                    generator.Write(")");
                }
            }
        }
    }
}
