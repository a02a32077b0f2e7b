/*
 * Edits one notification setup: which job events send email, a count threshold, and a list of
 * recipient addresses. The state lives in three fields: the event list, the event count and the
 * address list. The checkboxes, the spin editor and the Add, Edit and Remove buttons keep those
 * fields current. The NotificationInfo property builds a new NotificationInfo from them on read
 * and loads them back into the editors on write. A host calls one of the Setup…Display methods to
 * relabel or hide the dependent options, loads a value through NotificationInfo or
 * SetNotification, and calls ValidateData before reading the result back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Properties;

namespace SelsaRen.Manage.UI.Controls
{
    public partial class NotificationControl : axBaseControl
    {
        #region Private properties

        /// <summary>
        /// Holds the last address taken from the address dialog or from the saved email
        /// configuration.
        /// </summary>
        private string eAddress;
        /// <summary>
        /// Threshold copied from seEventCount on each edit; the designer makes that editor
        /// integer-only with a maximum of 1000.
        /// </summary>
        private int m_eventCount;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the notification info and event count
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public NotificationInfo NotificationInfo
        {
            get
            {
                // A threshold only counts while its checkbox is ticked, so an unticked box resets
                // the field as well as the result. For example, the spinner shows 5 and the box is
                // unticked: the getter stores 0 and returns 0.
                m_eventCount = ceTypeDependent.Checked ? m_eventCount : 0;

                return new NotificationInfo(m_notifyEvents, m_eventCount,
                                            m_emailAddress);
            }
            set
            {
                // A null value clears both lists and unbinds the grid, so every checkbox below
                // ends up unticked.
                if (value == null)
                {
                    m_notifyEvents.Clear();
                    m_emailAddress.Clear();
                    this.gcEmails.DataSource = null;
                }
                else
                {
                    m_notifyEvents = value.NotifyOn;
                    m_eventCount = value.EventCount;

                    // A missing address list becomes an empty one, so Add, Remove and ValidateData
                    // can work on it without null checks.
                    this.m_emailAddress = value.NotifyEmails ?? new List<EmailAddress>();
                    // A plain List raises no change notifications, so the grid is detached and
                    // reattached to show the list's current contents.
                    this.gcEmails.DataSource = null;                    
                    this.gcEmails.DataSource = this.m_emailAddress;
                    this.gvEmails.BestFitColumns();
                }

                // Each Checked assignment below fires chkNotifyEvents_CheckedChanged, which clears
                // m_notifyEvents and rebuilds it from the boxes. The events are therefore copied
                // out first, or the first assignment would wipe the entries still to be read.
                List<NotifyEvents> notifyOn = new List<NotifyEvents>();

                foreach (NotifyEvents ne in m_notifyEvents)
                {
                    notifyOn.Add(ne);
                }

                // Success is set before Dependent2 on purpose: the handler unticks Dependent2
                // whenever Success is off. A loaded Dependent2 therefore survives only when
                // Success is also in the list.
                this.ceSuccess.Checked = notifyOn.Contains(NotifyEvents.Success);
                this.ceFailure.Checked = notifyOn.Contains(NotifyEvents.Failure);
                this.ceSkipped.Checked = notifyOn.Contains(NotifyEvents.Skipped);
                this.ceTypeDependent.Checked =
                    notifyOn.Contains(NotifyEvents.Dependent);
                this.ceTypeDependent2.Checked = notifyOn.Contains(NotifyEvents.Dependent2);
                // Setting EditValue fires seEventCount_EditValueChanged, which keeps m_eventCount
                // in step with the spinner. If Dependent is absent the spinner shows 0, and the
                // getter zeroes the count in any case.
                this.seEventCount.EditValue = ceTypeDependent.Checked ? m_eventCount : 0;
            }
        }

        //---------------------------------------------------------------------
        private List<NotifyEvents> m_notifyEvents = new List<NotifyEvents>();
        /// <summary>
        /// Recipients bound to gcEmails; only entries with Checker true count in ValidateData.
        /// </summary>
        private List<EmailAddress> m_emailAddress = new List<EmailAddress>();

        /// <summary>
        /// Built around gvEmails in the constructor; GetSelection reads its checked row handles.
        /// </summary>
        public GridViewHelper m_gridViewHelper { get; private set; }
        #endregion

        #region Constructor

        //#####################################################################
        public NotificationControl()
        {
            InitializeComponent();

            # region * Setting up gridview appearance

            // Turns the grid into a plain read-only list: no headers, filters, column menus,
            // indicator or horizontal lines.
            this.gvEmails.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvEmails.OptionsBehavior.ReadOnly = true;
            this.gvEmails.OptionsCustomization.AllowFilter = false;
            this.gvEmails.OptionsHint.ShowColumnHeaderHints = false;
            this.gvEmails.OptionsMenu.EnableColumnMenu = false;
            this.gvEmails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvEmails.OptionsView.ShowColumnHeaders = false;
            this.gvEmails.OptionsView.ShowGroupPanel = false;
            this.gvEmails.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvEmails.OptionsView.ShowIndicator = false;

            // Must follow InitializeComponent, because gvEmails has to exist before the helper and
            // its event handlers are attached to it.
            this.m_gridViewHelper = new GridViewHelper(this.gvEmails);
            this.m_gridViewHelper.SetupMultiSelection();

            this.gvEmails.CustomDrawColumnHeader +=
                new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(m_gridViewHelper.GridView_CustomDrawColumnHeader);
            this.gvEmails.MouseDown +=
                new System.Windows.Forms.MouseEventHandler(m_gridViewHelper.GridView_MouseDown);
            this.gvEmails.PopupMenuShowing +=
				new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(m_gridViewHelper.GridView_PopupMenuShowing);

            # endregion

            # region * Setting up email notifications

            // The threshold spinner starts disabled because its checkbox starts unticked;
            // chkNotifyEvents_CheckedChanged keeps the two in step afterwards.
            this.seEventCount.Enabled = this.ceTypeDependent.Checked;
            
            #endregion
        }

        #endregion

        #region Internal and private methods

        //#####################################################################
        internal bool ValidateData()
        {
            // Any selected event needs at least one address with Checker true, and a checked
            // address needs at least one event. For example, events [Failure] with every address
            // unchecked shows the first message and returns false. An empty event list with no
            // checked address passes.
            if (this.m_notifyEvents.Count > 0 && !m_emailAddress.Any(x => x.Checker == true))
            {
                MetroMessage.Info(this, Resources.AtLeastOneEmailAddressIsRequired);
                return false;
            }
            
            if (this.m_notifyEvents.Count == 0 && m_emailAddress.Any(x => x.Checker == true))
            {
                MetroMessage.Info(this, Resources.NoCheckedNoticifations);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Gets the selected email from GridView
        /// </summary>
        private List<EmailAddress> GetSelection()
        {
            // Returns null rather than an empty list when nothing is checked; the Edit and Remove
            // handlers test for that null.
            int[] idx = this.m_gridViewHelper.GetCheckedRows();
            if (idx.Length > 0)
            {
                List<EmailAddress> list = new List<EmailAddress>();

                foreach (int i in idx)
                {
                    list.Add(this.gvEmails.GetRow(i) as EmailAddress);
                }

                return list;
            }

            return null;
        }
        
        /// <summary>
        /// Setup server discovery notifications display
        /// </summary>
        public void SetupServerDiscoveryDisplay()
        {
            // Discovery has no threshold, so the threshold checkbox, its spinner and the gap below
            // the second option are hidden. Hidden boxes keep their state and still feed the event
            // list if ticked.
            this.ceTypeDependent2.Text = "New server(s) found";
            this.lciEventCount.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lciCeTypeDependent.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.esiType2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lblNotifyEvents.Text = "Discovery notify events:";
        }

        /// <summary>
        /// Setup health check notifications display
        /// </summary>
        public void SetupHealthCheckDisplay()
        {
            // Health check keeps every row visible and only relabels the threshold and attachment
            // options.
            this.ceTypeDependent.Text = "Number of failed rules >";
            this.ceTypeDependent2.Text = "Attach report on finish";
            this.lblNotifyEvents.Text = "Health check notify events:";
        }

        /// <summary>
        /// Setup SQL compare notifications display
        /// </summary>
        public void SetupCompareDisplay()
        {
            // Same layout as health check, with the threshold counting differences instead of
            // failed rules.
            this.ceTypeDependent.Text = "Number of differences >";
            this.ceTypeDependent2.Text = "Attach report on finish";
            this.lblNotifyEvents.Text = "Comparison notify events:";
        }

        /// <summary>
        /// Setup SQL documenter notifications display
        /// </summary>
        public void SetupDocumentationDisplay()
        {
            this.ceTypeDependent2.Text = "Attach report on finish";
            // Keeps the attachment option but hides the threshold row items.
            this.lciCeTypeDependent.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lciEventCount.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lblNotifyEvents.Text = "Documentation notify events:";
        }

        public void SetupSnapshotDisplay()
        {
            // Hides both dependent rows and their spacing, leaving only Success, Failure and
            // Skipped.
            this.lciCeTypeDependent.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lciEventCount.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lceTypeDependent2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.esiType2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lblNotifyEvents.Text = "Snapshot notify events:";
        }

        //#####################################################################
        private void NewAddress()
        {
            // On OK the new address is appended with Checker true, so it counts at once toward
            // ValidateData's address requirement.
            EmailAddressForm newEmai = new EmailAddressForm();
            if (newEmai.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.eAddress = newEmai.EmailAddress;
                this.m_emailAddress.Add(new EmailAddress { Email = this.eAddress, Checker = true });
                this.gcEmails.DataSource = null;                
                this.gcEmails.DataSource = this.m_emailAddress;
                this.gvEmails.BestFitColumns();
            }
        }

        //#####################################################################
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Without SMTP settings the user is offered the configuration form. The address dialog
            // opens only if that form closes with OK; answering No or cancelling adds nothing.
            if (!EmailConfigurationForm.isConfigured())
            {
                var dialogResult = MetroMessage.Question(this, "SMTP settings are not configured.\nNotification emails will not be sent.\n\nDo you want to configure email settings?\n ", System.Windows.Forms.MessageBoxButtons.YesNo);

                if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                {
                    EmailConfigurationForm emailConf = new EmailConfigurationForm();
                    emailConf.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

                    if (emailConf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The configured sender address is read here; NewAddress then replaces it
                        // with whatever the dialog returns.
                        var emailConfig = XController.Instance.GetEmailConfiguration();
                        this.eAddress = emailConfig.EmailAddress;
                        this.NewAddress();
                    }
                }
            }
            else
            {
                this.NewAddress();
            }
        }

        //#####################################################################
        private void chkNotifyEvents_CheckedChanged(object sender, EventArgs e)
        {
            // Dependent2 is only available while Success is ticked; unticking Success also unticks
            // and disables it.
            if (!this.ceSuccess.Checked)
            {
                this.ceTypeDependent2.Checked = false;
                this.ceTypeDependent2.Enabled = false;
            }
            else
            {
                this.ceTypeDependent2.Enabled = true;
            }

            // The list is rebuilt from scratch on every change, in the fixed order Success,
            // Failure, Skipped, Dependent, Dependent2, so it never holds duplicates.
            this.m_notifyEvents.Clear();

            if (this.ceSuccess.Checked)
            {
                this.m_notifyEvents.Add(NotifyEvents.Success);
            }
            if (this.ceFailure.Checked)
            {
                this.m_notifyEvents.Add(NotifyEvents.Failure);
            }
            if (this.ceSkipped.Checked)
            {
                this.m_notifyEvents.Add(NotifyEvents.Skipped);
            }
            if (this.ceTypeDependent.Checked)
            {
                this.m_notifyEvents.Add(NotifyEvents.Dependent);
                seEventCount.Enabled = true;
            }
            else
            {
                this.seEventCount.Enabled = false;
            }
            if (this.ceTypeDependent2.Checked)
            {
                this.m_notifyEvents.Add(NotifyEvents.Dependent2);
            }
        }

        //#####################################################################
        private void btnEdit_Click(object sender, EventArgs e)
        {
            List<EmailAddress> selEmail = GetSelection();
            if (selEmail != null)
            {
                // Editing needs exactly one checked row; several checked rows only show a message.
                if (selEmail.Count > 1)
                {
                    MetroMessage.Info(this, SelsaRen.Manage.Shared.Properties.Resources.SelectOnlyOneEmail);
                }
                else
                {
                    EmailAddressForm eForm = new EmailAddressForm(selEmail.FirstOrDefault().Email);
                    eForm.EmailAddressFormText = SelsaRen.Manage.Shared.Properties.Resources.EditEmail;

                    if (eForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The stored entry is found by matching its email text, so with duplicate
                        // addresses only the first match is renamed.
                        EmailAddress emailAddress = m_emailAddress.FirstOrDefault(item => item.Email == selEmail.FirstOrDefault().Email);
                        if (emailAddress != null)
                        {
                            emailAddress.Email = eForm.EmailAddress;
                        }
                        this.gcEmails.DataSource = null;                        
                        this.gcEmails.DataSource = this.m_emailAddress;
                        this.gvEmails.BestFitColumns();
                    }
                }
            }
            else
            {
                MetroMessage.Info(this, SelsaRen.Manage.Shared.Properties.Resources.SelectEmailToEdit);
            }
        }

        //#####################################################################
        private void btnRemove_Click(object sender, EventArgs e)
        {
            List<EmailAddress> emailAddresses = GetSelection();
            if (emailAddresses != null)
            {
                foreach (EmailAddress address in emailAddresses)
                {
                    // Each selected address removes the first entry with equal text. For example,
                    // two checked "a@x" rows run two iterations and remove both entries.
                    EmailAddress email = m_emailAddress.FirstOrDefault(item => item.Email.Equals(address.Email));
                    if (email != null)
                    {
                        this.m_emailAddress.Remove(email);
                    }
                }

                this.gcEmails.DataSource = null;                
                this.gcEmails.DataSource = this.m_emailAddress;
                this.gvEmails.BestFitColumns();
            }
            else
            {
                MetroMessage.Info(this, SelsaRen.Manage.Shared.Properties.Resources.SelectEmailToRemove);
            }
        }

        //#####################################################################
        private void seEventCount_EditValueChanged(object sender, EventArgs e)
        {
            // The cast is exact because the spinner accepts whole numbers only.
            this.m_eventCount = (int)this.seEventCount.Value;
        }

        //#####################################################################
        public void SetNotification(NotificationInfo notification)
        {
            // Routes through the NotificationInfo setter, so null clears the control just as it
            // does there.
            NotificationInfo = notification;
        }
        #endregion
    }
}
