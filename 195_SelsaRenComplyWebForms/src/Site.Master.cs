/*
 * Master page for the report pages. On every request it highlights the navigation link that
 * matches the current URL. On first load it also sets the help link, logs and shows the active
 * data source, and reads the central instance's configuration to decide whether to show the
 * activation warning.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.WebForms.Base;
using SelsaRen.Comply.WebForms.Reports;
using SelsaRen.Comply.WebForms.Reports.Options;
using SelsaRen.Comply.WebForms.Resources;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.WebForms
{
    public partial class Site : System.Web.UI.MasterPage
    {
        private const string REPORT_SELECTED_CSS_CLASS = "reportSelected";

        protected void Page_Init(object sender, EventArgs e)
        {
        }
        protected void Page_Load(object sender, EventArgs e)
        {

            // The link is highlighted on postbacks as well.
            System.Web.UI.HtmlControls.HtmlAnchor currentLink = GetCurrentLink();
            if (currentLink != null)
            {
                currentLink.Attributes["class"] = REPORT_SELECTED_CSS_CLASS;
            }

            if (!IsPostBack)
            {
                reportLinkHelp.HRef = ProductUrl.GetHelpLink("WebReportsHelp");
                ComplyDbManager manager = SqlSettings.GetNewDbManager();
                LogHelper.Log("Db manager is connectin to", new SqlConnectionStringBuilder(manager.ConnectionString).DataSource);
                ShowActiveDataSource(manager);
                try
                {
                    bool isActivated = false;
                    // The filters narrow the search to the central instance and then to the
                    // configuration with that instance's ID. Any exception, including one raised
                    // when no central instance is found, ends in the catch, which shows the
                    // read-error message instead.
                    manager.ComplyInstances.AppendFilter(
                        i => i.IsCentralInstance,
                        true);
                    ComplyInstanceEntity centralInstance = manager.ComplyInstances.FirstOrDefault();
                    manager.Configurations.AppendFilter(
                        s => s.Id,
                        centralInstance.ConfigurationID);
                    ConfigurationEntity configurationEntity = manager.Configurations.FirstOrDefault();
                    Configuration conf = null;
                    // When no configuration row exists, isActivated stays false and the
                    // not-activated warning is shown.
                    if(configurationEntity != null) 
                    {
                        conf = Configuration.CryptoDeserializeConfiguration(configurationEntity.Data);
                        isActivated = conf.IsActivated;
                    }
                    if (!isActivated)
                    {
                        lblActivationWarning.Text = Messages.NotActivatedWarning;
                        activationWarning.Visible = true;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex, "Error reading central configuration:");
                    lblActivationWarning.Text = Messages.ErrorCanTReadComplyConfiguration;
                    activationWarning.Visible = true;
                }



            }
        }

        public void ShowActiveDataSource(ComplyDbManager manager = null)
        {
            // The manager is optional, and a new one is created when none is passed. The label is
            // set only when the user options and an active data source both exist.
            manager = manager ?? SqlSettings.GetNewDbManager();
            var userOptions = UserOptionsData.Load(manager);
            if (userOptions != null && userOptions.ActiveDataSource != null)
            {
                lblActiveDataSourceName.Text = string.Format(Messages.ActiveDataSource_0, userOptions.ActiveDataSource.Name);
            }
        }

        private System.Web.UI.HtmlControls.HtmlAnchor GetCurrentLink()
        {
            // The checks are plain substring tests on the raw URL, tried in this order, and the
            // first match wins. For example, "/Reports/Custom/CustomReport.aspx?p=2" selects the
            // custom link.
            if (Request.RawUrl.Contains("Common.aspx"))
            {
                return reportLinkCommon;
            }
            if (Request.RawUrl.Contains("CustomReport.aspx"))
            {
                return reportLinkCustom;
            }
            if (Request.RawUrl.Contains("ExportedReports.aspx"))
            {
                return reportLinkExported;
            }
            if (Request.RawUrl.Contains("Options.aspx"))
            {
                return reportLinkOptions;
            }
            return null;
        }

    }
}
