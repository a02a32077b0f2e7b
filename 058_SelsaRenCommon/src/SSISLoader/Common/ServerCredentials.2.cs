/*
 * Holds a server address, user name and password. The constructor sets them once, and they are
 * exposed only through get-only properties.
 */
namespace SelsaRen.Common.SsisLoader.Common
{
    public class ServerCredentials
    {
        public ServerCredentials(string serverAddress, string userName, string password)
        {
            ServerAddress = serverAddress;
            Username = userName;
            Password = password;
        }

        public string ServerAddress { get; }
        public string Username { get; }
        public string Password { get; }
    }
}
