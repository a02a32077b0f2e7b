/*
 * Master page for the report pages. It highlights the navigation link matching the requested page
 * and gives partial postbacks a long timeout. On the first request it sets the help link and
 * checks whether the central instance is activated, showing a warning when it is not or when its
 * configuration cannot be read.
 */
namespace SelsaRen.Comply.WebForms
{
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using SelsaRen.Comply.Crd.Api;
    using SelsaRen.Comply.Reports;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Helpers;

    public partial class Site : System.Web.UI.MasterPage
    {
        private const string REPORT_SELECTED_CSS_CLASS = "reportSelected";

        protected void Page_Init(object sender, EventArgs e)
        {
            // The value is in seconds (172800 / 3600 = 48 hours) and is set during Init, before
            // partial postbacks are processed.
            SM.AsyncPostBackTimeout = 172800; // 2 days
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            var currentLink = GetCurrentLink();
            if (currentLink != null)
            {
                // Replaces the whole class attribute, so any class set on that anchor in markup is
                // dropped.
                currentLink.Attributes["class"] = REPORT_SELECTED_CSS_CLASS;
            }

            if (!IsPostBack)
            {
                reportLinkHelp.HRef = ProductUrl.GetHelpLink("WebReportsHelp");

                var cdm = SqlSettings.GetNewDbManager();
                try
                {
                    var isActivated = false;

                    // Narrows the query to instances flagged as central; only the first match is
                    // read below.
                    cdm.ComplyInstances.AppendFilter(i => i.IsCentralInstance, EntitySetFilterConstants.Equal, true);
                    
                    var instance = cdm.ComplyInstances.FirstOrDefault();                        
                    var configuration = instance.GetConfiguration();
                    isActivated = configuration.IsActivated;

                    if (!isActivated)
                    {
                        lblActivationWarning.Text = Resources.Messages.NotActivatedWarning;
                        activationWarning.Visible = true;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex, "Error reading central configuration:");
                    // The warning includes the value of the Server app setting, formatted into the
                    // resource string.
                    lblActivationWarning.Text = string.Format(Resources.Messages.ErrorCanTReadComplyConfiguration, ConfigurationManager.AppSettings["Server"]);
                    activationWarning.Visible = true;
                }
            }
        }

        private HtmlAnchor GetCurrentLink()
        {
            // RawUrl holds path and query string; the checks run in order, so the first matching
            // name wins, and null leaves every link unhighlighted.
            if (Request.RawUrl.Contains("CommonReport.aspx"))
            {
                return reportLinkCommon;
            }
            else if (Request.RawUrl.Contains("CustomReport.aspx"))
            {
                return reportLinkCustom;
            }
            else if (Request.RawUrl.Contains("Options.aspx"))
            {
                return reportLinkOptions;
            }
            return null;
        }
    }
}
