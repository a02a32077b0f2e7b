/*
 * Stores one user's options row. UserName identifies the owner, and Data carries the options as
 * raw bytes that this class never interprets. Both setters raise the inherited IsDirty flag only
 * on change. The two property lists feed persistence and short listings.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Per-user options record in SelsaRen.UserOptions: a UserName plus the options as opaque
    /// bytes.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class UserOptionsEntity : BaseEntity<Guid>
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.UserOptions";

        #endregion

        #region Fields
        private byte[] m_data = default(byte[]);
        private string m_userName = default(string);

        #endregion

        #region Properties
        public byte[] Data
        {
            get
            {
                return m_data;
            }
            set
            {
                // Reference comparison: a new array with the same bytes still marks the row dirty,
                // and editing the current array in place does not.
                if (m_data != value)
                    IsDirty = true;
                m_data = value;
            }
        }
        public override string TableName { get { return TABLE_NAME; } }
        public string UserName
        {
            get 
            {
                return m_userName;
            }
            set
            {
                // String comparison is by value, so only a different name raises IsDirty.
                if (m_userName != value)
                    IsDirty = true;
                m_userName = value;
            }
        }
        #endregion
        
        #region BaseEntity overrides
        /// <summary>
        /// Id and SurrogateId are not listed; the row is described by owner, payload and RowTime.
        /// </summary>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("UserName", UserName),   
                new Security.ComplyValue("Data", Data),
                new Security.ComplyValue("RowTime", RowTime),
            };
        }
        /// <summary>
        /// Unlike the settings entities, this short list keeps both the owner name and the byte
        /// payload and drops only RowTime.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("UserName", UserName),   
                new Security.ComplyValue("Data", Data)
            };
        }
        #endregion
    }
}
