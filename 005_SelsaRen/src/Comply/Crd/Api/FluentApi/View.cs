/*
 * Exposes a named database view as an enumerable of entities by wrapping an EntitySet built on a
 * fresh ComplyTable. The filters, ordering and output columns are forwarded to that set. The set
 * is initialized lazily, once, with the stored connection and transaction on the first enumeration
 * or GetReader call, or eagerly through InitializeEntitySet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.Types;


namespace SelsaRen.Comply.Crd.Api.FluentApi {
    public class View<T> : IEnumerable<T> where T : IBaseEntity {
        #region Private members

        private SqlConnection m_connection;
        private SqlTransaction m_transaction;
        private string m_connectionString;
        private bool m_initialized;
        /// <summary>
        /// Definition returns this set's ComplyTable, so the view name set in the constructor
        /// configures the same table the queries read.
        /// </summary>
        private EntitySet<T> m_entites = new EntitySet<T>(new ComplyTable<T>());
        #endregion // Private members

        #region Constructors

        public View(SqlConnection connection, SqlTransaction transaction, string connectionString, string viewName, ManagerContext managerContext) {
            m_connection = connection;
            m_transaction = transaction;
            m_connectionString = connectionString;
            m_entites.ManagerContext = managerContext;
            Definition.Set(viewName);
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Gets complete definition of the view.
        /// </summary>
        public ComplyTable<T> Definition {
            get {
                return (ComplyTable<T>)((IEntitySet)m_entites).ComplyTable;
            }
        }

        public IEnumerable<EntitySetOrderByColumn<T>> OrderByColumns {
            get {
                return m_entites.OrderByColumns;
            }
            set {
                m_entites.OrderByColumns = value;
            }
        }

        public IEnumerable<Expression<Func<T, object>>> OutputColumns {
            get {
                return m_entites.OutputColumns;
            }
            set {
                m_entites.OutputColumns = value;
            }
        }

        #endregion // Properties

        #region Public members

        /// <summary>
        /// This overload returns void, unlike the filter overload below, which returns this for
        /// chaining.
        /// </summary>
        public void AppendFilter(int from, int to) {
            m_entites.AppendFilter(from, to);
        }

        public View<T> AppendFilter(
            Expression<Func<T, object>> propertyName,
            EntitySetFilterConstants filter,
            object value) {
            m_entites.AppendFilter(propertyName, filter, value);
            return this;
        }

        public void AppendFilterRaw(string expression, List<SqlParameter> parameters) {
            m_entites.AppendFilterRaw(expression, parameters);
        }

        #endregion // Public members

        #region IEnumerable<T> Members

        IEnumerator IEnumerable.GetEnumerator() {
            return ((IEnumerable<T>)this).GetEnumerator();
        }

        /// <summary>
        /// The m_initialized flag keeps initialization to the first enumeration; later enumerations
        /// reuse the set as initialized.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator() {
            if (!m_initialized) {
                ((IEntitySet)m_entites).InitializeEntitySet(
                    m_connection,
                    m_transaction,
                    m_connectionString);
                m_initialized = true;
            }
            return ((IEnumerable<T>)m_entites).GetEnumerator();
        }

        #endregion

        #region Public members

        public long GetCount() {
            return m_entites.GetSelectStatemenetCount();
        }

        #endregion // Public members


        /// <summary>
        /// This runs even when already initialized, replacing the stored connection, transaction
        /// and connection string and initializing the set again with them.
        /// </summary>
        public void InitializeEntitySet(SqlConnection connection, SqlTransaction transaction, string connectionString) {
            m_connection = connection;
            m_transaction = transaction;
            m_connectionString = connectionString;
            ((IEntitySet)m_entites).InitializeEntitySet(m_connection, m_transaction, m_connectionString);
            m_initialized = true;
        }

        /// <summary>
        /// The same lazy initialization as enumeration runs before the reader is taken.
        /// </summary>
        public IEnumerable<T> GetReader() {
            if (!m_initialized) {
                ((IEntitySet)m_entites).InitializeEntitySet(m_connection, m_transaction, m_connectionString);
                m_initialized = true;
            }
            return m_entites.GetReader();
        }

        public SqlQuery GetIdQuery() {
            return m_entites.GetIdQuery();
        }
    }
}
