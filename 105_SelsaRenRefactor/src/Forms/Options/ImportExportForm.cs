using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Obfuscation;
using SelsaRen.Refactor.Options;

namespace SelsaRen.Refactor.Forms.Options
{
    /// <summary>
    /// Lets the user pick which formatting profiles, and whether the shortcut and obfuscation
    /// settings, go into an exported options file or are taken from an imported one. The file is
    /// the PublicOptions file that PublicOptions.Export writes and PublicOptions.Import reads.
    /// </summary>
    public class ImportExportForm : Form
    {
        private readonly bool m_isExport;
        private ObfuscationOptions m_obfuscationOptions;
        private ShortcutOptionsPublic m_shortcutOptions;
        private FormattingOptionsCollection m_collection;

        private readonly CheckedListBox m_lstProfiles = new CheckedListBox();
        private readonly CheckBox m_chkShortcuts = new CheckBox();
        private readonly CheckBox m_chkObfuscation = new CheckBox();
        private readonly Button m_btnOk = new Button();
        private readonly Button m_btnCancel = new Button();

        public ImportExportForm(bool isExport)
        {
            m_isExport = isExport;

            Text = isExport ? "Export settings" : "Import settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 330);

            m_lstProfiles.Location = new Point(12, 12);
            m_lstProfiles.Size = new Size(296, 210);
            m_lstProfiles.CheckOnClick = true;
            m_chkShortcuts.Text = "Shortcut options";
            m_chkShortcuts.Location = new Point(12, 232);
            m_chkShortcuts.Size = new Size(296, 22);
            m_chkObfuscation.Text = "Obfuscation options";
            m_chkObfuscation.Location = new Point(12, 258);
            m_chkObfuscation.Size = new Size(296, 22);
            m_btnOk.Text = "OK";
            m_btnOk.Location = new Point(152, 294);
            m_btnOk.DialogResult = DialogResult.OK;
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Location = new Point(233, 294);
            m_btnCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(m_lstProfiles);
            Controls.Add(m_chkShortcuts);
            Controls.Add(m_chkObfuscation);
            Controls.Add(m_btnOk);
            Controls.Add(m_btnCancel);
            AcceptButton = m_btnOk;
            CancelButton = m_btnCancel;
        }

        public ImportExportForm(ObfuscationOptions obfuscationOptions, ShortcutOptionsPublic shortcutOptions,
            FormattingOptionsCollection collection, bool isExport) : this(isExport)
        {
            m_obfuscationOptions = obfuscationOptions;
            m_shortcutOptions = shortcutOptions;
            m_collection = collection;
        }

        /// <summary>
        /// The obfuscation settings chosen; null when they were not chosen or not in the file.
        /// </summary>
        public ObfuscationOptions ObfuscationOptions
        {
            get { return m_obfuscationOptions; }
        }

        /// <summary>
        /// The shortcut settings chosen; null when they were not chosen or not in the file.
        /// </summary>
        public ShortcutOptionsPublic ShortcutOptions
        {
            get { return m_shortcutOptions; }
        }

        /// <summary>
        /// The profiles chosen; null when none was chosen.
        /// </summary>
        public FormattingOptionsCollection Collection
        {
            get { return m_collection; }
        }

        /// <summary>
        /// Shows the profiles for export, the given names (all when null) checked.
        /// </summary>
        public DialogResult ExportSelectedProfiles(IEnumerable<string> selectedNames)
        {
            FillList(m_collection, selectedNames);
            m_chkShortcuts.Checked = m_shortcutOptions != null;
            m_chkShortcuts.Enabled = m_shortcutOptions != null;
            m_chkObfuscation.Checked = m_obfuscationOptions != null;
            m_chkObfuscation.Enabled = m_obfuscationOptions != null;

            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                TakeSelection();
            }

            return result;
        }

        /// <summary>
        /// Reads the file and shows what it holds, everything checked; the checked parts become
        /// the form's settings.
        /// </summary>
        public DialogResult ImportSelectedProfiles(string fileName)
        {
            PublicOptions imported = PublicOptions.Import(fileName);
            if (imported == null)
            {
                throw new InvalidOperationException("The file holds no refactor options: " + fileName);
            }

            m_collection = imported.FormatColl;
            m_shortcutOptions = imported.ShortcutOptionsPublic;
            m_obfuscationOptions = imported.ObfuscationOptions;

            FillList(m_collection, null);
            m_chkShortcuts.Checked = m_shortcutOptions != null;
            m_chkShortcuts.Enabled = m_shortcutOptions != null;
            m_chkObfuscation.Checked = m_obfuscationOptions != null;
            m_chkObfuscation.Enabled = m_obfuscationOptions != null;

            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                TakeSelection();
            }

            return result;
        }

        /// <summary>
        /// Writes the chosen profiles and settings; what was not chosen is written with its
        /// defaults.
        /// </summary>
        public void Export(string fileName)
        {
            PublicOptions options = new PublicOptions();
            options.FormatColl = m_collection ?? new FormattingOptionsCollection();
            if (m_shortcutOptions != null)
            {
                options.ShortcutOptionsPublic = m_shortcutOptions;
            }

            if (m_obfuscationOptions != null)
            {
                options.ObfuscationOptions = m_obfuscationOptions;
            }

            PublicOptions.Export(options, fileName);
        }

        private void FillList(FormattingOptionsCollection collection, IEnumerable<string> selectedNames)
        {
            m_lstProfiles.Items.Clear();
            if (collection == null)
            {
                return;
            }

            List<string> names = selectedNames?.ToList();
            foreach (FormattingOptions profile in collection)
            {
                if (profile == null)
                {
                    continue;
                }

                m_lstProfiles.Items.Add(profile.Name, names == null || names.Contains(profile.Name));
            }
        }

        private void TakeSelection()
        {
            if (m_collection != null)
            {
                FormattingOptionsCollection chosen = new FormattingOptionsCollection();
                foreach (FormattingOptions profile in m_collection)
                {
                    if (profile != null && m_lstProfiles.CheckedItems.Contains(profile.Name))
                    {
                        chosen.Add(profile);
                    }
                }

                m_collection = chosen.Count == 0 ? null : chosen;
            }

            if (!m_chkShortcuts.Checked)
            {
                m_shortcutOptions = null;
            }

            if (!m_chkObfuscation.Checked)
            {
                m_obfuscationOptions = null;
            }
        }
    }
}
