/*
 * Provides the wizard step where a user sets an alert's title, description, severity and
 * notification throttle, and picks variables to insert into the text. InitializeViewModel stores
 * the view model, subscribes to its save and load events, then fills the editors and builds a grid
 * of variable buttons. A variable button inserts the variable's value at the caret of whichever
 * text editor has focus. Key presses re-run the syntax highlighting. When the view model raises
 * its events, the handlers move onto the UI thread and copy the editor values back into the alert
 * or the view model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Audit.Shared.Alerts;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using SelsaRen.Defrag.UI.Helpers;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using ColumnDefinition = DevExpress.XtraLayout.ColumnDefinition;
using RowDefinition = DevExpress.XtraLayout.RowDefinition;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    public partial class AlertBasicSettings : AlertWizardBaseControl
    {
        #region Constants
        /// <summary>
        /// Odd table columns in the variables grid use this as a percent width, so they act as
        /// stretchable gaps between button columns.
        /// </summary>
        private const int COL_SIZE_EMPTY = 100;
        /// <summary>
        /// Pixel width of each even column, which holds one button: 100 + 45 = 145.
        /// </summary>
        private const int COL_SIZE_FILLED = COL_SIZE_EMPTY + 45;
        /// <summary>
        /// Row height passed with SizeType.AutoSize, so the layout may size the row to its content.
        /// </summary>
        private const int ROW_SIZE = 25;
        #endregion
        #region Fields
        private IEnumerable<Variable> m_alertingVariables;
        private AlertSetupViewModel m_alertSetupViewModel;
        /// <summary>
        /// Fore color applied to inserted variable values by UpdateText.
        /// </summary>
        private readonly Color m_variableColor = Color.FromArgb(77, 130, 184);
        /// <summary>
        /// Filled in InitializeControls; stays null until InitializeViewModel has run.
        /// </summary>
        private List<RichEditControl> m_txtControls;
        private Color m_txtColor
        {
            get
            {
                // Re-read on every access, so it follows the active skin's translation of the
                // system window color.
                return CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel)
                                  .TranslateColor(SystemColors.Window);
            }
        }
        #endregion
        #region Constructors
        public AlertBasicSettings()
        {
            this.InitializeComponent();
        }
        #endregion
        #region Methods
        public void HighlightVariables()
        {
            // For each editor, the document, control and view back colors are set before the
            // highlight service is swapped in, so text the service does not mark keeps the skin's
            // window color.
            foreach (var txtControl in this.m_txtControls)
            {
                // set the base control color to the final color, this way it will replace all non highlighted text
                txtControl.Document.DefaultCharacterProperties.BackColor = this.m_txtColor;
                txtControl.Document.DefaultParagraphProperties.BackColor = this.m_txtColor;
                txtControl.BackColor = this.m_txtColor;
                txtControl.ActiveView.BackColor = this.m_txtColor;
                var service = new CustomSyntaxHighlightService(txtControl.Document);
                service.SetDefaultFontStyle.ForeColor = txtControl.Document.DefaultCharacterProperties.ForeColor;
                // A new service replaces the editor's ISyntaxHighlightService on every call, and
                // Execute runs it once straight away.
                txtControl.ReplaceService<ISyntaxHighlightService>(service);
                service.Execute();
            }
        }
        public override void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
        {
            this.m_alertSetupViewModel = alertSetupViewModel;

            this.m_alertSetupViewModel.AlertSaved += this.AlertViewModel_AlertSaving;
            this.m_alertSetupViewModel.LoadCurrentAlertSettings += this.AlertSetupViewModel_LoadCurrentAlertSettings;

            // LoadAlertingVariables has to finish before InitializeControls, because
            // InitializeVariables reads m_alertingVariables and hands it to SetVariables.
            this.LoadAlertingVariables();
            // InitializeControls reads the title, description, severity and throttle values from
            // m_alertSetupViewModel, so the view model must be assigned first.
            this.InitializeControls();
        }
        public void SetMetroButtons()
        {
            foreach (var group in this.lcgAlertingVarsGroup.Items)
            {
                var control = ((LayoutControlItem)group).Control;
            }
        }
        protected override void InitializeControls()
        {
            this.txtTitle.Text = this.m_alertSetupViewModel.AlertBasicTitle;
            this.txtDescription.Text = this.m_alertSetupViewModel.AlertBasicDescription;
            // The designer lists Low, Medium and High in the order of their values 0, 1 and 2, so
            // the stored level is used directly as an index.
            this.ieSeverityLevel.SelectedIndex = this.m_alertSetupViewModel.AlertSeverityLevel;
            this.ShowNotificationLimit(this.m_alertSetupViewModel.IsAlertTypeDataOrCustom);
            // This list must exist before InitializeVariables, because HighlightVariables iterates
            // it and Variable_Click searches it.
            this.m_txtControls = new List<RichEditControl>
            {
                this.txtDescription,
                this.txtTitle
            };

            this.InitializeVariables();
        }
        private void AlertSetupViewModel_LoadCurrentAlertSettings()
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the handler, so the view model sees
                // the updated level as soon as the event returns.
                this.Invoke(new Action(this.AlertSetupViewModel_LoadCurrentAlertSettings));
                return;
            }

            this.m_alertSetupViewModel.SeverityLevel = this.ieSeverityLevel.SelectedIndex;
        }
        private void AlertViewModel_AlertSaving(AlertsMonitor alert)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<AlertsMonitor>(this.AlertViewModel_AlertSaving), alert);
                return;
            }

            // Takes the plain Text of both rich editors, so variable coloring is not carried into
            // the alert.
            alert.ReportOptions.UserTitle = this.txtTitle.Text;
            alert.ReportOptions.UserSummary = this.txtDescription.Text;
            alert.ReportOptions.Severity = (Severity)this.ieSeverityLevel.SelectedIndex;

            // The throttle flag is only written when the limit row was shown, which
            // ShowNotificationLimit decided from IsAlertTypeDataOrCustom; otherwise the alert
            // keeps its existing value.
            if (this.lciNotificationLimit.Visibility == LayoutVisibility.Always)
            {
                alert.ReportOptions.ThrottleReports = this.chkNotificationLimit.Checked;
            }
        }
        private void CreateButton(Variable variable)
        {
            // Tag keeps the Variable, so Variable_Click can read its Value without a lookup.
            var button = new MetroButton
            {
                Text = variable.Title,
                Dock = DockStyle.Fill,
                Location = new Point(0, 0),
                TabIndex = 0,
                Image = variable.Image,
                ToolTip = variable.Tooltip,
                Tag = variable
            };
            button.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            button.ImageToTextIndent = 10;
            button.ImageToTextAlignment = ImageAlignToText.LeftCenter;
            button.Click += this.Variable_Click;
            // The button only joins the group's item list here; CreateVariables later assigns its
            // row and column.
            this.lcgAlertingVarsGroup.AddItem(string.Empty,
                                              button,
                                              null,
                                              InsertType.Left);
        }
        private void CreateColumns(int totalColumns)
        {
            // Even indices get fixed button columns and odd ones get percent gaps. With
            // totalColumns 13 this gives 7 button columns at 0, 2, …, 12 and 6 gaps.
            for (var i = 0; i <= totalColumns - 1; i++)
            {
                ColumnDefinition column;
                if (i % 2 == 0)
                {
                    column = new ColumnDefinition(this.lcgAlertingVarsGroup, COL_SIZE_FILLED, SizeType.Absolute);
                }
                else
                {
                    column = new ColumnDefinition(this.lcgAlertingVarsGroup, COL_SIZE_EMPTY, SizeType.Percent);
                }
                this.lcgAlertingVarsGroup.OptionsTableLayoutGroup.ColumnDefinitions.Add(column);
            }
        }
        private void CreateRow()
        {
            var row = new RowDefinition(this.lcgAlertingVarsGroup, ROW_SIZE, SizeType.AutoSize);
            this.lcgAlertingVarsGroup.OptionsTableLayoutGroup.RowDefinitions.Add(row);
        }
        private void CreateVariables(int columns)
        {
            var variablesGroupItemCount = this.lcgAlertingVarsGroup.Items.Count;
            // Rows are rounded up. For example, 10 buttons with 7 columns need Math.Ceiling(10 /
            // 7) = 2 rows.
            var requiredRows = Math.Ceiling((decimal)variablesGroupItemCount / columns);
            // Turns the button count per row into the table column count including gaps: 7 becomes
            // 13.
            columns = (columns * 2) - 1;
            this.CreateColumns(columns);

            var currentItem = 0;
            while (currentItem <= variablesGroupItemCount)
            {
                for (var i = 0; i <= requiredRows - 1; i++)
                {
                    this.CreateRow();
                    // j runs 0, 2, …, 12, so each row takes up to 7 items. With 10 items, row 0
                    // holds items 0–6 and row 1 holds items 7–9 in columns 0, 2 and 4, then the
                    // method returns.
                    for (var j = 0; j <= columns; j += 2)
                    {
                        // Stops as soon as every item has a cell. With zero items the row loop
                        // never runs and only the columns are added.
                        if (currentItem == variablesGroupItemCount)
                        {
                            return;
                        }
                        this.lcgAlertingVarsGroup.Items[currentItem].OptionsTableLayoutItem.RowIndex = i;
                        this.lcgAlertingVarsGroup.Items[currentItem].OptionsTableLayoutItem.ColumnIndex = j;
                        //just in case changes to BaseLayoutItemProperties.DefaultTextVisible
                        this.lcgAlertingVarsGroup.Items[currentItem].TextVisible = false;
                        currentItem++;
                    }
                }
                // The while body runs once; every item has been placed or the method has already
                // returned.
                return;
            }
        }
        private void InitializeVariables()
        {
            this.HighlightVariables();
            // Buttons are created in Title order from m_alertingVariables, which
            // LoadAlertingVariables must have set.
            this.SetVariables(this.m_alertingVariables);
        }
        private void InsertVariable(RichEditControl txtControl, string variableValue)
        {
            // The two inserts are batched between BeginUpdate and EndUpdate, so the editor redraws
            // once.
            txtControl.BeginUpdate();

            // add empty spaces between variable value and the default text
            this.UpdateText(txtControl, variableValue, this.m_variableColor);
            // add empty spaces for the next variable(add empty space before inserted text)
            this.UpdateText(txtControl, string.Empty, this.m_txtColor);

            txtControl.EndUpdate();
        }
        private void LoadAlertingVariables()
        {
            // Keeps the view model's variable collection for SetVariables.
            this.m_alertingVariables = this.m_alertSetupViewModel.AlertingVariables;
        }
        private void SetVariables(IEnumerable<Variable> variables)
        {
            foreach (var variable in variables.OrderBy(p => p.Title).ToList())
            {
                this.CreateButton(variable);
            }
            this.SetMetroButtons();
            // Passes 7 buttons per row, which CreateVariables turns into 13 table columns.
            this.CreateVariables(7);
        }
        private void ShowNotificationLimit(bool visible)
        {
            this.lciNotificationLimit.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
            if (visible)
            {
                // The checkbox is only loaded from the view model when the row is visible;
                // otherwise it keeps its designer default of checked.
                this.chkNotificationLimit.Checked = this.m_alertSetupViewModel.ThrottleReports;
            }
        }
        private void TextControl_TextChanged(object sender, EventArgs e)
        {
            var txtControl = sender as RichEditControl;
            ScrollBarBase scrollBar = null;
            // this will if verical scrollbar appears on multiple lines scenario
            var scrollbarProperty = txtControl.ActiveView.Control.GetType()
                                              .GetProperty("VerticalScrollBar", BindingFlags.Instance | BindingFlags.NonPublic);
            if (scrollbarProperty == null)
            {
                return;
            }
            scrollBar = (ScrollBarBase)scrollbarProperty.GetValue(txtControl.ActiveView.Control, null);
            // The scrollbar is hidden while its Maximum is below the control height. For example,
            // the description editor is 211 high, so a Maximum of 150 hides it and 300 shows it.
            txtControl.Options.VerticalScrollbar.Visibility = (scrollBar.Maximum < txtControl.Height) ?
                RichEditScrollbarVisibility.Hidden : RichEditScrollbarVisibility.Visible;
        }
        private void txtControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-highlights every editor after each key release, so typed text gets the same
            // coloring as inserted variables.
            this.HighlightVariables();
        }
        private void UpdateText(RichEditControl txtControl, string textValue, Color textColor)
        {
            //there has to be an empty space between the inserted text and the default one
            var newText = txtControl.Document.InsertText(txtControl.Document.CaretPosition, string.Format(" {0}", textValue));
            var characterProperties = txtControl.Document.BeginUpdateCharacters(newText);
            characterProperties.ForeColor = textColor;
            txtControl.Document.EndUpdateCharacters(characterProperties);
        }
        private void Variable_Click(object sender, EventArgs e)
        {
            var button = sender as MetroButton;
            // Only an editor that has focus when the click is handled receives the value; if none
            // has focus, the click does nothing.
            var txtControl = this.m_txtControls.Find(p => p.Focused);
            if (txtControl == null)
            {
                return;
            }

            this.InsertVariable(txtControl, ((Variable)button.Tag).Value);
        }
        #endregion
    }
}
