using System;
using System.Text;
using SelsaRen.Activation.Helpers;

namespace SelsaRen.Activation
{
    /// <summary>
    /// Activates a product through its activation manager and keeps the reason of the last attempt.
    /// </summary>
    public static class Activate
    {
        private static string m_Reason;

        public static string LastActivationReason
        {
            get { return m_Reason; }
        }

        /// <summary>
        /// Whether the last automatic activation failed for want of the activation server.
        /// </summary>
        public static bool WebErrorOccured { get; private set; }

        /// <summary>
        /// Online activation needs the activation server, which is not reached from here: it is refused.
        /// </summary>
        public static bool Automatically(ActivationManager manager, string productKey)
        {
            m_Reason = "The activation server could not be reached. Use manual activation.";
            WebErrorOccured = true;
            Logging.Warning("Automatic activation of {0} refused: no activation server", manager.ProductName);
            return false;
        }

        /// <summary>
        /// Writes the activation data and tells whether it activates the product for this key.
        /// </summary>
        public static bool Manually(ActivationManager manager, string productKey, string activationCode)
        {
            WebErrorOccured = false;

            try
            {
                manager.WriteActivationInformation(activationCode);
            }
            catch (Exception ex)
            {
                m_Reason = string.Format("Invalid activation code [{0}]", ex.Message);
                return false;
            }

            bool result = manager.State == ActivationState.Activated && string.Equals(manager.ProductKey, productKey, StringComparison.OrdinalIgnoreCase);
            m_Reason = result ? "OK" : string.Format("Invalid activation code [{0}]", activationCode);
            return result;
        }

        /// <summary>
        /// Releasing a licence needs the activation server, which is not reached from here: it is refused.
        /// </summary>
        public static bool Deactivate(ActivationManager manager)
        {
            m_Reason = "The activation server could not be reached.";
            Logging.Warning("Deactivation of {0} refused: no activation server", manager.ProductName);
            return false;
        }

        /// <summary>
        /// Only builds the URL; nothing is sent.
        /// </summary>
        public static string GenerateManualActivationUrl(ActivationManager manager, string productKey)
        {
            const string format = "http://www.selsaren.com/activation/?productid={0}&activationkey={1}&hdid={2}&majorbuild={3}";

            return string.Format(format, manager.ProductId, EscapeUrlParam(productKey), EscapeUrlParam(manager.HardwareId), EscapeUrlParam(manager.MajorBuildVersion));
        }

        private static string EscapeUrlParam(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                sb.AppendFormat("%{0:x}", (int)c);
            }
            return sb.ToString();
        }
    }
}
