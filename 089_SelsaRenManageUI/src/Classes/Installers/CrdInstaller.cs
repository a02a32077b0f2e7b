// Used by the repository install of the add server form, the /Control=DeleteRepository start:
// creates, overwrites and deletes the repository database and saves the connection file.
using System;
using System.Data.Entity.Core.EntityClient;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.UI.Classes.Installers
{
    /// <summary>
    /// Creates, overwrites and deletes the central repository database (its tables from the repository's model) and
    /// saves the console's connection to it in the repository connection file.
    /// </summary>
    public static class CrdInstaller
    {
        public const string DatabaseName = "SelsaRenManageCentralRepository";

        public static bool CreateDatabase(SqlConnectionInfo connectionInfo)
        {
            try
            {
                using (var container = new CentralRepositoryModelContainer(GetEntityConnectionString(connectionInfo)))
                {
                    container.Database.Create();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public static bool OverwriteDatabase(SqlConnectionInfo connectionInfo)
        {
            try
            {
                using (var container = new CentralRepositoryModelContainer(GetEntityConnectionString(connectionInfo)))
                {
                    container.Database.Delete();
                    container.Database.Create();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public static bool SaveConfig(SqlConnectionInfo connectionInfo)
        {
            try
            {
                connectionInfo.Database = DatabaseName;
                Directory.CreateDirectory(Path.GetDirectoryName(Utils.CrdConnectionFile));
                GenericDataContractSerializer.SerializeEncryptedSingle(connectionInfo, Utils.CrdConnectionFile);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the repository database the connection file names; false when there is no connection file or the
        /// database could not be deleted.
        /// </summary>
        public static bool DeleteDatabase()
        {
            if (!File.Exists(Utils.CrdConnectionFile))
            {
                return false;
            }

            var connectionInfo = GenericDataContractSerializer.DeserializeEncryptedSingle<SqlConnectionInfo>(Utils.CrdConnectionFile);
            using (var container = new CentralRepositoryModelContainer(GetEntityConnectionString(connectionInfo)))
            {
                return container.Database.Delete();
            }
        }

        private static string GetEntityConnectionString(SqlConnectionInfo connectionInfo)
        {
            var target = new SqlConnectionInfo(connectionInfo.InstanceAddress, DatabaseName, connectionInfo.SqlParameters);
            var builder = new EntityConnectionStringBuilder();
            builder.Metadata = "res://*/CentralRepositoryModel.csdl|res://*/CentralRepositoryModel.ssdl|res://*/CentralRepositoryModel.msl";
            builder.Provider = "System.Data.SqlClient";
            builder.ProviderConnectionString = DatabaseConnection.GetConnectionString(target, false);
            return builder.ToString();
        }
    }
}
