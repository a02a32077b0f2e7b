/*
 * Collects SQL Server errors and exposes the connected database to scripts.
 * SqlConnectionErrorHelper gets the shared connection from SQLServer.Server and subscribes to its
 * info messages. It gathers SQLError entries from connection failures, SqlExceptions and server
 * messages, and GetErrorsString flattens them into text. Database is a COM-visible view of the
 * current server database: it reads names and the connection string from SQLServer.Server and
 * caches the compatibility level and profile path on first read. It creates its TablesCollection
 * on first use and matches DDL triggers from the scripting model against the audit trigger list,
 * while its Notify methods raise the table-loading events.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Db;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Trigger.Core
{
    public class SqlConnectionErrorHelper
    {
        /// <summary>
        /// Text of the last connection failure; GetSafeConnection clears it on every call and
        /// AddConnectionError copies it into the list.
        /// </summary>
        private string connectionError = string.Empty;
        /// <summary>
        /// Holds SQLError instances and subclasses; GetErrorsString casts every entry to SQLError,
        /// so any other object added through Errors makes it throw.
        /// </summary>
        private ArrayList errors = new ArrayList();

        public SqlConnectionErrorHelper()
        {
        }

        public string ConnectionErrorMessage
        {
            get { return connectionError; }
        }

        public ArrayList Errors
        {
            get { return errors; }
        }

        /// <summary>
        /// Meant to follow a GetSafeConnection call that returned null, so the stored failure text
        /// becomes a list entry alongside the SQL errors.
        /// </summary>
        public void AddConnectionError()
        {
            SQLError error = new SQLError();
            error.ErrorDesc = string.Format(connectionError);
            errors.Add(error);
        }

        public void AddErrors(SqlException ex, int lineNumber)
        {
            // An exception carrying server errors yields one SQLParseError per error, all tagged
            // with the same script line; otherwise one entry such as "Script line #12: Timeout
            // expired" is built from the exception message.
            if (ex.Errors.Count > 0)
            {
                foreach (SqlError sqlError in ex.Errors)
                {
                    errors.Add(new SQLParseError(sqlError, lineNumber));
                }
            }
            else
            {
                SQLError error = new SQLError();
                error.ErrorDesc = string.Format("Script line #{0}: {1}", lineNumber, ex.Message);
                errors.Add(error);
            }
        }

        public string GetErrorsString()
        {
            StringBuilder sbErrors = new StringBuilder();

            // Each description is split on CR and LF and the empty pieces are dropped, so
            // "\r\nServer: Msg 1, Severity 16\r\nInvalid object\r\n" gives two lines with no blank
            // line between them; a blank line then separates one error from the next.
            for (int i = 0; i < errors.Count; i++)
            {
                SQLError err = (SQLError)errors[i];

                if (err.ErrorDesc.HasLength())
                {
                    string[] errLines = err.ErrorDesc.Split('\n', '\r');

                    foreach (string line in errLines)
                    {
                        if (line.HasLength())
                            sbErrors.Append(line + Environment.NewLine);
                    }

                    sbErrors.Append(Environment.NewLine);
                }
            }

            return sbErrors.ToString();
        }

        public SqlConnection GetSafeConnection()
        {
            try
            {
                // Cleared first so a message from an earlier failure does not survive a successful
                // call.
                connectionError = string.Empty;
                SqlConnection conn = SQLServer.Server.Connection;
                // A null connection raises no exception here: the message is set, SetConnection
                // swallows the failed subscription, and null goes back to the caller.
                if (conn == null)
                    connectionError = string.Format(Properties.strings.NotConnected, SQLServer.Server.ServerName);
                SetConnection(conn);
                return conn;
            }
            catch (ApplicationException appEx)
            {
                // Only ApplicationException becomes a stored message and a null result; other
                // exception types propagate to the caller.
                connectionError = appEx.Message;
                return null;
            }
        }

        /// <summary>
        /// Server messages on the connection are added with line number 0, so SQLExecuteError
        /// writes no "Script line" prefix for them.
        /// </summary>
        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            foreach (object o in e.Errors)
            {
                SQLExecuteError err = new SQLExecuteError((SqlError)o, 0, "");
                errors.Add(err);
            }
        }

        private void SetConnection(SqlConnection conn)
        {
            try
            {
                // Removing before adding keeps exactly one subscription of this helper even when
                // the same shared connection comes back on every call; removing a handler that was
                // never added does nothing.
                conn.InfoMessage -= OnInfoMessage;
                conn.InfoMessage += OnInfoMessage;
            }
            catch
            {
            }
        }
    }

    ////////////////////////////////////////////////////////////////////
    // Database

    [ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class Database
    {
        /// <summary>
        /// 0 means the compatibility level is not known yet; GetDbVersion also returns 0 on
        /// failure, so DbVersion queries again on its next read.
        /// </summary>
        private int dbVersion = 0;
        /// <summary>
        /// Empty means the default path is derived on the next read, so assigning an empty string
        /// through the setter restores the default.
        /// </summary>
        private string profile = string.Empty;
        private Scripting m_scripting;

        public Database(Scripting scripting)
        {
            m_scripting = scripting;
        }

        /// <summary>
        /// Created on first access of TablesCollection from the scripting object given to the
        /// constructor; the setter can replace it, and ActiveTable, Triggers and the table lookups
        /// all go through it.
        /// </summary>
        TablesCollection tablesCollection;

        [Intellisence]
        public Table ActiveTable
        {
            get { return TablesCollection.ActiveTable; }
        }

        [Intellisence]
        public int AuditedTableCount
        {
            get { return TablesCollection.AuditedTableCount; }
        }

        [Intellisence]
        public int CompatibilityLevel
        {
            get { return DbVersion; }
        }

        [Intellisence]
        public string Connection_String
        {
            get { return SQLServer.Server.ConnectionString; }
        }

        public int DbVersion
        {
            get
            {
                // Example: the first read calls GetDbVersion(Name) and caches, say, 90; a failed
                // connection leaves 0 cached, so the next read connects again.
                if (dbVersion == 0) dbVersion = GetDbVersion(Name);
                return dbVersion;
            }
        }

        public IEnumerable DDLTriggers
        {
            get
            {
                // Each dictionary value is read by position: element 2 is cast to DateTime and
                // element 3 to bool.
                Dictionary<string, object[]> triggerDict = TriggersCollection.GetAuditDbDDLTriggers();

                ArrayList triggers = new ArrayList();
                // Without a scripting model the result is an empty list; otherwise only model
                // triggers whose name is also a key of the audit dictionary are returned.
                if (SQLServer.Server.Scripting != null)
                        foreach (SqlTrigger trigger in SQLServer.Server.Scripting.DDLTriggers.AsICollection)
                    {
                        if(triggerDict.ContainsKey(trigger.Name))
                        {
                            // These writes change the trigger objects held by the scripting
                            // model's collection before each is wrapped in an unchecked Trigger.
                            trigger.CreateDate = (DateTime)triggerDict[trigger.Name][2];
                            // The stored flag is inverted: IsEnabled is true when element 3 is
                            // false.
                            trigger.IsEnabled = !(bool)triggerDict[trigger.Name][3];
                            Trigger trig = new Trigger(trigger, true);
                            trig.Checked = false;
                            triggers.Add(trig);
                        }
                    }

                return triggers;
            }
        }

        public bool HasDDLAuditingTriggers
        {
            get
            {
                // True when the audit lookup returns at least one DDL trigger, whatever its
                // element 3 flag.
                return TriggersCollection.GetAuditDbDDLTriggers().Count != 0;
            }
        }

        public bool IsCorrect
        {
            // Reads the field rather than DbVersion, so it stays false until some read of
            // DbVersion has succeeded and never starts a query itself.
            get { return dbVersion != 0; }
        }

        public bool IsDDLAuditingEnabled
        {
            get
            {
                Dictionary<string, object[]> triggerDict = TriggersCollection.GetAuditDbDDLTriggers();

                try
                {
                    // First throws InvalidOperationException when no value has element 3 equal to
                    // false, including on an empty dictionary, and the catch turns that into
                    // false; a found entry always has a non-null key, so the result is otherwise
                    // true.
                    KeyValuePair<string, object[]> trigger = triggerDict.First(t => t.Value[3].Equals(false));
                    return trigger.Key != null;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool IsSql2000
        {
            // Each IsSql property compares the cached level with one fixed value, so an unknown
            // level of 0 makes all four false.
            get { return DbVersion == 80; }
        }

        public bool IsSql2005
        {
            get { return DbVersion == 90; }
        }

        public bool IsSql2008
        {
            get
            {
                return DbVersion == 100;
            }
        }

        public bool IsSql7
        {
            get { return DbVersion == 70; }
        }

        [Intellisence]
        public string Name
        {
            get { return SQLServer.Server.DatabaseName; }
        }

        [Intellisence]
        public string Owner
        {
            get { return User; }
        }

        public string Profile
        {
            get
            {
                if (string.IsNullOrEmpty(profile)) profile = (FileSystem.Instance.AppMyDocuments + "\\" + EncodeFileName(SQLServer.Server.ServerName + "_" + Name + ".apr"));
                return profile;
            }
            set { profile = value; }
        }

        [Intellisence]
        public string Server
        {
            get { return SQLServer.Server.ServerName; }
        }

        [Intellisence]
        public string ServerVersion
        {
            get { return SQLServer.Server.Connection.ServerVersion; }
        }

        [Intellisence]
        public SQLTablesCollection Tables
        {
            get
            {
                // A new wrapper is built on every read, over the same cached collection.
                SQLTablesCollection sqlTables = new SQLTablesCollection(this.TablesCollection);
                return sqlTables;
            }
        }

        public TablesCollection TablesCollection
        {
            get
            {
                if (tablesCollection == null) tablesCollection = new TablesCollection(m_scripting);
                return tablesCollection;
            }
            set
            {
                tablesCollection = value;
            }
        }

        public TriggersCollection Triggers
        {
            get
            {
                return this.TablesCollection.Triggers;
            }
        }

        [Intellisence]
        public string User
        {
            get
            {
                // Opens a separate connection through IsDbo on every read; when the login is not
                // dbo the result is an empty string, which Owner returns too.
                if (!(IsDbo(SQLServer.Server.ConnectionInfo)))
                    return string.Empty;
                else
                    return SQLServer.Server.User;
            }
        }

        /// <summary>
        /// Maps each character that Windows forbids in file names to an allowed one, e.g. "a:b?c"
        /// becomes "a-b;c"; different names can map to the same result, as "a:b" and "a-b" both
        /// give "a-b".
        /// </summary>
        public static string EncodeFileName(string fileName)
        {
            StringBuilder sb = new StringBuilder(fileName);

            sb.Replace(":", "-");
            sb.Replace(">", "}");
            sb.Replace("<", "{");
            // Character code 34 is the double quote.
            sb.Replace(Convert.ToChar(34).ToString(), "'");
            sb.Replace(@"\", "@");
            sb.Replace("/", "&");
            sb.Replace("|", "^");
            sb.Replace("*", "%");
            sb.Replace("?", ";");

            return sb.ToString();
        }

        public static int GetDbVersion(string dbName)
        {
            int dbVersion = 0;
            // Works on its own connection built from the shared connection info with only the
            // database name replaced, not on the SQLServer.Server connection.
            SelsaRen.Common.Db.Database database = new SelsaRen.Common.Db.Database(SQLServer.Server.ConnectionInfo);
            database.DatabaseInfo.DatabaseName = dbName;

            // Any failure to connect or read yields 0, and the finally block closes the connection
            // in every case.
            try
            {
                database.Connect();
                dbVersion = database.DBVersion;
            }
            catch
            {
            }
            finally
            {
                database.CloseConnection();
            }
            return dbVersion;
        }

        public Field ColumnExists(Table table, string columnName)
        {
            // Exact, case-sensitive name comparison; the first match wins and null means no such
            // column.
            foreach (Field field in table.Columns)
                if (field.Name == columnName) return field;

            return null;
        }

        public Table FullTableNameExists(string fullTableName)
        {
            foreach (Table table in this.TablesCollection)
            {
                // Expects "owner.name" exactly, e.g. "dbo.Orders"; brackets or different letter
                // case do not match.
                if (table.Owner + "." + table.Name == fullTableName)
                    return table;
            }
            return null;
        }

        public bool IsDbo(IDatabaseInfo info)
        {
            try
            {
                // Any exception, including a failed connect, makes the result false.
                SelsaRen.Common.Db.Database database = new SelsaRen.Common.Db.Database(info);
                database.Connect();
                bool is_dbo = database.IsDbo;
                database.CloseConnection();
                return is_dbo;
            }
            catch { return false; }
        }

        public delegate void TableLoadingEventHandler(TableLoadingEventArgs e);
        public event TableLoadingEventHandler TableLoading;
        public event TableLoadingEventHandler TableOptionsLoading;
        public delegate void TablesLoadedEventHandler();
        public event TablesLoadedEventHandler TablesLoaded;
        public event TablesLoadedEventHandler TablesOptionsLoaded;

        /// <summary>
        /// Each Notify method raises its event only when something has subscribed, so calling them
        /// with no listeners does nothing.
        /// </summary>
        public void NotifyTableLoading(TableLoadingEventArgs arg)
        {
            if (TableLoading != null) TableLoading(arg);
        }

        public void NotifyTableOptionsLoading(TableLoadingEventArgs arg)
        {
            if (TableOptionsLoading != null) TableOptionsLoading(arg);
        }

        public void NotifyTablesLoaded()
        {
            if (TablesLoaded != null) TablesLoaded();
        }

        public void NotifyTablesOptionsLoaded()
        {
            if (TablesOptionsLoaded != null) TablesOptionsLoaded();
        }

        public void Refresh()
        {
            // DbVersion queries only while the cached value is 0, so a level already known is kept
            // as it is.
            int version = DbVersion;// This is just to recalculate dbVersion
            // Tables are refreshed before Triggers is read because the triggers come from the
            // table collection.
            TablesCollection.Refresh();
            TriggersCollection iTriggersCollection = Triggers;// to load triggers

        }

        public void SelectAllColumnsForTable(Table table, bool select)
        {
            foreach (Field column in table.Columns)
                column.IsChecked = select;
        }

        public void SetActiveTable(Table table)
        {
            this.TablesCollection.ActiveTable = table;
        }

        public void SetFirstCheckedAsActiveTable()
        {
            // Picks the first table in collection order that is both checked and selected for
            // audit; if none qualifies the active table stays unchanged.
            foreach (Table tbl in Tables)
                if (tbl.IsChecked && tbl.IsSelectedForAudit)
                {
                    SetActiveTable(tbl);
                    return;
                }
        }

        public Table TableExists(string tableName)
        {
            // Compares only the unqualified name, so when several owners have a table of that name
            // the first in the collection is returned; FullTableNameExists tells owners apart.
            foreach (Table table in this.TablesCollection)
                if (table.Name == tableName) return table;

            return null;
        }
    }
}
