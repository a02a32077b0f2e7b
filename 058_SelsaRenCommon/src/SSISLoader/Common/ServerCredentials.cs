/*
 * Holds a server address, user name and password, set once by the constructor and exposed through
 * read-only properties.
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

        public string Password { get; }
        public string ServerAddress { get; }
        public string Username { get; }
    }
}
