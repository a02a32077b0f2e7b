/*
 * Holds one data source row in which Name and the raw Data bytes are change-tracked. The setters
 * raise the inherited IsDirty flag only when the new value differs. GetProperties lists the
 * inherited SurrogateId, Id, Deleted and RowTime alongside these two fields for persistence.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Named data source in SelsaRen.DataSource whose configuration is kept as opaque bytes in
    /// Data.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class DataSourceEntity : BaseEntity<Guid>
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.DataSource";

        #endregion

        #region Fields
        private byte[] m_Data = default(byte[]);
        private string m_Name = default(string);

        #endregion

        #region Properties
        public byte[] Data
        {
            get
            {
                return m_Data;
            }
            set
            {
                // Arrays compare by reference, so assigning a new array with identical bytes still
                // marks the entity dirty, while editing bytes inside the current array does not.
                if (m_Data != value)
                    IsDirty = true;
                m_Data = value;
            }
        }
        public string Name 
        { 
            get 
            {
                return m_Name;
            }
            set
            {
                if (m_Name != value)
                    IsDirty = true;
                m_Name = value;
            }
        }
      
        #endregion

        #region BaseEntity overrides
        public override string TableName { get { return TABLE_NAME; } }
        /// <summary>
        /// Unlike the repository and key entities in this document, this list includes the
        /// inherited Deleted flag alongside the row values.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("SurrogateId", SurrogateId),
                new ComplyValue("Id", Id),   
                new ComplyValue("Name", Name),         
                new ComplyValue("Data", Data),
                new ComplyValue("Deleted", Deleted),
                new ComplyValue("RowTime", RowTime),
            };
        }
        #endregion
    }
}
