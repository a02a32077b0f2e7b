namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// productline: 1, 2, 3, 4, 5, 9
    /// </summary>
    using System;

    /// <summary>
    /// Defines basic metadata column.
    /// </summary>
    public class MetadataColumn
    {
        private readonly System.Type dataType;
        private int id;
        /// <summary>
        /// Starts empty, but the constructor then assigns whatever it is given, null included.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// Gets or sets the column name.
        /// </summary>
        /// <value>The column name.</value>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets column type name.
        /// </summary>
        /// <value>The type name.</value>
        public string TypeName
        {
            get
            {
                return dataType.FullName;
            }
        }

        /// <summary>
        /// Metadata column constructor.
        /// </summary>
        /// <param name="id">Column unique identifier.</param>
        /// <param name="name">Column name.</param>
        /// <param name="dataType">Column data type.</param>
        public MetadataColumn(int id, string name, System.Type dataType)
        {
            this.id = id;
            this.name = name;
            this.dataType = dataType;
        }

        /// <summary>
        /// Gets or sets metadata column unique identifier.
        /// </summary>
        /// <value>Column index.</value>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets metadata column data type.
        /// </summary>
        /// <value>Data type.</value>
        public System.Type DataType
        {
            get { return dataType; }
        }
    }
}
