using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Tabs
{
    /// <summary>
    /// The General options page: update check, decryption of encrypted objects, sub-objects on demand,
    /// and the telemetry choice, which is kept apart until the form is saved or cancelled.
    /// </summary>
    public class General : UserControl
    {
        private readonly CheckBox cbCheckForUpdates = new CheckBox { Text = "Check for updates at startup", AutoSize = true };
        private readonly CheckBox cbDecryptEncryptedObjects = new CheckBox { Text = "Decrypt encrypted objects", AutoSize = true };
        private readonly CheckBox cbLoadSubObjectsOnDemand = new CheckBox { Text = "Load sub-objects on demand", AutoSize = true };
        private readonly CheckBox cbTelemetry = new CheckBox { Text = "Send anonymous usage data", AutoSize = true };
        private bool m_loadedTelemetry;

        public General()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { cbCheckForUpdates, cbDecryptEncryptedObjects, cbLoadSubObjectsOnDemand, cbTelemetry });
            Controls.Add(panel);
        }

        public void SetOptions(AutocompleteOptions options)
        {
            cbCheckForUpdates.Checked = options.CheckForUpdatesAtStartup;
            cbDecryptEncryptedObjects.Checked = options.DecryptEncryptedObjects;
            cbLoadSubObjectsOnDemand.Checked = options.LoadSubObjectsOnDemand;
        }

        public void SaveOptions(ref AutocompleteOptions options)
        {
            options.CheckForUpdatesAtStartup = cbCheckForUpdates.Checked;
            options.DecryptEncryptedObjects = cbDecryptEncryptedObjects.Checked;
            options.LoadSubObjectsOnDemand = cbLoadSubObjectsOnDemand.Checked;
        }

        public void LoadTelemetryOption()
        {
            m_loadedTelemetry = CompleteOptions.Instance.TelemetryOn;
            cbTelemetry.Checked = m_loadedTelemetry;
        }

        public void SetTelemetryOption(CompleteOptions options)
        {
            cbTelemetry.Checked = options.TelemetryOn;
        }

        public void SaveTelemetryOption()
        {
            CompleteOptions.Instance.TelemetryOn = cbTelemetry.Checked;
            m_loadedTelemetry = cbTelemetry.Checked;
        }

        public void SaveTelemetryOption(ref CompleteOptions options)
        {
            options.TelemetryOn = cbTelemetry.Checked;
        }

        public void SetTelemetryOptionOnCancel()
        {
            cbTelemetry.Checked = m_loadedTelemetry;
        }
    }
}
