/*
 * Holds the settings for building a package as named, typed entries in the inherited option store,
 * and exposes them as typed properties. The constructor registers every entry with its default
 * value. Each property then reads or writes its entry by the same key string, converting enums to
 * and from the stored integer. A few read-only properties derive solution and project file text
 * from the stored Visual Studio version. The package name is rewritten between placeholder
 * spellings on read and on write.
 */
using SelsaRen.Common.Logging;
using System;
using System.Reflection;

namespace SelsaRen.Diff.Engine.Options
{
    [Obfuscation(Exclude =true, ApplyToMembers = false)]
    public class PackageOptions : OptionGroup
    {
        /// <summary>
        /// Registers each option under its key with a default. The keys here must match the
        /// literals the properties use, since both sides look entries up by string. Integer
        /// defaults are stored raw and only become enum values when read through the casting
        /// properties.
        /// </summary>
        public PackageOptions()
        {
            this.CreateBooleanOption("NetCompression", false);

            // The default name uses capitalised %Date% and %Time%. The lowercase replacements in
            // the PackageAppName getter leave these untouched because string.Replace is
            // case-sensitive.
            this.CreateStringOption("PackageAppName", "Package_%Date%_%Time%");

            this.CreateStringOption("Author", "");

            this.CreateStringOption("Company", "");

            this.CreateStringOption("Legal", "");

            this.CreateStringOption("Comments", "");

            this.CreateBooleanOption("UsePackageAppName", true);

            this.CreateBooleanOption("UseAuthor", false);

            this.CreateBooleanOption("UseCompany", false);

            this.CreateBooleanOption("UseLegal", false);

            this.CreateBooleanOption("UseComments", false);

            this.CreateIntegerOption("PackTransaction", 3);

            this.CreateIntegerOption("VSVersion", 7);

            this.CreateBooleanOption("OpenProjectInVs", true);

            this.CreateBooleanOption("RunInstaller", false);

            this.CreateBooleanOption("PackIsDefaultDb", false);

            this.CreateStringOption("PackDefaultDb", "");

            this.CreateBooleanOption("CopyComFile", false);

            this.CreateBooleanOption("CopyManifestFile", false);

            this.CreateBooleanOption("CopyDatFile", false);

            this.CreateBooleanOption("UseLogging", true);

            // The default logging directory is read from Logger.LogFolder each time an instance is
            // constructed, so a later change to that folder does not reach instances that already
            // exist.
            this.CreateStringOption("LoggingDirectory", Logger.LogFolder);
        }

        /// <summary>
        /// Like the other plain properties here, this reads through GetOptionAsString and writes
        /// through the option object's AsString, both keyed by the same literal name.
        /// </summary>
        public string Author
        {
            get
            {
                return this.GetOptionAsString("Author");
            }
            set
            {
                this.GetOption("Author").AsString = value;
            }
        }

        public string Comments
        {
            get
            {
                return this.GetOptionAsString("Comments");
            }
            set
            {
                this.GetOption("Comments").AsString = value;
            }
        }

        public string Company
        {
            get
            {
                return this.GetOptionAsString("Company");
            }
            set
            {
                this.GetOption("Company").AsString = value;
            }
        }

        public bool CopyComFile
        {
            get
            {
                return this.GetOptionAsBoolean("CopyComFile");
            }
            set
            {
                this.GetOption("CopyComFile").AsBoolean = value;
            }
        }

        public bool CopyDatFile
        {
            get
            {
                return this.GetOptionAsBoolean("CopyDatFile");
            }
            set
            {
                this.GetOption("CopyDatFile").AsBoolean = value;
            }
        }

        public bool CopyManifestFile
        {
            get
            {
                return this.GetOptionAsBoolean("CopyManifestFile");
            }
            set
            {
                this.GetOption("CopyManifestFile").AsBoolean = value;
            }
        }

        public string Legal
        {
            get
            {
                return this.GetOptionAsString("Legal");
            }
            set
            {
                this.GetOption("Legal").AsString = value;
            }
        }

        public string LoggingDirectory
        {
            get
            {
                return this.GetOptionAsString("LoggingDirectory");
            }
            set
            {
                this.GetOption("LoggingDirectory").AsString = value;
            }
        }

        public bool NetCompression
        {
            get
            {
                return this.GetOptionAsBoolean("NetCompression");
            }
            set
            {
                this.GetOption("NetCompression").AsBoolean = value;
            }
        }

        public bool OpenProjectInVs
        {
            get
            {
                return this.GetOptionAsBoolean("OpenProjectInVs");
            }
            set
            {
                this.GetOption("OpenProjectInVs").AsBoolean = value;
            }
        }

        public string PackageAppName
        {
            // Returns the stored name with brace placeholders turned into percent form and the
            // long %servername% and %databasename% spellings shortened. For example,
            // {servername}_{date} becomes %server%_%date%, and %databasename% becomes %database%.
            // Brace forms that the setter stored unchanged are normalised here on every read.
            get
            {
                return this.GetOptionAsString("PackageAppName").Replace("{servername}", "%server%").Replace("{databasename}", "%database%").Replace("{date}", "%date%").Replace("{time}", "%time%").Replace("%servername%", "%server%").Replace("%databasename%", "%database%");
            }
            set
            {
                // Only the percent spellings are shortened on write. Brace placeholders are stored
                // as given and converted by the getter instead.
                string str = value;
                str = str.Replace("%servername%", "%server%");
                str = str.Replace("%databasename%", "%database%");
                this.GetOption("PackageAppName").AsString = str;
            }
        }

        public string PackDefaultDb
        {
            get
            {
                return this.GetOptionAsString("PackDefaultDb");
            }
            set
            {
                this.GetOption("PackDefaultDb").AsString = value;
            }
        }

        public bool PackIsDefaultDb
        {
            get
            {
                return this.GetOptionAsBoolean("PackIsDefaultDb");
            }
            set
            {
                this.GetOption("PackIsDefaultDb").AsBoolean = value;
            }
        }

        /// <summary>
        /// Stored as an integer and cast on read with no range check, so a stored number that
        /// matches no ErrorHandling member comes back as that raw value.
        /// </summary>
        public ErrorHandling PackTransaction
        {
            get
            {
                return (ErrorHandling)this.GetOptionAsInteger("PackTransaction");
            }
            set
            {
                this.GetOption("PackTransaction").AsInteger = (int)value;
            }
        }

        public bool RunInstaller
        {
            get
            {
                return this.GetOptionAsBoolean("RunInstaller");
            }
            set
            {
                this.GetOption("RunInstaller").AsBoolean = value;
            }
        }

        public string SolutionFormatVersion
        {
            get
            {
                string item;
                // Maps the version to the solution file format number. 2008 gives 10.00, 2010
                // gives 11.00, and 2012 through 2019 share 12.00. Any other value, including an
                // integer with no named member, falls to 9.00.
                switch (this.VSVersion)
                {
                    case VisualStudioVersion.VisualStudio2008:
                    {
                        item = "10.00";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2010:
                    {
                        item = "11.00";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2012:
                    case VisualStudioVersion.VisualStudio2013:
                    case VisualStudioVersion.VisualStudio2015:
                    case VisualStudioVersion.VisualStudio2017:
                    case VisualStudioVersion.VisualStudio2019:
                    {
                        item = "12.00";
                        break;
                    }
                    default:
                    {
                        item = "9.00";
                        break;
                    }
                }
                return item;
            }
        }

        public string SolutionVSVersion
        {
            get
            {
                string item;
                // Unlike the format number, each named version has its own text here. From 2015
                // onward the text is a short number rather than a year, and 2019 is written as
                // Version 16.
                switch (this.VSVersion)
                {
                    case VisualStudioVersion.VisualStudio2008:
                    {
                        item = "2008";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2010:
                    {
                        item = "2010";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2012:
                    {
                        item = "2012";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2013:
                    {
                        item = "2013";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2015:
                    {
                        item = "14";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2017:
                    {
                        item = "15";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2019:
                    {
                        item = "Version 16";
                        break;
                    }
                    // An unmatched version yields 15, the same text as VisualStudio2017.
                    default:
                    {
                        item = "15";
                        break;
                    }
                }
                return item;
            }
        }

        public string ToolsVersion
        {
            get
            {
                string item;
                // Returns the whole attribute, name and quotes included, not just the number. 2010
                // through 2019 share 4.0, and any other version gives an empty string, so no
                // attribute text is produced.
                switch (this.VSVersion)
                {
                    case VisualStudioVersion.VisualStudio2008:
                    {
                        item = "ToolsVersion=\"3.5\"";
                        break;
                    }
                    case VisualStudioVersion.VisualStudio2010:
                    case VisualStudioVersion.VisualStudio2012:
                    case VisualStudioVersion.VisualStudio2013:
                    case VisualStudioVersion.VisualStudio2015:
                    case VisualStudioVersion.VisualStudio2017:
                    case VisualStudioVersion.VisualStudio2019:
                    {
                        item = "ToolsVersion=\"4.0\"";
                        break;
                    }
                    default:
                    {
                        item = "";
                        break;
                    }
                }
                return item;
            }
        }

        /// <summary>
        /// Each Use flag is stored as its own boolean entry; nothing in this class ties it to the
        /// text option with the similar name.
        /// </summary>
        public bool UseAuthor
        {
            get
            {
                return this.GetOptionAsBoolean("UseAuthor");
            }
            set
            {
                this.GetOption("UseAuthor").AsBoolean = value;
            }
        }

        public bool UseComments
        {
            get
            {
                return this.GetOptionAsBoolean("UseComments");
            }
            set
            {
                this.GetOption("UseComments").AsBoolean = value;
            }
        }

        public bool UseCompany
        {
            get
            {
                return this.GetOptionAsBoolean("UseCompany");
            }
            set
            {
                this.GetOption("UseCompany").AsBoolean = value;
            }
        }

        public bool UseLegal
        {
            get
            {
                return this.GetOptionAsBoolean("UseLegal");
            }
            set
            {
                this.GetOption("UseLegal").AsBoolean = value;
            }
        }

        public bool UseLogging
        {
            get
            {
                return this.GetOptionAsBoolean("UseLogging");
            }
            set
            {
                this.GetOption("UseLogging").AsBoolean = value;
            }
        }

        public bool UsePackageAppName
        {
            get
            {
                return this.GetOptionAsBoolean("UsePackageAppName");
            }
            set
            {
                this.GetOption("UsePackageAppName").AsBoolean = value;
            }
        }

        /// <summary>
        /// The other version-derived properties switch on this value, so setting it changes what
        /// SolutionFormatVersion, SolutionVSVersion and ToolsVersion return. The cast from the
        /// stored integer is unchecked.
        /// </summary>
        public VisualStudioVersion VSVersion
        {
            get
            {
                return (VisualStudioVersion)this.GetOptionAsInteger("VSVersion");
            }
            set
            {
                this.GetOption("VSVersion").AsInteger = (int)value;
            }
        }
    }
}
