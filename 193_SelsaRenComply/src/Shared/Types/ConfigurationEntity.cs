/*
 * Represents one row of the SelsaRen.Configuration table, which holds an opaque byte payload.
 * Assigning a different array to Data marks the entity dirty. GetProperties pairs each column name
 * with its current value.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Representation of a Configuration entity.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ConfigurationEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Table name
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.Configuration";


        private byte[] m_Data;

        /// <summary>
        /// Data
        /// </summary>
        public byte[] Data
        {
            get { return m_Data; }
            set
            {
                // The check compares references, so assigning a new array with identical bytes
                // still sets IsDirty. Changing bytes inside the existing array leaves IsDirty
                // unchanged.
                if (m_Data != value) IsDirty = true;
                m_Data = value;
            }
        }


        /// <summary>
        /// Table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }
        

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetProperties()
        {
            // Each entry pairs a column name with its current value, including fields inherited
            // from the base entity such as SurrogateId, Deleted and RowTime.
            return new List<ComplyValue>
                       {
                           new ComplyValue("SurrogateId", SurrogateId),
                           new ComplyValue("Id", Id),
                           new ComplyValue("Data", Data),
                           new ComplyValue("Deleted", Deleted),
                           new ComplyValue("RowTime", RowTime),
                       };
        }
    }
}
