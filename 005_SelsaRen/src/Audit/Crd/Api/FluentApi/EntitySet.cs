/*
 * Keeps a lazily loaded, in-memory collection of audit entities backed by SQL Server tables that a
 * ComplyTable<T> describes, and writes changes back as append-only rows. Column filters, a raw
 * filter expression, ordering, output columns and an optional row-number window are combined into
 * one SELECT. That query runs when Count or enumeration finds the reset flag set. Adds and removes
 * are tracked in memory until Save: updatable tables store a constant row (Id, RowTime, RowHash)
 * once and a new versioned row per change, and each written row gets a hash that can be chained to
 * the newest existing row. CheckDataIntegrity rereads the rows in RowVersion order and recomputes
 * the hashes. InitializeEntitySet must run before Save because it builds the insert command
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Crd.Api.Mappings;
using System.Linq.Expressions;
using SelsaRen.Audit.Shared.Types.Exceptions;
using System.Collections;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Logging.Extensions;

namespace SelsaRen.Audit.Crd.Api.FluentApi
{
    public class EntitySet<T> : ICollection<T>, IEntitySet where T : IBaseEntity
    {
        #region Fields

        private const string DATA_COPY_WHERE = "WHERE RowTime > ISNULL((SELECT MAX(RowTime) From {0}.{1}), '1900-01-01')";
        private const string IdKey = "Id";
        private const string IdParamKey = "@Id";
        /// <summary>
        /// Placeholders: {0} table, {1} column list, {2} value list, {3} an optional OUTPUT clause
        /// placed before VALUES, {4} an optional trailing statement that returns the new identity.
        /// </summary>
        private const string INSERT_INTO = "INSERT INTO {0} ({1}) {3} VALUES ({2}){4}";
        private const string REPORTING_DATE_DATA_COPY_WHERE = "WHERE  RelatedEntity in (@RelatedEntity1, @RelatedEntity2) AND Date > ISNULL((SELECT MAX(Date) From {0}.{1} WHERE RelatedEntity  in (@RelatedEntity1, @RelatedEntity2)), '1900-01-01')";
        private const string RowHashKey = "RowHash";
        private const string RowHashParamKey = "@RowHash";
        private const string SELECT_COUNT = "SELECT COUNT(*) FROM ";
        private const string SQL_SEPERATOR = ";\r\n";
        private const string SQL_SET_ARCHIVE_IDENTITY_INSERT_OFF = "SET IDENTITY_INSERT {0}.{1} OFF\r\n";
        private const string SQL_SET_ARCHIVE_IDENTITY_INSERT_ON = "SET IDENTITY_INSERT {0}.{1} ON\r\n";
        private const string SurrogateKey = "SurrogateId";
        /// <summary>
        /// Reads the newest row by RowVersion so a new row's hash can be chained to it; only
        /// RowHash and RowVersion are needed.
        /// </summary>
        private const string TOP_MOST_ROW_SELECT = "SELECT TOP 1 RowHash, RowVersion FROM {0} ORDER BY RowVersion DESC";
        /// <summary>
        /// Combined with TRANSFER_SELECT_FORMAT in BuildArchiveQuery in two formatting passes, so
        /// {1} and {2} here are first filled with literal placeholders.
        /// </summary>
        private const string TRANSFER_INSERT_FORMAT = "INSERT INTO {0}.{1} ({2})\r\n";
        private const string TRANSFER_SELECT_FORMAT = "SELECT {0} FROM {1}\r\n";
        /// <summary>
        /// Used as the alias of the ROW_NUMBER() column in paged queries and as the event view
        /// property filled locally when no paging window is set.
        /// </summary>
        public const string ROW_NUMBER_COLUMN_NAME = "RowNumber";

        /// <summary>
        /// Reset at the start of every ReadEntites call and incremented per unpaged event view row,
        /// so numbering is 1-based per read.
        /// </summary>
        protected long m_entityCounterForRowNumber = 0;
        /// <summary>
        /// Databases where the symmetric key is opened before the main database, in list order.
        /// </summary>
        private List<string> m_cryptoDatabases = new List<string>();
        /// <summary>
        /// Set by InitializeCommands; the constant insert command stays null for non-updatable
        /// tables, which LogicalInsert uses to skip the constant row.
        /// </summary>
        private IEnumerable<ComplyColumn> m_constColumns;
        private SqlCommand m_insertConstCommand;
        private SqlCommand m_insertVarCommand;
        private IEnumerable<ComplyColumn> m_varColumns;

        /// <summary>
        /// Entities taken out through Remove; Save writes each as a new row with Deleted set and
        /// then empties the list.
        /// </summary>
        private List<EntityWrapper> m_deletedEntities = new List<EntityWrapper>();
        /// <summary>
        /// Loaded and newly added entities; the list also serves as the lock object for the
        /// collection members.
        /// </summary>
        private List<EntityWrapper> m_entities = new List<EntityWrapper>();
        private List<EntitySetColumnFilter> m_filters = new List<EntitySetColumnFilter>();
        private ComplyTable<T> m_complyTable;
        /// <summary>
        /// When a shared connection is set, commands run on it and its transaction; otherwise each
        /// command opens its own connection from m_connectionString.
        /// </summary>
        private SqlConnection m_connection;
        private string m_connectionString;
        private ManagerContext m_managerContext;
        /// <summary>
        /// Set whenever the query inputs change; the next Count or enumeration clears m_entities
        /// and reloads, so entities added but not yet saved are dropped.
        /// </summary>
        private bool m_needsReset;
        private string m_RawFilterExpression;
        private List<SqlParameter> m_RawFilterExpressionParameters;
        private SqlTransaction m_transaction;
        /// <summary>
        /// Non-null only while a paging window is set; rows with a row number in (From, To] are
        /// returned.
        /// </summary>
        private EntitySetTableFilter m_entityTableFilter;

        #endregion

        #region Methods

        /// <summary>
        /// Retrieves all the rows, and recalculates the hashes
        /// to ensure that they are intact.
        /// </summary>
        public void CheckDataIntegrity(ProgressDispatcher progressDispatcher)
        {
            // Only updatable tables have a separate constant table; its rows are checked with the
            // constant hash, and the var or single table is always checked with the var hash.
            if (m_complyTable.IsUpdatable)
            {
                using (SqlCommand cmd = CreateConstSelectStatement())
                {
                    ExecuteCommand(cmd, (command) =>
                    {
                        CalculatHashes(command, progressDispatcher, true);
                    });
                }
            }

            using (SqlCommand cmd = CreateVarSelectStatement())
            {
                ExecuteCommand(cmd, (command) =>
                {
                    CalculatHashes(command, progressDispatcher, false);
                });
            }
        }

        /// <summary>
        /// Returns the number of rows CheckDataIntegrity visits, constant table included for
        /// updatable tables, which makes it usable as the progress total.
        /// </summary>
        public long GetDataIntegrityCount()
        {
            long result = 0;

            if (m_complyTable.IsUpdatable)
            {
                using (SqlCommand cmd = CreateConstCountStatement())
                {
                    ExecuteCommand(cmd, (command) =>
                    {
                        result = (int) cmd.ExecuteScalar();
                    });
                }
            }

            using (SqlCommand cmd = CreateVarCountStatement())
            {
                ExecuteCommand(cmd, (command) =>
                {
                    result = (result + (int)cmd.ExecuteScalar());
                });
            }

            return result;
        }

        /// <summary>
        /// Counts rows matching the current filters over the same latest-version, non-deleted FROM
        /// part, ignoring the paging window and ordering.
        /// </summary>
        public int GetSelectStatemenetCount()
        {
            // The command must exist before the WHERE part is built, because CreateWherePart adds
            // the filter parameters to it.
            SqlCommand cmd = new SqlCommand();
            var query = CreateWherePart(cmd);
            var from = CreateFromPart();
            var sqlCommandText = String.Format("SELECT COUNT(*) FROM {0} {1}",from, query);

            cmd.CommandText = sqlCommandText;

            int result = 0;
            using (cmd)
            {
                ExecuteCommand(cmd, (command) =>
                {
                    result = (int)cmd.ExecuteScalar();
                });
            }

            return result;
        }

        /// <summary>
        /// Rows arrive in RowVersion order, which is the order Save appended them, so with
        /// ChainHashes each expected hash uses the row read just before it. For rows A, B, C the
        /// checks are hash(A, null), hash(B, A) and hash(C, B). Cancelling returns at once without
        /// counting further progress.
        /// </summary>
        private void CalculatHashes(SqlCommand command, ProgressDispatcher progressDispatcher, bool constTable)
        {
            IBaseEntity previous = null;
            foreach (T entity in this.ReadEntites(command))
            {
                if (progressDispatcher.Cancel)
                {
                    return;
                }
                // entity.RowHash is the value stored in the database; targetRowHash is recomputed
                // from the row's current contents.
                byte[] targetRowHash = (constTable ? entity.CalculateProprietaryConstHash(m_complyTable.ChainHashes ? previous : null) : entity.CalculateProprietaryVarHash(m_complyTable.ChainHashes ? previous : null));
                
                if (!entity.RowHash.SequenceEqual(targetRowHash))
                {
                    progressDispatcher.SignalTamperedEntity(new TamperedEntity(entity));
                }
                previous = entity;
                progressDispatcher.IncrementProgress();
            }
        }

        public void ClearCryptoList()
        {
            m_cryptoDatabases.Clear();
        }

        /// <summary>
        /// Builds the Id-only form of the current select without running it and returns its text
        /// together with its parameters as a list.
        /// </summary>
        public SqlQuery GetIdQuery()
        {
            SqlQuery result = new SqlQuery();

            SqlCommand cmd = CreateSelectStatement(justId: true);

            result.Expression = cmd.CommandText;

            SqlParameter[] parameters = new SqlParameter[cmd.Parameters.Count];

            cmd.Parameters.CopyTo(parameters, 0);

            result.Parameters = parameters.ToList();

            return result;
        }

        /// <summary>
        /// ToList runs inside ExecuteCommand because ReadEntites is lazy; the reader must finish
        /// before a connection opened by ExecuteCommand is disposed.
        /// </summary>
        public IEnumerable<T> GetReader()
        {
            SqlCommand cmd = CreateSelectStatement();

            return ExecuteCommand<IEnumerable<T>>(cmd, (command) =>
            {
                return this.ReadEntites(command).ToList();
            });
        }

        public void SetCryptoList(List<string> databases)
        {
            m_cryptoDatabases.Clear();
            m_cryptoDatabases.AddRange(databases);
        }

        #endregion

        /// <summary>
        /// Unpaged, the text is "SELECT cols FROM from WHERE ... ORDER BY ...". With a window of
        /// From 20 and To 40, the inner query adds ROW_NUMBER() OVER (ORDER BY ...) AS [RowNumber],
        /// and the outer query keeps rows 21 to 40. Paging therefore needs OrderByColumns, and
        /// GetOrderByClause throws without them. Id-only paged queries carry no outer ORDER BY.
        /// </summary>
        internal SqlCommand CreateSelectStatement(bool justId = false)
        {
            SqlCommand e = new SqlCommand();
            // A timeout of 0 means the command waits without limit.
            e.CommandTimeout = 0;

            string query = CreateWherePart(e);
            string from = CreateFromPart();
            string orderBy = GetOrderByClause();
            string fromForInnerQuery = m_entityTableFilter != null ? string.Format("ROW_NUMBER() OVER ({0}) AS [{1}], ", GetOrderByClause(), ROW_NUMBER_COLUMN_NAME) : string.Empty;

            var innerQuery = String.Format("SELECT {0} {1} FROM {2} {3}", fromForInnerQuery, CreateColumnPart(isInnerQuery: true, justId: justId), from, query);

            if (m_entityTableFilter == null)
            {
                e.CommandText = String.Format("{0} {1}", innerQuery, orderBy);
            }
            else
            {
                // The inner query has no ORDER BY of its own; ordering is given by the OVER clause
                // and by the outer ORDER BY.
                var paggedQuery = String.Format("SELECT {1} FROM ({0}) PagedResults WHERE [{3}] > @rowFrom AND [{3}] <= @rowTo {2}", innerQuery, CreateColumnPart(false, justId: justId), justId ? "" : orderBy, ROW_NUMBER_COLUMN_NAME);

                e.CommandText = paggedQuery;

                e.Parameters.Add(new SqlParameter("@rowFrom", m_entityTableFilter.From));
                e.Parameters.Add(new SqlParameter("@rowTo", m_entityTableFilter.To));
            }

            return e;
        }


        internal void ExecuteCommand(SqlCommand cmd, Action<SqlCommand> target)
        {
            this.ExecuteCommand<bool>(cmd, (t) =>
            {
                target(t);
                return true;
            }); ;
        }

        /// <summary>
        /// On the shared connection, the caller's transaction is used and left uncommitted.
        /// Otherwise a new connection and transaction are opened, the key is opened, target runs
        /// and the transaction is committed. If target throws, disposing the uncommitted
        /// transaction rolls it back. target must finish any reading before it returns.
        /// </summary>
        internal B ExecuteCommand<B>(SqlCommand cmd, Func<SqlCommand, B> target)
        {
            if (m_connection != null)
            {
                CheckCrypto(m_connection, m_transaction);
                cmd.Connection = m_connection;
                cmd.Transaction = m_transaction;
                cmd.CommandTimeout = 0;
                return target(cmd);
            }
            else
            {
                using (SqlConnection conn = new SqlConnection(m_connectionString))
                {
                    conn.Open();
                    using (SqlTransaction tran = conn.BeginTransaction())
                    {
                        CheckCrypto(conn, tran);
                        cmd.Connection = conn;
                        cmd.Transaction = tran;
                        cmd.CommandTimeout = 0;
                        var result = target(cmd);
                        tran.Commit();
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// A lazy iterator: the reader opens on the first MoveNext and closes when enumeration
        /// ends. Every result column name must match a mapped ColumnName. DBNull becomes null, and
        /// an int read into a Boolean property becomes true only when it equals 1.
        /// </summary>
        internal IEnumerable<T> ReadEntites(SqlCommand cmd)
        {
            m_entityCounterForRowNumber = 0;
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    IDataRecord record = reader;
                    T entity = (T)Activator.CreateInstance(typeof(T));

                    // The context is assigned only when it is not the default one.
                    if (ManagerContext != ManagerContext.Default)
                    {
                        entity.ManagerContext = ManagerContext;
                    }
                    // Read columns
                    for (int i = 0; i < record.FieldCount; i++)
                    {
                        KeyValuePair<string, ComplyColumn> column = m_complyTable.Columns.FirstOrDefault((p) =>
                        {
                            return p.Value.ColumnName == record.GetName(i);
                        });
                        var value = record.GetValue(i);

                        if (value is DBNull)
                        {
                            column.Value.Property.SetValue(entity, null, null);
                        }
                        else if (column.Value.Property.PropertyType == typeof(Boolean) && (value is int))
                        {
                            column.Value.Property.SetValue(entity,(int)value == 1, null);
                        }
                        else
                        {
                            column.Value.Property.SetValue(entity, value, null);
                        }
                    }

                    // Unpaged event view rows are numbered locally, for example 1, 2, 3 for three
                    // rows; paged rows take RowNumber from the query's ROW_NUMBER() column in the
                    // loop above.
                    if (typeof(T) == typeof(EventView))
                    {
                        if (m_entityTableFilter == null)
                        {
                            var ri = m_complyTable.Columns[ROW_NUMBER_COLUMN_NAME].Property;
                            ri.SetValue(entity, ++m_entityCounterForRowNumber, null);
                        }
                    }

                    yield return entity;
                }
            }
        }

        /// <summary>
        /// Builds a script that copies rows into archiveDBName.&lt;table&gt;. RowVersion is left
        /// out because rowversion values cannot be inserted explicitly, and encrypted columns are
        /// copied through their Crypt columns, so ciphertext is moved unchanged. The two format
        /// passes give "INSERT INTO arch.{0} ({1}) SELECT {1} FROM {0}" plus the where clause.
        /// Updatable tables copy the constant table with Id, RowTime, RowHash before the var table.
        /// </summary>
        private StringBuilder BuildArchiveQuery<T2>(string archiveDBName, ComplyTable<T2> complyTable, string whereClause) where T2 : IBaseEntity
        {
            StringBuilder selectInto = new StringBuilder();

            StringBuilder columnNames = new StringBuilder();
            foreach (KeyValuePair<string, ComplyColumn> compCol in complyTable.Columns)
            {
                if (compCol.Value.ColumnName != "RowVersion")
                {

                    if (columnNames.Length > 0)
                    {
                        columnNames.Append(", ");
                    }
                    if (compCol.Value.IsEncrypted)
                    {
                        columnNames.Append(compCol.Value.ColumnName + "Crypt");
                    }
                    else
                    {
                        columnNames.Append(compCol.Value.ColumnName);
                    }
                }
            }

            // Identity insert is switched on only around tables with an int identity, so their
            // existing Id values can be written.
            if (complyTable.HasIntIdentityColumn())
            {
                selectInto.Append(string.Format(SQL_SET_ARCHIVE_IDENTITY_INSERT_ON, archiveDBName, complyTable.TableName));
                selectInto.Append(SQL_SEPERATOR);
            }
            StringBuilder transferTemplate = new StringBuilder();
            transferTemplate.Append(string.Format(TRANSFER_INSERT_FORMAT, archiveDBName, "{0}", "{1}"));
            transferTemplate.Append(string.Format(TRANSFER_SELECT_FORMAT, "{1}", "{0}"));
            transferTemplate.Append(whereClause);

            if (complyTable.IsUpdatable)
            {
                selectInto.Append(string.Format(transferTemplate.ToString(), complyTable.ConstName, "Id, RowTime, RowHash"));
                selectInto.Append(SQL_SEPERATOR);
            }
            selectInto.Append(string.Format(transferTemplate.ToString(), complyTable.IsUpdatable ? complyTable.VarName : complyTable.TableName, columnNames));
            if (complyTable.HasIntIdentityColumn())
            {
                selectInto.Append(SQL_SEPERATOR);
                selectInto.Append(string.Format(SQL_SET_ARCHIVE_IDENTITY_INSERT_OFF, archiveDBName, complyTable.TableName));
            }

            selectInto.Append(SQL_SEPERATOR);

            return selectInto;
        }

        /// <summary>
        /// Opens the symmetric key in each listed database and then in the main database, which is
        /// left as the current database. The key is opened on the given connection and transaction,
        /// so it applies to that session. Nothing runs unless the table has an encrypted column or
        /// requests a crypto session.
        /// </summary>
        private void CheckCrypto(SqlConnection conn, SqlTransaction tran)
        {
            if (ComplyTable.HasEncryptedColumn() || ComplyTable.RequestCryptoSession)
            {
                string openKeyCommand = "";
                if (m_cryptoDatabases != null && m_cryptoDatabases.Count > 0)
                {
                    foreach (string cryptoDatabase in m_cryptoDatabases)
                    {
                        openKeyCommand += string.Format(@"USE {0}; OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{1}';", EscapeSqlIdentifier(cryptoDatabase), "<key-password>");
                    }
                }
                SqlCommand cmd = new SqlCommand()
                {
                    CommandText = openKeyCommand + string.Format(@"USE [{0}]; OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{1}'", "SelsaRenCrd", "<key-password>"),
                    Transaction = tran,
                    Connection = conn
                };

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Without output columns the list is SurrogateId (updatable tables only), Id, then the
        /// other columns. Encrypted columns are decrypted only in the inner query and aliased to
        /// their plain name, so the outer paged query can select them by that name. An updatable
        /// table with encrypted Name gives "SurrogateId,Id, CONVERT(NVARCHAR(MAX),
        /// DECRYPTBYKEY(NameCrypt)) AS Name" inside and "SurrogateId,Id, Name" outside.
        /// </summary>
        private string CreateColumnPart(bool isInnerQuery,bool justId = false)
        {
            if (OutputColumns == null || OutputColumns.Count() == 0)
            {
                if (justId)
                {
                    return IdKey;
                }
                StringBuilder columns = new StringBuilder();

                if (m_complyTable.IsUpdatable)
                {
                    columns.Append(SurrogateKey);
                    columns.Append(",");
                }

                columns.Append(IdKey);

                foreach (var column in m_complyTable.Columns.Values.Where(c => c.ColumnName != IdKey && c.ColumnName != SurrogateKey))
                {
                    // The event view's RowNumber column is included only when paging, where the
                    // query produces it.
                    if ((this.ComplyTable.TableName != "SelsaRen.EventView" || column.ColumnName != EntitySet<T>.ROW_NUMBER_COLUMN_NAME) || m_entityTableFilter != null)
                    {
                        columns.Append(", ");

                        if (column.IsEncrypted && isInnerQuery)
                        {
                            columns.Append(String.Format("CONVERT(NVARCHAR(MAX), DECRYPTBYKEY({0})) AS {1}", column.ColumnName + "Crypt", column.ColumnName));
                        }
                        else
                        {
                            columns.Append(column.ColumnName);
                        }
                    }
                }

                return columns.ToString();
            }
            else
            {
                return GetOutputColumnsClause(isInnerQuery: isInnerQuery, justId: justId);
            }
        }

        private SqlCommand CreateConstCountStatement()
        {
            SqlCommand cmd = new SqlCommand();
            StringBuilder fromClause = new StringBuilder();
            fromClause.Append(SELECT_COUNT);
            fromClause.Append(m_complyTable.ConstName);
            cmd.CommandText = fromClause.ToString();
            return cmd;
        }

        /// <summary>
        /// Ordered by RowVersion so CalculatHashes sees rows in the order they were appended.
        /// </summary>
        private SqlCommand CreateConstSelectStatement()
        {
            SqlCommand cmd = new SqlCommand();
            StringBuilder query = new StringBuilder();
            query.Append("SELECT Id, RowTime, RowHash, RowVersion FROM ");
            query.Append(m_complyTable.ConstName);
            query.Append(" ORDER BY RowVersion");
            cmd.CommandText = query.ToString();
            return cmd;
        }

        /// <summary>
        /// For updatable tables only the row with the highest RowVersion per Id is kept, which is
        /// the latest version. Deletable tables also drop any Id that has a version with Deleted =
        /// 1. Id 7 with versions v1 and v2 (v2 deleted) disappears, while Id 8 with v1 and v3
        /// yields only v3.
        /// </summary>
        private string CreateFromPart()
        {
            StringBuilder query = new StringBuilder();
            string table = m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName;
            query.Append(table);
            query.Append(" AS source ");

            if (m_complyTable.IsUpdatable)
            {
                if(m_complyTable.IsDeletable)
                {
                    query.Append(string.Format("INNER JOIN (SELECT MAX([RowVersion]) AS maxRowVersion FROM {0} GROUP BY Id HAVING MAX(CASE WHEN Deleted = 1 THEN 1 ELSE 0 END) = 0) AS filtered ON filtered.maxRowVersion = source.[RowVersion]", table));
                }
                else
                {
                    query.Append(string.Format("INNER JOIN (SELECT MAX([RowVersion]) AS maxRowVersion FROM {0} GROUP BY Id) AS filtered ON filtered.maxRowVersion = source.[RowVersion]", table));
                }
            }
            else if (m_complyTable.IsDeletable)
            {
                // A delete on a non-updatable table adds a row with the same Id, so an Id is
                // dropped once any of its rows has Deleted = 1.
                query.Append(String.Format(" INNER JOIN (SELECT Id AS CID FROM {0} GROUP BY Id HAVING MAX(CASE WHEN Deleted = 1 THEN 1 ELSE 0 END) = 0) AS deleted ON deleted.CID = source.ID", table));
            }

            return query.ToString();
        }

        private SqlCommand CreateVarCountStatement()
        {
            SqlCommand cmd = new SqlCommand();
            StringBuilder fromClause = new StringBuilder();
            fromClause.Append(SELECT_COUNT);
            fromClause.Append(m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName);
            cmd.CommandText = fromClause.ToString();
            return cmd;
        }

        /// <summary>
        /// Reads every column of every row, without filters, Id first and encrypted columns
        /// decrypted, in RowVersion order for the integrity check.
        /// </summary>
        private SqlCommand CreateVarSelectStatement()
        {
            SqlCommand cmd = new SqlCommand();

            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            query.Append(IdKey);
            foreach (ComplyColumn col in m_complyTable.Columns.Values.Where(c => c.ColumnName != IdKey))
            {
                query.Append(", ");

                string columnName = col.ColumnName;
                if (col.IsEncrypted)
                {
                    columnName = String.Format("CONVERT(NVARCHAR(MAX), DECRYPTBYKEY({0}Crypt)) AS {1}", col.ColumnName,col.ColumnName);
                }
                query.Append(columnName);
            }
            query.Append(" FROM ");
            query.Append(m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName);
            query.Append(" ORDER BY RowVersion");
            cmd.CommandText = query.ToString();
            
            return cmd;
        }

        private string CreateWherePart(SqlCommand cmd)
        {
            StringBuilder query = new StringBuilder();
            if (m_filters.Count > 0)
            {
                query.Append(" WHERE ");
            }

            for (int i = 0; i < m_filters.Count; i++)
            {
                EntitySetColumnFilter filter = m_filters[i];
                SqlParameter param = new SqlParameter();
                param.SqlDbType = filter.Column.SqlType;
                param.ParameterName = string.Format("{0}Param{1}", filter.Column.ColumnName, i);
                param.Size = filter.Column.Size;
                param.Value = filter.Value;

                cmd.Parameters.Add(param);

                query.AppendLine();
                query.Append("\t");
                query.Append(EscapeSqlIdentifier(filter.Column.ColumnName));

                // The case-sensitive operator variant is used only for filters that allow it,
                // according to the context's CaseSensitive setting.
                query.Append(filter.CanBeCaseSensitive() ? Mappings.Mappings.GetSqlOperator(filter.FilterConstant,ManagerContext.CaseSensitive) : Mappings.Mappings.GetSqlOperator(filter.FilterConstant));
                query.Append("@" + param.ParameterName);
                if (i < m_filters.Count - 1)
                {
                    query.Append(" AND  ");
                }
            }

            if (!string.IsNullOrEmpty(m_RawFilterExpression))
            {
                if (m_filters.Count == 0)
                {
                    query.Append(" WHERE ");
                }
                else
                {
                    query.Append(" AND ");
                }
                query.Append("(").Append(m_RawFilterExpression).Append(")");
                if (m_RawFilterExpressionParameters != null)
                {
                    foreach (SqlParameter param in m_RawFilterExpressionParameters)
                    {
                        // New parameter objects are created because an ADO.NET parameter can
                        // belong to only one command's collection, and the raw list is reused each
                        // time a query is built; only name, type and value are copied.
                        SqlParameter paramNew = new SqlParameter()
                        {
                            ParameterName = param.ParameterName,
                            SqlDbType = param.SqlDbType,
                            Value = param.Value
                        };

                        cmd.Parameters.Add(paramNew);

                    }
                }
            }

            return query.ToString();
        }
        /// <summary>
        /// Brackets an identifier and doubles closing brackets, so "a]b" becomes "[a]]b]".
        /// </summary>
        private string EscapeSqlIdentifier(string identifier)
        {
            return string.Format("[{0}]", identifier.Replace("]", "]]"));
        }
        /// <summary>
        /// Only parameters that exist on the command are filled, so the constant insert receives
        /// just Id, RowTime and RowHash; null property values are sent as DBNull.
        /// </summary>
        private void FillParameters(SqlCommand cmd, T item)
        {
            foreach (ComplyColumn col in m_complyTable.Columns.Values)
            {
                string paramName = string.Format("@{0}", col.ColumnName);

                if (cmd.Parameters.Contains(paramName))
                {
                    var value = col.Property.GetValue(item, null);
                    cmd.Parameters[paramName].Value = value ?? DBNull.Value;
                }
            }
        }

        private SqlCommand GenerateInsertCommand(IEnumerable<ComplyColumn> columns, string tableName)
        {
            SqlCommand cmd = new SqlCommand();

            StringBuilder columnNames = new StringBuilder();
            StringBuilder values = new StringBuilder();

            foreach (ComplyColumn col in columns.Where(c => c.SqlType != SqlDbType.Timestamp))
            {
                if (col.IsIdentity && ((col.SqlType == SqlDbType.Int) || col.SqlType == SqlDbType.BigInt))
                    continue;

                SqlParameter param = new SqlParameter();
                param.SqlDbType = col.SqlType;
                param.Size = col.Size;
                param.IsNullable = col.IsNullable;
                param.ParameterName = string.Format("@{0}", col.ColumnName);
                param.SourceColumn = col.ColumnName;

                cmd.Parameters.Add(param);

                columnNames.Append(col.ColumnName + (col.IsEncrypted ? "Crypt" : ""));
                columnNames.Append(", ");

                if (col.IsEncrypted)
                {
                    values.Append(String.Format("ENCRYPTBYKEY(KEY_GUID('BeforeAfterKey'), {0})",param.ParameterName));
                }
                else
                {
                    values.Append(param.ParameterName);
                }
                values.Append(", ");
            }
            columnNames.Remove(columnNames.Length - 2, 2);
            values.Remove(values.Length - 2, 2);

            string queryText = String.Format(INSERT_INTO,
                tableName,
                columnNames.ToString(),
                values.ToString(),
                m_complyTable.HasGuidIdentityColumn() ? "OUTPUT inserted.Id" : "",
                m_complyTable.HasIntIdentityColumn() ? "; SELECT SCOPE_IDENTITY()" : "");

            cmd.CommandText = queryText;

            return cmd;
        }

        /// <summary>
        /// Maps each order entry to its escaped column name, so Name ascending and RowTime
        /// descending give " ORDER BY [Name], [RowTime] DESC".
        /// </summary>
        private string GetOrderByClause()
        {
            if (m_entityTableFilter != null)
            {
                if (OrderByColumns == null || OrderByColumns.Count() == 0)
                {
                    throw new ApplicationException("If paging filter is set, order by columns must not be empty.");
                }
            }

            if (OrderByColumns != null)
            {
                string[] orderByColNames = OrderByColumns.Select(c => String.Format("{0}{1}", EscapeSqlIdentifier(m_complyTable.Column(c.PropertyName).ColumnName), c.Descending ? " DESC" : String.Empty)).ToArray();
                return " ORDER BY " + string.Join(", ", orderByColNames);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The inner query also selects the order-by columns so the outer ORDER BY over
        /// PagedResults can refer to them. RowNumber is left out of the inner list because
        /// ROW_NUMBER() supplies it, and Id is always added, with Distinct removing repeats.
        /// </summary>
        private string GetOutputColumnsClause(bool isInnerQuery, bool justId = false)
        {
            if (OutputColumns == null)
            {
                return "*";
            }
            else
            {
                if (justId)
                {
                    return IdKey;
                }
                else
                {
                    IEnumerable<Expression<Func<T, object>>> orderByColumns = (OrderByColumns ?? Enumerable.Empty<EntitySetOrderByColumn<T>>()).Where(c => isInnerQuery).Select(c => c.PropertyName);

                    string[] columnNames = OutputColumns.Union(orderByColumns)
                        .Where(c => !isInnerQuery || m_complyTable.Column(c).ColumnName != ROW_NUMBER_COLUMN_NAME)
                        .Select(c => EscapeSqlIdentifier(m_complyTable.Column(c).ColumnName))
                        .Union(new string[] { EscapeSqlIdentifier(IdKey) })
                        .Distinct()
                        .ToArray();
                    string columnsPartOuterQuery = String.Join(", ", columnNames);
                    return columnsPartOuterQuery;
                }
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction, so rows inserted earlier in the same Save are
        /// seen. An empty table returns null, so the first row is chained to null, as in
        /// CalculatHashes.
        /// </summary>
        private IBaseEntity GetPreviousRow(SqlTransaction tran, SqlConnection connection, string tableName)
        {
            BaseEntity<Guid> previous = null;
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.CommandText = String.Format(TOP_MOST_ROW_SELECT, tableName);
                cmd.Connection = connection;
                cmd.Transaction = tran;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        previous = new BaseEntity<Guid>();
                        IDataRecord record = reader;

                        previous.RowHash = (byte[])record[0];
                        previous.RowVersion = (byte[])record[1];
                    }
                }
            }

            return previous;
        }

        /// <summary>
        /// Updatable tables get a constant command over Id, RowTime and RowHash and a var command
        /// over all columns; other tables get one command over all columns except SurrogateId.
        /// </summary>
        private void InitializeCommands()
        {
            if (m_complyTable.IsUpdatable)
            {
                m_constColumns = m_complyTable.Columns.Where(c => c.Key == Meta.GetName<BaseEntity<Guid>>(p => p.Id)
                                                                 || c.Key == Meta.GetName<BaseEntity<Guid>>(p => p.RowTime)
                                                                 || c.Key == Meta.GetName<BaseEntity<Guid>>(p => p.RowHash)).Select(c => c.Value);
                m_insertConstCommand = GenerateInsertCommand(m_constColumns, m_complyTable.ConstName);

                m_varColumns = m_complyTable.Columns.Values;
                m_insertVarCommand = GenerateInsertCommand(m_varColumns, m_complyTable.VarName);
            }
            else
            {
                m_varColumns = m_complyTable.Columns.Where(c => c.Key != Meta.GetName<BaseEntity<Guid>>(p => p.SurrogateId)).Select(c => c.Value);
                m_insertVarCommand = GenerateInsertCommand(m_varColumns, m_complyTable.TableName);
            }
        }

        /// <summary>
        /// The constant row is written first, and then the first var row through LogicalUpdate. The
        /// template is cloned so it stays unbound and reusable. RowHash is set before
        /// FillParameters so the computed hash is written, and LogicalUpdate later replaces it in
        /// memory with the var hash.
        /// </summary>
        private void LogicalInsert(SqlTransaction tran, SqlConnection connection, EntityWrapper item)
        {
            if (m_insertConstCommand != null)
            {
                using (SqlCommand cmd = m_insertConstCommand.Clone())
                {
                    cmd.Connection = connection;
                    cmd.Transaction = tran;

                    IBaseEntity previous = null;
                    if (m_complyTable.ChainHashes)
                    {
                        previous = GetPreviousRow(tran, connection, m_complyTable.ConstName);
                    }
                    item.Item.RowHash = item.Item.CalculateProprietaryConstHash(previous);
                    FillParameters(cmd, (T)item.Item);
                    cmd.ExecuteNonQuery();
                }
            }
            LogicalUpdate(tran, connection, item);
        }

        /// <summary>
        /// Every update appends a new var row, with a fresh SurrogateId on updatable tables, rather
        /// than changing an existing one. With an identity column the scalar result is read, and
        /// only non-Guid values are stored in ObjectID.
        /// </summary>
        private void LogicalUpdate(SqlTransaction tran, SqlConnection connection, EntityWrapper item)
        {
            using (SqlCommand cmd = m_insertVarCommand.Clone())
            {
                cmd.Connection = connection;
                cmd.Transaction = tran;

                if (m_complyTable.IsUpdatable)
                {
                    item.Item.SurrogateId = Guid.NewGuid();
                }
                IBaseEntity previous = null;
                if (m_complyTable.ChainHashes)
                {
                    previous = GetPreviousRow(tran, connection, m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName);
                }
                item.Item.RowHash = item.Item.CalculateProprietaryVarHash(previous);
                FillParameters(cmd, (T)item.Item);
                if (m_complyTable.HasIdentityColumn())
                {
                    var id = cmd.ExecuteScalar();
                    if (!(id is Guid))
                    {
                        item.Item.ObjectID = Convert.ToInt64(id);
                    }
                }
                else
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Loaded entities are marked clean so Save does not write them back as updates.
        /// </summary>
        private void RetrieveEntites()
        {
            using (SqlCommand cmd = CreateSelectStatement())
            {
                ExecuteCommand(cmd, (command) =>
                {
                    foreach (T entity in this.ReadEntites(command))
                    {
                        AddInternal(entity, false).Item.IsDirty = false;
                    }
                });
            }
        }
        #region Constructor

        /// <summary>
        /// The reset flag starts true, so the first Count or enumeration loads from the database.
        /// </summary>
        public EntitySet(ComplyTable<T> table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            m_complyTable = table;
            m_needsReset = true;
        }

        #endregion

        #region Properties

        public ComplyTable<T> ComplyTable
        {
            get
            {
                return m_complyTable;
            }
        }

        IComplyTable IEntitySet.ComplyTable
        {
            get
            {
                return m_complyTable;
            }
        }

        public ManagerContext ManagerContext
        {
            get
            {
                if (m_managerContext == null)
                {
                    return ManagerContext.Default;
                }
                else
                {
                    return m_managerContext;
                }
            }
            set
            {
                m_managerContext = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// A second call gives "(first) AND (second)" and adds the new parameters to the stored
        /// list, which is the caller's first list object. Parameter names must therefore differ
        /// across calls.
        /// </summary>
        public void AppendFilterRaw(string expression, List<SqlParameter> parameters)
        {
            if (string.IsNullOrEmpty(m_RawFilterExpression))
            {
                m_RawFilterExpression = expression;
                m_RawFilterExpressionParameters = parameters;
            }
            else
            {
                m_RawFilterExpression = string.Format("({0}) AND ({1})", m_RawFilterExpression, expression);
                if (m_RawFilterExpressionParameters == null)
                {
                    m_RawFilterExpressionParameters = parameters;
                }
                else
                {
                    m_RawFilterExpressionParameters.AddRange(parameters);
                }
            }
            m_needsReset = true;
        }

        /// <summary>
        /// The connection may be null; commands then open their own connection from
        /// connectionString.
        /// </summary>
        public void InitializeEntitySet(SqlConnection connection, SqlTransaction transaction, String connectionString)
        {
            
            m_connection = connection;
            m_transaction = transaction;
            InitializeCommands();
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Deletions are written first, as new rows with Deleted set, and then new entities are
        /// inserted and dirty ones get a new version. All writes use the given connection and
        /// transaction, and the key is opened only when something is pending. RowTime is set before
        /// each write so the hash and parameters carry the new time.
        /// </summary>
        public void Save(SqlTransaction tran, SqlConnection connection)
        {
            lock (m_entities)
            {
                if (HasChanges())
                {
                    CheckCrypto(connection, tran);
                }
                foreach (EntityWrapper item in m_deletedEntities)
                {
                    item.Item.RowTime = DateTimeOffset.Now;
                    item.Item.Deleted = true;


                    LogicalUpdate(tran, connection, item);
                }

                foreach (EntityWrapper item in m_entities)
                {
                    if (item.IsNew)
                    {
                        item.Item.RowTime = DateTimeOffset.Now;

                        LogicalInsert(tran, connection, item);
                    }
                    else if (item.Item.IsDirty)
                    {
                        item.Item.RowTime = DateTimeOffset.Now;
                        LogicalUpdate(tran, connection, item);
                    }
                    item.IsNew = false;
                    item.Item.IsDirty = false;
                }
                m_deletedEntities.Clear();
            }
        }
        

        /// <summary>
        /// Clears only the column filters; the raw filter, paging window, ordering and loaded
        /// entities stay until the reload.
        /// </summary>
        public void Reset()
        {
            m_filters.Clear();
            m_needsReset = true;
        }

        #endregion

        private bool HasChanges()
        {
            if (m_deletedEntities.Count > 0)
            {
                return true;
            }
            
            return m_entities.Where(e => e.IsNew || e.Item.IsDirty).Count() > 0;
        }
        #region Add, Update

        private EntityWrapper AddInternal(T item, bool isNew)
        {
            EntityWrapper wrapper = new EntityWrapper(item, isNew);
            m_entities.Add(wrapper);
            return wrapper;
        }

        

        #endregion

        #region ICollection<T> Members

        public int Count
        {
            get
            {
                lock (m_entities)
                {
                    LoadEntites();
                    return m_entities.Count();
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public IEnumerable<EntitySetOrderByColumn<T>> OrderByColumns
        {
            get;
            set;
        }

        public IEnumerable<Expression<Func<T, object>>> OutputColumns
        {
            get;
            set;
        }

        /// <summary>
        /// Entities with an ObjectID already in memory are ignored. The check does not load from
        /// the database first, and it throws while a paging window is set.
        /// </summary>
        public void Add(T item)
        {
            lock (m_entities)
            {
                if (!Contains(item))
                {
                    AddInternal(item, true);
                }
            }
        }

        /// <summary>
        /// When the context shows time as UTC, the value for a DateTimeOffset column must be a
        /// DateTime; it is treated as UTC, so 10:00 becomes 10:00 +00:00.
        /// </summary>
        public EntitySet<T> AppendFilter(Expression<Func<T, object>> propertyName, EntitySetFilterConstants filter, object value)
        {
            ComplyColumn col = m_complyTable.Columns[Meta.GetName<T>(propertyName)];

            if (col.SqlType == SqlDbType.DateTimeOffset && ManagerContext.ShowTimeAsUtc)
            {
                value = new DateTimeOffset(DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc));
            }

            m_filters.Add(new EntitySetColumnFilter(col, filter, value));
            m_needsReset = true;
            return this;
        }

        /// <summary>
        /// Selects rows numbered above from and up to to, so (0, 50) returns the first 50 rows in
        /// the requested order.
        /// </summary>
        public void AppendFilter(int from, int to)
        {
            m_entityTableFilter = new EntitySetTableFilter();
            m_entityTableFilter.From = from;
            m_entityTableFilter.To = to;
            m_needsReset = true;
        }

        /// <summary>
        /// Drops all filters, loaded entities and pending deletions; OrderByColumns and
        /// OutputColumns are kept.
        /// </summary>
        public void Clear()
        {
            lock (m_entities)
            {
                m_entityTableFilter = null;
                m_filters.Clear();
                m_entities.Clear();
                m_deletedEntities = new List<EntityWrapper>();
                m_RawFilterExpression = null;
                m_RawFilterExpressionParameters = null;
                m_needsReset = true;
            }
        }

        /// <summary>
        /// Matches by ObjectID against the in-memory list only.
        /// </summary>
        public bool Contains(T item)
        {
            lock (m_entities)
            {
                if (m_entityTableFilter != null)
                {
                    throw new ApplicationException("Contains method is invalid for filtered queries.");
                }
                return m_entities.Any(p => p.Item.ObjectID == item.ObjectID);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_entities)
            {
                for (int i = arrayIndex; i < m_entities.Count; i++)
                {
                    array[i] = (T)m_entities[i].Item;
                }
            }
        }

        
        /// <summary>
        /// Because this is an iterator, the lock is held from the first MoveNext until the
        /// enumeration ends or is disposed.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            lock (m_entities)
            {
                LoadEntites();
                foreach (var item in m_entities)
                {
                    yield return (T)item.Item;
                }
            }
        }

        /// <summary>
        /// Finds the entity in memory by ObjectID and moves it to the pending deletions; nothing is
        /// written until Save. Tables that are not deletable throw.
        /// </summary>
        public bool Remove(T item)
        {
            if (m_complyTable.IsDeletable)
            {
                if (item == null)
                {
                    return false;
                }
                EntityWrapper wrapper = m_entities.FirstOrDefault(p => p.Item.ObjectID.Equals(item.ObjectID));
                if (wrapper != null)
                {
                    m_entities.Remove(wrapper);
                    m_deletedEntities.Add(wrapper);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                throw new ArgumentException("Deleting on this type is not supported");
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<T>)this).GetEnumerator();
        }

        /// <summary>
        /// Reloads only when a filter or reset changed the query, replacing the in-memory list.
        /// </summary>
        private void LoadEntites()
        {
            if (m_needsReset)
            {
                m_entities.Clear();
                RetrieveEntites();
                m_needsReset = false;
            }
        }

        #endregion
    }
}
