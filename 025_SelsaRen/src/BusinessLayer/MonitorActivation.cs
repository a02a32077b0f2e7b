/*
 * Provides one shared activation manager for the Monitor product, which hands reading and writing
 * of activation data to a communication channel. The instance is built on first access to
 * Instance. Its constructor passes a fixed product code to the base class and then calls Refresh.
 * Each remote call is tried once more if it throws, and a second failure is swallowed.
 */
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Communication;
using System;

namespace SelsaRen.BusinessLayer
{
    /// <summary>
    /// This class is used for working with Monitor's activation.
    /// This class is declared as Singleton.
    /// Inherits SelsaRen.Activation.ActivationManager
    /// </summary>
    public sealed class MonitorActivation : ActivationManager
    {
        #region Static members

        /// <summary>
        /// Cast to SelsaRenProducts in the constructor to identify this product to the base
        /// manager.
        /// </summary>
        private const long MonitorProductCode = 3001015152017L;

        private static MonitorActivation s_monitorInstance;
        public static MonitorActivation Instance
        {
            get
            {
                // Created on the first read, and later reads return the same object.
                if (s_monitorInstance == null)
                {
                    s_monitorInstance = new MonitorActivation();
                }

                return s_monitorInstance;
            }
        }
        #endregion

        #region Constructor
        private MonitorActivation()
          : base((SelsaRenProducts)MonitorProductCode, 
          true)
        {
            // Loads the current activation state as soon as the instance is constructed.
            Refresh();
        }
        #endregion

        /// <summary>
        /// Writes the activation information.
        /// </summary>
        /// <param name="activationData">The activation data.</param>
        public override void WriteActivationInformation(string activationData)
        {
            // Whatever the outcome of the write, the finally block calls Refresh so the base
            // manager reloads activation state.
            try
            {
                Communication.Invoke.WriteActivationInformation(activationData);
            }
            catch (Exception ex)
            {
                try
                {
                    Communication.Invoke.WriteActivationInformation(activationData);
                }
                catch 
                {
                    //empty
                }
                // Logs the first exception's message even when the retry above succeeded.
                Logger.Error("Problem when trying to initialize communication inside the WriteActivationInformation.", ex.Message);
            }
            finally
            {
                // reading information
                base.Refresh();
            }
        }

        /// <summary>
        /// return the activaton information for the Monitor module
        /// </summary>
        /// <returns> Activation info helper object </returns>
        public override ActivationInfo GetActivationInfo()
        {
            try
            {
                return Communication.Invoke.GetActivationInfo();
            }
            catch (Exception ex)
            {
                // If the retry succeeds, its result is returned without logging, otherwise control
                // falls through to the log below.
                try
                {
                    return Communication.Invoke.GetActivationInfo();
                }
                catch
                {
                    //empty
                }
                Logger.Error("Problem when trying to initialize communication inside the GetActivationInfo.", ex.Message);
                // An empty ActivationInfo is returned when both attempts throw, so this path does
                // not return null.
                return new ActivationInfo();
            }
        }
    }
}
