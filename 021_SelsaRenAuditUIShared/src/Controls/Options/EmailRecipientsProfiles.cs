using SelsaRen.Audit.Shared.Email;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    public partial class EmailRecipientsProfiles : BaseControl
    {
        #region Constructors
        /// <summary>
        /// EmailRecipientsProfiles constructor
        /// </summary>
        public EmailRecipientsProfiles()
        {
            InitializeComponent();
        }
        #endregion 'Constructors'

        #region Enumerations
        /// <summary>
        /// Profile state that will be used to define whether a profile is:
        /// - new or existing
        /// - saved or unsaved
        /// - valid or have warning message
        /// </summary>
        public enum ProfileState
        {
            Saved,
            Changed,
            Valid,
            NewUnsaved,
            NewSaved,
            ExistingUnsaved,
            ExistingSaved
        }

        /// <summary>
        /// Type of validation
        /// </summary>
        public enum ValidationType
        {
            ValidateEmail,
            ValidateEmptyField,
            ValidateProfileNameExistence
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised when the view is updated
        /// </summary>
        public event Action Updated;
        #endregion 'Events'

        #region Properties
        /// <summary>
        /// Gets or sets the selected SMTP Profile Email Recipient
        /// </summary>
        public EmailRecipient SelectedEmailRecipient { get; set; }

        /// <summary>
        /// Gets whether the warning tooltip window is visible
        /// </summary>
        private bool IsToolTipVisible
        {
            get
            {
                // Reads the tooltip controller's private "toolWindow" field by reflection, because
                // the controller exposes no visibility flag. If that field is absent, GetField
                // returns null and this getter throws.
                var toolTipForm = typeof(DevExpress.Utils.ToolTipController).GetField("toolWindow", 
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .GetValue(warningToolTip) as DevExpress.Utils.Win.ToolTipControllerBaseWindow;
                // A window that was never created, has been disposed or is hidden all count as not
                // visible.
                return toolTipForm != null && !toolTipForm.IsDisposed && toolTipForm.Visible;
            }
        }

        /// <summary>
        /// Gets if email recipients are valid
        /// </summary>
        private bool IsValidEmailRecipient
        {
            get
            {
                // The grid is refreshed before the fields are read, so the uniqueness check below
                // sees the current list.
                RefreshDatasource();
                // An empty or whitespace profile name or To field fails at once, without any
                // tooltip. Cc and Bcc may be empty.
                if (string.IsNullOrWhiteSpace(txtProfileName.Text) ||
                    string.IsNullOrWhiteSpace(txtSendTo.Text))
                    return false;

                // This may overwrite txtProfileName with the selected profile's name when the
                // typed name is already taken, so the recipient below is built from the corrected
                // text.
                ValidateProfileNameExistence();
                // The second argument is true when the name is still flagged as a duplicate.
                // ValidateProfileNameExistence resets the flag to true before returning, so here
                // it is normally false.
                return m_emailRecipientsProfilesViewModel.ValidateEmailRecipientList(new EmailRecipient()
                {
                    Name = txtProfileName.Text,
                    SendTo = txtSendTo.Text,
                    SendCc = txtSendCc.Text,
                    SendBcc = txtSendBcc.Text
                }, !IsValidProfileName);
            }
        }

        /// <summary>
        /// Gets whether the profile name is unique
        /// </summary>
        public bool IsValidProfileName { get; private set; } = true;
        #endregion

        #region Globals
        /// <summary>
        /// Created on first initialization and reused afterwards. The grid is bound directly to its
        /// EmailRecipientList.
        /// </summary>
        private EmailRecipientsProfilesViewModel m_emailRecipientsProfilesViewModel;
        /// <summary>
        /// These three flags together give the ProfileState values. Every check goes through
        /// CheckProfileState, and any change to the flags changes what Save and leaving the page
        /// do.
        /// </summary>
        private bool m_isSavedProfile = true;
        private bool m_isChangedProfile;
        private bool m_isNewProfile;
        /// <summary>
        /// Holds the profile made by the New button until it is written back to the list.
        /// UpdateProfileToList uses it only while the state is NewUnsaved.
        /// </summary>
        private EmailRecipient m_newEmailRecipient;
        #endregion 'Globals'

        #region Methods

        #region Public methods

        /// <summary>
        /// Check valid email address or bind next profile info to view when user changes current profile.</summary>
        public void CheckValidation()
        {
            if (SelectedEmailRecipient == null)
                return;
         
            // Valid input is committed to the list. Invalid input is reverted for an existing
            // profile, or the half-made profile is dropped.
            if (IsValidEmailRecipient)
            {
                UpdateProfileToList();
            }
            else
            {
                // An edited existing profile is restored by rebinding the fields from the focused
                // grid row. An unsaved new profile is removed from the list instead.
                if (CheckProfileState(ProfileState.ExistingUnsaved))
                    UpdateTextFields();
                else if (CheckProfileState(ProfileState.NewUnsaved))
                {
                    if (SelectedEmailRecipient == null)
                        return;
                    RemoveEmailRecipientsProfiles(new List<EmailRecipient>()
                    {
                        SelectedEmailRecipient
                    });
                }
                    
                // Clears the edit flag after reverting or removing, so the page does not prompt
                // again about the discarded input.
                m_isChangedProfile = false;
            }
        }

        /// <summary>
        /// Hide warning ToolTip</summary>
        /// <param name="hidden">Provides the value to is which hidden warning ToolTip</param>
        public void HideWarningToolTip(bool hidden)
        {
            // Iterates the parent of txtProfileName, while other methods iterate
            // lcEmailRecipientsProfiles directly. Unhooking the Paint handler stops the warning
            // border from being redrawn.
            foreach (MemoEdit textField in txtProfileName.Parent.Controls.OfType<MemoEdit>())
            {
                WarningBorderColor(textField, false);
                textField.Paint -= TextField_Validation;
            }
            if (hidden)
                warningToolTip.HideHint();
        }
        
        /// <summary>
        /// Save new profile or changes to current or selected profile (when it is changed).
        /// </summary>
        public void Save()
        {
            try
            {
                // With no view model or no profiles there is nothing to validate. Listeners are
                // still notified so the host can refresh.
                if (m_emailRecipientsProfilesViewModel == null || m_emailRecipientsProfilesViewModel.EmailRecipientList.Count == 0)
                {
                    Updated?.Invoke();
                    return;
                }
                // Invalid input is silently not saved. The warning display is left to the callers
                // that also run PerformFieldsValidation.
                if (IsValidEmailRecipient)
                {
                    SaveProfiles();
                    // Fields and grid selection are cleared after the save, so the next row click
                    // starts from a clean form.
                    ClearAllFields();
                    gridViewProfiles.ClearSelection();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
        }

        /// <summary>
        /// Save email address fields.
        /// </summary>
        public bool SaveUnsavedSettings()
        {
            try
            {
                // Returns false for "nothing blocks leaving", both when there is nothing to save
                // and when the user declines or the save succeeds.
                if (CheckProfileState(ProfileState.Saved))
                    return false;

                if (MetroMessage.Question(FindForm(), string.Format(GuiStrings.OptionSettingsNotSaved, Environment.NewLine), MessageBoxButtons.YesNo) !=
                    DialogResult.Yes)
                    return false;

                // After the user confirms, valid input is committed and saved. Invalid input turns
                // on the field warnings, reselects the profile and returns true so the caller
                // stays on the page.
                if (IsValidEmailRecipient)
                {
                    PerformFieldsValidation(false);
                    UpdateProfileToList();
                    Save();
                    return false;
                }
                else
                {
                    PerformFieldsValidation(true);
                    SelectProfile(SelectedEmailRecipient.Name);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
                return false;
            }
            finally
            {
                // Runs on every path, including the early returns, so the grid and fields always
                // repaint after the prompt.
                RefreshDatasource();
                RefreshAllFields();
            }
        }
        #endregion 'Public methods'

        #region Protected methods

        /// <summary>
        /// Initializes the control user interface.
        /// </summary>
        protected override void InitializeInternal()
        {
            // Keeps the existing view model on re-entry, so its data and list binding survive
            // reinitialization.
            m_emailRecipientsProfilesViewModel = m_emailRecipientsProfilesViewModel ?? new EmailRecipientsProfilesViewModel();
            gridProfiles.DataSource = m_emailRecipientsProfilesViewModel.EmailRecipientList;

            // Subscribes on every call to InitializeInternal. If it runs more than once, Updated
            // is raised once per subscription.
            m_emailRecipientsProfilesViewModel.ProfilesUpdated += EmailRecipientsProfilesViewModel_Updated;
            // Loading runs off the UI thread. Every UI touch reached from here must marshal
            // through Invoke, as ProfilesRefreshed, UpdateTextFields and
            // TextControl_ShowHideScrollBars do.
            Task.Run(() =>
            {
                m_emailRecipientsProfilesViewModel.LoadRecipientProfiles();
                ReinitializeInternal();

                foreach (MemoEdit textControl in lcEmailRecipientsProfiles.Controls.OfType<MemoEdit>())
                {
                    // Unsubscribing first keeps a repeated initialization from attaching the
                    // scrollbar handler twice.
                    textControl.TextChanged -= TextControl_ShowHideScrollBars;
                    textControl.TextChanged += TextControl_ShowHideScrollBars;
                    // Called directly once, so fields already filled by loading get the correct
                    // scrollbar state without waiting for a text change.
                    TextControl_ShowHideScrollBars(textControl, null);
                }
            });
        }

        /// <summary>
        /// Reinitializes the control user interface.
        /// </summary>
        protected override void ReinitializeInternal()
        {
            // Like InitializeInternal, this runs on a worker thread. Both callees marshal to the
            // UI thread themselves.
            Task.Run(() =>
            {
                ProfilesRefreshed();
                UpdateTextFields();
            });
        }

        #endregion 'Protected methods'

        #region Private methods

        /// <summary>
        /// Create new default profile or bind profile info from grid based on action.</summary>
        /// <param name="createNewProfile">Provides saved or current (from profile grid) profile info to bind to view.</param>
        private void AddOrEditProfile(bool createNewProfile)
        {
            try
            {
                // This is an ordered decision table over the profile flags. Each branch returns,
                // so the first match wins and moving branches changes behaviour.
                if (CheckProfileState(ProfileState.NewUnsaved))
                {
                    // A new profile that has not been edited cannot be left. The warnings are
                    // shown and the grid keeps it selected.
                    if (!CheckProfileState(ProfileState.Changed))
                    {
                        PerformFieldsValidation(true);
                        SelectProfile(SelectedEmailRecipient.Name);
                        return;
                    }
                    // IsValidEmailRecipient has side effects (grid refresh and possible name
                    // reset). Evaluating it after the Changed check avoids running them
                    // needlessly.
                    if (CheckProfileState(ProfileState.Changed) && IsValidEmailRecipient)
                    {
                        PerformFieldsValidation(false);
                        UpdateProfileToList();
                        if (createNewProfile)
                            CreateNewDefaultProfile();
                        return;
                    }
                }
                if (CheckProfileState(ProfileState.ExistingUnsaved) && IsValidEmailRecipient)
                {
                    PerformFieldsValidation(false);
                    UpdateProfileToList();
                    if (createNewProfile)
                        CreateNewDefaultProfile();
                    return;
                }
                // A new profile starts either from a clean saved new state, or after a valid edit
                // has been committed.
                if ((createNewProfile && CheckProfileState(ProfileState.NewSaved) && !CheckProfileState(ProfileState.Changed)) ||
                    (CheckProfileState(ProfileState.Changed) && IsValidEmailRecipient))
                {
                    CreateNewDefaultProfile();
                    return;
                }
                // A plain row click on a saved existing profile just rebinds the fields to the
                // clicked row.
                if (!createNewProfile && CheckProfileState(ProfileState.ExistingSaved) && IsValidEmailRecipient)
                {
                    UpdateTextFields();
                    return;
                }
                // Invalid input disables the grid through PerformFieldsValidation(true), which
                // locks the user onto the current profile until it is fixed.
                if (!IsValidEmailRecipient)
                {
                    PerformFieldsValidation(true);
                    if (SelectedEmailRecipient != null)
                        SelectProfile(SelectedEmailRecipient.Name);
                    return;
                }
                // Reached when no state matched. The flags are reset to saved-existing and the
                // fields are rebound from the focused row.
                ProfileUpdated();
                UpdateTextFields();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
        }

        /// <summary>
        /// Removes selected profiles when the user click on Remove button.</summary>
        /// <param name="sender">Provides the button that raised the event.</param>
        /// <param name="e">Provides event args.</param>
        private void btnDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var selectedProfiles = GetSelectedProfiles();
            // The confirmation text gets an "s" suffix for more than one profile. An empty
            // selection returns without asking.
            if (selectedProfiles.Count == 0 || MetroMessage.Question(FindForm(), 
                string.Format(GuiStrings.DeleteSelectedProfile, selectedProfiles.Count == 1 ? string.Empty : "s"), 
                MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            RemoveEmailRecipientsProfiles(selectedProfiles);
        }

        /// <summary>
        /// Calls AddOrEditProfile method when the user click on New button.</summary>
        /// <param name="sender">Provides the button that raised the event.</param>
        /// <param name="e">Provides event args.</param>
        private void btnNew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Sets the new-profile flag before the call, unless an existing profile has unsaved
            // edits. Even if AddOrEditProfile refuses, the flag stays set.
            if (!CheckProfileState(ProfileState.ExistingUnsaved))
                m_isNewProfile = true;
            AddOrEditProfile(true);
        }

        /// <summary>
        /// Check profile states.</summary>
        /// <param name="profileState">Provide the profile state to check.</param>
        private bool CheckProfileState(ProfileState profileState)
        {
            // Saved means saved and not edited. NewUnsaved and ExistingSaved do not look at the
            // Changed flag, so more than one state can be true at once.
            switch (profileState)
            {
                case ProfileState.Saved:
                    return m_isSavedProfile && !m_isChangedProfile;
                case ProfileState.Changed:
                    return m_isChangedProfile;
                case ProfileState.NewUnsaved:
                    return m_isNewProfile && !m_isSavedProfile;
                case ProfileState.NewSaved:
                    return m_isNewProfile && m_isSavedProfile;
                case ProfileState.ExistingUnsaved:
                    return !m_isNewProfile && m_isChangedProfile;
                case ProfileState.ExistingSaved:
                    return !m_isNewProfile && m_isSavedProfile;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Clears input text in all fields.</summary>
        private void ClearAllFields()
        {
            foreach (MemoEdit textField in lcEmailRecipientsProfiles.Controls.OfType<MemoEdit>())
            {
                textField.ResetText();
            }
        }

        /// <summary>
        /// Creates new profile and bind default profile name.</summary>
        private void CreateNewDefaultProfile()
        {
            try
            {
                // Focus moves first, so that the GotFocus handler's caret placement does not undo
                // the SelectionStart set below.
                txtProfileName.Focus();

                ClearAllFields();
                m_newEmailRecipient = m_emailRecipientsProfilesViewModel.CreateNewDefaultProfile();
                txtProfileName.Text = m_newEmailRecipient.Name;
                txtProfileName.SelectionStart = txtProfileName.Text.Length;
                // Looks up a profile by the generated name. The new profile is then located in the
                // grid by that name.
                SelectedEmailRecipient = m_emailRecipientsProfilesViewModel.GetPrevSelectedProfile(txtProfileName.Text);
                ProfilesRefreshed();
                gridViewProfiles.ClearSelection();
                SelectProfile(m_newEmailRecipient.Name);
                // The flags are set last. SelectProfile and ProfilesRefreshed above must not
                // depend on the new state.
                m_isSavedProfile = false;
                m_isChangedProfile = false;
                m_isNewProfile = true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
        }

        /// <summary>
        /// Disables/Enables all fields for editing.</summary>
        /// <param name="disable">Provides the value to indicate is all fields are disabled.</param>
        private void DisableAllFields(bool disable)
        {
            foreach (MemoEdit textField in lcEmailRecipientsProfiles.Controls.OfType<MemoEdit>())
            {
                textField.ReadOnly = disable;
            }
        }
        
        /// <summary>
        /// Invoked when email recipients profiles viewmodel is updated</summary>
        private void EmailRecipientsProfilesViewModel_Updated()
        {
            Updated?.Invoke();
        }

        /// <summary>
        /// Returns selected profiles (when the multiselect is enabled).</summary>
        private List<EmailRecipient> GetSelectedProfiles()
        {
            var selectedProfiles = new List<EmailRecipient>();

            // With MultiSelect on, this returns every highlighted row, not just the focused one.
            foreach (var focusedRow in gridViewProfiles.GetSelectedRows())
            {
                var selectedProfile = gridViewProfiles.GetRow(focusedRow) as EmailRecipient;
                selectedProfiles.Add(selectedProfile);
            }
            return selectedProfiles;
        }

        /// <summary>
        /// Performs keyboard actions on the page</summary>
        /// <param name="sender">Provides the Control that raised the event</param>
        /// <param name="e">Provides arguments for the event</param>
        private void gridProfiles_KeyUp(object sender, KeyEventArgs e)
        {
           UpdateTextFields();
        }

        /// <summary>
        /// Adds or edits selected profile on click on grid item.</summary>
        /// <param name="sender">Provides the grid control that raised the event.</param>
        /// <param name="e">Provides event args.</param>
        private void gridViewProfiles_RowClick(object sender, RowClickEventArgs e)
        {
            // A single selection or a select-all is cleared before a click, so the clicked row
            // becomes the only context for editing.
            if (gridViewProfiles.SelectedRowsCount == 1 || 
                gridViewProfiles.SelectedRowsCount == m_emailRecipientsProfilesViewModel.EmailRecipientList.Count)
                gridViewProfiles.ClearSelection();
            AddOrEditProfile(false);          
        }

        /// <summary>
        /// Does email recipient fields validation.</summary>
        /// <param name="perform">Provides the value to indicate to perform validation.</param>
        private void PerformFieldsValidation(bool perform)
        {
            // Always detaches first, so one Paint handler at most is attached per field when
            // validation is turned on.
            foreach (MemoEdit textField in lcEmailRecipientsProfiles.Controls.OfType<MemoEdit>())
            {
                textField.Paint -= TextField_Validation;
            }
            if (perform)
            {
                foreach (MemoEdit textField in lcEmailRecipientsProfiles.Controls.OfType<MemoEdit>())
                {
                    textField.Paint += TextField_Validation;
                }
            }
            RefreshAllFields();
            // The grid is disabled while warnings are active, so the user cannot switch profiles
            // until the fields are fixed.
            gridProfiles.Enabled = !perform;
        }

        /// <summary>
        /// Sets fields read-only when there are no profiles and refreshes the datasource.</summary>
        private void ProfilesRefreshed()
        {
            // Reached from worker threads in InitializeInternal, so this re-enters itself on the
            // UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action(ProfilesRefreshed));
                return;
            }
            // With an empty profile list every field becomes read-only. Typing is also blocked in
            // TextField_KeyPress.
            DisableAllFields(m_emailRecipientsProfilesViewModel.EmailRecipientList.Count == 0);
            RefreshDatasource();
        }
        
        /// <summary>
        /// Clears warning tooltip and sets states after profile is updated.</summary>
        private void ProfileUpdated()
        {
            PerformFieldsValidation(false);
            m_isSavedProfile = true;
            m_isChangedProfile = false;
            m_isNewProfile = false;
            RefreshAllFields();
        }

        /// <summary>
        /// Refreshes all email recipients profiles fields.</summary>
        private void RefreshAllFields()
        {
            foreach (MemoEdit textField in lcEmailRecipientsProfiles.Controls.OfType<MemoEdit>())
            {
                textField.Refresh();
            }
        }

        /// <summary>
        /// Refreshes email recipients profiles view model datasource.</summary>
        private void RefreshDatasource()
        {
            gridProfiles.RefreshDataSource();
        }

        /// <summary>
        /// Removes selected profiles</summary>
        /// <param name="selectedProfiles">Provides the selected profiles to remove</param>
        private void RemoveEmailRecipientsProfiles(List<EmailRecipient> selectedProfiles)
        {
            try
            {
                // After removal, the flags are reset to saved-existing and all warnings are
                // cleared, so the page does not prompt for a profile that no longer exists.
                m_emailRecipientsProfilesViewModel.RemoveEmailRecipientsProfiles(selectedProfiles);
                ProfilesRefreshed();
                UpdateTextFields();
                ProfileUpdated();
                HideWarningToolTip(true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
        }

        /// <summary>
        /// Updates profile states and does email recipient profiles info update in db and datasource.</summary>
        private void SaveProfiles()
        {
            // Pending text is committed to the in-memory list before the view model persists it.
            UpdateProfileToList();
            m_emailRecipientsProfilesViewModel.AddOrUpdateEmailRecipientProfile();
        }

        /// <summary>
        /// Selects profile specified profile in the grid.</summary>
        /// <param name="profileName">Provides the profile name to be selected.</param>
        private void SelectProfile(string profileName)
        {
            // Leaves a multi-row selection intact.
            if (gridViewProfiles.SelectedRowsCount > 1)
                return;
            // Finds the first row whose Name equals profileName. LocateByValue returns
            // int.MinValue when nothing matches.
            var rowHandle = gridViewProfiles.LocateByValue(0, colProfile, profileName);
            if (rowHandle == int.MinValue)
                return;
            gridViewProfiles.SelectRow(rowHandle);
            RefreshDatasource();
        }

        /// <summary>
        /// Show warning ToolTip</summary>
        /// <param name="validationType">Provides the value to indicate which validation to perform</param>
        /// <param name="isValid">Provides the value to indicate if the message is valid or not</param>
        /// <param name="txtField">Provides the <see cref="MemoEdit"/> text field</param>
        /// <param name="message">Provides the warning message</param>
        private bool ShowWarningToolTip(ValidationType validationType, bool isValid, MemoEdit txtField, string message)
        {
            // Returns true when there is no warning. A false return means a hint is now shown.
            if (isValid)
                return true;
            var warningMessage = string.Empty;
            switch (validationType)
            {
                case ValidationType.ValidateEmptyField:
                    // Not reachable while isValid is false, because valid input already returned
                    // above.
                    if (!Equals(txtField, txtSendTo) & isValid)
                        return true;
                    // The field's Tag text names the field in the message.
                    warningMessage = $"{message} {txtField.Tag}";
                    break;
                case ValidationType.ValidateEmail:
                    warningMessage = $"{message} {txtField.Tag}";
                    break;
                case ValidationType.ValidateProfileNameExistence:
                    warningMessage = message;
                    break;
            }
            warningToolTip.ShowHint(warningMessage, txtField, DevExpress.Utils.ToolTipLocation.RightBottom);
            return false;
        }

        /// <summary>
        /// Show or hide vertical scrollbar for MemoEdit control when the text being typed exceeds the visible area.</summary>
        /// <param name="sender">Provides the control that raised change event</param>
        /// <param name="e">Proivdes the arguments for the event</param>
        private void TextControl_ShowHideScrollBars(object sender, EventArgs e)
        {
            // Also called from the loading task, so it marshals to the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs>(TextControl_ShowHideScrollBars), sender, e);
                return;
            }

            var textControl = sender as MemoEdit;
            // Measures the height the text would need at the current width. That height, after
            // borders are added, is compared with the control height to decide whether a vertical
            // scrollbar is needed.
            var graphicsCache = new GraphicsCache(textControl.CreateGraphics());
            var controlViewInfo = textControl.GetViewInfo() as MemoEditViewInfo;
            var objInfoArg = new ObjectInfoArgs();
            int textControlHeight = controlViewInfo.CalcHeight(graphicsCache, controlViewInfo.MaskBoxRect.Width);
            objInfoArg.Bounds = new Rectangle(0, 0, controlViewInfo.ClientRect.Width, textControlHeight);
            var textField = controlViewInfo.BorderPainter.CalcBoundsByClientRectangle(objInfoArg);
            // Disposed by hand. An exception above would leave it undisposed.
            graphicsCache.Dispose();

            Invoke(new Action(() => textControl.Properties.ScrollBars = textField.Height > textControl.Height ?
                                            ScrollBars.Vertical : ScrollBars.None));
        }

        /// <summary>
        /// Valid email recipient text fields and does ToolTip message assignment.</summary>
        /// <param name="sender">Provides the <see cref="MemoEdit"/> text field control.</param>
        /// <param name="e">Provides the key pressed character.</param>
        private void TextField_KeyPress(object sender, KeyPressEventArgs e)
        {
            var txtField = sender as MemoEdit;
            
            try
            {
                // Any keystroke dismisses a visible warning on this field and stops its warning
                // repaint.
                if (IsToolTipVisible)
                {
                    WarningBorderColor(txtField, false);
                    txtField.Paint -= TextField_Validation;
                    warningToolTip.HideHint();
                    txtField.Refresh();
                }
                var prevSelectionIndex = txtField.SelectionStart;
                // With no profiles, all typing is swallowed. This matches the read-only state set
                // in ProfilesRefreshed.
                if (m_emailRecipientsProfilesViewModel.EmailRecipientList.Count == 0)
                {
                    e.Handled = true;
                    return;
                }
                    

                // The key characters 22 and 3 are pressed with Ctrl held, and are dropped when
                // Ctrl is down.
                if (e.KeyChar == 22 || e.KeyChar == 3)   // on CTRL + V = 22, on CTRL + C = 3
                {
                    if ((ModifierKeys & Keys.Control) == Keys.Control)
                        e.Handled = true;
                }
                if (Equals(txtField, txtProfileName))
                {
                    // Profile names allow letters, digits, spaces and backspace (8), with no
                    // leading whitespace. Anything else is swallowed.
                    if (txtField.Text.Length == 0 && char.IsWhiteSpace(e.KeyChar) || (!char.IsWhiteSpace(e.KeyChar) &&
                        !char.IsLetter(e.KeyChar) && !char.IsNumber(e.KeyChar) && e.KeyChar != 8))
                        e.Handled = true;
                }
                if (!Equals(txtField, txtProfileName))
                {
                    // In address fields, a space, newline or comma becomes a ';' separator, unless
                    // the caret is at the start or a ';' already comes before it.
                    if (char.IsWhiteSpace(e.KeyChar) ||
                        e.KeyChar == ',')
                    {
                        if (prevSelectionIndex > 0 && txtField.Text[prevSelectionIndex - 1] != ';')
                            txtField.Text = txtField.Text.Insert(prevSelectionIndex, ";");
                        e.Handled = true;
                    }
                }

                if (e.Handled)
                {
                    // Moves the caret past the inserted separator. When nothing was inserted, the
                    // caret may move one place further than before, or past the end of the text.
                    txtField.SelectionStart = prevSelectionIndex + 2;
                    return;
                }

                SelectedEmailRecipient = m_emailRecipientsProfilesViewModel.GetPrevSelectedProfile(txtProfileName.Text);
                // Only keystrokes that were accepted mark the profile as changed.
                m_isChangedProfile = true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
        }

        /// <summary>
        /// When text control got focus put the cursor position at the end of the text.</summary>
        /// <param name="sender">Provides the object that raised the event.</param>
        /// <param name="e">Provides event args.</param>
        private void TextField_OnGotFocus(object sender, EventArgs e)
        {
            (sender as MemoEdit).SelectionStart = (sender as MemoEdit).Text.Length;
        }

        /// <summary>
        /// Checks empty field validation.</summary>
        /// <param name="sender">Provides the Control that raised the event</param>
        /// <param name="e">Provides the paint event arguments</param>
        private void TextField_Validation(object sender, PaintEventArgs e)
        {
            // Called on every repaint while it is attached. The previous hint is cleared so only
            // the current field's result is shown.
            warningToolTip.HideHint();
            var txtField = sender as MemoEdit;
            // Empty Cc and Bcc are allowed and never warned about.
            if (txtField.Text.Length == 0)
            {
                if (Equals(txtField, txtSendCc) || Equals(txtField, txtSendBcc))
                    return;
            }
            try
            {
                var message = string.Empty;
                var field = m_emailRecipientsProfilesViewModel.ValidateEmptyField(txtField.Text);
                message = field;
                // Checks run in order: empty field, then either name uniqueness for the profile
                // name or address format for the other fields. The first failure shows its hint.
                var visible = ShowWarningToolTip(ValidationType.ValidateEmptyField, string.IsNullOrWhiteSpace(field), txtField, message);
                if (visible)
                {
                    if (Equals(txtField, txtProfileName))
                    {
                        GetSelectedProfiles();
                        if (!IsValidProfileName)
                        {
                            var profileName = m_emailRecipientsProfilesViewModel.ValidateProfileNameExists(txtField.Text);
                            message = profileName;
                            visible = ShowWarningToolTip(ValidationType.ValidateProfileNameExistence, string.IsNullOrWhiteSpace(profileName), txtField, message);
                        }
                    }
                    else
                    {
                        var address = m_emailRecipientsProfilesViewModel.ValidateEmail(txtField.Text);
                        message = address;
                        visible = ShowWarningToolTip(ValidationType.ValidateEmail, string.IsNullOrWhiteSpace(address), txtField, message);
                    }
                }
                // A passing field detaches its own Paint handler. A failing field keeps it and
                // gets a red border.
                if (visible)
                {
                    WarningBorderColor(txtField, false);
                    txtField.Paint -= TextField_Validation;
                    return;
                }
                WarningBorderColor(txtField, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
        }

        /// <summary>
        /// Validates that the profile name is unique and restores the selected profile name if it is not.</summary>
        /// <param name="sender">Provides the Control that raised the event. </param>
        /// <param name="e">Provides event args.</param>
        private void txtProfileName_Leave(object sender, EventArgs e)
        {
            ValidateProfileNameExistence();
        }

        /// <summary>
        /// Updates profile details in the grid.</summary>
        private void UpdateProfileToList()
        {
            // Nothing is written while the state is saved and unedited.
            if (CheckProfileState(ProfileState.Saved))
                return;

            // An unsaved new profile is written through m_newEmailRecipient. Otherwise the current
            // selected recipient is edited in place.
            SelectedEmailRecipient = CheckProfileState(ProfileState.NewUnsaved) ? m_newEmailRecipient : SelectedEmailRecipient;
            // The name is stored with its first letter in upper case, and ';'-separated address
            // lists are joined by the view model.
            SelectedEmailRecipient.Name = FileSystem.UppercaseFirstLetterText(txtProfileName.Text);
            SelectedEmailRecipient.SendTo = txtSendTo.Text.Contains(';') ? m_emailRecipientsProfilesViewModel.JoinMultipleEmailAddresses(txtSendTo.Text) : txtSendTo.Text;
            SelectedEmailRecipient.SendCc = txtSendCc.Text.Contains(';') ? m_emailRecipientsProfilesViewModel.JoinMultipleEmailAddresses(txtSendCc.Text) : txtSendCc.Text;
            SelectedEmailRecipient.SendBcc = txtSendBcc.Text.Contains(';') ? m_emailRecipientsProfilesViewModel.JoinMultipleEmailAddresses(txtSendBcc.Text) : txtSendBcc.Text;
            m_emailRecipientsProfilesViewModel.UpdateSelectedEmailRecipientProfile(SelectedEmailRecipient);
            // Fields are rebound from the grid and flags are reset after the update, so the page
            // reads as saved.
            UpdateTextFields();
            ProfileUpdated();
            ProfilesRefreshed();
        }

        /// <summary>
        /// Bind  profile info from grid to view.</summary>
        private void UpdateTextFields()
        {
            // Reached from worker threads in ReinitializeInternal, so it re-enters on the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateTextFields));
                return;
            }

            if (m_emailRecipientsProfilesViewModel.EmailRecipientList.Count == 0)
            {
                ClearAllFields();
                return;
            }
            // With no focused row the fields keep their current text.
            var profileInfo = gridViewProfiles.GetFocusedRow() as EmailRecipient;
            if (profileInfo == null)
                return;

            txtProfileName.Text = profileInfo.Name;
            txtSendTo.Text = profileInfo.SendTo;
            txtSendCc.Text = profileInfo.SendCc;
            txtSendBcc.Text = profileInfo.SendBcc;
            SelectProfile(profileInfo.Name);
            // Focus is returned to the grid.
            gridProfiles.Select();
        }

        /// <summary>
        /// Validates profile name if such profile name already exist.</summary>
        private void ValidateProfileNameExistence()
        {
            // With no profiles or no selected row there is nothing to compare against, and
            // IsValidProfileName keeps its last value.
            if (m_emailRecipientsProfilesViewModel.EmailRecipientList.Count == 0 || GetSelectedProfiles().Count == 0)
                return;

            SelectedEmailRecipient = SelectedEmailRecipient ?? GetSelectedProfiles().First();
            WarningBorderColor(txtProfileName, false);
            txtProfileName.Paint -= TextField_Validation;
            RefreshAllFields();
            if (CheckProfileState(ProfileState.ExistingUnsaved))
            {
                // Names are compared case-insensitively. Keeping the profile's own name is always
                // allowed.
                IsValidProfileName = SelectedEmailRecipient.Name.ToLower() == txtProfileName.Text.ToLower() ||
                    string.IsNullOrEmpty(m_emailRecipientsProfilesViewModel.ValidateProfileNameExists(txtProfileName.Text));
            }
            else
                if (CheckProfileState(ProfileState.NewUnsaved) &&
                    CheckProfileState(ProfileState.Changed))
                IsValidProfileName = string.IsNullOrEmpty(m_emailRecipientsProfilesViewModel.ValidateProfileNameExists(txtProfileName.Text)) ||
                    SelectedEmailRecipient.Name.ToLower() == txtProfileName.Text.ToLower();

            // A duplicate name is reverted to the selected profile's name, and the flag is then
            // reset to true.
            if (!IsValidProfileName)
            {
                txtProfileName.Text = SelectedEmailRecipient.Name;
                IsValidProfileName = true;
            }
        }

        /// <summary>
        /// Warning border color visibility</summary>
        /// <param name="textField">Provides the specified text field that has warning visible</param>
        /// <param name="visible">Provides the value to indicate warning color visibility</param>
        private void WarningBorderColor(MemoEdit textField, bool visible)
        {
            textField.Properties.BorderStyle = visible ? DevExpress.XtraEditors.Controls.BorderStyles.Simple : DevExpress.XtraEditors.Controls.BorderStyles.Default;
            textField.Properties.Appearance.BorderColor = visible ? Color.DarkRed : Color.Transparent;
            // A red warning border also disables the grid. Clearing it enables the grid again.
            gridProfiles.Enabled = !visible;
        }
        #endregion 'Private methods'
        #endregion 'Methods'
    }
}
