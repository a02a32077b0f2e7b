// Used by the health tab's Fix SQL editor: the text editor's connection to a SQL Server, opened
// with 036's MsSQLConnection; the flag says whether the editor offers to execute the script.
using System;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Common.MsSQL.UI.Classes
{
    public class MsSQLEditorConnection : BaseEditorConnection
    {
        private readonly MsSQLConnectionInfo m_connectionInfo;

        public MsSQLEditorConnection(MsSQLConnectionInfo connectionInfo, bool enableExecute)
        {
            m_connectionInfo = connectionInfo;
            EnableExecute = enableExecute;
        }

        public override string ConnectionType => "SQL";

        public override string User => m_connectionInfo.DisplayName;

        public override bool ConnectToDatabase()
        {
            try
            {
                var connection = new MsSQLConnection(m_connectionInfo);
                connection.Connect();
                Database = connection;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }
    }
}
