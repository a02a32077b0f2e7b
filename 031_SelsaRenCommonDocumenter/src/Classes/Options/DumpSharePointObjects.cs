using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// The SharePoint farm sections to document.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("SharePointObjectsObjects")]
    public class DumpSharePointObjects : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        [XmlIgnore]
        public bool ApplicationManagement
        {
            get { return (Objects & SharePointObjectTypes.ApplicationManagement) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.ApplicationManagement;
                else
                    Objects &= ~SharePointObjectTypes.ApplicationManagement;
                OnPropertyChanged(this, "ApplicationManagement");
            }
        }

        [XmlIgnore]
        public bool Applications
        {
            get { return (Objects & SharePointObjectTypes.Applications) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.Applications;
                else
                    Objects &= ~SharePointObjectTypes.Applications;
                OnPropertyChanged(this, "Applications");
            }
        }

        [XmlIgnore]
        public bool BackupAndRestore
        {
            get { return (Objects & SharePointObjectTypes.BackupAndRestore) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.BackupAndRestore;
                else
                    Objects &= ~SharePointObjectTypes.BackupAndRestore;
                OnPropertyChanged(this, "BackupAndRestore");
            }
        }

        [XmlIgnore]
        public bool FarmOverview
        {
            get { return (Objects & SharePointObjectTypes.FarmOverview) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.FarmOverview;
                else
                    Objects &= ~SharePointObjectTypes.FarmOverview;
                OnPropertyChanged(this, "FarmOverview");
            }
        }

        [XmlIgnore]
        public bool GeneralApplicationSettings
        {
            get { return (Objects & SharePointObjectTypes.GeneralApplicationSettings) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.GeneralApplicationSettings;
                else
                    Objects &= ~SharePointObjectTypes.GeneralApplicationSettings;
                OnPropertyChanged(this, "GeneralApplicationSettings");
            }
        }

        [XmlIgnore]
        public bool Monitoring
        {
            get { return (Objects & SharePointObjectTypes.Monitoring) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.Monitoring;
                else
                    Objects &= ~SharePointObjectTypes.Monitoring;
                OnPropertyChanged(this, "Monitoring");
            }
        }

        [XmlAttribute("SharePointObjectsObjectTypes")]
        public SharePointObjectTypes Objects { get; set; }

        [XmlIgnore]
        public bool Security
        {
            get { return (Objects & SharePointObjectTypes.Security) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.Security;
                else
                    Objects &= ~SharePointObjectTypes.Security;
                OnPropertyChanged(this, "Security");
            }
        }

        [XmlIgnore]
        public bool ServersInFarmObject
        {
            get { return (Objects & SharePointObjectTypes.ServersInFarmObject) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.ServersInFarmObject;
                else
                    Objects &= ~SharePointObjectTypes.ServersInFarmObject;
                OnPropertyChanged(this, "ServersInFarmObject");
            }
        }

        [XmlIgnore]
        public bool ServicesOnServer
        {
            get { return (Objects & SharePointObjectTypes.ServicesOnServer) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.ServicesOnServer;
                else
                    Objects &= ~SharePointObjectTypes.ServicesOnServer;
                OnPropertyChanged(this, "ServicesOnServer");
            }
        }

        [XmlIgnore]
        public bool SystemSettings
        {
            get { return (Objects & SharePointObjectTypes.SystemSettings) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.SystemSettings;
                else
                    Objects &= ~SharePointObjectTypes.SystemSettings;
                OnPropertyChanged(this, "SystemSettings");
            }
        }

        [XmlIgnore]
        public bool UpgradeAndMigration
        {
            get { return (Objects & SharePointObjectTypes.UpgradeAndMigration) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.UpgradeAndMigration;
                else
                    Objects &= ~SharePointObjectTypes.UpgradeAndMigration;
                OnPropertyChanged(this, "UpgradeAndMigration");
            }
        }

        [XmlIgnore]
        public bool UserLicensing
        {
            get { return (Objects & SharePointObjectTypes.UserLicensing) != 0; }
            set
            {
                if (value)
                    Objects |= SharePointObjectTypes.UserLicensing;
                else
                    Objects &= ~SharePointObjectTypes.UserLicensing;
                OnPropertyChanged(this, "UserLicensing");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("SharePointObjectsObjects")));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsApplicationManagement", Convert.ToInt16(ApplicationManagement, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsApplications", Convert.ToInt16(Applications, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsBackupAndRestore", Convert.ToInt16(BackupAndRestore, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsFarmOverview", Convert.ToInt16(FarmOverview, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsGeneralApplicationSettings", Convert.ToInt16(GeneralApplicationSettings, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsMonitoring", Convert.ToInt16(Monitoring, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsSecurity", Convert.ToInt16(Security, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsServersInFarmObject", Convert.ToInt16(ServersInFarmObject, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsServicesOnServer", Convert.ToInt16(ServicesOnServer, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsSystemSettings", Convert.ToInt16(SystemSettings, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsUpgradeAndMigration", Convert.ToInt16(UpgradeAndMigration, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("SharePointObjectsUserLicensing", Convert.ToInt16(UserLicensing, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append("</Options>");
        }

        /// <summary>
        /// <see cref="IBaseOperations.ImportFromXml"/>
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            IEnumerator enumerator = node.SelectNodes("Option").GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlNode nd = (enumerator.Current as XmlNode);
                XmlAttribute id = nd.Attributes["id"];
                XmlAttribute val = nd.Attributes["val"];
                switch (id.Value)
                {
                    case "SharePointObjectsApplicationManagement":
                        ApplicationManagement = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsApplications":
                        Applications = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsBackupAndRestore":
                        BackupAndRestore = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsFarmOverview":
                        FarmOverview = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsGeneralApplicationSettings":
                        GeneralApplicationSettings = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsMonitoring":
                        Monitoring = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsSecurity":
                        Security = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsServersInFarmObject":
                        ServersInFarmObject = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsServicesOnServer":
                        ServicesOnServer = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsSystemSettings":
                        SystemSettings = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsUpgradeAndMigration":
                        UpgradeAndMigration = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "SharePointObjectsUserLicensing":
                        UserLicensing = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}
