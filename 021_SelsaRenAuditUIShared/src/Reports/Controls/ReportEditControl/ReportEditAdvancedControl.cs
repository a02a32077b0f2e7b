/*
 * Edits a report's advanced filter by hosting an AdvancedFilter control in report mode and keeping
 * it in step with a ReportsViewModel. The model must be supplied, through SetReportModel or
 * ReportModel, before SetReportGUI copies the lookup lists and the stored filter into the control.
 * Once the control has loaded, its SettingsChanged event writes the filter conditions back into
 * ReportModel.ReportAdvancedFilter and then raises FilterDataChanged.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using SelsaRen.Audit.UI.Shared.Controls.Reports.ReportEditControl;
using DevExpress.XtraEditors;


namespace SelsaRen.Audit.UI.Shared.Reports.Controls.ReportEditControl
{
  public partial class ReportEditAdvancedControl : XtraUserControl, IReportEdit
  {
    /// <summary>
    /// True only while SetReportGUI fills the filter control, so any settings change raised during
    /// that fill is not written back to the model.
    /// </summary>
    private bool m_isSetGUIMode;
    private AdvancedFilter.AdvancedFilterModelView m_advancedFilterModelView = new AdvancedFilter.AdvancedFilterModelView();

    public event Action FilterDataChanged;

    public ReportsViewModel ReportModel { get; set; }

    public ReportEditAdvancedControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Throws NullReferenceException if ReportModel has not been set. When LookUpData is null the
    /// Custom lists are not touched and keep their previous values.
    /// </summary>
    public void SetReportGUI()
    {
      m_isSetGUIMode = true;

      //lookups
      var lookups = ReportModel.LookUpData;
      if(lookups != null)
      {
        afAdvancedFilter.CustomApplications = lookups.ApplicationName;

        afAdvancedFilter.CustomDatabases = lookups.DatabaseName;

        afAdvancedFilter.CustomLogins = lookups.LoginName;

        afAdvancedFilter.CustomObjects = lookups.ObjectName;

        afAdvancedFilter.CustomSchemas = lookups.SchemaName;

        afAdvancedFilter.CustomServers = lookups.ServerName;
      }

      //advanced filter
      m_advancedFilterModelView.Refresh(ReportModel.ReportAdvancedFilter);
      AdvancedFilter.AdvancedFilterModelView advancedFilterModel = m_advancedFilterModelView;
      // The same model view instance is reused on every call and is read again in
      // AfAdvancedFilter_SettingsChanged, so the write-back reads the object refreshed here.
      afAdvancedFilter.SetModelView(advancedFilterModel, null); 

      m_isSetGUIMode = false;
    }

    public void SetReportModel(ReportsViewModel model)
    {
      ReportModel = model;
    }

    private void AfAdvancedFilter_SettingsChanged()
    {
      if (m_isSetGUIMode)
      {
        return;
      }

      ReportModel.ReportAdvancedFilter = m_advancedFilterModelView.GetAuditingConfiguration().FilterConditions;
      FilterDataChanged?.Invoke();
    }

    private void ReportEditAdvancedControl_Load(object sender, EventArgs e)
    {
      afAdvancedFilter.SettingsChanged += AfAdvancedFilter_SettingsChanged;
    }
  }
}
