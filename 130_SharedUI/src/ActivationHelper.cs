using SelsaRen.Activation;

namespace SelsaRen.Trigger.SharedUI
{
    /// <summary>
    /// The licence of the running Trigger edition: 001 holds Trigger as Audit2014 and the Trigger Viewer as AuditViewer2014
    /// (the same product ids as SelsaRenProductId.Trigger and TriggerViewer).
    /// </summary>
    public static class ActivationHelper
    {
        private static SelsaRenProducts s_product = SelsaRenProducts.Audit2014;

        /// <summary>
        /// The edition's product; set once at start
        /// </summary>
        public static SelsaRenProducts Product
        {
            get { return s_product; }
            set { s_product = value; }
        }

        public static ActivationManager Manager
        {
            get { return ActivationManager.Instance(s_product, null); }
        }

        public static bool IsTriggerViewerVersion()
        {
            return s_product == SelsaRenProducts.AuditViewer2014;
        }
    }
}
