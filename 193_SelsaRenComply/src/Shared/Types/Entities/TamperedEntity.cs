using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Tampered entity
    /// </summary>
    [Serializable]
    [KnownType(typeof(DateTimeOffset))]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class TamperedEntity : IBaseEntity
    {
        /// <summary>
        /// Internal short list properties
        /// </summary>
        private List<ComplyValue> m_shortProperties;

        /// <summary>
        /// The parameterless constructor leaves the short property list null, so
        /// GetShortListProperties returns null.
        /// </summary>
        public TamperedEntity()
        {
        }

        /// <summary>
        /// Tampered entity constructor
        /// </summary>
        /// <param name="baseEntity">Base entity</param>
        public TamperedEntity(IBaseEntity baseEntity)
        {
            // This copies the identity and integrity fields of the checked row, so a tamper result
            // can be reported without keeping the original entity.
            RowHash = baseEntity.RowHash;
            RowTime = baseEntity.RowTime;
            RowVersion = baseEntity.RowVersion;
            ObjectID = baseEntity.ObjectID;
            TableName = baseEntity.TableName;
            // The short list is captured once, at construction. Later changes to the source entity
            // are not reflected.
            m_shortProperties = baseEntity.GetShortListProperties();
        }

        /// <summary>
        /// Is entity dirty
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Row hash
        /// </summary>
        public byte[] RowHash { get; set; }

        /// <summary>
        /// Row time
        /// </summary>
        public DateTimeOffset RowTime { get; set; }

        /// <summary>
        /// Row version
        /// </summary>
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// Object ID
        /// </summary>
        public object ObjectID { get; set; }

        /// <summary>
        /// Surrogate ID
        /// </summary>
        public Guid SurrogateId { get; set; }

        /// <summary>
        /// Marked deleted
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Table name
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Manager context that was instantiating the current entity
        /// </summary>
        public ManagerContext ManagerContext { get; set; }

        /// <summary>
        /// Get properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public List<ComplyValue> GetProperties()
        {
            // The full property list is always empty. Only the captured short list carries data.
            return new List<ComplyValue>();
        }

        /// <summary>
        /// Get short list properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public List<ComplyValue> GetShortListProperties()
        {
            return m_shortProperties;
        }
    }
}
