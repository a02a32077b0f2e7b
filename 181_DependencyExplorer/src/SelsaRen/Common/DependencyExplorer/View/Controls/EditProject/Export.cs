/*
 * Hosts the project export options editor and drives it through one controller built over the
 * designer-created editor, loading values on construction and writing them back when SetValues is
 * called.
 */
using System;
using SelsaRen.Common.DependencyExplorer.Controller.Controls;

namespace SelsaRen.Common.DependencyExplorer.View.Controls.EditProject
{
    public partial class Export : DevExpress.XtraEditors.XtraUserControl, ISwitchControl
    {
        private readonly ExportOptionsController m_controller;

        public Export()
        {
            InitializeComponent();
            m_controller = new ExportOptionsController(exportOptions1);

            // Defaults are written only when no date-time position is saved yet, so the load that
            // follows reads those defaults instead of blank values.
            if (String.IsNullOrEmpty(AppSettings.Instance.ExportProjectSettings.DateTimePosition)) m_controller.SetDefaultsProjectSettings();
            m_controller.LoadExportSettingsValues();
        }

        public bool IsSelectAllowed => true;

        public void SetValues()
        {
            m_controller.SetProjectSettingsValues();
        }
    }
}
