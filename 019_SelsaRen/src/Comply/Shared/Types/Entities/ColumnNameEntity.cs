using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Permissions;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Clas represents one record of [ColumnName] table.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ColumnNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>, ILookupEntity
    {
        #region Variables

        /// <summary>
        /// This column name is the lookup value, exposed through LookupValue and Value.
        /// </summary>
        private string m_columnName;
        #endregion

        /// <summary>
        /// Returns the associated lookup table column value for 
        /// the corresponding column        
        /// </summary>
        public string LookupValue
        {
            // LookupValue reads and writes through ColumnName, so a write here also triggers dirty
            // tracking.
            get { return ColumnName; }
            set { ColumnName = value; }
        }
        
        #region Properties

        /// <summary>
        /// ColumnName <br />
        /// Nullable 
        /// </summary>
        public string ColumnName
        {
            get { return m_columnName; }
            set 
            {
                // Sets IsDirty only when the text changes. Null and empty are treated as different
                // values.
                if (m_columnName != value) 
                    { IsDirty = true; }

                m_columnName = value; 
            }
        }
        #endregion

        /// <summary>
        /// Default table name of associated table
        /// required for sql creation/modification
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.ColumnName";

        /// <summary>
        /// Name of corresponding associated table
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }
        
        /// <summary>
        /// Returns a list of table properties/columns with the corresponding values
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetProperties()
        {
            // Only the column name and RowTime are listed. The int Id is not included here.
            return new List<ComplyValue>()
            {
                new ComplyValue("ColumnName", ColumnName),
                new ComplyValue("RowTime", RowTime),
            };
        }

        /// <summary>
        /// Returns a list of columns that are required for list view in client
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // The client lookup list shows only the column name.
            return new List<ComplyValue>()
                       {
                            new ComplyValue("ColumnName", ColumnName)
                       };

        }

        /// <summary>
        /// See ILookupEntity.Value
        /// </summary>
        public string Value
        {
            // This is a read-only view for ILookupEntity and returns the same text as LookupValue.
            get { return LookupValue; }
        }

       }
}
