/*
 * Wraps a single login-name string as a lookup entity for the table named by TABLE_NAME. The same
 * value is exposed as LoginName, LookupValue and Value. Writes through LookupValue go through the
 * LoginName setter, so both paths mark the entity dirty when the name changes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// SelsaRen.LoginName Proxy class
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class LoginNameEntity : BaseEntity<Int32>, ILookupEntityGeneric<string>, ILookupEntity
    {
        public const string TABLE_NAME = "SelsaRen.LoginName";


        private string m_loginName;


        // Fields
        #region Public fields	

        public string LoginName
        {
            get { return m_loginName; }
            set
            {
                // The setter compares before assigning, so storing the same name again leaves
                // IsDirty untouched. This setter only ever sets IsDirty to true and never clears
                // it.
                if (m_loginName != value)
                {
                    IsDirty = true;
                }

                m_loginName = value;
            }
        }

        #endregion

        #region ILookupEntity Members

        public string LookupValue
        {
            get { return LoginName; }
            // Delegates to the LoginName property rather than the field, so lookup writes keep the
            // dirty tracking.
            set { LoginName = value; }
        }

        #endregion

        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        public override List<ComplyValue> GetProperties()
        {
            // The full list carries the name plus RowTime. The short list below holds the name
            // alone.
            return new List<ComplyValue>()
            {
                new ComplyValue("LoginName", LoginName),
                new ComplyValue("RowTime", RowTime),
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>() 
            {
                new ComplyValue("LoginName", LoginName),
            };
        }

        /// <summary>
        /// A read-only alias of LookupValue, and through it of LoginName.
        /// </summary>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }
    }
}
