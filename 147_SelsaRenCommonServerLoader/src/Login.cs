/*
 * Wraps a SQL Server login so that its settings can come either from a live SMO login or from a
 * saved snapshot read through a SnapReader. Every property getter first calls InternalLoad. When
 * FromXml has attached a reader, the value comes from the snapshot cache. Otherwise GetProperty
 * reads it from the wrapped SMO object. ToXml writes the attributes, an optional script, the Urn,
 * the role and credential names, the credentials and the property collection. InternalLoad reads
 * the same attribute names back once, on first use. In snapshot mode, roles and credentials are
 * kept as names and resolved against the parent Loader.
 */
using LoginType = Microsoft.SqlServer.Management.Smo.LoginType;
using PasswordHashAlgorithm = Microsoft.SqlServer.Management.Smo.PasswordHashAlgorithm;
using WindowsLoginAccessType = Microsoft.SqlServer.Management.Smo.WindowsLoginAccessType;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The generic argument is the SMO login type that GetProperty reads from when no snapshot
    /// reader is attached.
    /// </summary>
    public class Login : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Login>
    {
        /// <summary>
        /// Snapshot-mode credential collection, built on the first Credentials read and returned
        /// unchanged on later reads.
        /// </summary>
        private CredentialCollection m_credentialCollection;
        /// <summary>
        /// Credential names read by InternalLoad from the "Credentials" name list; stays null until
        /// InternalLoad has run with a reader.
        /// </summary>
        private System.Collections.Generic.List<string> m_credNames;
        /// <summary>
        /// Role names read by InternalLoad from the "Roles" name list; stays null until a snapshot
        /// load.
        /// </summary>
        private System.Collections.Generic.List<string> m_rolesNames;
        /// <summary>
        /// Snapshot-mode role collection, built once from m_rolesNames on the first Roles read.
        /// </summary>
        private ServerRoleCollection m_serverRoleCollection;

        /// <summary>
        /// Wraps a live SMO login; with no reader attached, every getter reads through this object.
        /// </summary>
        internal Login(Microsoft.SqlServer.Management.Smo.Login OriginalObject, SqlObjectBase Parent) : base(
            OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance with no wrapped SMO login; its values can come from a snapshot once
        /// FromXml has attached a reader.
        /// </summary>
        public Login()
        {
        }

        /// <summary>
        /// Each scalar property below follows the same pattern. InternalLoad returns true only when
        /// a reader is set, and loads every attribute on its first call. The value is then taken
        /// from the cache under the same attribute name that ToXml writes. Otherwise it is read
        /// from SMO.
        /// </summary>
        public string AsymmetricKey => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "AsymmetricKey", true)
            : GetProperty(x => x.AsymmetricKey);

        public string Certificate => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "Certificate", true)
            : GetProperty(x => x.Certificate);

        /// <summary>
        /// In snapshot mode, the DateTime is read back from the cached "CreateDate" attribute
        /// rather than queried from the server.
        /// </summary>
        public DateTime CreateDate => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "CreateDate", true)
            : GetProperty(x => x.CreateDate);

        public string Credential => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "Credential", true)
            : GetProperty(x => x.Credential);

        /// <summary>
        /// Returns the credentials mapped to this login, resolved in one of two ways depending on
        /// whether a snapshot reader is attached.
        /// </summary>
        public CredentialCollection Credentials
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The collection is built only once. If InternalLoad found no credential
                    // names, the cache stays null and null is returned, which ToXml checks for.
                    if (m_credentialCollection == null && m_credNames != null)
                    {
                        var list = new System.Collections.Generic.List<Credential>();
                        // In snapshot mode the parent must be the Loader, because the saved
                        // credential names are matched against its Credentials list.
                        var ldr = Parent as Loader;
                        if (ldr.Credentials != null)
                        {
                            foreach (var usr in ldr.Credentials)
                            {
                                // Matching uses List.Contains, so names must be equal exactly.
                                // Example: saved names {A, B} and Loader credentials {A, C} give a
                                // collection holding only A.
                                if (m_credNames.Contains(usr.Name))
                                    list.Add(usr);
                            }
                        }

                        m_credentialCollection = new CredentialCollection(list, this);
                    }

                    return m_credentialCollection;
                }

                // Live mode: asks SMO for the names of the credentials mapped to this login. A new
                // collection is built on every read and is not cached.
                var stringCollection = GetProperty(x => x.EnumCredentials());
                //Issue in SMO 2012 where stringCollection returns null if it's empty
                if (stringCollection == null)
                    stringCollection = new StringCollection();
                // The names are resolved against the server's own credential list, so the
                // top-level parent's OriginalObject must be an SMO Server.
                var colCredentials = (GetTopLevelParent().OriginalObject as Microsoft.SqlServer.Management.Smo.Server)
                    .Credentials.Cast<Microsoft.SqlServer.Management.Smo.Credential>();
                var result = new System.Collections.Generic.List<Credential>();
                foreach (var item in stringCollection)
                {
                    // Does a linear search by name for each mapped name. Names with no matching
                    // server credential are skipped rather than causing an error.
                    var cred = colCredentials.Where(x => x.Name == item).FirstOrDefault();
                    if (cred != null)
                        result.Add(new Credential(cred, this));
                }

                return new CredentialCollection(result, this);
            }
        }

        public DateTime DateLastModified => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "DateLastModified", true)
            : GetProperty(x => x.DateLastModified);

        public string DefaultDatabase => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "DefaultDatabase", true)
            : GetProperty(x => x.DefaultDatabase);

        public bool DenyWindowsLogin => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "DenyWindowsLogin", true)
            : GetProperty(x => x.DenyWindowsLogin);

        public bool HasAccess => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "HasAccess", true)
            : GetProperty(x => x.HasAccess);

        public int ID => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID",
                true)
            : GetProperty(x => x.ID);

        public bool IsDisabled => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "IsDisabled", true)
            : GetProperty(x => x.IsDisabled);

        public bool IsLocked => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "IsLocked", true)
            : GetProperty(x => x.IsLocked);

        public bool IsPasswordExpired => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "IsPasswordExpired", true)
            : GetProperty(x => x.IsPasswordExpired);

        public bool IsSystemObject => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "IsSystemObject", true)
            : GetProperty(x => x.IsSystemObject);

        public string Language => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "Language", true)
            : GetProperty(x => x.Language);

        public string LanguageAlias => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "LanguageAlias", true)
            : GetProperty(x => x.LanguageAlias);

        public LoginType LoginType => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<LoginType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "LoginType", true)
            : GetProperty(x => x.LoginType);

        public bool MustChangePassword => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "MustChangePassword", true)
            : GetProperty(x => x.MustChangePassword);

        public bool PasswordExpirationEnabled => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "PasswordExpirationEnabled", true)
            : GetProperty(x => x.PasswordExpirationEnabled);

        public PasswordHashAlgorithm PasswordHashAlgorithm => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<PasswordHashAlgorithm>(m_reader, this,
                SnapOptions.OptionsTemplateLazyLoad, "PasswordHashAlgorithm", true)
            : GetProperty(x => x.PasswordHashAlgorithm);

        public bool PasswordPolicyEnforced => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "PasswordPolicyEnforced", true)
            : GetProperty(x => x.PasswordPolicyEnforced);

        /// <summary>
        /// Returns the server roles this login belongs to, taken from the snapshot names or from
        /// SMO.
        /// </summary>
        public ServerRoleCollection Roles
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Built once. With no saved role names, the cache stays null and null is
                    // returned.
                    if (m_serverRoleCollection == null && m_rolesNames != null)
                    {
                        var list = new System.Collections.Generic.List<ServerRole>();
                        // The parent Loader's Roles indexer resolves each saved name. Names for
                        // which it returns null are left out.
                        var database = Parent as Loader;

                        foreach (var role in m_rolesNames)
                        {
                            var dbRole = database.Roles[role];
                            if (dbRole != null)
                                list.Add(dbRole);
                        }

                        m_serverRoleCollection = new ServerRoleCollection(list, this);
                    }

                    return m_serverRoleCollection;
                }

                // Live mode: ListMembers gives the names of the roles the login is a member of. A
                // fresh collection is returned on every read.
                return new ServerRoleCollection(GetProperty(x => x.ListMembers()), this);
            }
        }

        /// <summary>
        /// The SID is cached as a byte array in snapshot mode.
        /// </summary>
        public byte[] Sid => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "Sid", true)
            : GetProperty(x => x.Sid);

        public WindowsLoginAccessType WindowsLoginAccessType => InternalLoad(m_reader,
            SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<WindowsLoginAccessType>(m_reader, this,
                SnapOptions.OptionsTemplateLazyLoad, "WindowsLoginAccessType", true)
            : GetProperty(x => x.WindowsLoginAccessType);

        /// <summary>
        /// Name also comes from the snapshot when a reader is attached, so ToString shows the saved
        /// name.
        /// </summary>
        public override string Name => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)
            ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
                "Name", true)
            : GetProperty(x => x.Name);

        /// <summary>
        /// Delegates to the base GenerateScript with default options. ToXml uses this overload when
        /// IncludeScript is set.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }

        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Only stores the reader and the parent id; loading is deferred to the first property read
        /// unless ForceLoad asks for it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            // InternalLoad later passes this id to ReadNamesOnly, so it must equal the parentId
            // that ToXml was given when writing.
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override string ToString()
        {
            return Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Reading IsSystemObject here may itself trigger the snapshot load. A system login is
            // skipped entirely, so none of its nested sections are written.
            if (options.IgnoreSystemObject)
            {
                if (IsSystemObject)
                    return;
            }

            WriteStartElement(w, parentId);
            // Each getter is wrapped in GetValueSafe before being written. The attribute names
            // must stay identical to those InternalLoad and the getters read back.
            XmlSerializationHelper.WriteAttributeString(w, "AsymmetricKey", GetValueSafe(() => AsymmetricKey));
            XmlSerializationHelper.WriteAttributeString(w, "Certificate", GetValueSafe(() => Certificate));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "Credential", GetValueSafe(() => Credential));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultDatabase", GetValueSafe(() => DefaultDatabase));
            XmlSerializationHelper.WriteAttributeString(w, "DenyWindowsLogin", GetValueSafe(() => DenyWindowsLogin));
            XmlSerializationHelper.WriteAttributeString(w, "HasAccess", GetValueSafe(() => HasAccess));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsDisabled", GetValueSafe(() => IsDisabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsLocked", GetValueSafe(() => IsLocked));
            XmlSerializationHelper.WriteAttributeString(w, "IsPasswordExpired", GetValueSafe(() => IsPasswordExpired));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "Language", GetValueSafe(() => Language));
            XmlSerializationHelper.WriteAttributeString(w, "LanguageAlias", GetValueSafe(() => LanguageAlias));
            XmlSerializationHelper.WriteAttributeString(w, "LoginType", GetValueSafe(() => LoginType));
            XmlSerializationHelper.WriteAttributeString(w, "MustChangePassword",
                GetValueSafe(() => MustChangePassword));
            XmlSerializationHelper.WriteAttributeString(w, "PasswordExpirationEnabled",
                GetValueSafe(() => PasswordExpirationEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "PasswordHashAlgorithm",
                GetValueSafe(() => PasswordHashAlgorithm));
            XmlSerializationHelper.WriteAttributeString(w, "PasswordPolicyEnforced",
                GetValueSafe(() => PasswordPolicyEnforced));
            XmlSerializationHelper.WriteAttributeString(w, "Sid", GetValueSafe(() => Sid));
            XmlSerializationHelper.WriteAttributeString(w, "WindowsLoginAccessType",
                GetValueSafe(() => WindowsLoginAccessType));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            // State and UserData come from the base object and are reloaded under these names by
            // InternalLoad.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            if (options.IncludeScript)
            {
                // The generated script lines are stored under this login's UniqId, linking them to
                // it as children.
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }

            // The Urn and the later nested sections are keyed by UniqId, which InternalLoad
            // restores from the "UniqId" attribute.
            if (Urn != null)
                Urn.ToXml(w, UniqId, options);
            // Role and credential names are written under the caller's parentId, not UniqId. This
            // matches InternalLoad, which reads them back with m_parentId.
            XmlSerializationHelper.StoreNamesOnly<ServerRole, Microsoft.SqlServer.Management.Smo.ServerRole>(w, Roles, "Roles", parentId);
            XmlSerializationHelper.StoreNamesOnly<Credential, Microsoft.SqlServer.Management.Smo.Credential>(w, Credentials, "Credentials", parentId);

            // Besides the names, the full credential objects are also serialized under this
            // login's UniqId.
            if (Credentials != null)
                Credentials.ToXml(w, UniqId, options);

            if (Properties != null)
                Properties.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false when there is no reader, which sends every getter down the SMO path.
        /// Otherwise it loads all snapshot data once and returns true.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before any reads, so a call that re-enters during loading
                // returns true without starting a second load.
                m_loaded = true;
                // Unlike the other attributes, UniqId is assigned to the object, because the
                // nested sections are located by it.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The return values are discarded. Each call only fills the cache that the
                // property getters later read with the same name.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AsymmetricKey", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Certificate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Credential", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultDatabase", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DenyWindowsLogin", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasAccess", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDisabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsLocked", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsPasswordExpired", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Language", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "LanguageAlias", true);
                XmlSerializationHelper.GetPropertyCached<LoginType>(reader, this, options, "LoginType", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "MustChangePassword", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "PasswordExpirationEnabled", true);
                XmlSerializationHelper.GetPropertyCached<PasswordHashAlgorithm>(reader, this, options,
                    "PasswordHashAlgorithm", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "PasswordPolicyEnforced", true);
                XmlSerializationHelper.GetPropertyCached<byte[]>(reader, this, options, "Sid", true);
                XmlSerializationHelper.GetPropertyCached<WindowsLoginAccessType>(reader, this, options,
                    "WindowsLoginAccessType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Restores the Urn object written by Urn.ToXml, if one was saved.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Only names are read here. They are resolved into Loader objects lazily by the
                // Roles and Credentials getters.
                m_rolesNames = XmlSerializationHelper.ReadNamesOnly(reader, this, m_parentId, "Roles");
                m_credNames = XmlSerializationHelper.ReadNamesOnly(reader, this, m_parentId, "Credentials");

                // The factory supplies an empty SqlPropertyCollection tied to this login for use
                // when no saved properties are found.
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, null));
            }

            // Returns true on every call after the first as well, so getters keep using the
            // snapshot cache.
            return true;
        }
    }
}
