using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Data.SqlClient;
using System.Reflection;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Versioning;

namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    /// <summary>
    /// 
    /// Base class to create CRD derivatives
    /// 
    /// </summary>
    /// <typeparam name="B">The type that your CRD should derive.</typeparam>
    public abstract class DatabaseManager<B>
    {
        internal Dictionary<string, IEntitySet> m_allEntitySets = new Dictionary<string, IEntitySet>();
        ManagerContext m_managerContext;

        protected abstract void InitializeEntitySets();

        public IEntitySet this[string entitySetProperty]
        {
            get
            {
                // Only sets registered through Table are in this dictionary; an unknown name
                // throws KeyNotFoundException.
                return m_allEntitySets[entitySetProperty];
            }
        }

        /// <summary>
        /// Lazily registers one set per property name; a second call with the same property returns
        /// the table already created instead of replacing it.
        /// </summary>
        public ComplyTable<T> Table<T>(
            Expression<System.Func<B, EntitySet<T>>> func)
            where T : IBaseEntity
        {
            // The key is the property name taken from the lambda, and it must name a public
            // property on the derived type, since GetProperty below looks it up by that name.
            string propName = Meta.GetName(func);
            IEntitySet set = null;
            if (!m_allEntitySets.TryGetValue(propName, out set))
            {
                //
                // Create a new ComplyTable and a new EntitySet
                //
                set = new EntitySet<T>(new ComplyTable<T>());
                // The getter never returns null, so a null context passed to a constructor counts
                // as Default, and Default is not copied onto the set.
                if (ManagerContext != ManagerContext.Default)
                    set.ManagerContext = ManagerContext;

                //
                // Save it in our properties dictionary
                m_allEntitySets[propName] = set;
                //
                // Set the property in the DatabaseManager-derived type
                PropertyInfo pi = this.GetType().GetProperty(propName);
                // Writes the new set back into the derived type's property so that CheckEntitySets
                // later finds it non-null.
                pi.SetValue(this, set, null);
            }

            return (ComplyTable<T>)set.ComplyTable;
        }

        /// <summary>
        /// Checks that all the EntitySet and View properties are initialized, after construction.
        /// This is to avoid omissions from the API user.
        /// </summary>
        private void CheckEntitySets()
        {
            Type t = typeof(EntitySet<>);
            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                if (property.PropertyType.IsGenericType)
                {
                    Type genericArgument = property.PropertyType.GetGenericArguments().First();
                    Type genericType = t.MakeGenericType(new Type[] { genericArgument });
                    // Matches only properties typed exactly EntitySet<X>; subclasses or other
                    // generic types are skipped.
                    if (property.PropertyType == genericType)
                    {
                        //
                        // Hack. In MetaManager the entity SystemSettingsEntity2013R3Entity is
                        // used only when upgrading. When used in other cases (background update, deploy ext pack)
                        // IdRootThumbrpintRevisionManager has to ignore this entity, because
                        // SystemSettings2013R3 table is dropped from the system database
                        // for SQL Server 2012.
                        //
                        if (false == ManagerContext.IsUpgrade &&
                            genericArgument.Equals(typeof(SystemSettings2013R3Entity)))
                            continue;

                        // Any EntitySet property left null throws, except the one entity type
                        // skipped above outside an upgrade.
                        IEntitySet set = (IEntitySet) property.GetValue(this, null);
                        if (null == set)
                            throw new ArgumentException($"Not all EntitySets properties are initialized in type: {this.GetType().Name}; property: {property.Name}");
                        set.InitializeEntitySet(Connection, Transaction, ConnectionString);
                    }
                }
            }

            //
            // Do the same for View:s
            //
            Type v = typeof(View<>);
            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                if (property.PropertyType.IsGenericType)
                {
                    Type genericArgument = property.PropertyType.GetGenericArguments().First();
                    Type genericType = v.MakeGenericType(new Type[] { genericArgument });
                    if (property.PropertyType == genericType)
                    {
                        object o = property.GetValue(this, null);
                        if (o == null)
                            throw new ArgumentException($"Not all View properties are initialized in type: {this.GetType().Name}; property: {property.Name}");
                        // View sets are initialized by calling InitializeEntitySet by name, so
                        // every View<X> must expose a public method with that name taking a
                        // connection, a transaction and a connection string.
                        MethodInfo mi = o.GetType().GetMethod("InitializeEntitySet");
                        mi.Invoke(o, new object[] { Connection, Transaction, ConnectionString });
                    }
                }
            }
        }

        /// <summary>
        /// Only one of the two connection modes is set: this one leaves ConnectionString null, so
        /// CheckEntitySets passes a live connection and transaction with a null string.
        /// </summary>
        public DatabaseManager(SqlConnection connection, SqlTransaction transaction, ManagerContext managerContext)
        {
            if (connection == null)
                throw new ArgumentNullException("connection");

            if (transaction == null)
                throw new ArgumentNullException("transaction");

            this.Connection = connection;
            this.Transaction = transaction;
            this.ManagerContext = managerContext;
            // Order matters: the derived class must fill its EntitySet and View properties before
            // CheckEntitySets reads them, or the check throws ArgumentException.
            InitializeEntitySets();
            CheckEntitySets();
        }

        /// <summary>
        /// Initializes a database manager using a connection string. This sets the application
        /// name to appear as "SelsaRen Audit x.y.z".
        /// </summary>
        /// <param name="connectionString">As the name says.</param>
        /// <param name="managerContext">As the name says.</param>
        /// <param name="setDefaultCrdName">True to set default CRD database name, SelsaRenCrd.</param>
        public DatabaseManager(string connectionString, ManagerContext managerContext, bool setDefaultCrdName)
        {
            if (connectionString == null)
                throw new ArgumentNullException("connectionString");

            this.ManagerContext = managerContext;
            this.ConnectionString = GetDefaultCrdName(setDefaultCrdName, connectionString);

            InitializeEntitySets();
            CheckEntitySets();
        }

        private string GetDefaultCrdName(bool setDefaultCrdName, string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);

            //
            // The DatabaseManager-derived class doesn't need to set the application name.
            // Do it here instead by given the appname of the application
            // and its version (a string that is defined in the
            // shared assembly).
            //
            string appName = "SelsaRen Audit " + VersionHistory.Current.GetVersionString();
            // Any application name already in the given string is always overwritten.
            builder.ApplicationName = appName;

            if (setDefaultCrdName) {
                // Redirects to the default repository database and raises the connect timeout to
                // 300 seconds; without the flag, catalog and timeout stay as given.
                builder.InitialCatalog = "SelsaRenCrd";
                builder.ConnectTimeout = 300;
            }

            return builder.ToString();
        }

        public ManagerContext ManagerContext
        {
            get
            {
                // Callers never see null: an unset context reads back as Default.
                if (null == m_managerContext)
                    return ManagerContext.Default;
                return m_managerContext;
            }
            set
            {
                m_managerContext = value;
            }
        }

        public SqlConnection Connection
        {
            get;
            private set;
        }

        public SqlTransaction Transaction
        {
            get;
            private set;
        }

        public string ConnectionString { get; protected set; }
    }
}
