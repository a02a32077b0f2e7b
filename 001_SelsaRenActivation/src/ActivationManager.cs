/*
 * Tracks whether one product is in trial, activated or expired, for the local machine or a named
 * server. Refresh reads the stored record through LicenceManager, copies it into the current
 * ActivationInfo, adds the product's own id, name and build from the enum, then sets the state,
 * trial days left and licence-valid flag that the properties expose. WriteActivationInformation
 * parses a serialized response into current, saves it as the licence file and refreshes from what
 * is stored. The static Instance overloads hand out one shared manager per product and server,
 * working out the product from the calling assembly's name when none is given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using SelsaRen.Activation.Classes;
using SelsaRen.Activation.Helpers;

namespace SelsaRen.Activation
{
    #region ActivationManager
    public class ActivationManager
    {
        #region members

        /// <summary>
        /// {0} is filled with current.ProductID, so a product id of 123 gives "Community123.dat".
        /// </summary>
        private const string COMMUNITY_ACTIVATION_FILENAME = "Community{0}.dat";

        /// <summary>
        /// Working copy that Refresh and WriteActivationInformation overwrite field by field; the
        /// date, key, id and name properties read from it.
        /// </summary>
        private ActivationInfo current = new ActivationInfo();
        private ActivationState activationState;
        private SelsaRenProducts mActivationProduct;
        /// <summary>
        /// Read only by TotalTrialDays; Refresh takes days left from the stored expiry date, not
        /// from this count.
        /// </summary>
        private int KEY_EXPIRATION_DAYS = 14;
        private bool mIsLicenseValid = false;
        private int mTrialDaysLeft = 0;
        private string mServerName = null;
        private bool activationDataWasDeleted = false;
        private bool _LicenseTampered = false;
        /// <summary>
        /// Keys are product and server joined by "|"; every access in Instance locks on this
        /// dictionary.
        /// </summary>
        private static readonly Dictionary<string, ActivationManager> s_instances = new Dictionary<string, ActivationManager>();
        #endregion

        #region ctor

        /// <summary>
        /// With disableRefresh true nothing is read, so State keeps the enum's default and current
        /// stays as a new ActivationInfo leaves it until Refresh is called.
        /// </summary>
        public ActivationManager(SelsaRenProducts activationProduct, bool disableRefresh, string serverName)
        {
            mActivationProduct = activationProduct;
            mServerName = serverName;

            if(disableRefresh == false)
                Refresh();
        }

        public ActivationManager(SelsaRenProducts activationProduct, bool disableRefresh) : this(activationProduct, disableRefresh, null){}

        public ActivationManager(SelsaRenProducts activationProduct) : this(activationProduct, false, null){}

        #endregion

        #region factory

        /// <summary>
        /// The manager of the calling program's product, for the local machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActivationManager Instance()
        {
            // NoInlining keeps this frame on the stack, so GetCallingAssembly returns the assembly
            // that called Instance and not one further up.
            return Instance(FindProduct(Assembly.GetCallingAssembly()), null);
        }

        /// <summary>
        /// The manager of the calling program's product, for the given server (null: the local machine).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActivationManager Instance(string serverName)
        {
            return Instance(FindProduct(Assembly.GetCallingAssembly()), serverName);
        }

        /// <summary>
        /// One manager per product and server, made on first use and refreshed from the licence and trial files then.
        /// </summary>
        public static ActivationManager Instance(SelsaRenProducts product, string serverName)
        {
            // A null and an empty serverName produce the same key, such as "Audit2014|", and so
            // share one manager.
            var key = product + "|" + serverName;

            lock (s_instances)
            {
                ActivationManager manager;
                if (!s_instances.TryGetValue(key, out manager))
                {
                    // Created, and therefore refreshed from the stored files, while the lock is
                    // held: each key gets exactly one manager, and lookups for other products wait
                    // meanwhile.
                    manager = new ActivationManager(product, false, serverName);
                    s_instances.Add(key, manager);
                }
                return manager;
            }
        }

        /// <summary>
        /// The product whose name the calling assembly's (or else the program's) name starts with, the newest build
        /// where several match: "SelsaRen.SourceControl.Presentation" is "SelsaRen Source Control".
        /// </summary>
        private static SelsaRenProducts FindProduct(Assembly caller)
        {
            // The calling assembly is tried first, then the entry assembly; a null entry assembly
            // is skipped.
            foreach (var assembly in new[] { caller, Assembly.GetEntryAssembly() })
            {
                if (assembly == null)
                    continue;

                // Dots are dropped here and spaces from the product name, so "Foo.Bar.Ui" matches
                // a product named "Foo Bar", compared case-insensitively.
                var name = assembly.GetName().Name.Replace(".", string.Empty);
                SelsaRenProducts? found = null;
                var foundLength = 0;

                foreach (SelsaRenProducts product in Enum.GetValues(typeof(SelsaRenProducts)))
                {
                    var productName = product.ProductName().Replace(" ", string.Empty);
                    if (!name.StartsWith(productName, StringComparison.OrdinalIgnoreCase))
                        continue;

                    // The longest matching name wins, so "FooBar" beats "Foo"; between equal names
                    // the higher MajorBuildVersion wins, 2014 over 2013.
                    if (productName.Length > foundLength ||
                        (productName.Length == foundLength && product.MajorBuildVersion() > found.Value.MajorBuildVersion()))
                    {
                        found = product;
                        foundLength = productName.Length;
                    }
                }

                if (found.HasValue)
                    return found.Value;
            }

            // Reached when neither assembly's name starts with any product name.
            throw new InvalidOperationException(string.Format("No licensed product is named by {0}.", caller.GetName().Name));
        }

        #endregion

        #region properties
        public ActivationVersion Version
        {
            get { return (ActivationVersion) current.Version; }
        }

        public bool ActivationCodeIsValid
        {
            get { return mIsLicenseValid; }
        }

        public bool ActivationDataWasDeleted
        {
            get { return activationDataWasDeleted; }
            set { activationDataWasDeleted = value; }
        }

        public ActivationState State
        {
            get { return activationState; }
        }

        public bool IsRunnable
        {
            get { return (activationState != ActivationState.EvaluationEnded); }
        }

        public DateTime ExpirationDate
        {
            get { return current.TrialExpiryDate; }
        }

        public DateTime KeyExpirationDate
        {
            get { return current.TrialExpiryDate; }
        }

        public DateTime LicenseSubscriptionExpiration
        {
            get { return current.LicenseSubscriptionExpiryDate; }
        }

        public int NumberOfLicenses
        {
            get { return current.NumberOfLicenses; }
        }

        public int ProductId
        {
            get { return current.ProductID; }
        }

        public int TotalTrialDays
        {
            get { return KEY_EXPIRATION_DAYS; }
        }

        public int TrialDaysLeft
        {
            get { return mTrialDaysLeft; }
        }

        public string HardwareId
        {
            get { return current.HardwareID; }
        }

        public string MajorBuildVersion
        {
            get { return current.MajorBuildVersion.ToString();}
        }

        public string ProductKey
        {
            get { return current.ProductKey; }
        }

        public string ProductName
        {
            get { return current.ProductName; }
        }

        public string FullServerName
        {
            get { return mServerName; }
        }

        public string RegistrationInformation
        {
            get { return current.RegistrationInformation; }
        }

        /// <summary>
        /// Only a verified licence names an edition.
        /// </summary>
        public bool HasEdition
        {
            get { return mIsLicenseValid; }
        }

        /// <summary>
        /// The licences here are bound to one hardware id; none floats between machines.
        /// </summary>
        public bool IsFloatingLicense
        {
            get { return false; }
        }

        public bool LicenseTampered
        {
            get { return _LicenseTampered; }
            private set { _LicenseTampered = value; }
        }

        #endregion

        #region public methods

        public virtual ActivationInfo GetActivationInfo()
        {
            // A new LicenceManager is built on every call, so nothing read earlier is reused here.
            LicenceManager util = new LicenceManager(mActivationProduct, mServerName);

            var info = util.ReadActivationInfo();
            // Side effect: overwrites any value set through ActivationDataWasDeleted with what
            // LicenceManager reports.
            activationDataWasDeleted = util.TrialRecordWasDeleted;
            return info;
        }

        public void Refresh()
        {
            Logging.Info("Refreshing activation information");

            ActivationInfo info = GetActivationInfo();

            var today = DateTime.Now;

            // Reset before any check, so a path that sets nothing leaves the manager expired, not
            // valid, with no days left, as for a record without a trial date whose subscription
            // ended before the release date.
            this.activationState = ActivationState.EvaluationEnded;
            this.mIsLicenseValid = false;
            this.mTrialDaysLeft = 0;

            current.RegistrationInformation = info.RegistrationInformation;
            current.HardwareID = info.HardwareID;
            current.TrialExpiryDate = info.TrialExpiryDate;
            current.LicenseSubscriptionExpiryDate = info.LicenseSubscriptionExpiryDate;
            current.NumberOfLicenses = info.NumberOfLicenses;
            current.ProductKey = info.ProductKey;
            current.Version = info.Version;
            current.Signature = info.Signature;
            // Id, name and build come from this manager's product enum, whatever the stored record
            // holds.
            current.ProductID = mActivationProduct.ProductId();
            current.ProductName = mActivationProduct.ProductName();
            current.MajorBuildVersion = mActivationProduct.MajorBuildVersion();

            var configurationInfo = ConfigurationManager.Instance.GetInfo(mActivationProduct);

            // A signature containing "Trial" marks a trial record: it never counts as a valid
            // licence and its state depends only on the expiry date.
            if (current.Signature.Contains("Trial"))
            {
                this.mIsLicenseValid = false;

                this.activationState = (current.TrialExpiryDate >= today)
                                           ? ActivationState.Evaluation
                                           : ActivationState.EvaluationEnded;

                if (this.activationState == ActivationState.Evaluation)
                    this.mTrialDaysLeft = (current.TrialExpiryDate - today).Days;

                return;
            }

            // A record whose trial date is MinValue is judged by subscription: a build released a
            // month before the subscription ends is valid and Activated, one released after it
            // stays EvaluationEnded.
            if (current.TrialExpiryDate == DateTime.MinValue)
            {
                this.mIsLicenseValid = (configurationInfo.ReleaseDate <= current.LicenseSubscriptionExpiryDate);

                if (mIsLicenseValid)
                    this.activationState = ActivationState.Activated;
            }
            else
            {
                // A non-trial record with a trial date is Activated until that date passes, yet
                // mIsLicenseValid stays false, so ActivationCodeIsValid and HasEdition report
                // false.
                this.activationState = (current.TrialExpiryDate >= today)
                                           ? ActivationState.Activated
                                           : ActivationState.EvaluationEnded;
            }
        }

        public virtual void WriteActivationInformation(string activationData)
        {
            // Order: parse the response into current, save current as the licence file (an
            // exception if the save returns false), then Refresh so state and days left come from
            // what is read back.
            LicenceManager util = new LicenceManager(mActivationProduct, mServerName);

            // All parsing happens before the save, so a malformed response throws before anything
            // is written, though fields already copied into current stay changed until the next
            // Refresh.
            ActivationResponse data = ActivationResponse.Deserialize(activationData);

            this.current.HardwareID = data.HardwareId;
            this.current.Version = int.Parse(data.Version);
            this.current.NumberOfLicenses = int.Parse(data.LicenceNumber);
            this.current.RegistrationInformation = data.RegistrationInfo;
            this.current.ProductKey = data.ProductKey;
            // Both dates must be month-day-year with dashes and a four-digit year; the invariant
            // culture keeps the machine's locale out of it, and any other layout throws
            // FormatException.
            this.current.TrialExpiryDate = DateTime.ParseExact(data.TrialExpire, "MM-dd-yyyy", CultureInfo.InvariantCulture);
            this.current.LicenseSubscriptionExpiryDate = DateTime.ParseExact(data.LicenceExpire, "MM-dd-yyyy", CultureInfo.InvariantCulture);
            this.current.Signature = data.Signature;

            // Save activation data
            if (!util.SaveLicenceFile(this.current))
                throw new Exception("Unable to save license file.");
            
            // Reload activation data
            Refresh();
        }

        private string CreateCommunityFilePath()
        {

            // ProductID in current is set by Refresh; before the first Refresh it holds whatever a
            // new ActivationInfo starts with.
            var s_communityFilename = string.Format(COMMUNITY_ACTIVATION_FILENAME, current.ProductID);
            return Path.Combine(LicenceManager.GetApplicationFolder(mActivationProduct), s_communityFilename);
        }

        internal void SaveCommunityFile()
        {
            var path = CreateCommunityFilePath();
            // The single 0x01 byte is never read; only the file's existence matters.
            byte[] data = new byte[1];
            data[0] = 0x01;

            // Written hidden; WriteFile discards its own errors, so a failed write goes
            // unreported.
            FileHelper.WriteFile(path, data, true);
        }

        internal bool HasCommunityFile()
        {   
            var path = CreateCommunityFilePath();

            // Existence alone decides; the content is not checked.
            if (File.Exists(path))
                return true;

            return false;
        }

        #endregion
    }
    #endregion
}
