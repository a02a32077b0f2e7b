/*
 * Keeps one user's options as a raw byte array in the SelsaRen.UserOptions table, keyed by a Guid
 * and labelled with UserName. Both setters raise IsDirty on change, and both property lists
 * include the name and the bytes, with GetProperties adding RowTime.
 */
namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class UserOptionsEntity : BaseEntity<Guid>
    {
        public const string TABLE_NAME = @"SelsaRen.UserOptions";
        private byte[] m_data;
        private string m_userName;

        public byte[] Data
        {
            get
            {
                return m_data;
            }
            set
            {
                // Arrays compare by reference, not content: a new array with the same bytes still
                // sets IsDirty, while editing the current array in place does not.
                if (m_data != value)
                {
                    IsDirty = true;
                }
                m_data = value;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        public string UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                if (m_userName != value)
                {
                    IsDirty = true;
                }
                m_userName = value;
            }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("UserName", UserName),
                new Security.ComplyValue("Data", Data),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Unlike the lookup entities, the short list keeps Data as well as the name; only RowTime
        /// is dropped.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("UserName", UserName),
                new Security.ComplyValue("Data", Data)
            };
        }
    }
}
