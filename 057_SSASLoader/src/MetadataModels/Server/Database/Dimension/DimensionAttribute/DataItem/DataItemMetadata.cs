using System.Collections.Generic;
using System.Data.OleDb;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem
{
    /// <summary>
    /// Describes one source column that binds an attribute to data, with its type, size, collation
    /// and handling of nulls and invalid XML.
    /// </summary>
    public class DataItemMetadata
    {
        /// <summary>
        /// Gets or sets the data types allowed for this attribute
        /// </summary>
        public List<OleDbType> AllowedDataTypes { get; set; }
        
        /// <summary>
        /// Gets or sets the collation of the column
        /// </summary>
        public string Collation { get; set; }

        public string ColumnName { get; set; }
        
        /// <summary>
        /// Gets or sets the length for a column
        /// </summary>
        public int DataSize { get; set; }

        /// <summary>
        /// Gets or sets the data type of the data item
        /// </summary>
        public OleDbType DataType { get; set; }
        
        /// <summary>
        /// Gets or sets the format of the data item
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets the enum value indicating how to handle invalid XML characters
        /// </summary>
        public MetadataEnums.InvalidXmlCharactersMetadata InvalidXmlCharacters { get; set; }

        /// <summary>
        /// The MIME type of the data source
        /// </summary>
        public string MimeType { get; set; }
      
        /// <summary>
        /// Gets the enum value indicating whether to generate an error when a null key value or a key value with no corresponding record in a processing transaction is processed
        /// </summary>
        public MetadataEnums.NullProcessingMetadata NullProcessing { get; set; }

        /// <summary>
        /// Whether the values for the measure group column should be trimmed or not
        /// </summary>
        public string TableName { get; set; }

        public MetadataEnums.TrimmingMetadata Trimming { get; set; }
    }
}
