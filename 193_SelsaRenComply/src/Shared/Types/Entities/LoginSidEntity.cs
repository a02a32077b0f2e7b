using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Representation of a LoginSid entity.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class LoginSidEntity : BaseEntity<int>, ILookupEntityGeneric<byte[]>, ILookupEntity
    {
        /// <summary>
        /// Table name
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.LoginSid";


        private byte[] m_loginSid;

        /// <summary>
        /// LoginSid
        /// </summary>
        public byte[] LoginSid
        {
            get { return m_loginSid; }
            set
            {
                // Arrays are compared by reference. An equal-content new array still marks the
                // entity dirty, while changing the contents in place does not.
                if (m_loginSid != value) IsDirty = true;
                m_loginSid = value;
            }
        }


        /// <summary>
        /// Table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        #region ILookupEntity
        /// <summary>
        /// Lookup value
        /// </summary>
        public byte[] LookupValue
        {
            get { return LoginSid; }
            set {  LoginSid = value; }
        }

        /// <summary>
        /// Lookup value as string
        /// </summary>
        public string Value
        {
            // Always returns this placeholder; byte array SIDs have no string form here, so
            // lookups have to use LookupValue.
            get { return "<Invalid on byte arrays>"; }
        }
        #endregion

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetProperties()
        {
            // Unlike other entities, this list has no SurrogateId or Id, only the SID and RowTime.
            return new List<ComplyValue>
                       {
                           new ComplyValue("LoginSid", LoginSid),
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
                           new ComplyValue("LoginSid", LoginSid),
                       };
        }
    }
}
