/*
 * Represents one server-level SQL Server credential backed either by scripter metadata (a
 * Sql2005Credential, possibly a Sql2008Credential) or by an SMO Credential. Each property prefers
 * the scripter object when one was supplied and otherwise falls back to SMO. The SMO credential is
 * looked up by Name on first use and cached for later reads. Script yields CREATE CREDENTIAL text,
 * either from the scripter or built from the SMO name and identity.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    public sealed class Credential : SqlServerSubObject, IScriptable
    {
        /// <summary>
        /// Non-null only when built from scripter metadata; whether it is null decides which source
        /// each property reads.
        /// </summary>
        private readonly Sql2005Credential scripterCredential;
        /// <summary>
        /// Set directly by the SMO constructor, or filled on first use by SmoCredential from the
        /// server's collection by name.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Credential smoCredential;

        internal Credential(Sql2005Credential c, Server server)
            : base(server, c)
        {
            this.scripterCredential = c;
            Parent = server;
        }

        internal Credential(Microsoft.SqlServer.Management.Smo.Credential c, Server server)
            : base(server, c)
        {
            this.smoCredential = c;
            Parent = server;
        }

        #region Properties

        public DateTime CreateDate
        {
            get
            {
                if (this.scripterCredential == null)
                {
                    return SmoCredential.CreateDate;
                }

                return this.scripterCredential.CreateDate;
            }
        }

        public DateTime DateLastModified
        {
            get
            {
                return SmoCredential.DateLastModified;
            }
        }

        public int ID
        {
            get
            {
                if (this.scripterCredential == null)
                {
                    return SmoCredential.ID;
                }

                return this.scripterCredential.Id;
            }
        }

        public string Identity
        {
            get
            {
                if (this.scripterCredential == null)
                {
                    return SmoCredential.Identity;
                }

                return this.scripterCredential.Identity;
            }
        }

        internal override string Key
        {
            get { return Name; }
        }

        public string MappedClassType
        {   
            get
            {
                // Before SQL Server 2008 these properties have no value, so an empty string is
                // returned without touching either source.
                if (Parent.IsSql2008OrGreater == false)
                {
                    return string.Empty;
                }
                // Only a Sql2008Credential carries the mapped class type; a plain
                // Sql2005Credential or a missing scripter object falls back to SMO.
                Sql2008Credential sql2008Credential = this.scripterCredential as Sql2008Credential;
                if (sql2008Credential == null)
                {
                    return SmoCredential.MappedClassType.ToString();
                }
                return sql2008Credential.MappedClassType;
            }
        }

        public Server Parent
        {
            get;
        }

        protected override RuledObjectBase ParentSqlObject
        {
            get { return Parent; }
        }

        public string ProviderName
        {
            get
            {
                if (Parent.IsSql2008OrGreater == false)
                {
                    return string.Empty;
                }
                Sql2008Credential sql2008Credential = this.scripterCredential as Sql2008Credential;
                if (sql2008Credential == null)
                {
                    return this.SmoCredential.ProviderName;

                }
                return sql2008Credential.ProviderName;
                 
            }
        }

        private Microsoft.SqlServer.Management.Smo.Credential SmoCredential
        {
            get
            {
                if (this.smoCredential == null)
                {
                    // Looks the credential up in Parent.SmoServer.Credentials by Name and stores
                    // it, so later properties reuse the same SMO object.
                    this.smoCredential = Parent.SmoServer.Credentials[Name];
                }
                return this.smoCredential;
            }
        }

        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.Credential; }
        }
        #endregion

        #region Public Methods

        public string Script()
        {
            string returnValue;

            if (this.scripterCredential == null)
            {
                // The name is bracketed with each ] doubled, and the identity is quoted with each
                // ' doubled. For example, name a]b with identity o'k gives CREATE CREDENTIAL
                // [a]]b] WITH IDENTITY = 'o''k', then a newline and GO.
                returnValue =
                    String.Format("CREATE CREDENTIAL [{0}] WITH IDENTITY = '{1}'{2}GO",
                                  SmoCredential.Name.Replace("]", "]]"),
                                  SmoCredential.Identity.Replace("'", "''"),
                                  Environment.NewLine);
            }
            else
            {
                this.scripterCredential.ScriptCreate(out returnValue);
            }

            return returnValue;
        }

        #endregion
    }
}
