/*
 * Keeps the SharePoint documentation switches as one flags value in m_options and exposes each
 * switch as a bool property that reads or writes that switch's bits. The bool properties and
 * Options are all views of the same field, so setting Options changes what every bool getter
 * returns, and each bool setter changes what Options returns. ExportToXml appends an Options
 * element with the id SharePoint, containing one entry per bool property with the value 1 or 0.
 * ImportFromXml walks the Option child nodes of a given node and sets the property whose name
 * matches each id attribute from its numeric val attribute. When XmlSerializer is used instead,
 * the bool properties are ignored and only the combined value is stored, as the
 * SharePointOptionTypes attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Runtime serialization only needs to copy m_options, because every bool property is computed
    /// from it. XmlRoot names the root element when XmlSerializer writes an instance directly.
    /// </summary>
    [Serializable]
    [XmlRoot("SharePointOptions")]
    public class SharePointOptions : IBaseOperations
    {
        #region Variable declaration

        /// <summary>
        /// Single store for every switch in this class. Its default is zero, so on a new instance
        /// every bool getter returns false until a setter, Options or ImportFromXml sets bits.
        /// </summary>
        private SharePointOptionTypes m_options;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the Applications Licenses should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ApplicationsLicenses
        {
            get
            {
                // ANDs m_options with this member and tests the result against zero. The getter is
                // true when at least one of the member's bits is set. If a member had the value
                // zero, the result would always be zero and the getter would always be false.
                return (m_options & SharePointOptionTypes.ApplicationsLicenses) != 0;
            }

            set
            {
                // True ORs the member's bits in and false clears them. Either way, bits that
                // belong to other switches are left as they were, so the setters can be called in
                // any order.
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.ApplicationsLicenses;
                }
                else
                {
                    // The ~ inverts the member's bits, so the AND removes only those bits. With
                    // made-up values, m_options 0b0111 and a member 0b0010 give 0b0111 & 0b1101 =
                    // 0b0101.
                    m_options = m_options & ~(SharePointOptionTypes.ApplicationsLicenses);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Application Urls should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ApplicationUrls
        {
            get
            {
                // Reads only the bits of ApplicationUrls. A true result here says nothing about
                // ApplicationsLicenses, which is tested against its own member.
                return (m_options & SharePointOptionTypes.ApplicationUrls) != 0;
            }

            set
            {
                if (value)
                {
                    // OR is idempotent. Setting true a second time leaves m_options with the same
                    // value as after the first call.
                    m_options = m_options | SharePointOptionTypes.ApplicationUrls;
                }
                else
                {
                    // Clearing a switch that is already off leaves m_options unchanged, because
                    // the AND can only remove bits that were present.
                    m_options = m_options & ~(SharePointOptionTypes.ApplicationUrls);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Backup History should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool BackupHistory
        {
            get
            {
                // The test is against zero, not equality with the member. So if the member spans
                // several bits, a partial match still reports true.
                return (m_options & SharePointOptionTypes.BackupHistory) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.BackupHistory;
                }
                else
                {
                    // A false assignment clears all of the member's bits at once. Afterwards the
                    // getter returns false even if only some of those bits had been set before.
                    m_options = m_options & ~(SharePointOptionTypes.BackupHistory);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Backup Settings should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool BackupSettings
        {
            get
            {
                // ExportToXml writes this switch right after BackupHistory, but ImportFromXml
                // finds it by id. The position of the entry in the XML has no effect on the loaded
                // value.
                return (m_options & SharePointOptionTypes.BackupSettings) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.BackupSettings;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.BackupSettings);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Content Databases should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ContentDatabases
        {
            get
            {
                // The id written by ExportToXml and the case label in ImportFromXml are both the
                // literal ContentDatabases. Renaming one without the other stops this switch from
                // round-tripping.
                return (m_options & SharePointOptionTypes.ContentDatabases) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.ContentDatabases;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.ContentDatabases);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Content Deployment should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ContentDeployment
        {
            get
            {
                return (m_options & SharePointOptionTypes.ContentDeployment) != 0;
            }

            // The setter raises no event and returns nothing. Code that displays these switches
            // has to read them again after a change.
            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.ContentDeployment;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.ContentDeployment);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Databases should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool Databases
        {
            get
            {
                // Databases is the first entry ExportToXml writes, although the properties are
                // declared alphabetically. The declaration order here has no effect on the XML.
                return (m_options & SharePointOptionTypes.Databases) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.Databases;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.Databases);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Disks Info should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool DisksInfo
        {
            get
            {
                return (m_options & SharePointOptionTypes.DisksInfo) != 0;
            }

            // Only a bool is accepted, so a switch has exactly two states: on or off. There is no
            // separate "not specified" value.
            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.DisksInfo;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.DisksInfo);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Email And Text Messages (SMS) should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool EmailAndTextMessagesSms
        {
            get
            {
                // The XML id for this switch is the property name EmailAndTextMessagesSms, not the
                // wording used in its summary.
                return (m_options & SharePointOptionTypes.EmailAndTextMessagesSms) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.EmailAndTextMessagesSms;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.EmailAndTextMessagesSms);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the External Service Connections should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ExternalServiceConnections
        {
            get
            {
                // The getter has no side effects. ExportToXml reads it once per call, and the
                // value it writes is whatever the bits hold at that moment.
                return (m_options & SharePointOptionTypes.ExternalServiceConnections) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.ExternalServiceConnections;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.ExternalServiceConnections);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Farm Management should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool FarmManagement
        {
            get
            {
                return (m_options & SharePointOptionTypes.FarmManagement) != 0;
            }

            set
            {
                if (value)
                {
                    // Like every bool setter here, this is a read-modify-write of the shared
                    // field. Two threads changing different switches at the same time could lose
                    // one update, because nothing here locks.
                    m_options = m_options | SharePointOptionTypes.FarmManagement;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.FarmManagement);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the General Security should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool GeneralSecurity
        {
            get
            {
                // GeneralSecurity and GeneralSettings are separate members. Each getter masks only
                // its own member's bits.
                return (m_options & SharePointOptionTypes.GeneralSecurity) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.GeneralSecurity;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.GeneralSecurity);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the General Settings should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool GeneralSettings
        {
            get
            {
                // GeneralSettings is the last entry ExportToXml writes and the last case
                // ImportFromXml tests.
                return (m_options & SharePointOptionTypes.GeneralSettings) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.GeneralSettings;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.GeneralSettings);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Health Analyzer should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool HealthAnalyzer
        {
            get
            {
                // True only when the HealthAnalyzer bits are present in m_options. A freshly
                // created instance returns false.
                return (m_options & SharePointOptionTypes.HealthAnalyzer) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.HealthAnalyzer;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.HealthAnalyzer);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Info Path Services should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool InfoPathServices
        {
            get
            {
                return (m_options & SharePointOptionTypes.InfoPathServices) != 0;
            }

            set
            {
                if (value)
                {
                    // Because the OR leaves other bits alone, enabling InfoPathServices after
                    // Options has been assigned keeps every switch that assignment turned on.
                    m_options = m_options | SharePointOptionTypes.InfoPathServices;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.InfoPathServices);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Installed Products should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool InstalledProducts
        {
            get
            {
                return (m_options & SharePointOptionTypes.InstalledProducts) != 0;
            }

            set
            {
                if (value)
                {
                    // Turning InstalledProducts on does not turn PatchStatus on. The two are
                    // separate switches with separate members and separate XML ids.
                    m_options = m_options | SharePointOptionTypes.InstalledProducts;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.InstalledProducts);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Local Admins should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool LocalAdmins
        {
            get
            {
                return (m_options & SharePointOptionTypes.LocalAdmins) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.LocalAdmins;
                }
                else
                {
                    // Clearing LocalAdmins leaves every other switch intact, including other
                    // server entries such as DisksInfo and ProcessorsInfo.
                    m_options = m_options & ~(SharePointOptionTypes.LocalAdmins);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Monitored Applications should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool MonitoredApplications
        {
            get
            {
                // Exported under the id MonitoredApplications, directly after
                // ApplicationsLicenses.
                return (m_options & SharePointOptionTypes.MonitoredApplications) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.MonitoredApplications;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.MonitoredApplications);
                }
            }
        }

        /// <summary>
        /// Load or save a set of flags (in combination)
        /// </summary>
        [XmlAttribute("SharePointOptionTypes")]
        public SharePointOptionTypes Options
        {
            get
            {
                // Returns the raw combination, including any bits that no bool property here
                // reads. ExportToXml only writes values taken from the bool properties, so such
                // extra bits are not carried by that format.
                return m_options;
            }

            set
            {
                // Replaces every switch in one assignment, with no checks. Any value of the enum
                // type, including combinations or values with no named member, is stored exactly
                // as given.
                m_options = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the Patch Status should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool PatchStatus
        {
            get
            {
                return (m_options & SharePointOptionTypes.PatchStatus) != 0;
            }

            set
            {
                if (value)
                {
                    // Because PatchStatus and InstalledProducts are set independently,
                    // ImportFromXml can restore one without the other when only one entry is
                    // present.
                    m_options = m_options | SharePointOptionTypes.PatchStatus;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.PatchStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Processors Info should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ProcessorsInfo
        {
            get
            {
                return (m_options & SharePointOptionTypes.ProcessorsInfo) != 0;
            }

            set
            {
                if (value)
                {
                    // The OR is a no-op when the bits are already set, so repeated imports of the
                    // same file give the same m_options.
                    m_options = m_options | SharePointOptionTypes.ProcessorsInfo;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.ProcessorsInfo);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Programs List should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ProgramsList
        {
            get
            {
                return (m_options & SharePointOptionTypes.ProgramsList) != 0;
            }

            set
            {
                if (value)
                {
                    // Exported as 1 when any of the ProgramsList bits is set, and as 0 otherwise.
                    m_options = m_options | SharePointOptionTypes.ProgramsList;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.ProgramsList);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Reporting should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool Reporting
        {
            get
            {
                return (m_options & SharePointOptionTypes.Reporting) != 0;
            }

            set
            {
                if (value)
                {
                    // Only Reporting's bits are added. Switches set earlier through other
                    // properties stay on.
                    m_options = m_options | SharePointOptionTypes.Reporting;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.Reporting);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Servers In Farm should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ServersInFarm
        {
            get
            {
                return (m_options & SharePointOptionTypes.ServersInFarm) != 0;
            }

            set
            {
                if (value)
                {
                    // The ServersInFarm switch is written by ExportToXml between ContentDeployment
                    // and WebApplicationsAndSiteCollections.
                    m_options = m_options | SharePointOptionTypes.ServersInFarm;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.ServersInFarm);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Service Applications should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool ServiceApplications
        {
            get
            {
                return (m_options & SharePointOptionTypes.ServiceApplications) != 0;
            }

            set
            {
                if (value)
                {
                    // ServiceApplications and Services are distinct members with distinct ids in
                    // both XML methods. Setting one leaves the other's bits alone.
                    m_options = m_options | SharePointOptionTypes.ServiceApplications;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.ServiceApplications);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Services should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool Services
        {
            get
            {
                return (m_options & SharePointOptionTypes.Services) != 0;
            }

            set
            {
                if (value)
                {
                    m_options = m_options | SharePointOptionTypes.Services;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.Services);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Share Point Designer Settings should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool SharePointDesignerSettings
        {
            get
            {
                return (m_options & SharePointOptionTypes.SharePointDesignerSettings) != 0;
            }

            set
            {
                if (value)
                {
                    // The XML id is the single word SharePointDesignerSettings, matching this
                    // property's name exactly.
                    m_options = m_options | SharePointOptionTypes.SharePointDesignerSettings;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.SharePointDesignerSettings);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Site Collections should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool SiteCollections
        {
            get
            {
                return (m_options & SharePointOptionTypes.SiteCollections) != 0;
            }

            set
            {
                if (value)
                {
                    // SiteCollections is kept apart from WebApplicationsAndSiteCollections.
                    // Turning this on does not make that getter true unless the two members share
                    // bits.
                    m_options = m_options | SharePointOptionTypes.SiteCollections;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.SiteCollections);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Timer Jobs should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool TimerJobs
        {
            get
            {
                return (m_options & SharePointOptionTypes.TimerJobs) != 0;
            }

            set
            {
                if (value)
                {
                    // Sets only the TimerJobs bits. ImportFromXml reaches this setter through the
                    // TimerJobs case.
                    m_options = m_options | SharePointOptionTypes.TimerJobs;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.TimerJobs);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Users should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool Users
        {
            get
            {
                return (m_options & SharePointOptionTypes.Users) != 0;
            }

            set
            {
                if (value)
                {
                    // The Users switch is written and read under the id Users in both XML methods.
                    m_options = m_options | SharePointOptionTypes.Users;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.Users);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Web Applications should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool WebApplications
        {
            get
            {
                return (m_options & SharePointOptionTypes.WebApplications) != 0;
            }

            set
            {
                if (value)
                {
                    // WebApplications is stored separately from WebApplicationsAndSiteCollections.
                    // Each setter touches only its own member's bits.
                    m_options = m_options | SharePointOptionTypes.WebApplications;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.WebApplications);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Web Applications And Site Collections should be documented in this document
        /// </summary>
        [XmlIgnore()]
        public bool WebApplicationsAndSiteCollections
        {
            get
            {
                return (m_options & SharePointOptionTypes.WebApplicationsAndSiteCollections) != 0;
            }

            set
            {
                if (value)
                {
                    // This combined-name switch has its own member, so it is set here directly. It
                    // is not derived from the WebApplications and SiteCollections getters.
                    m_options = m_options | SharePointOptionTypes.WebApplicationsAndSiteCollections;
                }
                else
                {
                    m_options = m_options & ~(SharePointOptionTypes.WebApplicationsAndSiteCollections);
                }
            }
        }

        #endregion

        #region IBaseOperations Members

        /// <summary>
        /// Used when exporting XML
        /// </summary>
        /// <param name="xml"></param>
        public void ExportToXml(StringBuilder xml)
        {
            // Both separators are declared once and appended between and around the entries.
            // Changing one changes the spacing of every entry in the output.
            string comma = string.Empty;
            string newLine = string.Empty;

            // The method only appends, so anything already in xml stays in front of this element.
            // Passing null for xml throws NullReferenceException on this first call.
            xml.Append(newLine);
            // The opening tag is built here rather than through DocCommon. The id is passed
            // through StrUtils.XmlEncode before it is placed in the attribute.
            xml.Append(string.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\">", StrUtils.XmlEncode("SharePoint")));
            xml.Append(comma);
            // Convert.ToInt16 maps true to 1 and false to 0, and the invariant ToString gives "1"
            // or "0". These are digits ImportFromXml can parse back. The value comes from the bool
            // getter, so it reflects the bits of m_options at this moment.
            xml.Append(DocCommon.FormatXmlOption("Databases", Convert.ToInt16(Databases, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ServiceApplications", Convert.ToInt16(ServiceApplications, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("SiteCollections", Convert.ToInt16(SiteCollections, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("WebApplications", Convert.ToInt16(WebApplications, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ApplicationUrls", Convert.ToInt16(ApplicationUrls, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            // Each entry repeats the same pattern: the name string, then the getter converted to
            // "1" or "0". A new switch needs both a line here and a matching case in
            // ImportFromXml.
            xml.Append(DocCommon.FormatXmlOption("ApplicationsLicenses", Convert.ToInt16(ApplicationsLicenses, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("MonitoredApplications", Convert.ToInt16(MonitoredApplications, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("BackupHistory", Convert.ToInt16(BackupHistory, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("BackupSettings", Convert.ToInt16(BackupSettings, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ContentDatabases", Convert.ToInt16(ContentDatabases, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ContentDeployment", Convert.ToInt16(ContentDeployment, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ServersInFarm", Convert.ToInt16(ServersInFarm, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            // Written as its own entry after ServersInFarm, with the value taken from its own
            // getter. It is not computed from the WebApplications and SiteCollections entries.
            xml.Append(DocCommon.FormatXmlOption("WebApplicationsAndSiteCollections", Convert.ToInt16(WebApplicationsAndSiteCollections, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ExternalServiceConnections", Convert.ToInt16(ExternalServiceConnections, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("InfoPathServices", Convert.ToInt16(InfoPathServices, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("SharePointDesignerSettings", Convert.ToInt16(SharePointDesignerSettings, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("HealthAnalyzer", Convert.ToInt16(HealthAnalyzer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("Reporting", Convert.ToInt16(Reporting, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("TimerJobs", Convert.ToInt16(TimerJobs, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("GeneralSecurity", Convert.ToInt16(GeneralSecurity, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("Users", Convert.ToInt16(Users, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("DisksInfo", Convert.ToInt16(DisksInfo, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("LocalAdmins", Convert.ToInt16(LocalAdmins, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ProcessorsInfo", Convert.ToInt16(ProcessorsInfo, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("ProgramsList", Convert.ToInt16(ProgramsList, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("Services", Convert.ToInt16(Services, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("EmailAndTextMessagesSms", Convert.ToInt16(EmailAndTextMessagesSms, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("FarmManagement", Convert.ToInt16(FarmManagement, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("InstalledProducts", Convert.ToInt16(InstalledProducts, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            xml.Append(DocCommon.FormatXmlOption("PatchStatus", Convert.ToInt16(PatchStatus, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(comma);
            // GeneralSettings is the final entry, so the trailing separator and the closing tag
            // come after it.
            xml.Append(DocCommon.FormatXmlOption("GeneralSettings", Convert.ToInt16(GeneralSettings, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(newLine);
            
            // The element is closed here with a literal string. The caller's builder therefore
            // always ends with a complete Options element.
            xml.Append("</Options>");
        }

        /// <summary>
        /// Used when importing XML
        /// </summary>
        /// <param name="node"></param>
        public void ImportFromXml(XmlNode node)
        {
            // Selects only direct children named Option, because the XPath is relative and
            // case-sensitive. Other children and deeper descendants are ignored. Passing null for
            // node throws NullReferenceException here.
            var optionNodes = node.SelectNodes("Option");
            // The enumerator is driven by hand. This is the same as visiting each selected node in
            // document order.
            var nodeOptions = optionNodes.GetEnumerator();
            while (nodeOptions.MoveNext())
            {
                // SelectNodes returns XmlNode items, so the as cast gives back the node itself.
                var optNode = nodeOptions.Current as XmlNode;
                // The attribute indexer gives null when the attribute is missing. Reading .Value
                // on the switch below then throws NullReferenceException, and the import stops
                // part way with the earlier options already applied.
                XmlAttribute idAttribute = optNode.Attributes["id"];
                // valAttribute is dereferenced only inside a matched case. An Option whose id has
                // no case is skipped even if it has no val attribute.
                XmlAttribute valAttribute = optNode.Attributes["val"];

                // Matching is exact and case-sensitive. An id with no case here falls through,
                // since there is no default. Switches absent from the node keep the values this
                // instance already had, so the import merges rather than resets.
                switch (idAttribute.Value)
                {
                    case "Databases":
                        // Int16.Parse reads the text as an integer, and Convert.ToBoolean treats
                        // any nonzero value as true: "1" and "-3" give true, "0" gives false.
                        // Non-numeric text throws FormatException. A value outside the Int16
                        // range, such as 40000, throws OverflowException.
                        Databases = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ServiceApplications":
                        // If the same id appears twice, each occurrence is applied in turn, and
                        // the last one in document order decides the value.
                        ServiceApplications = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SiteCollections":
                        SiteCollections = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "WebApplications":
                        WebApplications = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ApplicationUrls":
                        ApplicationUrls = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ApplicationsLicenses":
                        ApplicationsLicenses = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "MonitoredApplications":
                        MonitoredApplications = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "BackupHistory":
                        BackupHistory = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "BackupSettings":
                        BackupSettings = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ContentDatabases":
                        ContentDatabases = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ContentDeployment":
                        ContentDeployment = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ServersInFarm":
                        ServersInFarm = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "WebApplicationsAndSiteCollections":
                        // Goes through its own property setter, so its bits are written to
                        // m_options independently of the WebApplications and SiteCollections
                        // cases.
                        WebApplicationsAndSiteCollections = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ExternalServiceConnections":
                        ExternalServiceConnections = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "InfoPathServices":
                        InfoPathServices = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "SharePointDesignerSettings":
                        SharePointDesignerSettings = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "HealthAnalyzer":
                        HealthAnalyzer = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Reporting":
                        Reporting = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "TimerJobs":
                        TimerJobs = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "GeneralSecurity":
                        GeneralSecurity = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Users":
                        Users = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DisksInfo":
                        DisksInfo = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "LocalAdmins":
                        LocalAdmins = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ProcessorsInfo":
                        ProcessorsInfo = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ProgramsList":
                        ProgramsList = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "Services":
                        // Sets Services only. ServiceApplications keeps whatever value it had
                        // unless its own Option entry is present.
                        Services = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "EmailAndTextMessagesSms":
                        EmailAndTextMessagesSms = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "FarmManagement":
                        FarmManagement = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "InstalledProducts":
                        InstalledProducts = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "PatchStatus":
                        PatchStatus = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "GeneralSettings":
                        // The last recognised id. After the loop, m_options holds the merged
                        // result that Options and every bool getter now report.
                        GeneralSettings = Convert.ToBoolean(Int16.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        #endregion
    }
}
