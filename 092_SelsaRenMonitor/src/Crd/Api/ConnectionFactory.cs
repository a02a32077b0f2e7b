using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Crd.Api
{
    public static class ConnectionFactory
    {
        public static bool IsTestMode { get; private set; }

        public static void Initialize(bool resetCache)
        {
            IsTestMode = ServiceOptions.Instance.TestModeEnabled;
            if (resetCache)
            {
                SharedHelpers.ClearConnectionStringCache();
            }
        }

        public static ServerConnection CreateServerConnection(string connectionString, MonitorServer server)
        {
            return new ServerConnection(connectionString);
        }
    }
}
