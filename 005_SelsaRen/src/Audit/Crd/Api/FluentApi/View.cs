using SelsaRen.Audit.Shared.Types;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Audit.Crd.Api.FluentApi
{
    /// <summary>
    /// Represents database view
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class View<T> : IEnumerable<T>
        where T : IBaseEntity
    {
        /// <summary>
        /// Connection and transaction are supplied by the caller and are only passed on to the
        /// entity set; this class never opens or disposes them.
        /// </summary>
        private SqlConnection m_connection;
        private string m_connectionString;
        private bool m_initialized;
        private SqlTransaction m_transaction;

        /// <summary>
        /// The entity set owns its table definition; Definition casts it back out of that.
        /// </summary>
        private EntitySet<T> m_entites = new EntitySet<T>(new ComplyTable<T>());



        /// <summary>
        /// Represents database view
        /// </summary>
        /// <param name="connection">Sql connection to be used for database operations</param>
        /// <param name="connectionString">Connecting to be used when opening sqlconnection</param>
        /// <param name="viewName">Name of the targeting view</param>
        public View(SqlConnection connection, SqlTransaction transaction, string connectionString, string viewName, ManagerContext managerContext)
        {
            m_connection = connection;
            m_transaction = transaction;
            m_connectionString = connectionString;
            m_entites.ManagerContext = managerContext;
            // The view is set up in the table definition under the given name; the meaning of the
            // other arguments lies in ComplyTable.Set.
            Definition.Set(viewName, false, null, null, null, 2014000000L);

        }

        /// <summary>
        /// The cast assumes that ComplyTable is the same ComplyTable&lt;T&gt; created in the field
        /// initializer.
        /// </summary>
        public ComplyTable<T> Definition
        {
            get { return (ComplyTable<T>)((IEntitySet)m_entites).ComplyTable; }
        }

        /// <summary>
        /// Collection of columns used in ORDER BY expression
        /// </summary>
        public IEnumerable<EntitySetOrderByColumn<T>> OrderByColumns
        {
            get { return m_entites.OrderByColumns; }
            set { m_entites.OrderByColumns = value; }
        }

        /// <summary>
        /// Collection of columns used in statement SELECT
        /// </summary>
        public IEnumerable<Expression<Func<T, object>>> OutputColumns
        {
            get { return m_entites.OutputColumns; }
            set { m_entites.OutputColumns = value; }
        }

        /// <summary>
        /// Append query WHERE clause with custom filter using internal filter list
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public void AppendFilter(int from, int to)
        {
            m_entites.AppendFilter(from, to);
        }

        /// <summary>
        /// Append query WHERE clause using raw query expression and SqlParameter list
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="parameters"></param>
        public void AppendFilterRaw(string expression, List<SqlParameter> parameters)
        {
            m_entites.AppendFilterRaw(expression, parameters);
        }

        /// <summary>
        /// Clears list of databases used for Sql data encryption/decryption
        /// </summary>
        public void ClearCryptoList()
        {
            ((IEntitySet)m_entites).ClearCryptoList();
        }

        /// <summary>
        /// Gets number of rows that match WHERE clause
        /// </summary>
        /// <returns></returns>
        public long GetCount()
        {
            // The count uses the filters appended so far, so append them before calling this.
            return m_entites.GetSelectStatemenetCount();
        }

        /// <summary>
        /// Get enumerator for current query which includes all data from the database
        /// </summary>
        /// <returns></returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // Set up lazily on the first enumeration, using the connection details from the
            // constructor or from InitializeEntitySet; later enumerations reuse them.
            if (!m_initialized)
            {
                ((IEntitySet)m_entites).InitializeEntitySet(m_connection, m_transaction, m_connectionString);
                m_initialized = true;
            }
            return ((IEnumerable<T>)m_entites).GetEnumerator();
        }

        /// <summary>
        /// Standard enumerator get function
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic path goes through the generic one so that the lazy setup always
            // runs.
            return ((IEnumerable<T>)this).GetEnumerator();
        }

        /// <summary>
        /// Gets query used for enumeration, with defined Expression and Parameters
        /// </summary>
        /// <returns></returns>
        public SqlQuery GetIdQuery()
        {
            // Returns the query without running it; its parameters are SqlParameter objects and
            // not inlined values.
            return m_entites.GetIdQuery();
        }

        /// <summary>
        /// Gets entity data
        /// </summary>
        /// <returns> Collection of entities</returns>
        public IEnumerable<T> GetReader()
        {
            if (!m_initialized)
            {
                ((IEntitySet)m_entites).InitializeEntitySet(m_connection, m_transaction, m_connectionString);
                m_initialized = true;
            }
            return m_entites.GetReader();
        }

        /// <summary>
        /// Initialize fluent EntitySet member with SqlConnection and SqlTransaction used for plugin communication and database operations
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        /// <param name="connectionString"></param>
        public void InitializeEntitySet(SqlConnection connection, SqlTransaction transaction, string connectionString)
        {
            // The new connection details replace those from the constructor and are applied right
            // away, so a later enumeration does not run the setup again.
            m_connection = connection;
            m_transaction = transaction;
            m_connectionString = connectionString;

            ((IEntitySet)m_entites).InitializeEntitySet(m_connection, m_transaction, m_connectionString);
            m_initialized = true;
        }

        /// <summary>
        /// Sets list of databases used for Sql data encryption/decryption
        /// </summary>
        /// <param name="databases"></param>
        public void SetCryptoList(List<string> databases)
        {
            ((IEntitySet)m_entites).SetCryptoList(databases);
        }
    }
}
