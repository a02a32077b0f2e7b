/*
 * Holds one user's options as a user name plus an opaque byte payload, mapped to the UserOptions
 * table. Each setter raises IsDirty only when the new value differs, and the two list methods hand
 * the values out as named ComplyValue pairs for storage and for short list views.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Represents user's options data
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class UserOptionsEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.UserOptions";

        private byte[] m_data;
        private string m_userName;

        /// <summary>
        /// Gets or sets data
        /// </summary>
        public byte[] Data
        {
            get { return m_data; }

            set
            {
                // Compares array references, so assigning a new array with equal bytes still sets
                // IsDirty, while editing the current array in place does not.
                if (m_data != value)
                {
                    IsDirty = true;
                }

                m_data = value;
            }
        }

        /// <summary>
        /// Gets table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Gets or sets user's name
        /// </summary>
        public string UserName
        {
            get { return m_userName; }

            set
            {
                // String inequality compares values ordinally, so a change of letter case alone
                // marks the entity dirty.
                if (m_userName != value)
                {
                    IsDirty = true;
                }

                m_userName = value;
            }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            // Unlike the short list below, this list also carries RowTime.
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName),
                new ComplyValue("Data", Data),
                new ComplyValue("RowTime", RowTime)
            };

            return result;
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName),
                new ComplyValue("Data", Data)
            };
        }
    }
}
