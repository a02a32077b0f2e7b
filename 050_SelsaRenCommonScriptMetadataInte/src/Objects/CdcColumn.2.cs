using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents CDC column
    /// </summary>
    internal class CdcColumn : DataObject, ISubObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CdcColumn"/> class.
        /// </summary>
        /// <param name="dataObjectsStore">The data objects store.</param>
        public CdcColumn(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.CdcColumn)
        {
        }

        #region . Public properties .
        /// <summary>
        /// Gets or sets the object_id.
        /// </summary>
        /// <value>The object_id.</value>
        internal int Object_id
        {
            get { return object_id; }
            set { object_id = value; }
        }

        /// <summary>
        /// Gets or sets the source_object_id.
        /// </summary>
        /// <value>The source_object_id.</value>
        internal int Source_object_id
        {
            get { return source_object_id; }
            set { source_object_id = value; }
        }

        /// <summary>
        /// Gets or sets the column_id.
        /// </summary>
        /// <value>The column_id.</value>
        internal int Column_id
        {
            get { return column_id; }
            set { column_id = value; }
        }

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        internal string Column_name
        {
            get { return column_name; }
            set 
            {
                column_name = value;
                // Name mirrors column_name so audit messages show the column. Only this setter
                // keeps the two in step.
                Name = column_name; //set name as column name for auditing
            }
        }

        /// <summary>
        /// Gets or sets the column_ordinal.
        /// </summary>
        /// <value>The column_ordinal.</value>
        internal int Column_ordinal
        {
            get { return column_ordinal; }
            set { column_ordinal = value; }
        }
        #endregion

        #region . Private fields .
        int object_id;
        int source_object_id;
        int column_id;
        string column_name;
        int column_ordinal;
        #endregion

        #region . ISubObject implementation .
        /// <summary>
        /// The parent is the CDC table that created this column, not the source table held in
        /// source_object_id.
        /// </summary>
        public int ParentId
        {
            get { return object_id; }
        }
        #endregion

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // Only the cdcColumns pass writes a row. The five values fill slots 0 to 4 in this
            // order, and every other pass writes nothing.
            if (saveDataEnum == SaveDataEnum.cdcColumns)
            {
                values[0] = object_id;
                values[1] = source_object_id;
                values[2] = column_id;
                values[3] = column_name;
                values[4] = column_ordinal;

                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
