/*
 * LogAPI2014 manager that can also be created for a named server.
 */
namespace SelsaRen.Activation
{
    public sealed class LogAPI2014ActivationManager : DllActivationManager<LogAPI2014ActivationManager>
    {
        public LogAPI2014ActivationManager() : base(SelsaRenProducts.LogAPI2014) { }

        private LogAPI2014ActivationManager(string serverName) : base(SelsaRenProducts.LogAPI2014, false, serverName) { }

        /// <summary>
        /// Shares s_instance with the inherited Instance property, so the first call of either
        /// fixes the server; later calls return that manager whatever serverName they pass.
        /// </summary>
        public static new LogAPI2014ActivationManager Instance(string serverName)
        {
            if (s_instance == null)
            {
                s_instance = new LogAPI2014ActivationManager(serverName);
            }

            return s_instance;
        }
    }
}
