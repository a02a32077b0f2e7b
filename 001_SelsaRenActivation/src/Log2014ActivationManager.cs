/*
 * Log2014 manager that can also be created for a named server.
 */
namespace SelsaRen.Activation
{
    public sealed class Log2014ActivationManager : DllActivationManager<Log2014ActivationManager>
    {
        public Log2014ActivationManager() : base(SelsaRenProducts.Log2014){}

        private Log2014ActivationManager(string serverName) : base(SelsaRenProducts.Log2014, false, serverName) { }

        /// <summary>
        /// Shares s_instance with the inherited Instance property, so the first call of either
        /// fixes the server; later calls return that manager whatever serverName they pass.
        /// </summary>
        public static new Log2014ActivationManager Instance(string serverName)
        {
            if (s_instance == null)
            {
                s_instance = new Log2014ActivationManager(serverName);
            }

            return s_instance;
        }
    }
}
