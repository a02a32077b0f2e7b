namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class LoginNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = @"SelsaRen.LoginName";
        private string m_loginName;

        public string LoginName
        {
            get
            {
                return m_loginName;
            }
            set
            {
                // Sets IsDirty only on a real change; the comparison is case sensitive.
                if (m_loginName != value)
                {
                    IsDirty = true;
                }
                m_loginName = value;
            }
        }

        /// <summary>
        /// Gets or sets the lookup value.
        /// </summary>
        /// <value>The lookup value.</value>
        public string LookupValue
        {
            get
            {
                return LoginName;
            }

            set
            {
                // Goes through LoginName so the dirty check is not bypassed.
                LoginName = value;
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

        /// <summary>
        /// Gets the value to use in user friendly lists.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<Security.ComplyValue> GetProperties()
        {
            // Field names must match the property names they label.
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("LoginName", LoginName),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Short list drops RowTime and is what TamperedEntity keeps.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("LoginName", LoginName)
            };
        }
    }
}
