using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Representation of a EventType entity.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class EventTypeEntity : BaseEntity<int>
    {
        /// <summary>
        /// Table name
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.EventType";


        private string m_Name;

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                // Setting an equal value leaves IsDirty alone. A different value sets it to true,
                // and nothing here ever clears it.
                if (m_Name != value) IsDirty = true;
                m_Name = value;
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
            // The order and names here are the column names written to the SelsaRen.EventType
            // table.
            return new List<ComplyValue>
                       {
                           new ComplyValue("SurrogateId", SurrogateId),
                           new ComplyValue("Id", Id),
                           new ComplyValue("Name", Name),
                           new ComplyValue("RowTime", RowTime),
                       };
        }

        /// <summary>
        /// Gets the short list properties.
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
                       {
                           new ComplyValue("Name", Name),
                       };
        }
    }
}
