namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    /// <summary>
    /// Sign-in and connection options of one monitored server.
    /// </summary>
    public class ServerCredentialsViewModel
    {
        public string ServerId { get; set; }
        public string ServerName { get; set; }
        public int AuthenticationType { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool EncryptedConnection { get; set; }
        public int ConnectionTimeout { get; set; }
        public int ExecutionTimeout { get; set; }
    }
}
