// Stand-in for the Analysis Services management objects (AMO): the server connection. It reaches the
// server's port, but cannot speak the server's protocol, so no metadata is ever read through it.
using System;
using System.Data.Common;
using System.Net.Sockets;

namespace Microsoft.AnalysisServices.Core
{
    public class Server
    {
        private const int DefaultPort = 2383;

        public bool Connected { get; private set; }

        public System.Collections.ObjectModel.Collection<ServerProperty> ServerProperties { get; } = new System.Collections.ObjectModel.Collection<ServerProperty>();

        public void Connect(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object dataSource;
            if (!builder.TryGetValue("Data Source", out dataSource) || string.IsNullOrWhiteSpace(dataSource as string))
                throw new ArgumentException("The connection string names no Data Source.", "connectionString");

            string host = ((string)dataSource).Split('\\')[0];
            int port = DefaultPort;
            int colon = host.LastIndexOf(':');
            if (colon > 0)
            {
                if (!int.TryParse(host.Substring(colon + 1), out port))
                    throw new ArgumentException("The Data Source has a port that is not a number.", "connectionString");
                host = host.Substring(0, colon);
            }

            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(host, port);
                }
            }
            catch (SocketException e)
            {
                throw new ConnectionException(string.Format("A connection cannot be made to '{0}'. {1}", dataSource, e.Message), e);
            }

            throw new NotSupportedException("The Analysis Services protocol is not available in this stand-in.");
        }

        public void Disconnect()
        {
            Connected = false;
        }
    }
}

namespace Microsoft.AnalysisServices
{
    public class ConnectionException : Exception
    {
        public ConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public enum ModelType
    {
        Default,
        Multidimensional,
        Tabular
    }

}
