/*
 * Describes how to launch a service process: its folder, executable, arguments and the account to
 * run it under. It serializes as a data contract and can be encrypted through its
 * EncryptedSerializer base. ServiceId is derived from the folder and executable on each read and
 * is not serialized. The gMSA checks treat an account as gMSA when its name ends in a dollar sign
 * and no password is given; ProcessStarter uses the static form to choose its logon type.
 */
using System.IO;
using System.Runtime.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Ssc.Communication
{
    [DataContract]
    public class ApplicationConfiguration : EncryptedSerializer<ApplicationConfiguration>
    {
        public const int ERRORCODE_EXIT_FAILED = -10002;
        public const int ERRORCODE_START_FAILED = -10001;
        public const int ERRORCODE_UNKNOWN = -10000;

        public ApplicationConfiguration()
        {
        }

        public ApplicationConfiguration(int applicationType, string serviceFolder, string serviceExe, string serviceArgs,
            string username, string password, string domain, bool startOnDemand = false)
        {
            ApplicationType = applicationType;
            ServiceFolder = serviceFolder;
            ServiceExe = serviceExe;
            ServiceArgs = serviceArgs;
            Username = username;
            Password = password;
            Domain = domain;
            StartOnDemand = startOnDemand;
        }

        [DataMember(EmitDefaultValue = false)]
        public int ApplicationType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Domain { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServiceArgs { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServiceExe { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServiceFolder { get; set; }

        public string ServiceId
        {
            get { return GetServiceId(ServiceFolder, ServiceExe); }
        }

        [DataMember(EmitDefaultValue = false)]
        public bool StartOnDemand { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Username { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsGmsa { get; set; }

        /// <summary>
        /// Throws on a null username. For example, "svc$" with a null or empty password gives true,
        /// while "svc$" with any password gives false.
        /// </summary>
        public static bool CheckGmsa(string username, string password)
        {
            bool result = username.EndsWith("$") && string.IsNullOrEmpty(password);

            return result;
        }

        /// <summary>
        /// Reads Username, which must be set first, and stores the result in IsGmsa so it travels
        /// with the serialized configuration.
        /// </summary>
        public void CheckGmsa(string password)
        {
            IsGmsa = Username.EndsWith("$") && string.IsNullOrEmpty(password);
        }

        /// <summary>
        /// Returns an empty string when either part fails validation. Otherwise backslashes are
        /// trimmed from both ends of each part before joining, so folder "\Apps\Svc\" and file
        /// "run.exe" give "Apps\Svc\run.exe".
        /// </summary>
        public static string GetServiceId(string folder, string filename)
        {
            if (false == StrUtils.IsValidFilename(filename, false) ||
                false == StrUtils.IsValidFilename(folder, true))
            {
                return string.Empty;
            }

            return Path.Combine(folder.Trim('\\'), filename.Trim('\\'));
        }

        /// <summary>
        /// Password and IsGmsa are not part of the returned text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "ApplicationType: {0}, Domain: {1}, ServiceArgs: {2}, ServiceExe: {3}, ServiceFolder: {4}, ServiceId: {5}, StartOnDemant: {6}, Username: {7}",
                ApplicationType, Domain, ServiceArgs, ServiceExe, ServiceFolder, ServiceId, StartOnDemand, Username);
        }
    }
}
