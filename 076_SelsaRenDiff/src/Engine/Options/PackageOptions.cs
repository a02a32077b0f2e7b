/*
 * Holds the settings for building a synchronization package as typed options in an OptionGroup.
 * The constructor creates every option with its default value under a string key, and each
 * property reads or writes the option stored under that same key. Enum-valued settings are stored
 * as integers and cast back on read. The stored Visual Studio version drives three read-only
 * properties that choose solution-file and project-file text for that version.
 */
using System;
using System.Reflection;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Package options
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class PackageOptions : OptionGroup
    {
        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public PackageOptions()
        {         
            // Each key created here must match, character for character, the string its property
            // accessor passes to GetOption or GetOptionAs*, because that string is the only link
            // between the default and the property.
            CreateBooleanOption("NetCompression", false);
            // The default name carries %database1% and %database2% tokens, which neither the
            // getter nor the setter of PackageAppName rewrites, so they pass through unchanged.
            CreateStringOption("PackageAppName", "Synchronize_%database1%_%database2%");
            CreateStringOption("Author", "[Insert author name]");
            // The year is read from the clock when the object is built, so each instance keeps the
            // year of its own construction, for example "© " followed by that year and " [Insert
            // company name]".
            CreateStringOption("Company", "© " + System.DateTime.Now.Year + " [Insert company name]");
            CreateStringOption("Legal", "Warning: This computer program is protected by copyright law and international treaties");
            CreateStringOption("Comments", "[Insert comments]");
            CreateBooleanOption("UsePackageAppName", true);
            CreateBooleanOption("UseAuthor", true);
            CreateBooleanOption("UseCompany", true);
            CreateBooleanOption("UseLegal", true);
            CreateBooleanOption("UseComments", true);
            // The enum is stored as its integer value with rollback as the default, and the
            // PackTransaction property casts it back on every read.
            CreateIntegerOption("PackTransaction", (int)ErrorHandling.rollback);
            // The default VisualStudio2013 makes SolutionFormatVersion return "12.00",
            // SolutionVSVersion return "2013" and ToolsVersion return ToolsVersion="4.0".
            CreateIntegerOption("VSVersion", (int)UI.VisualStudioVersion.VisualStudio2013);
            CreateBooleanOption("OpenProjectInVs", true);
            CreateBooleanOption("RunInstaller", false);
            CreateBooleanOption("PackIsDefaultDb", false);
            CreateStringOption("PackDefaultDb", string.Empty);
            CreateBooleanOption("CopyComFile", false);
            CreateBooleanOption("CopyManifestFile", false);
            CreateBooleanOption("CopyDatFile", false);
            CreateBooleanOption("UseLogging", true);
            // The default is copied from Logger.LogFolder at construction, so a later change to
            // that folder does not alter an already built instance.
            CreateStringOption("LoggingDirectory", SelsaRen.Common.Logging.Logger.LogFolder);
        }

        #endregion

        #region Properties

        /// <summary>
        /// UseLogging
        /// </summary>
        public bool UseLogging
        {
            get { return GetOptionAsBoolean("UseLogging"); }

            set { GetOption("UseLogging").AsBoolean = value; }
        }

        /// <summary>
        /// LoggingDirectory
        /// </summary>
        public string LoggingDirectory
        {
            get { return GetOptionAsString("LoggingDirectory"); }

            set { GetOption("LoggingDirectory").AsString = value; }
        }

        /// <summary>
        /// NetCompression
        /// </summary>
        public bool NetCompression
        {
            get { return GetOptionAsBoolean("NetCompression"); }

            set { GetOption("NetCompression").AsBoolean = value; }
        }

        /// <summary>
        /// PackageAppName
        /// </summary>
        public string PackageAppName
        {
            // Older token spellings are converted on every read, brace forms first and then
            // percent forms, so a stored "App_{servername}_{date}" comes back as
            // "App_%server%_%date%" and "%databasename%" comes back as "%database%".
            get { return GetOptionAsString("PackageAppName").Replace("{servername}", "%server%").Replace("{databasename}", "%database%").Replace("{date}", "%date%").Replace("{time}", "%time%").Replace("%servername%", "%server%").Replace("%databasename%", "%database%"); }
            set
            {
                // Replace old parameters
                string sPackageAppName = value;
                // Only the percent spellings are rewritten before storing; brace spellings such as
                // {time} are saved as given and converted only when the getter reads them.
                sPackageAppName = sPackageAppName.Replace("%servername%", "%server%");
                sPackageAppName = sPackageAppName.Replace("%databasename%", "%database%");

                GetOption("PackageAppName").AsString = sPackageAppName;
            }
        }

        /// <summary>
        /// Author
        /// </summary>
        public string Author
        {
            get { return GetOptionAsString("Author"); }
            set { GetOption("Author").AsString = value; }
        }
        
        /// <summary>
        /// Company
        /// </summary>
        public string Company
        {
            get { return GetOptionAsString("Company"); }
            set { GetOption("Company").AsString = value; }
        }

        /// <summary>
        /// Legal
        /// </summary>
        public string Legal
        {
            get { return GetOptionAsString("Legal"); }
            set { GetOption("Legal").AsString = value; }
        }

        /// <summary>
        /// Comments
        /// </summary>
        public string Comments
        {
            get { return GetOptionAsString("Comments"); }
            set { GetOption("Comments").AsString = value; }
        }

        /// <summary>
        /// UsePackageAppName
        /// </summary>
        public bool UsePackageAppName
        {
            get { return GetOptionAsBoolean("UsePackageAppName"); }
            set { GetOption("UsePackageAppName").AsBoolean = value; }
        }

        /// <summary>
        /// UseAuthor
        /// </summary>
        public bool UseAuthor
        {
            get { return GetOptionAsBoolean("UseAuthor"); }
            set { GetOption("UseAuthor").AsBoolean = value; }
        }

        /// <summary>
        /// UseCompany
        /// </summary>
        public bool UseCompany
        {
            get { return GetOptionAsBoolean("UseCompany"); }
            set { GetOption("UseCompany").AsBoolean = value; }
        }

        /// <summary>
        /// UseLegal
        /// </summary>
        public bool UseLegal
        {
            get { return GetOptionAsBoolean("UseLegal"); }
            set { GetOption("UseLegal").AsBoolean = value; }
        }

        /// <summary>
        /// UseComments
        /// </summary>
        public bool UseComments
        {
            get { return GetOptionAsBoolean("UseComments"); }
            set { GetOption("UseComments").AsBoolean = value; }
        }

        /// <summary>
        /// PackTransaction
        /// </summary>
        public ErrorHandling PackTransaction
        {
            // The cast from integer to enum is not checked, so a stored number that matches no
            // ErrorHandling member comes back as that raw value rather than failing.
            get { return (ErrorHandling)GetOptionAsInteger("PackTransaction"); }
            set { GetOption("PackTransaction").AsInteger = (int)value; }
        }

        /// <summary>
        /// VSVersion
        /// </summary>
        public UI.VisualStudioVersion VSVersion
        {
            // As with PackTransaction, an unknown stored number is returned without a check, and
            // the three derived properties below then fall to their default branch.
            get { return (UI.VisualStudioVersion)GetOptionAsInteger("VSVersion"); }
            set { GetOption("VSVersion").AsInteger = (int)value; }
        }

        /// <summary>
        /// OpenProjectInVs
        /// </summary>
        public bool OpenProjectInVs
        {
            get { return GetOptionAsBoolean("OpenProjectInVs"); }
            set { GetOption("OpenProjectInVs").AsBoolean = value; }
        }

        /// <summary>
        /// RunInstaller
        /// </summary>
        public bool RunInstaller
        {
            get { return GetOptionAsBoolean("RunInstaller"); }
            set { GetOption("RunInstaller").AsBoolean = value; }
        }

        /// <summary>
        /// PackIsDefaultDb
        /// </summary>
        public bool PackIsDefaultDb
        {
            get { return GetOptionAsBoolean("PackIsDefaultDb"); }
            set { GetOption("PackIsDefaultDb").AsBoolean = value; }
        }

        /// <summary>
        /// PackDefaultDb
        /// </summary>
        public string PackDefaultDb
        {
            get { return GetOptionAsString("PackDefaultDb"); }
            set { GetOption("PackDefaultDb").AsString = value; }
        }

        /// <summary>
        /// CopyComFile
        /// </summary>
        public bool CopyComFile
        {
            get { return GetOptionAsBoolean("CopyComFile"); }
            set { GetOption("CopyComFile").AsBoolean = value; }
        }

        /// <summary>
        /// CopyManifestFile
        /// </summary>
        public bool CopyManifestFile
        {
            get { return GetOptionAsBoolean("CopyManifestFile"); }
            set { GetOption("CopyManifestFile").AsBoolean = value; }
        }

        /// <summary>
        /// CopyDatFile
        /// </summary>
        public bool CopyDatFile
        {
            get { return GetOptionAsBoolean("CopyDatFile"); }
            set { GetOption("CopyDatFile").AsBoolean = value; }
        }

        /// <summary>
        /// Returns version of the solution file depending on a selected version of the Visual Studio
        /// </summary>
        public string SolutionFormatVersion
        {
            get
            {
                // VisualStudio2012 and VisualStudio2013 both give "12.00", and any version not
                // listed, including an unknown stored number, gives "9.00".
                switch (VSVersion)
                {
                    case UI.VisualStudioVersion.VisualStudio2008:
                        return "10.00";

                    case UI.VisualStudioVersion.VisualStudio2010:
                        return "11.00";

                    case UI.VisualStudioVersion.VisualStudio2012:
                        return "12.00";

                    case UI.VisualStudioVersion.VisualStudio2013:
                        return "12.00";

                    case UI.VisualStudioVersion.VisualStudio2015:
                        return "14.00";

                    default:
                        return "9.00";
                }               
            }
        }

        /// <summary>
        /// Returns version of the visual studio to be used in the solution file depending on a selected Visual Studio
        /// </summary>
        public string SolutionVSVersion
        {
            get
            {
                // Most cases give a four-digit year string, but VisualStudio2015 gives "14", and
                // any version not listed gives "2005".
                switch (VSVersion)
                {
                    case UI.VisualStudioVersion.VisualStudio2008:
                        return "2008";

                    case UI.VisualStudioVersion.VisualStudio2010:
                        return "2010";

                    case UI.VisualStudioVersion.VisualStudio2012:
                        return "2012";

                    case UI.VisualStudioVersion.VisualStudio2013:
                        return "2013";

                    case UI.VisualStudioVersion.VisualStudio2015:
                        return "14";

                    default:
                        return "2005";
                }
            }
        }

        /// <summary>
        /// Returns a complete attribute fragment with its quotes already escaped, or an empty
        /// string when no attribute applies, so callers insert the result as is.
        /// </summary>
        public string ToolsVersion
        {
            get
            {
                // VisualStudio2008 gives version 3.5, the four later listed versions share 4.0,
                // and every other value gives an empty string.
                switch (VSVersion)
                {
                    case UI.VisualStudioVersion.VisualStudio2008:
                        return "ToolsVersion=\"3.5\"";

                    case UI.VisualStudioVersion.VisualStudio2010:
                    case UI.VisualStudioVersion.VisualStudio2012:
                    case UI.VisualStudioVersion.VisualStudio2013:
                    case UI.VisualStudioVersion.VisualStudio2015:
                        return "ToolsVersion=\"4.0\"";

                    default:
                        return "";
                }
            }
        }

        #endregion
    }
}
