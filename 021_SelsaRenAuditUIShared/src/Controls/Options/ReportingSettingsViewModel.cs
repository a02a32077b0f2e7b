using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Reports.UserOptions;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Types;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    public class ReportingSettingsViewModel
    {
        /// <summary>
        /// Joins the current UI culture's long date and long time patterns with a space, for
        /// example "dddd, MMMM d, yyyy h:mm:ss tt".
        /// </summary>
        public static string DateTimeFromatStringSystem
        {
            get
            {
                return CultureInfo.CurrentUICulture.DateTimeFormat.LongDatePattern + " " +
                       CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern;
            }
        }

        private bool m_CaseSensitiveSearch;
        private InstanceName m_centraInstance;
        private string m_currentUser;
        /// <summary>
        /// Stock format choices. The first one is the value ResetDateTimeFormatString restores.
        /// </summary>
        private List<String> m_dateTimeFormatStrings = new List<string>
        {
            "MM/dd/yyyy hh:mm:ss.fff tt",
            "MM/dd/yy hh:mm:ss tt",
            "M/d/yyyy h:mm:ss tt",
            "M/d/yy h:mm tt",
            "yyyy-MM-dd HH:mm:ss.fff",
            "dd-MMM-yy hh:mm:ss tt",
            "MMMM d, yyyy h:mm:ss tt"
        };

        private List<DataSource> m_dataSources;
        private List<DataSourceViewModel> m_dataSourceViewModels;
        private string m_dateTimeFormatString;
        private string m_quickExportFormat;
        private bool m_showTimeAsUtc;

        public ReportingSettingsViewModel()
        {
            m_currentUser = Environment.UserDomainName + "\\" + Environment.UserName;
        }

        public bool CaseSensitiveSearch
        {
            get { return m_CaseSensitiveSearch; }
            set { m_CaseSensitiveSearch = value; }
        }

        public List<DataSourceReportOptionsWrapper> DataSourceReportOptions
        {
            get
            {
                // Builds new wrappers on every read and throws if DataSourceViewModels is still
                // null.
                return m_dataSourceViewModels.Select(ds => new DataSourceReportOptionsWrapper(ds)).ToList();
            }
        }

        public List<DataSourceViewModel> DataSourceViewModels
        {
            get { return m_dataSourceViewModels; }
            set { m_dataSourceViewModels = value; }
        }

        public string DateTimeFormatString
        {
            get { return m_dateTimeFormatString; }
            set { m_dateTimeFormatString = value; }
        }

        public List<string> DateTimeFormatStrings
        {
            get
            {
                // Works on a copy, so the inserts below never change the stock list.
                var list = m_dateTimeFormatStrings.ToList();
                if (!list.Contains(DateTimeFromatStringSystem))
                {
                    //System date time format as first member
                    list.Insert(0, DateTimeFromatStringSystem);
                }

                // Appends a selection that is not a stock entry so the editor can still show it. A
                // null selection is appended as null.
                if (!list.Contains(DateTimeFormatString))
                {
                    list.Add(DateTimeFormatString);
                }

                return list;
            }
        }

        public string QuickExportFormat
        {
            get { return m_quickExportFormat; }
            set { m_quickExportFormat = value; }
        }

        public bool ShowTimeAsUtc
        {
            get { return m_showTimeAsUtc; }
            set { m_showTimeAsUtc = value; }
        }

        public UserOptionsData UserOptionsDataObject { get; set; }

        private InstanceName CentralInstance
        {
            get
            {
                // Created from the central host name on first use and reused after that.
                if (m_centraInstance == null)
                {
                    m_centraInstance = new InstanceName(CentralConfig.Instance.CentralHostName, null);
                }
                return m_centraInstance;
            }
        }

        public static bool IsSystemDateTimeFormat(string format)
        {
            // Both sides are trimmed first, so surrounding spaces still match the system format. A
            // null format throws.
            return format.Trim().Equals(DateTimeFromatStringSystem.Trim());
        }

        /// <summary>
        /// Builds an unsaved data source with blank connection parameters and a name made unique by
        /// a new GUID, such as "Data source " followed by that GUID. The same GUID becomes the view
        /// model's Id, and IsNew is set true.
        /// </summary>
        public DataSourceViewModel CreateNewDataSourceViewModel()
        {
            var ds = new DataSource();
            var conPar = new SqlConnectionParameters(null);
            conPar.SetParameters("", "", true, null, null);
            ds.ConnectionString = conPar.ConnectionString;
            var id = Guid.NewGuid();
            ds.Name = "Data source " + id;

            return new DataSourceViewModel(ds, new InstanceName(CentralConfig.Instance.CentralHostName, null)) { IsNew = true, Id = id };
        }

        public UserOptionsData CurrentModelToUserOptions()
        {
            return new UserOptionsData
            {
                DateTimeFormatString = DateTimeFormatString,
                ShowTimeAsUtc = ShowTimeAsUtc,
                CaseSensitiveSearch = CaseSensitiveSearch,
                QuickExportFormat = QuickExportFormat
            };
        }

        public void Init(UserOptionsData data, IEnumerable<DataSource> dataSources, InstanceName centralInstance)
        {
            // Options are copied field by field while the original object is kept. The view-model
            // list is replaced, not refilled.
            DateTimeFormatString = data.DateTimeFormatString;
            ShowTimeAsUtc = data.ShowTimeAsUtc;
            CaseSensitiveSearch = data.CaseSensitiveSearch;
            QuickExportFormat = data.QuickExportFormat;
            UserOptionsDataObject = data;

            DataSourceViewModels = new List<DataSourceViewModel>(dataSources
                .Select(d => new DataSourceViewModel(d, centralInstance)));
        }

        public Boolean LoadDataSources()
        {
            // A failed reply returns false and leaves both lists untouched.
            var message = Communication.Instance.SendMessage(new CommGetDataSources(), 1800000);
            if (!message.Success)
            {
                return false;
            }

            // On the first load only m_dataSources is filled, and the view models are left for
            // Init. Later loads clear and refill both lists in place, so holders of these lists
            // see the new contents.
            if (m_dataSourceViewModels != null)
            {
                m_dataSourceViewModels.Clear();
                m_dataSources.Clear();

                foreach (var ds in message.Message.DataSources)
                {
                    m_dataSources.Add(ds);
                    m_dataSourceViewModels.Add(new DataSourceViewModel(ds, CentralInstance));
                }
            }
            else
            {
                m_dataSources = new List<DataSource>(message.Message.DataSources);
            }
            return true;
        }

        public Boolean LoadOptions()
        {
            var message = Communication.Instance.SendMessage(new CommReportUserOptionsGetMessage(m_currentUser),
                1800000);

            if (!message.Success)
            {
                return false;
            }

            // If data sources fail to load, Init still runs on whatever m_dataSources holds,
            // unless no data sources have been loaded yet.
            if (!LoadDataSources() && m_dataSources == null)
            {
                return false;
            }

            // Deserializes the options XML, and Init then rebuilds the view models from the
            // current m_dataSources.
            Init(message.Message.UserOptionsXml.FromXmlString<UserOptionsData>(), m_dataSources, CentralInstance);
            return true;
        }

        public void ResetCaseSensitiveSearch()
        {
            CaseSensitiveSearch = false;
        }

        public void ResetDateTimeFormatString()
        {
            // Same string as the first stock format.
            DateTimeFormatString = "MM/dd/yyyy hh:mm:ss.fff tt";
        }

        public void ResetShowTimeAsUtc()
        {
            ShowTimeAsUtc = false;
        }

        public string Save()
        {
            var message =
                Communication.Instance.SendMessage(
                    new CommReportUserOptionsSaveMessage(m_currentUser, CurrentModelToUserOptions().ToXmlString()), 30000);
            // Returns the server's error text only when the save failed with a non-blank error. A
            // failure without error text returns null, just like success.
            if (!message.Success && !string.IsNullOrWhiteSpace(message.Error))
            {
                return message.Error;
            }

            return null;
        }
        public static string DATE_TIME_FORMAT_STRING_SYSTEM_APPENDIX = " (system)";
    }
}
