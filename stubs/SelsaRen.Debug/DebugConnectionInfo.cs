// Stand-in for the debugger engine's connection description: the server and database to debug on, with a login or integrated security.
namespace SelsaRen.Debug.Interfaces
{
    public class DebugConnectionInfo
    {
        public DebugConnectionInfo(string server, string database)
        {
            Server = server;
            Database = database;
            IntegratedSecurity = true;
        }

        public DebugConnectionInfo(string server, string database, string userName, string password)
        {
            Server = server;
            Database = database;
            UserName = userName;
            Password = password;
        }

        public string Server { get; private set; }
        public string Database { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public bool IntegratedSecurity { get; private set; }
    }
}
