/*
 * Keeps one lazily created instance that holds the connection details for the central repository
 * (CRD) and the connection infos of agents. LoadCrdConnection can first save a given connection,
 * encrypted, to a file in the common data folder. It then reads that file back, builds a
 * CentralRepository and starts a background wait that polls until the server is available before
 * asking JobManager to sync. Other classes reach CentralRepository through Instance, so it stays
 * null until a stored connection file has been loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Serializable;
using SelsaRen.Common.Shared;
using SelsaRen.Manage.Agent.Classes;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Info;
using File = System.IO.File;

namespace SelsaRen.Manage.Agent.Classes
{
    /// <summary>
    /// Main package manager
    /// </summary>
    public class MainManager
    {
        #region Fields
        /// <summary>
        /// Lazy&lt;T&gt; with this constructor uses full thread-safe initialization, so the private
        /// constructor runs once even if several threads touch Instance at the same time.
        /// </summary>
        private static readonly Lazy<MainManager> m_instance = new Lazy<MainManager>(() => new MainManager());
        #endregion

        #region Properties

        /// <summary>
        /// CRD intance
        /// </summary>
        public CentralRepository CentralRepository { get; private set; }

        public List<SqlConnectionInfo> AgentConnectionInfo { get; } = new List<SqlConnectionInfo>();

        /// <summary>
        /// Path to crd connection file
        /// </summary>
        public static string CrdConnectionPath
        {
            get
            {
                return Path.Combine(Utils.CommonDataFolder, @"crdconnection.dat");
            }
        }


        /// <summary>
        /// Stored Crd Sql Connection Info 
        /// </summary>
        public SqlConnectionInfo CrdConnection { get; private set; }

        /// <summary>
        /// Singleton
        /// </summary>
        public static MainManager Instance
        {
            get
            {
                return m_instance.Value;
            }
        }

        #endregion

        /// <summary>
        /// A given connection is written to disk before the file is read back, so the repository is
        /// always built from the stored copy. With null, only an existing file is used, and without
        /// one nothing happens. Errors are logged, not rethrown.
        /// </summary>
        public void LoadCrdConnection(SqlConnectionInfo connection = null)
        {
            try
            {
                if (connection != null)
                {
                    CrdConnection = connection;
                    GenericDataContractSerializer.SerializeEncryptedSingle(CrdConnection, CrdConnectionPath);
                }
                if (File.Exists(CrdConnectionPath))
                {
                    CrdConnection = GenericDataContractSerializer.DeserializeEncryptedSingle<SqlConnectionInfo>(CrdConnectionPath);
                    CentralRepository = new CentralRepository(CrdConnection);
                    ConnectAndSync();
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        public void StoreAgentInfo(SqlConnectionInfo connection)
        {
            // Duplicates are judged by SqlConnectionInfo's Equals.
            if (!Instance.AgentConnectionInfo.Contains(connection))
            {
                Instance.AgentConnectionInfo.Add(connection);
            }
        }

        private async void ConnectAndSync()
        {
            // The polling runs on a thread-pool task, so LoadCrdConnection returns at once while
            // the wait continues in the background.
            await Task.Run(() =>
            {
                try
                {
                    // Checks availability every three seconds with no limit, blocking that pool
                    // thread until the server answers.
                    while (!CentralRepository.IsServerAvailable)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(3));
                    }
                    OnCrdLoaded();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            });
        }

        /// <summary>
        /// Builds a copy of the connection that keeps the database and SQL parameters but replaces
        /// the machine address. The new address is the remote address of the first active TCP
        /// connection whose local port is 8286.
        /// </summary>
        private SqlConnectionInfo FixCrdConnectionString(SqlConnectionInfo info)
        {
            var properties = IPGlobalProperties.GetIPGlobalProperties();
            var connections = properties.GetActiveTcpConnections();
            var crdConnection = connections.Where((i) => i.LocalEndPoint.Port == 8286).
                FirstOrDefault();
            var instanceInfo = new SqlInstanceAddressInfo(info.InstanceAddress);
            var database = info.Database;
            var @params = new SqlConnectionParams(info.SqlParameters);
            instanceInfo.MachineAddress = crdConnection.RemoteEndPoint.Address.ToString();
            return new SqlConnectionInfo(instanceInfo, database, @params);
        }

        private void OnCrdLoaded()
        {
            JobManager.Instance.Sync();
        }
    }
}
