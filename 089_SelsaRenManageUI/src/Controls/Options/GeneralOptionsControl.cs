/*
 * Moves general application settings between a GeneralSettingsViewModel and the editors laid out
 * in the designer part. LoadOptionsSettings fills the editors and also writes theme, update,
 * renewal and telemetry values into the shared ManageOptions.Instance, then binds the theme,
 * update and telemetry child controls to that object; SaveSettings reads everything back into the
 * view model and the singleton. The CheckedChanged handlers enable or disable each dependent
 * editor and reset its value, so loading a checkbox first runs its handler and only then receives
 * the stored values. The folder combo is rebuilt from ManageOptions.Instance.Folders, and choosing
 * the item whose text equals m_NewFolder asks for a name and persists it to that list.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Controls.Base;
using SelsaRen.Manage.UI.Forms.Base;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Properties;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.Controls;
using SharedResources = SelsaRen.Manage.Shared.Properties.Resources;

namespace SelsaRen.Manage.UI.Controls.Options
{
    public partial class GeneralOptionsControl : axBaseControl
    {
        /// <summary>
        /// Holds one FolderInfo per stored folder name; AddFolders rebuilds it and adds the same
        /// objects as combo items.
        /// </summary>
        FolderDatasource m_folders = new FolderDatasource();
        /// <summary>
        /// Compared with the selected item's text to decide when to open the create-folder dialog.
        /// </summary>
        private string m_NewFolder = "New folder";
        /// <summary>
        /// Value put into cbFolders whenever the default-folders box becomes checked.
        /// </summary>
        private string m_DefatulString = "General";

        public GeneralOptionsControl()
        {
            InitializeComponent();
            // Items are added in enum declaration order, and SaveSettings casts SelectedIndex back
            // to the enum, so that cast depends on this order.
            cbArchiveDataPeriod.Properties.Items.AddRange(typeof(Shared.Enums.ArchiveTime).GetEnumValues());
            cbCrdSize.Properties.Items.AddRange(typeof(Shared.Enums.ArchiveSize).GetEnumValues());
            AddFolders();
        }

        private void AddFolders()
        {
            // Clearing both lists first lets AddFolders run again after a folder is created
            // without duplicating entries.
            m_folders.Clear();
            cbFolders.Properties.Items.Clear();
            foreach (var item in ManageOptions.Instance.Folders)
            {
                m_folders.Add(new FolderInfo("General")
                {
                    Name = item
                });
            }

            foreach (var item in m_folders)
            {
                cbFolders.Properties.Items.Add(item);
            }
            // No folder is preselected after a rebuild.
            cbFolders.SelectedIndex = -1;
        }

        /// <summary>
        /// Each checkbox is set before its values because setting Checked raises the handler, which
        /// enables the editors and seeds defaults. For example, isArchiveOlder true makes
        /// ceArchiveData_CheckedChanged set the value to 1 and the period index to 2, and the
        /// stored archiveTimeSize and archiveTime then replace them.
        /// </summary>
        public void LoadOptionsSettings(GeneralSettingsViewModel generalSettings)
        {
            ceRunQuickHealthCheck.Checked = generalSettings.runQuickHealth;
            ceCreateQuickSnapshot.Checked = generalSettings.createQuickSnapshot;
            ceDefaultFolders.Checked = generalSettings.addSQLServerFolders;
            // The handler has already put m_DefatulString here; the stored folder overrides it
            // only when the box is checked.
            if (ceDefaultFolders.Checked)
                cbFolders.EditValue = generalSettings.serverFolder;
            ceArchiveData.Checked = generalSettings.isArchiveOlder;
            if (generalSettings.isArchiveOlder)
            {
                seArchiveDataValue.Value = generalSettings.archiveTimeSize;
                cbArchiveDataPeriod.SelectedItem = generalSettings.archiveTime;
                ceOnlyIfCRD.Checked = generalSettings.isArchiveCRD;
                if (generalSettings.isArchiveCRD)
                {
                    seCrdValue.Value = generalSettings.archiveCRDSize;
                    cbCrdSize.SelectedItem = generalSettings.archiveSize;
                }
            }
            if (generalSettings.chLink)
            {
                ceLink.Checked = generalSettings.chLink;
                txtLink.Text = generalSettings.txtLink;
            }
            if (generalSettings.chText)
            {
                ceText.Checked = generalSettings.chText;
                txtText.Text = generalSettings.txtText;
            }
            if (generalSettings.chAuthor)
            {
                ceAuthor.Checked = generalSettings.chAuthor;
                txtAuthor.Text = generalSettings.txtAuthor;
            }
            if (generalSettings.chLegal)
            {
                ceLegal.Checked = generalSettings.chLegal;
                txtLegal.Text = generalSettings.txtLegal;
            }
            // The singleton is updated before the child controls are bound to it, so they show the
            // loaded values.
            ManageOptions.Instance.Theme = generalSettings.Theme;
            themeChooser.ThemeOptions = ManageOptions.Instance;
            ManageOptions.Instance.CheckForUpdatesAtStartup = generalSettings.CheckForUpdatesAtStartup;
            ManageOptions.Instance.ShowPatches = generalSettings.ShowPatches;
            ManageOptions.Instance.DontShowRenewal = generalSettings.DontShowRenewal;
            ManageOptions.Instance.TelemetryOn = generalSettings.TelemetryOn;
            updateOptions.UpdaterOptions = ManageOptions.Instance;
            usageStatistics.TelemetryOption = ManageOptions.Instance;
        }

        /// <summary>
        /// A dependent field is written only when its parent box is checked; otherwise the view
        /// model keeps its previous value, except serverFolder, which is set to null.
        /// </summary>
        public void SaveSettings(GeneralSettingsViewModel generalSettings)
        {
            generalSettings.runQuickHealth = ceRunQuickHealthCheck.Checked;
            generalSettings.createQuickSnapshot = ceCreateQuickSnapshot.Checked;
            generalSettings.addSQLServerFolders = ceDefaultFolders.Checked;
            if (generalSettings.addSQLServerFolders)
                generalSettings.serverFolder = cbFolders.EditValue.ToString();
            else
                generalSettings.serverFolder = null;
            
            generalSettings.isArchiveOlder = ceArchiveData.Checked;
            if (generalSettings.isArchiveOlder)
            {
                generalSettings.archiveTimeSize = (int)seArchiveDataValue.Value;
                // The period index becomes the enum by a plain cast, so index 2 chosen by the
                // checkbox handler becomes the ArchiveTime with value 2.
                generalSettings.archiveTime = (Shared.Enums.ArchiveTime)cbArchiveDataPeriod.SelectedIndex;
                generalSettings.isArchiveCRD = ceOnlyIfCRD.Checked;
                if (generalSettings.isArchiveCRD)
                {
                    generalSettings.archiveCRDSize = (int)seCrdValue.Value;
                    generalSettings.archiveSize = (Shared.Enums.ArchiveSize)cbCrdSize.SelectedIndex;
                }
            }
            generalSettings.chAuthor = ceAuthor.Checked;
            if (ceAuthor.Checked)
            {
                generalSettings.txtAuthor = txtAuthor.Text;
            }
            generalSettings.chLegal = ceLegal.Checked;
            if (ceLegal.Checked)
            {
                generalSettings.txtLegal = txtLegal.Text;
            }
            generalSettings.chLink = ceLink.Checked;
            if (ceLink.Checked)
            {
                generalSettings.txtLink = txtLink.Text;
            }
            generalSettings.chText = ceText.Checked;
            if (ceText.Checked)
            {
                generalSettings.txtText = txtText.Text;
            }
            // Renewal, theme and telemetry go to both the view model and the singleton.
            // Update-at-startup and patches are read from the singleton, which UpdateOptions edits
            // after LoadOptionsSettings has bound it.
            generalSettings.DontShowRenewal = updateOptions.UpdaterOptions.DontShowRenewal;
            ManageOptions.Instance.DontShowRenewal = updateOptions.UpdaterOptions.DontShowRenewal;
            generalSettings.CheckForUpdatesAtStartup = ManageOptions.Instance.CheckForUpdatesAtStartup;
            generalSettings.ShowPatches = ManageOptions.Instance.ShowPatches;
            generalSettings.Theme = themeChooser.ThemeOptions.Theme;
            ManageOptions.Instance.Theme = themeChooser.ThemeOptions.Theme;
            generalSettings.TelemetryOn = usageStatistics.TelemetryOption.TelemetryOn;
            ManageOptions.Instance.TelemetryOn = usageStatistics.TelemetryOption.TelemetryOn;
        }

        /// <summary>
        /// Any checkbox that changes state here runs its handler, which disables the dependent
        /// editors and restores their default values. The theme line goes through
        /// themeChooser.ThemeOptions, which the designer leaves null, so LoadOptionsSettings must
        /// have bound it first.
        /// </summary>
        public void LoadDefaults()
        {
            ceRunQuickHealthCheck.Checked = true;
            ceCreateQuickSnapshot.Checked = false;
            ceDefaultFolders.Checked = false;
            ceAuthor.Checked = false;
            ceLegal.Checked = false;
            ceLink.Checked = false;
            ceText.Checked = false;
            ceOnlyIfCRD.Checked = false;
            ceArchiveData.Checked = false;
            themeChooser.ThemeOptions.Theme = "Visual Studio 2013 Dark";
            ManageOptions.Instance.DontShowRenewal = false;
            updateOptions.UpdaterOptions = ManageOptions.Instance;
            ManageOptions.Instance.TelemetryOn = true;
            usageStatistics.TelemetryOption = ManageOptions.Instance;
        }

        /// <summary>
        /// Checking clears the box so the user starts with empty text; unchecking restores the
        /// resource default and locks the editor. The Legal, Link and Text handlers below do the
        /// same with their own defaults.
        /// </summary>
        private void ceAuthor_CheckedChanged(object sender, EventArgs e)
        {
            if (ceAuthor.Checked)
            {
                txtAuthor.Enabled = true;
                txtAuthor.Text = "";
            }
            else
            {
                txtAuthor.Text = Resources.AuthorDefault;
                txtAuthor.Enabled = false;
            }
        }

        private void ceLegal_CheckedChanged(object sender, EventArgs e)
        {
            if (ceLegal.Checked)
            {
                txtLegal.Enabled = true;
                txtLegal.Text = "";
            }
            else
            {
                txtLegal.Text = Resources.CompanyDefault;
                txtLegal.Enabled = false;
            }
        }

        private void ceLink_CheckedChanged(object sender, EventArgs e)
        {
            if (ceLink.Checked)
            {
                txtLink.Enabled = true;
                txtLink.Text = "";
            }
            else
            {
                txtLink.Text = Resources.LinkDefault;
                txtLink.Enabled = false;
            }
        }

        private void ceText_CheckedChanged(object sender, EventArgs e)
        {
            if (ceText.Checked)
            {
                txtText.Enabled = true;
                txtText.Text = "";
            }
            else
            {
                txtText.Text = Resources.TextDefault;
                txtText.Enabled = false;
            }
        }

        /// <summary>
        /// Checking seeds a value of 1 and the third period item; unchecking resets the value to 1
        /// and clears the selection with -1. The CRD row is not reset here.
        /// </summary>
        private void ceArchiveData_CheckedChanged(object sender, EventArgs e)
        {
            if (ceArchiveData.Checked)
            {
                seArchiveDataValue.Enabled = true;
                seArchiveDataValue.Value = 1;
                cbArchiveDataPeriod.Enabled = true;
                cbArchiveDataPeriod.SelectedIndex = 2;
            }
            else
            {
                seArchiveDataValue.Enabled = false;
                seArchiveDataValue.Value = 1;
                cbArchiveDataPeriod.Enabled = false;
                cbArchiveDataPeriod.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Checking seeds a CRD value of 5 and the second size item; unchecking returns to 1 and no
        /// selection.
        /// </summary>
        private void ceOnlyIfCRD_CheckedChanged(object sender, EventArgs e)
        {
            if (ceOnlyIfCRD.Checked)
            {
                seCrdValue.Enabled = true;
                seCrdValue.Value = 5;
                cbCrdSize.Enabled = true;
                cbCrdSize.SelectedIndex = 1;
            }
            else
            {
                seCrdValue.Enabled = false;
                seCrdValue.Value = 1;
                cbCrdSize.Enabled = false;
                cbCrdSize.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Scrollbars are first removed, then shown again only if the text needs more height than
        /// the editor has.
        /// </summary>
        private void txtText_TextChanged(object sender, EventArgs e)
        {

            txtText.Properties.ScrollBars = ScrollBars.None;

            // The measurement is deferred with BeginInvoke so it runs after the memo has processed
            // the new text and refreshed its view info.
            BeginInvoke(((MethodInvoker)(() =>
            {
                //get the text width we need
                var memoEditViewInfo = txtText.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo;
                var cache = new DevExpress.Utils.Drawing.GraphicsCache(txtText.CreateGraphics());
                var info = new DevExpress.Utils.Drawing.ObjectInfoArgs();
                var graphics2 = txtText.CreateGraphics();
                var textBounds = graphics2.MeasureString(txtText.Text, (memoEditViewInfo).Appearance.Font, 0, (memoEditViewInfo).Appearance.GetStringFormat());
                float width = textBounds.Width+6;
                info.Bounds = new Rectangle(0, 0, (int)width, memoEditViewInfo.ClientRect.Height);
                // The border painter turns the measured client size into the editor's outer size
                // so it can be compared with the control's Width.
                Rectangle r = (memoEditViewInfo).BorderPainter.CalcBoundsByClientRectangle(info);
                cache.Dispose();
                bool needHorzScrollbar = r.Width > txtText.Width;
                memoEditViewInfo = txtText.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo;
                cache = new DevExpress.Utils.Drawing.GraphicsCache(txtText.CreateGraphics());
                // CalcHeight gives the client height the text needs when wrapped to the mask box
                // width. The border is then added, and the result is compared with the control
                // height. For example, with the designer height of 30, an outer height of 52 turns
                // the vertical scrollbar on.
                int height = ((DevExpress.XtraEditors.ViewInfo.IHeightAdaptable)memoEditViewInfo).CalcHeight(cache, memoEditViewInfo.MaskBoxRect.Width);
                info = new DevExpress.Utils.Drawing.ObjectInfoArgs();
                info.Bounds = new Rectangle(0, 0, memoEditViewInfo.ClientRect.Width, height);
                r = (memoEditViewInfo).BorderPainter.CalcBoundsByClientRectangle(info);
                cache.Dispose();
                bool needVertScrollbar = r.Height > txtText.Height;

                if (needVertScrollbar)
                {
                    txtText.Properties.ScrollBars = ScrollBars.Vertical;
                }
            })));
        }

        /// <summary>
        /// Checking enables the combo and fills it with m_DefatulString; unchecking disables it and
        /// clears the selection.
        /// </summary>
        private void ceDefaultFolders_CheckedChanged(object sender, EventArgs e)
        {
            if (ceDefaultFolders.Checked)
            {
                cbFolders.Enabled = true;
                cbFolders.EditValue = m_DefatulString;
            }
            else
                if (!ceDefaultFolders.Checked)
            {
                cbFolders.Enabled = false;
                cbFolders.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Checks only apply when the default-folders box is checked; an empty folder text shows a
        /// warning and returns false, and any other state returns true.
        /// </summary>
        public bool ValidateGeneralSettings()
        {
            if (ceDefaultFolders.Checked)
            {
                if (string.IsNullOrEmpty(cbFolders.EditValue.ToString()))
                {
                    MetroMessage.Warning(this, SharedResources.FolderCantBeEmpty, MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        private void cbFolders_SelectedValueChanged(object sender, EventArgs e)
        {
            // A null selection, as after AddFolders sets the index to -1, is ignored.
            var editor = sender as ComboBoxEdit;
            if (editor.SelectedItem == null)
                return;
            var text = editor.SelectedItem.ToString();
            // The comparison is exact and case-sensitive against m_NewFolder.
            if (text.Equals(m_NewFolder))
            {
                // Existing names are copied before the dialog so the duplicate test uses the list
                // as it was.
                var existingFolders = ManageOptions.Instance.Folders.ToArray();
                string newFolder = "";
                using (var form = new EditFolderNameForm((SharedResources.CreateNewFolder),
                    string.Empty, null, null))
                {
                    if(form.ShowDialog() == DialogResult.OK)
                    {
                        newFolder = form.FolderName;
                    }
                    else
                    {
                        // Cancelling returns at once, leaving the list unchanged and the
                        // new-folder item still selected.
                        return;
                    }
                }
                
                var list = ManageOptions.Instance.Folders;
                // The duplicate test ignores case, so "Prod" is rejected when "prod" exists.
                if (existingFolders.Any(x => x.Equals(newFolder, StringComparison.OrdinalIgnoreCase)) != true)
                {
                    list.Add(newFolder);
                    // The list is assigned back and saved so the new folder persists beyond this
                    // control.
                    ManageOptions.Instance.Folders = list;
                    ManageOptions.Instance.Save();
                }
                else
                {
                    MetroMessage.Info(this, SharedResources.FolderAlreadyExists);
                }
                // The combo is rebuilt from the stored list and the typed name is selected, even
                // when it was reported as already existing.
                AddFolders();
                cbFolders.EditValue = newFolder;
            }           
        }
    }
}
