/*
 * Wraps a server role, the SQL Mail configuration and a system data type so that each can be read
 * either live from its SMO object or from a saved XML snapshot. Every property getter first calls
 * InternalLoad with the lazy-load template. InternalLoad returns false only when FromXml never
 * supplied a reader, and then the value comes from the wrapped SMO object through GetProperty.
 * With a reader, InternalLoad fills the property cache once, guarded by m_loaded, and the getters
 * return the cached values. ToXml writes the same values as attributes of one element, then child
 * collections keyed by UniqId, and server role members are saved as names and resolved against the
 * loader's logins on first access.
 */
using Microsoft.SqlServer.Management.Common;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ServerRole : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.ServerRole>, ISqlScriptableObject //base SqlScriptableObject
    {
        /// <summary>
        /// Snapshot-mode member collection, built on the first Members access and then reused; it
        /// stays null in live mode and when no member names were read.
        /// </summary>
        LoginCollection m_collection = null;
        /// <summary>
        /// Member login names read by InternalLoad from the snapshot; they are null until
        /// InternalLoad has run with a reader.
        /// </summary>
        List<string> m_names = null;
        internal ServerRole(Microsoft.SqlServer.Management.Smo.ServerRole OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }
        public ServerRole() : base() { }
		#region properties
		public DateTime DateCreated
		{
			get
			{
					// True only when a snapshot reader was set; the first such call reads every
					// property into the cache and later calls just return true, so the cached read
					// below is cheap.
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateCreated");
					}

				// Live mode: no reader exists, so the value is taken from the wrapped SMO role.
				return GetProperty(x=>x.DateCreated);
			}
		}
		public DateTime DateModified
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateModified");
					}

				return GetProperty(x=>x.DateModified);
			}
		}
		public int ID
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
					}

				return GetProperty(x=>x.ID);
			}
		}
		public bool IsFixedRole
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFixedRole");
					}

				return GetProperty(x=>x.IsFixedRole);
			}
		}
		public LoginCollection Members
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// The collection is resolved only once; if no names were read, m_collection
					// stays null and the getter returns null.
					if (m_collection == null && m_names != null)
					{
						var tmp = new List<Login>();

						// The snapshot holds only names, so the Login objects come from the parent
						// Loader's Logins, which must already be loaded when Members is first
						// read.
						Loader p = Parent as Loader;
                        foreach (string uid in m_names)
                        {
                            Login lo = p.Logins[uid];
                            // Names with no matching login are dropped, e.g. stored members [a, b]
                            // with only login a loaded give a one-item collection.
                            if (lo != null)
                            {
                                tmp.Add(lo);
                            }
                        }

                        m_collection = new LoginCollection(tmp, this);
					}

					return m_collection;
				}

				// Live mode enumerates member names from SMO and builds a fresh collection on
				// every call, with nothing cached.
				var col = GetProperty	(x => x.EnumMemberNames());

				var items = new List<Login>();
				foreach (string userName in col)
				{
					// Each name is looked up in the Logins of the role's SMO parent server and
					// wrapped with this role as parent.
					var u = new Login(OriginalObject.Parent.Logins[userName], this);

					items.Add(u);
				}

				return new LoginCollection(items, this);
			}
		}
		public string Owner
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner");
					}

				return GetProperty(x=>x.Owner);
			}
		}
		public ServerPermissionCollection Permissions
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						// The factory supplies an empty permission collection bound to this role
						// if the cache has no entry yet.
						return XmlSerializationHelper.GetPropertyObjectCached<ServerPermissionCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Permissions", () => new ServerPermissionCollection(this));
					}

				// Live mode returns a new permission collection bound to this role on each access.
				return new ServerPermissionCollection(this);
			}
		}

		public override string Name
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
					}

				return GetProperty(x=>x.Name);
			}
		}
        #endregion

        public StringCollection Script()
        {
            return GenerateScript();
        }
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }
		/// <summary>
		/// Only records the reader and parent id, so reading is deferred to the first property
		/// access unless ForceLoad asks for it immediately.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			// Kept for InternalLoad, which reads the member names under this id.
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
			// Scalar values are written as attributes between the start and end calls; child data
			// follows after WriteEndElement and is keyed by UniqId instead.
			WriteStartElement(w, parentId);

			// Each getter still uses the snapshot-or-live switch, so a role loaded from XML can be
			// written back out without an SMO object.
			XmlSerializationHelper.WriteAttributeString(w, "DateCreated", GetValueSafe<System.DateTime>(()=> this.DateCreated));
			XmlSerializationHelper.WriteAttributeString(w, "DateModified", GetValueSafe<System.DateTime>(()=> this.DateModified));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(()=> this.ID));
			XmlSerializationHelper.WriteAttributeString(w, "IsFixedRole", GetValueSafe<bool>(()=> this.IsFixedRole));
			XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe<string>(()=> this.Owner));
            
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<System.String>(()=> this.Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(()=> this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(()=> this.UserData));

			WriteEndElement(w);

			// The generated script is stored as a string collection under "AxScript", keyed by
			// this object's UniqId.
			if (options.IncludeScript)
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            this.Urn?.ToXml(w, this.UniqId, options);

            // This needs to be saved only, since we need it  for loading purposes.
            // Object it self will be populated after engine when we have all the login objs.
            XmlSerializationHelper.StoreNamesOnly<Login, Microsoft.SqlServer.Management.Smo.Login>(w, Members, "Members",parentId);

			// Permissions are skipped entirely when the options mark server permissions as an
			// ignored object type.
			if (!options.IgnoreObjectType[SnapObjectType.SERVERPERMISSION])
				this.Permissions?.ToXml(w, this.UniqId, options);

			this.Properties?.ToXml(w, this.UniqId, options);
		}

		/// <summary>
		/// Reads the whole snapshot for this role in one pass and returns false only when there is
		/// no reader, which sends every getter to live mode.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}
			if (!this.m_loaded)
			{
				// The flag is set before any reads, so a re-entrant call made while loading
				// returns true without starting a second pass.
				this.m_loaded = true;
            
				// UniqId is set first; ToXml wrote the child collections under this id.
				this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				#region properties
				XmlSerializationHelper.GetPropertyCached<DateTime>	(reader, this, options, "DateCreated");
				XmlSerializationHelper.GetPropertyCached<DateTime>	(reader, this, options, "DateModified");
				XmlSerializationHelper.GetPropertyCached<int>	(reader, this, options, "ID");
				XmlSerializationHelper.GetPropertyCached<bool>	(reader, this, options, "IsFixedRole");
				// Skip loading the member by a normal routine (normal routine requres LoginCollection as in input)
				XmlSerializationHelper.GetPropertyCached<string>	(reader, this, options, "Owner");

				XmlSerializationHelper.GetPropertyCached<String>	(reader, this, options, "Name");
				XmlSerializationHelper.GetPropertyCached<SQLState>	(reader, this, options, "State");
				XmlSerializationHelper.GetPropertyCached<Object>	(reader, this, options, "UserData");

				XmlSerializationHelper.GetPropertyObjectCached<Urn>	(reader, this, options, "Urn", null);
				// Members are read as a plain name list under m_parentId, the same id ToXml passed
				// to StoreNamesOnly; the Members getter turns them into logins later.
				m_names = XmlSerializationHelper.ReadNamesOnly(reader, this, m_parentId, "Members");

				// Child collections get factories so that an empty wrapper bound to this role
				// exists if the cache has no entry.
				XmlSerializationHelper.GetPropertyObjectCached<ServerPermissionCollection>(reader, this, options, "Permissions", () => new ServerPermissionCollection(this));
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				#endregion
			}
			return true;
		}
    }

    /// <summary>
    /// Same snapshot-or-live pattern as ServerRole, but its content is three child collections
    /// rather than scalar values.
    /// </summary>
    public class SqlMail : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Mail.SqlMail>, ISqlScriptableObject //base SqlScriptableObject
    {
        internal SqlMail(Microsoft.SqlServer.Management.Smo.Mail.SqlMail OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }
        public SqlMail() : base() { }
		#region properties
		public MailAccountCollection Accounts
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						// No factory is passed here; InternalLoad, called just above, has already
						// requested this collection with a factory that builds an empty wrapper.
						return XmlSerializationHelper.GetPropertyObjectCached<MailAccountCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Accounts");
					}

				// Live mode wraps the SMO account collection in a new wrapper on each access.
				return new MailAccountCollection(GetProperty(x=>x.Accounts), this);
			}
		}
		public ConfigurationValueCollection ConfigurationValues
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyObjectCached<ConfigurationValueCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConfigurationValues");
					}

				return new ConfigurationValueCollection(GetProperty(x=>x.ConfigurationValues), this);
			}
		}
		public MailProfileCollection Profiles
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyObjectCached<MailProfileCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Profiles");
					}

				return new MailProfileCollection(GetProperty(x=>x.Profiles), this);
			}
		}

		public override string Name
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
					}

				// Live mode has no SMO name to read, so a fixed name is returned.
				return "SqlMail";
			}
		}
        #endregion

        public StringCollection Script()
        {
            return GenerateScript();
        }
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }
		/// <summary>
		/// Stores the reader and parent id; the collections are read on first access unless
		/// ForceLoad is set.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
				InternalLoad(m_reader, options);

		}
		/// <summary>
		/// Only the name, state and user data are attributes; everything else is written as child
		/// collections under UniqId.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<System.String>(()=> this.Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(()=> this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(()=> this.UserData));

			WriteEndElement(w);

			if (options.IncludeScript)
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            this.Urn?.ToXml(w, this.UniqId, options);

			// Profiles and accounts can each be left out through IgnoreObjectType, while
			// configuration values and properties are written whenever they are non-null.
			if (!options.IgnoreObjectType[SnapObjectType.MAILPROFILE])
				this.Profiles?.ToXml(w, this.UniqId, options);

			if (!options.IgnoreObjectType[SnapObjectType.MAILACCOUNT])
				this.Accounts?.ToXml(w, this.UniqId, options);

			this.ConfigurationValues?.ToXml(w, this.UniqId, options);

			this.Properties?.ToXml(w, this.UniqId, options);
		}

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}
			if (!this.m_loaded)
			{
				this.m_loaded = true;
            
				// UniqId is set before the collections that ToXml wrote under it are read.
				this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				#region properties
				XmlSerializationHelper.GetPropertyCached<String>	(reader, this, options, "Name");
				XmlSerializationHelper.GetPropertyCached<SQLState>	(reader, this, options, "State");
				XmlSerializationHelper.GetPropertyCached<Object>	(reader, this, options, "UserData");

				XmlSerializationHelper.GetPropertyObjectCached<Urn>	(reader, this, options, "Urn", null);
				// Each factory builds a wrapper with a null SMO collection, bound to this object,
				// for use when the cache has no entry.
				XmlSerializationHelper.GetPropertyObjectCached<MailProfileCollection>	(reader, this, options, "Profiles", () => new MailProfileCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached<MailAccountCollection>	(reader, this, options, "Accounts", () => new MailAccountCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached<ConfigurationValueCollection>	(reader, this, options, "ConfigurationValues", () => new ConfigurationValueCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>	(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				#endregion
			}
			return true;
		}
    }

    /// <summary>
    /// A named but not scriptable object: unlike the other two classes it has no Script methods,
    /// and ToXml writes no script.
    /// </summary>
    public class SystemDataType : SqlNamedObject<Microsoft.SqlServer.Management.Smo.SystemDataType> //base SqlNamedObject
    {
        internal SystemDataType(Microsoft.SqlServer.Management.Smo.SystemDataType OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }
        public SystemDataType() : base() { }
		#region properties
		public bool AllowIdentity
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AllowIdentity");
					}

				// Live mode: the value comes from the wrapped SMO data type.
				return GetProperty(x=>x.AllowIdentity);
			}
		}
		public bool AllowLength
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AllowLength");
					}

				return GetProperty(x=>x.AllowLength);
			}
		}
		public bool AllowNulls
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AllowNulls");
					}

				return GetProperty(x=>x.AllowNulls);
			}
		}
		public string Collation
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collation");
					}

				return GetProperty(x=>x.Collation);
			}
		}
		public int ID
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
					}

				return GetProperty(x=>x.ID);
			}
		}
		public int MaximumLength
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumLength");
					}

				return GetProperty(x=>x.MaximumLength);
			}
		}
		public int NumericPrecision
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericPrecision");
					}

				return GetProperty(x=>x.NumericPrecision);
			}
		}
		public int NumericScale
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericScale");
					}

				return GetProperty(x=>x.NumericScale);
			}
		}

		public override string Name
		{
			get
			{
					if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					{
						return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
					}

				return GetProperty(x=>x.Name);
			}
		}
        #endregion

        /// <summary>
        /// Defers loading to the first property access unless ForceLoad requests it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
				InternalLoad(m_reader, options);

		}
		public override string ToString()
		{
			return Name;
        }
		/// <summary>
		/// Writes the type's length, precision, scale and nullability flags as attributes, then the
		/// Urn and properties under UniqId.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);

			XmlSerializationHelper.WriteAttributeString(w, "AllowIdentity", GetValueSafe<System.Boolean>(()=> this.AllowIdentity));
			XmlSerializationHelper.WriteAttributeString(w, "AllowLength", GetValueSafe<System.Boolean>(()=> this.AllowLength));
			XmlSerializationHelper.WriteAttributeString(w, "AllowNulls", GetValueSafe<System.Boolean>(()=> this.AllowNulls));
			XmlSerializationHelper.WriteAttributeString(w, "Collation", GetValueSafe<System.String>(()=> this.Collation));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<System.Int32>(()=> this.ID));
			XmlSerializationHelper.WriteAttributeString(w, "MaximumLength", GetValueSafe<System.Int32>(()=> this.MaximumLength));
			XmlSerializationHelper.WriteAttributeString(w, "NumericPrecision", GetValueSafe<System.Int32>(()=> this.NumericPrecision));
			XmlSerializationHelper.WriteAttributeString(w, "NumericScale", GetValueSafe<System.Int32>(()=> this.NumericScale));
			
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<System.String>(()=> this.Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(()=> this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(()=> this.UserData));

			WriteEndElement(w);

            this.Urn?.ToXml(w, this.UniqId, options);

			this.Properties?.ToXml(w, this.UniqId, options);
		}

		/// <summary>
		/// Same one-pass snapshot read as the other classes, guarded by m_loaded; it returns false
		/// only without a reader.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
			{
				return false;
			}
			if (!this.m_loaded)
			{
				this.m_loaded = true;
            
				// Read first so that the Urn and property collections below belong to this
				// object's id.
				this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				#region properties
				XmlSerializationHelper.GetPropertyCached<Boolean>	(reader, this, options, "AllowIdentity");
				XmlSerializationHelper.GetPropertyCached<Boolean>	(reader, this, options, "AllowLength");
				XmlSerializationHelper.GetPropertyCached<Boolean>	(reader, this, options, "AllowNulls");
				XmlSerializationHelper.GetPropertyCached<String>	(reader, this, options, "Collation");
				XmlSerializationHelper.GetPropertyCached<Int32>	(reader, this, options, "ID");
				XmlSerializationHelper.GetPropertyCached<Int32>	(reader, this, options, "MaximumLength");
				XmlSerializationHelper.GetPropertyCached<Int32>	(reader, this, options, "NumericPrecision");
				XmlSerializationHelper.GetPropertyCached<Int32>	(reader, this, options, "NumericScale");

				XmlSerializationHelper.GetPropertyCached<String>	(reader, this, options, "Name");
				XmlSerializationHelper.GetPropertyCached<SQLState>	(reader, this, options, "State");
				XmlSerializationHelper.GetPropertyCached<Object>	(reader, this, options, "UserData");

				XmlSerializationHelper.GetPropertyObjectCached<Urn>	(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>	(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				#endregion
			}
			return true;
		}
    }
}
