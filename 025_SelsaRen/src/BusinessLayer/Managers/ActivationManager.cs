/*
 * Exposes licensing and activation operations, each delegating to the shared
 * MonitorActivation.Instance and turning its answers into presentation models. Activation attempts
 * are wrapped into HubActionResult values paired with the reason the activation object records.
 * CheckActivation first tests whether the product may run and only then compares the server count
 * against the license. About info and the available licence count are computed on each call, with
 * no state held in the manager itself.
 */
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Properties;

namespace SelsaRen.BusinessLayer.Managers
{
    public class ActivationManager : IActivationManager
    {
        public ActivationManager()
        {

        }

        #region IActivationManager implementation

        public string GenerateManualActivationUrl(string productKey)
        {
            return MonitorActivation.Instance.GenerateManualActivationUrl(productKey);
        }

        public ActivationModel GetActivationInfo()
        {
            var model = new ActivationModel
            {
                HardwareId = MonitorActivation.Instance.GetHardwareId()
            };
            return model;
        }

        public HubActionResult ManualActivation(ActivationQueryModel query)
        {            
            // C# evaluates arguments left to right, so ManualActivation runs before
            // LastActivationReason is read, and the reason belongs to this attempt.
            return HubActionResult.SuccessOrError(MonitorActivation.Instance.ManualActivation(query.ActivationKey, query.ActivationCode), 
                MonitorActivation.Instance.LastActivationReason);
        }

        public HubActionResult OnlineActivation(ActivationQueryModel query)
        {
            // The automatic attempt likewise runs before its reason is read.
            return HubActionResult.SuccessOrError(MonitorActivation.Instance.AutomaticActivation(query.ActivationKey),
                MonitorActivation.Instance.LastActivationReason);
        }

        public ErrorModel CheckActivation()
        {
            // A product that is not runnable gets the trial-expired message with IsMessageComplete
            // false, and the server-count check is skipped.
            if (!MonitorActivation.Instance.IsRunnable)
            {
                var error = GuiStrings.TrialHasExpiredPlease;

                return new ErrorModel
                {
                    IsError = true,
                    ErrorText = error,
                    IsMessageComplete = false
                };
            }

            return CheckNumberOfServers();
        }

        public ErrorModel CheckNumberOfServers()
        {
            var numberOfHasMoreServers = MonitorActivation.Instance.HasMoreServers(MonitorActivation.Instance.GetNumberOfRegularAndAzureServers().UsedLicenses);

            // A non-zero count from HasMoreServers is placed into the LicenceSupport format
            // string. Zero yields a non-error model with empty text.
            if (numberOfHasMoreServers != 0)
            {
                var error = string.Format(GuiStrings.LicenceSupport, numberOfHasMoreServers);

                return new ErrorModel
                {
                    IsError = true,
                    ErrorText = error
                };
            }

            return new ErrorModel
            {
                IsError = false,
                ErrorText = "",
                IsMessageComplete = true
            };
        }

        public AboutInfo GetApplicationAboutInfo()
        {
            MonitorActivation.Instance.Refresh(true);

            return MonitorActivation.Instance.AboutInfo;
        }

        public string GetAvailableLicenceCount()
        {
            // Plain subtraction returned as text: a maximum of 10 with 7 used gives "3", and usage
            // above the maximum gives a negative number.
            return (MonitorActivation.Instance.MaximumLicenseCount - MonitorActivation.Instance.GetNumberOfRegularAndAzureServers().UsedLicenses).ToString();
        }
        #endregion
    }
}
