/*
 * Runs a stored T-SQL script against one SQL Server instance as a serializable job. Execute opens
 * a DatabaseConnection built from ConnectionInfo, runs TSQLScript, and returns Success. Any
 * exception is logged, its text is put into Message, and Fail is returned. Action,
 * CommandTargetInfo, Description and ToString all read InstanceAddress.FullAddress, so
 * InstanceAddress must be set before any of them is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Properties;

namespace SelsaRen.Manage.Shared.Info.Commands
{
    [DataContract]
    public class ExecuteTSQLCommand : CommandInfo
    {
        public override string Action => ToString();

        public override string CommandTargetInfo
        {
            get { return InstanceAddress.FullAddress; }
            // Assigned values are discarded, so the target always comes from InstanceAddress.
            set { }
        }

        [DataMember(EmitDefaultValue = false)]
        public SqlConnectionInfo ConnectionInfo { get; set; }

        public override string Description => String.Format(Resources.ExecuteTSQLscript, InstanceAddress.FullAddress);
        [DataMember(EmitDefaultValue = false)]
        public SqlInstanceAddressInfo InstanceAddress { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IsScript { get; set; }
        
        public override string MaintainedServers { get; set; }

        public override string Message { get; set; }

        /// <summary>
        /// This is an alias for ScheduleName, so the name is persisted through ScheduleName's
        /// DataMember.
        /// </summary>
        public string ReturnName
        {
            get { return ScheduleName; }
            set { ScheduleName = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public override string ScheduleName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string TSQLScript { get; set; }

        /// <summary>
        /// Catpured servers on command execute
        /// </summary>
        public override List<SqlServerInfo> RefreshedServers { get; set; }

        public override void Cancel()
        {}

        public override JobResultEnum Execute(System.Action<int> ProgressChanged)
        {
            try
            {
                // The using block disposes the connection on both the success path and the
                // exception path.
                using (var conn = new DatabaseConnection(ConnectionInfo))
                {
                    // A failed connect throws here and the catch below handles it, so the job ends
                    // as Fail with the resource text in Message.
                    if (!conn.Connect())
                        throw new Exception(Resources.SQLServerCommandFailed);
                    conn.ExecuteScript(TSQLScript);
                    return JobResultEnum.Success;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Message = ex.Message;
                return JobResultEnum.Fail;
            }
        }

        public override string ToString()
        {
            return String.Format(Resources.TScriptOn, InstanceAddress.FullAddress);
        }
    }
}
