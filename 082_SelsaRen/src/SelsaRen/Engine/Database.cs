/*
 * A database data source that owns a native connection and a native data source, both released
 * when it is disposed. Nested types hold connection settings, table id mappings, column names and
 * backup device details. OnlineTransactionLogs turns the transaction log paths into source
 * descriptors that CoreEngineer uses as the default log sources.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Collections.ObjectModel;

using std;
using SelsaRen.Common;
using SelsaRen.Activation;
using SelsaRen.Ssc.Communication;
using SelsaRen.EngineCore;
using SelsaRen.Common.Win;

namespace SelsaRen.Engine
{
	public sealed partial class Database : DataSource
	{
		public delegate void ProcessServerSideLogMessageEventHandler(Database database, string message);

		/// <summary>
		/// Both readonly handles are disposed only on the disposing path of Dispose, the connection
		/// last.
		/// </summary>
		private readonly SelsaRen.Common.mq m_connection;
		private readonly SelsaRen.Common.mr m_dataSource;
		private Database.ConnectionProperties m_connectionProperties;

		[Serializable]
		public class ConnectionProperties
		{
			public string server;
			public string database;
			/// <summary>
			/// Defaults to Windows authentication, so user and password stay null unless SQL login
			/// is wanted.
			/// </summary>
			public bool ntAuthentication = true;
			public string user = null;
			public string password = null;
			public string application = null;
			public string additionalOptions = null;
			/// <summary>
			/// Case-sensitive name matching is on unless a caller clears it.
			/// </summary>
			public bool caseSensitive = true;
            public bool disableSerialization = false;
		}

        [Serializable]
        public class TableMapping
        {
            /// <summary>
            /// Pairs a table's id before and after a change, for example 12 mapped to 57.
            /// </summary>
            public int oldTableId;
            public int newTableId;
        }

        public class ColumnName
        {
            public int id;
            public string name;
        }

        public class BackupDeviceInformation
        {
            public string logicalDeviceName;
            public string physicalDeviceName;
            public DateTime latestBackupStartDate;
            public string latestBackupUserName;
            public string latestBackupName;
            public string latestBackupDescription;
        }

        internal unsafe SelsaRen.EngineCore.DataSource* GetDataSource()
        {
            return this.m_dataSource.Ptr;
        }

        public Database.ConnectionProperties Properties => this.m_connectionProperties;
        
        /// <summary>
        /// Builds a new list on every read, so callers get a snapshot. Each path becomes an
        /// OnlineLog source: two log paths give two entries.
        /// </summary>
        public ReadOnlyCollection<SourceProperties> OnlineTransactionLogs
        {
            get
            {
                List<SourceProperties> list = new List<SourceProperties>();
                foreach (string current in TransactionLogs)
                {
                    list.Add(new SourceProperties(SourceType.OnlineLog, current));
                }
                return list.AsReadOnly();
            }
        }
        [HandleProcessCorruptedStateExceptions]
        protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The nested try/finally runs base cleanup, then the data source, then the connection.
            // Each later step still runs if an earlier one throws.
            if (disposing)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        ((IDisposable)this.m_dataSource).Dispose();
                    }
                    finally
                    {
                        ((IDisposable)this.m_connection).Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base runs, because referenced managed objects may
                // already have been finalized.
                base.Dispose(false);
            }
        }

        public void Cleanup()
        {
        }
    }
}
