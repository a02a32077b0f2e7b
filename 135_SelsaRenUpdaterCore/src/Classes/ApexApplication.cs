/*
 * Describes one product the updater knows about. From a product id it derives the display name,
 * the file whose version identifies an install, a mutex name and the HKLM uninstall key from which
 * the install location is read. All of these are computed once in the constructor, and Name must
 * be set first because the file lookup's default case and the registry scan both use it. The
 * registry key comes from scanning the uninstall subkeys at construction time, so an object
 * reflects what was installed when it was built.
 */
using System.Linq;
using Microsoft.Win32;
using SelsaRen.Common.Misc;

namespace SelsaRen.Updater.Core.Classes
{
    public class ApexApplication
    {
        /// <summary>
        /// Root of the per-product uninstall keys; GetRegistryPath appends the product name, an
        /// optional numeric suffix and "_is1".
        /// </summary>
        private const string BASE_REG_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

        public ApexApplication(SelsaRenProductId productId, bool isSsms = false, bool isVs = false)
        {
            ProductId = productId;
            Name = productId.ProductName();
            IsSsms = isSsms;
            IsVs = isVs;

            SetApplicationExe();

            // mutex is without spaces
            ApplicationMutex = Name.Replace(" ", "");
            RegistryPath = GetRegistryPath();
        }

        public string ApplicationExe
        {
            get;
            private set;
        }

        public string ApplicationMutex
        {
            get;
        }

        /// <summary>
        /// True when either flag is set; ApplicationController creates every instance with both
        /// flags false.
        /// </summary>
        public bool IsAddin => IsSsms || IsVs;

        public bool IsSsms
        {
            get;
        }

        public bool IsVs
        {
            get;
        }

        public string Name
        {
            get;
        }

        public SelsaRenProductId ProductId
        {
            get;
        }

        public string RegistryPath
        {
            get;
        }

        /// <summary>
        /// Returns the key of the first uninstall subkey containing Name whose remainder, after
        /// removing Name and "_is1", parses as an integer; e.g. Name "Foo" and subkey "Foo3_is1"
        /// leave "3", giving BASE_REG_PATH + "Foo3_is1".
        /// </summary>
        private string GetRegistryPath()
        {
            var uninstallKeyNames = Registry.LocalMachine.OpenSubKey(BASE_REG_PATH).GetSubKeyNames();
            foreach (string uninstallKeyName in uninstallKeyNames)
            {
                if (uninstallKeyName.Contains(Name ?? ""))
                {
                    var installedVersion = uninstallKeyName.Replace(Name, "").Replace("_is1", "");
                    // The first matching subkey decides: if its remainder is not numeric
                    // (including empty, as for "Foo_is1"), scanning stops and the unversioned key
                    // is returned, so later matches are never checked.
                    if (!int.TryParse(installedVersion, out int tmpResult))
                        break;

                    return BASE_REG_PATH + Name + installedVersion + "_is1";
                }
            }
            //fallback to unversioned key
            return BASE_REG_PATH + Name + "_is1";
        }

        /// <summary>
        /// Maps the product id to the file, relative to the install folder, whose product version
        /// InstalledApplication reads; several products map to a .dll rather than an .exe.
        /// </summary>
        private void SetApplicationExe()
        {
            switch (ProductId)
            {
                //SS&CA
                case SelsaRenProductId.Audit:
                    ApplicationExe = "SelsaRen.Audit.UI.exe";
                    break;
                case SelsaRenProductId.Complete:
                    ApplicationExe = "SelsaRen.Complete.dll";
                    break;
                case SelsaRenProductId.Discover:
                    ApplicationExe = "SelsaRen.Discover.UI.exe";
                    break;
                case SelsaRenProductId.Defrag:
                    ApplicationExe = "SelsaRen.Defrag.UI.exe";
                    break;
                case SelsaRenProductId.Job:
                    ApplicationExe = "SelsaRen.Job.UI.exe";
                    break;
                case SelsaRenProductId.Manage:
                    ApplicationExe = "SelsaRen.Manage.UI.exe";
                    break;
                case SelsaRenProductId.Search:
                    ApplicationExe = "SelsaRen.Search.dll";
                    break;
                case SelsaRenProductId.SourceControl:
                    ApplicationExe = "SelsaRen.SourceControl.Addin.dll";
                    break;
                case SelsaRenProductId.UnitTest:
                    ApplicationExe = "SelsaRen.UnitTest.dll";
                    break;

                //standalone
                case SelsaRenProductId.SearchForMySQL:
                    ApplicationExe = "SelsaRen.MySQLSearch.dll";
                    break;

                //updater
                case SelsaRenProductId.Updater:
                    ApplicationExe = "SelsaRen.Updater.exe";
                    break;
                // Other ids fall back to the name with spaces removed, e.g. "Foo Bar" becomes
                // "FooBar.exe".
                default:
                    ApplicationExe = Name.Replace(" ", "") + ".exe";
                    break;
            }
        }
    }
}
