/*
 * Exposes a filterable, sortable query over a named database view as an enumerable of entities.
 * Every setting and filter is forwarded to an internal EntitySet, whose table definition is bound
 * to the view name in the constructor. The set is initialized with the stored connection,
 * transaction and connection string either on first enumeration or immediately through
 * InitializeEntitySet. EntitySetOrderByColumn pairs a property selector with a sort direction for
 * OrderByColumns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.Types;


namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    public class View<T>: IEnumerable<T> where T: IBaseEntity
    {
        public View(SqlConnection connection, SqlTransaction transaction, String connectionString, string viewName, ManagerContext managerContext)
        {
            m_connection = connection;
            m_transaction = transaction;
            m_connectionString = connectionString;
            // m_entites already exists at this point because C# runs field initializers before the
            // constructor body.
            m_entites.ManagerContext = managerContext;

            Definition.Set(viewName, false);
        }

        public ComplyTable<T> Definition
        {
            // The view's definition is the ComplyTable that the inner EntitySet was built with,
            // reached through IEntitySet.
            get { return (ComplyTable<T>) ((IEntitySet) m_entites).ComplyTable; }
        }

        public IEnumerable<EntitySetOrderByColumn<T>> OrderByColumns
        {
            get { return m_entites.OrderByColumns; }
            set { m_entites.OrderByColumns = value; }
        }

        public IEnumerable<Expression<Func<T, object>>> OutputColumns
        {
            get { return m_entites.OutputColumns; }
            set { m_entites.OutputColumns = value; }
        }

        /// <summary>
        /// If size is negative set previous values (for paging download)
        /// </summary>
        public void AppendFilter(int from, int to)
        {
            // Paging limits are passed straight to the inner set and act as a row range on the
            // query.
            m_entites.AppendFilter(from, to);
        }

        /// <summary>
        /// Push filter to hidden string
        /// </summary>
        public View<T> AppendFilter(Expression<Func<T, object>> propertyName, EntitySetFilterConstants filter, Object value)
        {
            m_entites.AppendFilter(propertyName, filter, value);
            // Returns the view so column filters can be chained; the other filter methods return
            // nothing.
            return this;
        }

        /// <summary>
        /// Use raw sql expression, specify parameters
        /// </summary>
        public void AppendFilterRaw(string expression, List<SqlParameter> parameters)
        {
            m_entites.AppendFilterRaw(expression, parameters);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<T>) this).GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // The inner set is initialized only once, on the first enumeration, with the
            // connection given to the constructor. Later enumerations reuse it.
            if (!m_initialized) {
                ((IEntitySet) m_entites).InitializeEntitySet(m_connection, m_transaction, m_connectionString);
                m_initialized = true;
            }
            return ((IEnumerable<T>) m_entites).GetEnumerator();
        }

        /// <summary>
        /// Gets count of rows matching current filter including previosly set limit
        /// </summary>
        public long GetCount()
        {
            return m_entites.GetSelectStatemenetCount();
        }

        public void InitializeEntitySet(SqlConnection connection, SqlTransaction transaction, String connectionString)
        {
            m_connection = connection;
            m_transaction = transaction;
            m_connectionString = connectionString;

            ((IEntitySet) m_entites).InitializeEntitySet(m_connection, m_transaction, m_connectionString);
            m_initialized = true;
        }

        private SqlConnection m_connection = null;
        private SqlTransaction m_transaction = null;
        private string m_connectionString = null;
        private bool m_initialized = false;
        private EntitySet<T> m_entites = new EntitySet<T>(new ComplyTable<T>());
    }

    public class EntitySetOrderByColumn<T>
    {
        public Expression<Func<T, object>> PropertyName { get; set; }
        public bool Descending { get; set; }
    }
}
