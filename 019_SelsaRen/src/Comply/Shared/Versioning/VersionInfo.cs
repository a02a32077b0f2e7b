/*
 * Normalizes version numbers to zero-padded "YYYY.MM.BBBB" text so that they can be compared as
 * strings. The installed version is then classified against the current build and the oldest
 * upgradeable one. The installed product version is read only from SystemConfig in the registry.
 * Revisions are dropped before any comparison.
 */
using System;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared.Versioning;

namespace SelsaRen.Comply.Shared.Versioning
{
    public class VersionInfo
    {
        /// <summary>
        /// These thresholds are compared after formatting, so their revision part is ignored.
        /// </summary>
        public static readonly Version SmallestUpgradeableVersion = new Version(2014, 2, 1184, 0);
        public static readonly Version FirstVersionWithClusterSupport = new Version(2014, 4, 1198, 0);
        public static readonly Version Version201502 = new Version(2015, 2, 1222, 0);
        public string Version { get; set; }
        public string VersionName { get { return "R{0}".With(ReleaseNumber); } }
        public int MajorReleaseNumber { get; set; }
        public int ReleaseNumber { get; set; }

        public static VersionStatus GetVersionStatusComparedToCurrent(Version version1)
        {
            // This is a text comparison of padded strings, so "2015.02.1222" is correctly less
            // than "2015.10.0001".
            int r = GetVersionString(version1).CompareTo(Constants.FormattedVersion);

            var ret = VersionStatus.Unknown;
            if (r > 0) //newer
                ret = VersionStatus.Newer;
            else if (r == 0) //equal
                ret = VersionStatus.Equal;
            else
            {
                // For example, an installed 2014.1.1000 becomes "2014.01.1000", which sorts below
                // "2014.02.1184" and gives OlderNotUpgradeable. Each branch assigns a value, so
                // Unknown is never returned.
                var isInstalledOlderThanUpgradable = GetVersionString(version1).CompareTo(GetVersionString(SmallestUpgradeableVersion));
                if (isInstalledOlderThanUpgradable < 0) //not upgradable
                    ret = VersionStatus.OlderNotUpgradeable;
                else //upgradable
                    ret = VersionStatus.OlderUpgradeable;
            }

            LogHelper.Log("Detected version status between {0} and {1}: {2}", GetVersionString(version1), Constants.FormattedVersion, ret);
            return ret;
        }

        public static string GetVersionString(string v)
        {
            // Requires at least three numeric parts. Fewer parts throw IndexOutOfRangeException,
            // and non-numeric parts make int.Parse throw.
            var versionNodes = v.Split(".".ToCharArray());
            // Padding only widens a part and never truncates it. For example, "2015.2.1222.0"
            // becomes "2015.02.1222".
            return string.Format("{0}.{1}.{2}", int.Parse(versionNodes[0]).ToString("D4"), int.Parse(versionNodes[1]).ToString("D2"), int.Parse(versionNodes[2]).ToString("D4"));
        }
        
        public static string GetVersionString(Version v)
        {
            return string.Format("{0}.{1}.{2}", v.Major.ToString("D4"), v.Minor.ToString("D2"), v.Build.ToString("D4"));
        }

        public string GetVersionString()
        {
            return GetVersionString(Version);
        }

        public static string GetInstalledProductVersion()
        {
            try
            {
                LogHelper.Log("Detecting installation status.");

                // check version in registry
                var sysConfig = SystemConfig.Read();
                string versionOfInstalled = null;
                if (sysConfig != null)
                    versionOfInstalled = sysConfig.Version;

                if (versionOfInstalled != null)
                {
                    LogHelper.Log("Existing installed version (from SystemConfig in Registry):", versionOfInstalled);
                    return versionOfInstalled;
                }

                LogHelper.Log("No existing version detected");
                return null;
            }
            catch (Exception err)
            {
                LogHelper.Log(err, "Error detecting installed version:");
                return null;
            }
        }

        public static bool Version1SmallerThanVersion2(string version1, string version2)
        {
            // Without normalization, "2015.2..." would sort after "2015.10..." as text. After
            // padding, "2015.02.1222" is smaller than "2015.10.0001", so this returns true.
            return GetVersionString(version1).CompareTo(GetVersionString(version2)) < 0;
        }
    }

}
