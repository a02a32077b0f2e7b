/*
 * Recover2014 manager that can also be created for a named server.
 */
namespace SelsaRen.Activation
{
    public sealed class Recover2014ActivationManager : DllActivationManager<Recover2014ActivationManager>
    {
        public Recover2014ActivationManager() : base(SelsaRenProducts.Recover2014){ }

        private Recover2014ActivationManager(string serverName) : base(SelsaRenProducts.Recover2014, false, serverName) { }

        /// <summary>
        /// Shares s_instance with the inherited Instance property, so whichever call comes first
        /// fixes the server; later calls return that manager whatever serverName they pass.
        /// </summary>
        public static new Recover2014ActivationManager Instance(string serverName)
        {
            if (s_instance == null)
            {
                s_instance = new Recover2014ActivationManager(serverName);
            }

            return s_instance;
        }
    }
}
