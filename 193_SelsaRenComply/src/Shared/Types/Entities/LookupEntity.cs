using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Login name lookup entity
    /// </summary>
    [Entity(null, null)]
    [BindingList(typeof(LoginNameEntity))]
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class LoginNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        /// <summary>
        /// Lookup entities keep one distinct name each, and this is the table it is stored in.
        /// </summary>
        public const string TABLE_NAME = @"SelsaRen.LoginName";
        private string m_loginName = null;

        /// <summary>
        /// Login name
        /// </summary>
        [Trim(TrimValue.Both)]
        [Copy]
        public string LoginName
        {
            get { return m_loginName; }
            set
            {
                // IsDirty is only raised here and never cleared, so setting the same value again
                // leaves an earlier dirty state untouched. The comparison is ordinal, so a change
                // of case alone marks the entity dirty.
                if (m_loginName != value)
                    IsDirty = true;
                m_loginName = value;
            }
        }

        /// <summary>
        /// Lookup value as string
        /// </summary>
        public string LookupValue
        {
            // LookupValue routes through the LoginName setter so the generic lookup interface also
            // sets the dirty flag.
            get { return LoginName; }
            set { LoginName = value; }
        }

        public override string TableName => TABLE_NAME;

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetProperties()
        {
            // RowTime is listed with the name so the full property list covers both the name and
            // when the row was written.
            return new List<ComplyValue>
            {
                new ComplyValue("LoginName", LoginName),
                new ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // The short list keeps the name only and leaves out RowTime.
            return new List<ComplyValue>
            {
                new ComplyValue("LoginName", LoginName)
            };
        }

        /// <summary>
        /// Object name value
        /// </summary>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }
    }

    /// <summary>
    /// Object name lookup entity
    /// </summary>
    [Entity(null, null)]
    [BindingList(typeof(ObjectNameEntity))]
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ObjectNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        /// <summary>
        /// Same lookup pattern as LoginNameEntity, applied to object names.
        /// </summary>
        public const string TABLE_NAME = @"SelsaRen.ObjectName";

        private string m_objectName = null;

        /// <summary>
        /// Lookup value as string
        /// </summary>
        public string LookupValue
        {
            // LookupValue goes through the ObjectName setter so dirty tracking still applies.
            get { return ObjectName; }
            set { ObjectName = value; }
        }

        /// <summary>
        /// Object name
        /// </summary>
        [Trim(TrimValue.Both)]
        [Copy]

        public string ObjectName
        {
            get { return m_objectName; }
            set
            {
                // IsDirty is set only when the value actually changes and is never reset here.
                if (m_objectName != value)
                    IsDirty = true;
                m_objectName = value;
            }
        }

        public override string TableName => TABLE_NAME;

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("ObjectName", ObjectName),
                new ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Get value for short list properties
        /// </summary>
        /// <returns>Short properties</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("ObjectName", ObjectName)
            };
        }

        /// <summary>
        /// Object name value
        /// </summary>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }
    }

    /// <summary>
    /// Schema name lookup entity
    /// </summary>
    [Entity(null, null)]
    [BindingList(typeof(SchemaNameEntity))]
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SchemaNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        /// <summary>
        /// Same lookup pattern, applied to schema names.
        /// </summary>
        public const string TABLE_NAME = @"SelsaRen.SchemaName";

        private string m_schemaName = null;

        /// <summary>
        /// Lookup value as string
        /// </summary>
        public string LookupValue
        {
            get { return SchemaName; }
            set { SchemaName = value; }
        }

        /// <summary>
        /// Schema name
        /// </summary>
        [Trim(TrimValue.Both)]
        [Copy]
        public string SchemaName
        {
            get { return m_schemaName; }
            set
            {
                // IsDirty is set only when the value actually changes and is never reset here.
                if (m_schemaName != value)
                    IsDirty = true;
                m_schemaName = value;
            }
        }

        public override string TableName => TABLE_NAME;

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("SchemaName", SchemaName),
                new ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("SchemaName", SchemaName)
            };
        }

        /// <summary>
        /// Object name value
        /// </summary>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }
    }

    /// <summary>
    /// Server name lookup entity
    /// </summary>
    [Entity(null, null)]
    [BindingList(typeof(ServerNameEntity))]
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ServerNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        /// <summary>
        /// Same lookup pattern, applied to server names.
        /// </summary>
        public const string TABLE_NAME = @"SelsaRen.ServerName";

        private string m_serverName = null;

        /// <summary>
        /// Lookup value as string
        /// </summary>
        public string LookupValue
        {
            get { return ServerName; }
            set { ServerName = value; }
        }

        /// <summary>
        /// Server name
        /// </summary>
        [Trim(TrimValue.Both)]
        [Copy]
        public string ServerName
        {
            get { return m_serverName; }
            set
            {
                // IsDirty is set only when the value actually changes and is never reset here.
                if (m_serverName != value)
                    IsDirty = true;
                m_serverName = value;
            }
        }

        public override string TableName => TABLE_NAME;

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("ServerName", ServerName)
            };
        }

        /// <summary>
        /// Object name value
        /// </summary>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }
    }

    /// <summary>
    /// User name lookup entity
    /// </summary>
    [Entity(null, null)]
    [BindingList(typeof(UserNameEntity))]
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class UserNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        /// <summary>
        /// Same lookup pattern, applied to user names.
        /// </summary>
        public const string TABLE_NAME = @"SelsaRen.UserName";

        private string m_userName = null;

        /// <summary>
        /// Lookup value as string
        /// </summary>
        public string LookupValue
        {
            get { return UserName; }
            set { UserName = value; }
        }

        public override string TableName => TABLE_NAME;

        /// <summary>
        /// User name
        /// </summary>
        [Trim(TrimValue.Both)]
        [Copy]
        public string UserName
        {
            get { return m_userName; }
            set
            {
                // IsDirty is set only when the value actually changes and is never reset here.
                if (m_userName != value)
                    IsDirty = true;
                m_userName = value;
            }
        }

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName),
                new ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Get values from entity properties
        /// </summary>
        /// <returns>Generic list of complyvalue</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
            {
                new ComplyValue("UserName", UserName)
            };
        }

        /// <summary>
        /// Object name value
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
