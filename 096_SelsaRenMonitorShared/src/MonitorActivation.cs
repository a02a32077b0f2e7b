/*
 * Wraps a product activation manager behind a lazily created singleton. It answers whether the
 * monitor may run and how many servers it may watch, runs manual and automatic activation, and
 * builds a cached AboutInfo. Results combine the manager's ActivationState and NumberOfLicenses
 * with server counts from the GetNumberOfRegularAndAzureServers delegate. That delegate must be
 * assigned before CheckActivation is called, or before AboutInfo is read while activated. Refresh
 * clears LastActivationReason and the cached AboutInfo, so the next read rebuilds it.
 * LicenseCounter turns regular and Azure database counts into used licenses, with Azure databases
 * up to an allowance kept out of the regular total.
 */
using SelsaRen.Activation;
using SelsaRen.Monitor.Shared.Properties;
using System;
using System.Diagnostics;
using System.Reflection;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Shared
{
    public class MonitorActivation
    {
        #region Singleton

        /// <summary>
        /// Lazy creates the value thread-safely by default, so the instance behind Instance, and
        /// its first manager reload, is built once on first use.
        /// </summary>
        private static readonly Lazy<MonitorActivation> m_instance = new Lazy<MonitorActivation>(
            () => new MonitorActivation());

        public static MonitorActivation Instance => m_instance.Value;
        #endregion

        #region Variables
        /// <summary>
        /// Holds the failure text of the last activation call; every Refresh sets it back to null.
        /// </summary>
        public string LastActivationReason { get; set; }
        private Monitor2018ActivationManager m_manager;
        private AboutInfo m_aboutInfo;
        #endregion

        /// <summary>
        /// Supplies current regular and Azure database counts. It is invoked on each
        /// CheckActivation and twice per AboutInfo build in the activated state.
        /// </summary>
        public Func<LicenseCounter> GetNumberOfRegularAndAzureServers;

        public ActivationManager Manager => m_manager;

        public MonitorActivation()
        {
            m_manager = DllActivationManager<Monitor2018ActivationManager>.Instance;
            Refresh();
        }

        /// <summary>
        /// With forcereload true the manager reloads its state. Either way the last reason and the
        /// cached AboutInfo are cleared, so the next AboutInfo read is rebuilt.
        /// </summary>
        public void Refresh(bool forcereload = true)
        {
            if (forcereload)
            {
                m_manager.Refresh();
            }

            LastActivationReason = null;
            m_aboutInfo = null;
        }

        /// <summary>
        /// Any state except EvaluationEnded counts as runnable, so both evaluation and activation
        /// allow running.
        /// </summary>
        public bool IsRunnable => m_manager.State != ActivationState.EvaluationEnded;
        private bool IsActivated => m_manager.State == ActivationState.Activated;

        /// <summary>
        /// Returns whether one more server fits, counting the candidate as regular (true) or Azure
        /// (false) when one is given. An ended evaluation returns false, and during evaluation any
        /// count passes. Example: 5 licenses and 5 regular servers with a regular candidate give
        /// UsedLicenses 6 &gt; 5, so false.
        /// </summary>
        public bool CheckActivation(bool? isRegularServer = null)
        {
            LicenseCounter licenseCounter = GetNumberOfRegularAndAzureServers();
            if (isRegularServer != null)
            {
                licenseCounter.AddLicense(isRegularServer.Value);
            }

            // Reloading picks up a state change before the checks below; it also drops the cached
            // AboutInfo.
            if (!IsActivated)
            {
                Refresh();
            }

            if (!IsRunnable)
            {
                return false;
            }

            if (IsActivated)
            {
                if (licenseCounter.UsedLicenses > m_manager.NumberOfLicenses)
                {
                    return false;
                }
            }

            return true;
        }

        public string GetHardwareId()
        {
            return m_manager.HardwareId;
        }

        public string GenerateManualActivationUrl(string productKey)
        {
            return Activation.Activate.GenerateManualActivationUrl(m_manager, productKey);
        }

        /// <summary>
        /// Refresh(false) clears the old reason and cached AboutInfo without reloading the manager.
        /// The activation code is checked before the product key, so when both are empty the reason
        /// names the code. Exceptions are logged and returned as false, with the activation
        /// library's last reason.
        /// </summary>
        public bool ManualActivation(string productKey, string activationCode)
        {
            try
            {
                Refresh(false);

                if (string.IsNullOrEmpty(activationCode))
                {
                    LastActivationReason = "Activation code required";
                    return false;
                }

                if (string.IsNullOrEmpty(productKey))
                {
                    LastActivationReason = "Activation key required";
                    return false;
                }

                if (!Activation.Activate.Manually(m_manager, productKey, activationCode))
                {
                    LastActivationReason = Activation.Activate.LastActivationReason;
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                LastActivationReason = Activation.Activate.LastActivationReason;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same flow as ManualActivation but with no activation code: an empty key fails with a
        /// reason, and exceptions are logged and return false.
        /// </summary>
        public bool AutomaticActivation(string productKey)
        {
            try
            {
                Refresh(false);

                if (string.IsNullOrEmpty(productKey))
                {
                    LastActivationReason = "Activation key required";
                    return false;
                }

                if (!Activation.Activate.Automatically(m_manager, productKey))
                {
                    LastActivationReason = Activation.Activate.LastActivationReason;
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                LastActivationReason = Activation.Activate.LastActivationReason;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the license limit when activated and count exceeds it, otherwise 0. Example:
        /// with a limit of 3, a count of 4 logs an error and returns 3. A count of 3, or any count
        /// when not activated, returns 0.
        /// </summary>
        public int HasMoreServers(int count)
        {
            if (IsActivated)
            {
                if (count > m_manager.NumberOfLicenses)
                {
                    Logger.Error("Number of servers limit exceeded or activation code is invalid!");
                    return m_manager.NumberOfLicenses;
                }
            }

            return 0;
        }

        /// <summary>
        /// Builds AboutInfo once and reuses it until Refresh clears m_aboutInfo.
        /// </summary>
        private AboutInfo PopulateAboutInfo()
        {
            if (m_aboutInfo != null)
            {
                return m_aboutInfo;
            }

            ResolveActivationState(out string state, out string stateInfo, out string info, out string info2);
            m_aboutInfo = new AboutInfo
            {
                State = state,
                StateInfo = stateInfo,
                AdditionalInfo = info,
                AdditionalInfo2 = info2,
                ApplicationName = m_manager.ProductName,
                Version = ProductVersion(),
                Copyright = SelsaRen.Monitor.Shared.Properties.GuiStrings.Copyright,
                CustomerService = GuiStrings.CustomerServiceLink,
                LicenseAgreement = GuiStrings.LicenseAgreementLink

            };
            return m_aboutInfo;
        }

        public AboutInfo AboutInfo => PopulateAboutInfo();

        /// <summary>
        /// When activated this is the manager's license count. In any other runnable state it is
        /// int.MaxValue, so no cap applies; after the evaluation ends it is 0.
        /// </summary>
        public int MaximumLicenseCount
        {
            get
            {
                if (IsActivated)
                {
                    return m_manager.NumberOfLicenses;
                }

                if (IsRunnable)
                {
                    return int.MaxValue;
                }

                return 0;
            }
        }

        /// <summary>
        /// All outputs start as empty strings, so any state not listed in the switch yields empty
        /// lines.
        /// </summary>
        private void ResolveActivationState(out string state, out string stateInfo, out string info1, out string info2)
        {
            state = string.Empty;
            stateInfo = string.Empty;
            info1 = string.Empty;
            info2 = string.Empty;

            switch (m_manager.State)
            {
                case ActivationState.Evaluation:
                    state = SelsaRen.Monitor.Shared.Properties.GuiStrings.Evaluation;
                    // The second format argument is a plural suffix: 3 days left gives "s", and 1
                    // day gives an empty string.
                    stateInfo = string.Format(SelsaRen.Monitor.Shared.Properties.GuiStrings.ExpiresIn,
                        m_manager.TrialDaysLeft,
                        m_manager.TrialDaysLeft > 1
                            ? "s"
                            : "");
                    break;
                case ActivationState.Activated:
                    state = SelsaRen.Monitor.Shared.Properties.GuiStrings.ProductActivated;
                    stateInfo = string.Format(SelsaRen.Monitor.Shared.Properties.GuiStrings.LicensedTo,
                        m_manager.GetActivationInfo().RegistrationInformation);
                    // The regular server line goes to info1 and the Azure line to info2; each call
                    // invokes the counter delegate again.
                    info1 = ResolveAdditionalInfo(false);
                    info2 = ResolveAdditionalInfo(true);
                    break;
                case ActivationState.EvaluationEnded:
                    state = SelsaRen.Monitor.Shared.Properties.GuiStrings.ActivationRequired;
                    stateInfo = SelsaRen.Monitor.Shared.Properties.GuiStrings.TrialPeriodExpired;
                    break;
            }
        }

        /// <summary>
        /// Fills a resource template with "used/allowed"; for example, 4 used of 10 licenses gives
        /// "4/10". The Azure line uses UsedAzureLicenses, which is already capped at the counter's
        /// allowance, against the same license total.
        /// </summary>
        private string ResolveAdditionalInfo(bool isAzure)
        {
            LicenseCounter licenseCounter = GetNumberOfRegularAndAzureServers();
            string extraInfo = isAzure
                ? SelsaRen.Monitor.Shared.Properties.GuiStrings.NumberOfAzureServersUsedAllowed
                : SelsaRen.Monitor.Shared.Properties.GuiStrings.NumberOfServersUsedAllowed;

            int number = isAzure
                ? licenseCounter.UsedAzureLicenses
                : licenseCounter.UsedLicenses;

            return string.Format(extraInfo, string.Format("{0}/{1}", number, m_manager.NumberOfLicenses));
        }

        /// <summary>
        /// Reads the product version from the file version resource of the assembly containing this
        /// code, not the host executable.
        /// </summary>
        public string ProductVersion()
        {
            var version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return version.ProductVersion;
        }
    }

    /// <summary>
    /// Counts servers by kind for licensing. Azure databases up to the constructor's maximum are
    /// counted separately, and only the excess adds to regular usage.
    /// </summary>
    public class LicenseCounter
    {
        private int m_maximumLicenseAllowed;

        public LicenseCounter(int maximumNumber)
        {
            this.m_maximumLicenseAllowed = maximumNumber;
        }

        public int Regular { get; set; }

        public int AzureDatabase { get; set; }

        /// <summary>
        /// Adds one server of the given kind and returns this same counter, so calls can be
        /// chained.
        /// </summary>
        public LicenseCounter AddLicense(bool isRegular)
        {
            Regular += isRegular ? 1 : 0;
            AzureDatabase += isRegular ? 0 : 1;
            return this;
        }

        /// <summary>
        /// Example: with an allowance of 2, Regular 3 and AzureDatabase 5 give 3 + (5 - 2) = 6.
        /// With AzureDatabase 1 the excess is clamped to 0, giving 3.
        /// </summary>
        public int UsedLicenses => Regular + Math.Max(0, AzureDatabase - this.m_maximumLicenseAllowed);

        /// <summary>
        /// Azure count capped at the allowance; in the same example, min(5, 2) = 2.
        /// </summary>
        public int UsedAzureLicenses => Math.Min(AzureDatabase, this.m_maximumLicenseAllowed);
    }
}
