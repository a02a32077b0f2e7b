using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using SelsaRen.Activation.Helpers;
using SelsaRen.Activation.Shared;

namespace SelsaRen.Activation.Classes
{
    /// <summary>
    /// Reads and saves the licence file of one product (per server where a server name is given).
    /// A missing, unreadable or unverified licence gives the trial record stored beside it.
    /// </summary>
    public class LicenceManager
    {
        #region members

        private const string COMPANY_FOLDER = "SelsaRen";
        private const string TRIAL_SIGNATURE = "Trial";
        private const string DATE_FORMAT = "MM-dd-yyyy";

        private readonly SelsaRenProducts mActivationProduct;
        private readonly string mServerName;

        #endregion

        #region ctor

        public LicenceManager(SelsaRenProducts activationProduct, string serverName)
        {
            mActivationProduct = activationProduct;
            mServerName = serverName;
        }

        #endregion

        #region properties

        /// <summary>
        /// Set by the last read when the trial record is gone although a trial was started for this licence file.
        /// </summary>
        public bool TrialRecordWasDeleted { get; private set; }

        #endregion

        #region public methods

        public static string GetApplicationFolder(SelsaRenProducts activationProduct)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                      COMPANY_FOLDER, activationProduct.CombineProductNameAndVersion());

            Directory.CreateDirectory(folder);
            return folder;
        }

        public ActivationInfo ReadActivationInfo()
        {
            var hardwareId = GetHardwareId();
            var path = GetLicenceFilePath();

            if (File.Exists(path))
            {
                try
                {
                    var info = FileHelper.ReadFile(path).Deserialize<ActivationInfo>();

                    if (info != null && info.HardwareID == hardwareId && VerifyLicence(info))
                        return info;

                    Logging.Warning("Licence file {0} is not valid", path);
                }
                catch (Exception ex)
                {
                    Logging.Exception(ex);
                }
            }

            return ReadTrialInfo(hardwareId);
        }

        public bool SaveLicenceFile(ActivationInfo info)
        {
            var path = GetLicenceFilePath();

            FileHelper.WriteFile(path, info.Serialize(), true);

            return File.Exists(path);
        }

        #endregion

        #region private methods

        private string GetLicenceFilePath()
        {
            return Path.Combine(GetApplicationFolder(mActivationProduct), mActivationProduct.GetLicenceFileName(mServerName));
        }

        private string GetTrialFilePath()
        {
            return Path.ChangeExtension(GetLicenceFilePath(), ".trial");
        }

        private ActivationInfo ReadTrialInfo(string hardwareId)
        {
            var path = GetTrialFilePath();
            var startedPath = Path.ChangeExtension(path, ".started");
            TrialRecordWasDeleted = !File.Exists(path) && File.Exists(startedPath);
            var trial = File.Exists(path) ? new TrialInfo(FileHelper.ReadFile(path)) : new TrialInfo();
            // Any record marks the trial as started, one read as not valid too.
            if (File.Exists(path))
                FileHelper.WriteFile(startedPath, new byte[] { 0x01 }, true);
            var expiryDate = trial.TrialExpiryDate ?? DateTime.MinValue;

            if (TrialRecordWasDeleted || trial.Tampered || trial.LastRun > DateTime.Now)
            {
                Logging.Warning("Trial information of {0} is not valid", mActivationProduct.ProductName());
                expiryDate = DateTime.MinValue;
            }
            else
            {
                trial.LastRun = DateTime.Now;
                var data = trial.EncrypAndSerializeData();

                if (data != null)
                {
                    FileHelper.WriteFile(path, data, true);
                    FileHelper.WriteFile(startedPath, new byte[] { 0x01 }, true);
                }
            }

            return new ActivationInfo
            {
                HardwareID = hardwareId,
                TrialExpiryDate = expiryDate,
                Signature = TRIAL_SIGNATURE
            };
        }

        private bool VerifyLicence(ActivationInfo info)
        {
            var publicKey = ConfigurationManager.Instance.GetInfo(mActivationProduct).PublicKey;

            return AsymetricEncryption.VerifySignature(info.Signature, GetSignedData(info), publicKey);
        }

        private string GetSignedData(ActivationInfo info)
        {
            return string.Join("|", new[]
            {
                mActivationProduct.ProductId().ToString(CultureInfo.InvariantCulture),
                mActivationProduct.MajorBuildVersion().ToString(CultureInfo.InvariantCulture),
                info.HardwareID,
                info.Version.ToString(CultureInfo.InvariantCulture),
                info.NumberOfLicenses.ToString(CultureInfo.InvariantCulture),
                info.RegistrationInformation,
                info.ProductKey,
                info.TrialExpiryDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture),
                info.LicenseSubscriptionExpiryDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture)
            });
        }

        private static string GetHardwareId()
        {
            using (var sha = new SHA1CryptoServiceProvider())
            {
                var hash = sha.ComputeHash(Environment.MachineName.ToUpperInvariant().ConvertStringToByte());
                return BitConverter.ToString(hash, 0, 10).Replace("-", string.Empty);
            }
        }

        #endregion
    }
}
