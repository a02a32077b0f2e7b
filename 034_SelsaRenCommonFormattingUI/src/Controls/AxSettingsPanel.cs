using System;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Logging.Logging;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;
using Janus.Windows.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Class that encapsulates common and widely used functionalities for all setting panels
    /// </summary>
    public class AxSettingsPanel : UserControl
    {
        /// <summary>
        /// Boolean value that stores whether any NumericUpDown element from the form is selected/focused
        /// </summary>
        private bool m_numUpDownSelected;

        /// <summary>
        /// Exposes all the controls and checks if any NumericUpDown is selected or focused
        /// </summary>
        public bool NumUpDownSelected
        {
            get { return m_numUpDownSelected; }
        }

        /// <summary>
        /// Event triggered when a value is changed on some of the controls
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Event Handler triggered when MouseEnter event occurs for each element of the setting tab
        /// It keeps the last focused control on the active tab, and sets focus on first element that is not disabled when switching between tabs
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="eventArgs"></param>
        public void OnMouseEnter(object sender, EventArgs eventArgs)
        {
            // While a numeric box is marked selected, focus is left alone so its typed value is
            // not lost to a stray mouse move over the page.
            if (NumUpDownSelected) return;
            var control = sender as Control;
            if (control == null) return;
            // The page may sit outside a tab page, in which case focus is moved without any scroll
            // handling.
            var tabPage = GetTabPageParent(control);

            if (tabPage != null)
            {
                //Invalidate TabPage form/control Region
                tabPage.Invalidate();

                //Save TabPage Scroll Position
                int scrollPos = tabPage.VerticalScroll.Value;

                //Set Active Control
                Controls[0].Focus();

                //Restore TabPage Scroll Potition
                tabPage.VerticalScroll.Value = scrollPos;

                //Update TabPage Layout
                tabPage.PerformLayout();

                //Refresh TabPage
                tabPage.Refresh();
            }
            else
                Controls[0].Focus();
        }

        /// <summary>
        /// Get tab page parent from current UserControl
        /// </summary>
        /// <param name="control">Current control</param>
        /// <returns>Tab page</returns>
        public static TabPage GetTabPageParent(Control control)
        {
            // Walks up from the control itself, so a TabPage passed in is returned as is; null
            // input or a chain with no TabPage yields null.
            for (; ; control = control.Parent)
                if (control == null) break;
                else if (control is TabPage) return (TabPage)control;

            return null;
        }

        /// <summary>
        /// Searches the parent chain and returns the first instance of type AxSettingsPanel (can be null)
        /// </summary>
        /// <param name="control">Control whose tab to return</param>
        /// <returns>AxSettingsPanel control if found down the control's parents chain, otherwise null.</returns>
        public static AxSettingsPanel GetTabParent(Control control)
        {
            // Same walk as GetTabPageParent, but stops at the nearest AxSettingsPanel, which may
            // be the control itself.
            for (; ; control = control.Parent)
                if (control == null) break;
                else if (control is AxSettingsPanel) return (AxSettingsPanel)control;

            return null;
        }


        /// <summary>
        /// Overrides that store settings should call this base so numeric values are clamped before
        /// they are read out of the controls.
        /// </summary>
        protected virtual void StoreProfile(ref object fo)
        {
            // For security reasons values inserted in NumericUpDown controls are validated when user clicks Ok button
            ValidateNumUpDownValues();
        }

        /// <summary>
        /// Retrieve current user profile settings
        /// </summary>
        /// <param name="fo">Custom Object</param>
        protected virtual void FetchProfile(object fo)
        {

        }

        /// <summary>
        /// Updates all tooltips 
        /// </summary>
        protected virtual void SetToolTipsText()
        { }

        /// <summary>
        /// Sets all the parent controls of the current tab
        /// </summary>
        protected virtual void SetupHierarchy()
        { }

        /// <summary>
        /// Sets all the sibling controls of the current tab
        /// </summary>
        protected virtual void SetupSiblings()
        { }

        /// <summary>
        /// Sets all the siblings and hierarchy parents and load the tooltip for passes tab
        /// </summary>
        protected virtual void SetupTab()
        {
            // Siblings, hierarchy and tooltips are set up before the limits are loaded, and the
            // limits are loaded last, so derived pages can rely on that order.
            SetupSiblings();
            SetupHierarchy();
            SetToolTipsText();
            LoadMinMaxForNums();
        }

        /// <summary>
        /// Event triggered when values on active tab are changed
        /// </summary>
        /// <param name="e"></param>
        public void OnSettingsChanged(EventArgs e)
        {
            // The handler is read twice; if it is removed between the test and the call, the call
            // can fail.
            if (SettingsChanged != null)
                SettingsChanged(this, e);
        }


        /// <summary>
        /// Sets the common events that should be invoked after any changed done on the UI
        /// </summary>
        protected virtual void AssignCommonEvents(Control sender = null)
        {
            // Every failure is logged and then rethrown, so callers still see it.
            try
            {
                Control c;
                // There is no need to provide the current parent if the method is called for the first time - this is only needed to ensure code reusability
                if (sender == null)
                {
                    c = this;
                    // The first-call branch wires only the direct first child for mouse enter;
                    // nested containers get the deselect click handler instead.
                    if (Controls.Count > 0)
                    {
                        // In order to ensure the highlighted text is always of the standard color, it must be done through reseting its color in various events - when user clicks the anywhere of the tab
                        Controls[0].MouseEnter -= OnMouseEnter;
                        Controls[0].MouseEnter += OnMouseEnter;
                    }
                }
                else
                {
                    c = sender;
                    // Containers other than numeric boxes get the deselect click, so a click
                    // anywhere else in the page ends the numeric selection, while a click on a
                    // numeric box only selects it.
                    if (!(c is IAxIntUpDown))
                    {
                        // In order to support custom NumericUpDown controls - OnMouseEnter event is called whenever user deselects any of these controls
                        c.MouseClick -= NumUpDownDeselect;
                        c.MouseClick += NumUpDownDeselect;
                    }
                }

                // A child can match several interfaces and a container type, so each check runs in
                // turn; only container matches stop with continue after recursing.
                foreach (Control childCtrl in c.Controls)
                {
                    var checkable = childCtrl as IAxCheckable;
                    if (checkable != null)
                    {
                        checkable.CheckedChanged -= AllCheckBoxesAndRadioButtonsCheckedChanged;
                        checkable.CheckedChanged += AllCheckBoxesAndRadioButtonsCheckedChanged;
                    }

                    var axComboBox = childCtrl as IAxComboBox;
                    if (axComboBox != null)
                    {
                        axComboBox.SelectedValueChanged -= AllCapitalizationComboBoxSelectedValueChanged;
                        axComboBox.SelectedValueChanged += AllCapitalizationComboBoxSelectedValueChanged;
                    }

                    var axEditBox = childCtrl as IAxEditBox;
                    if (axEditBox != null)
                    {
                        axEditBox.TextChanged -= AllEditBoxTextChanged;
                        axEditBox.TextChanged += AllEditBoxTextChanged;

                        axEditBox.KeyDown -= AllEditBoxKeyDown;
                        axEditBox.KeyDown += AllEditBoxKeyDown;
                    }

                    var axIntUpDown = childCtrl as IAxIntUpDown;
                    if (axIntUpDown != null)
                    {
                        axIntUpDown.Leave -= AllIntegerUpDownLeave;
                        axIntUpDown.Leave += AllIntegerUpDownLeave;

                        axIntUpDown.ValueChanged -= AllNudValueChanged;
                        axIntUpDown.ValueChanged += AllNudValueChanged;

                        axIntUpDown.MouseClick -= NumUpDownSelect;
                        axIntUpDown.MouseClick += NumUpDownSelect;
                    }

                    var tableLayoutPanel = childCtrl as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        AssignCommonEvents(tableLayoutPanel);
                        continue;
                    }

                    var panel = childCtrl as Panel;
                    if (panel != null)
                    {
                        AssignCommonEvents(panel);
                        continue;
                    }

                    var uiGroupbox = childCtrl as UIGroupBox;
                    if (uiGroupbox != null)
                    {
                        AssignCommonEvents(uiGroupbox);
                        continue;
                    }

                    var gBox = childCtrl as GroupBox;
                    if (gBox != null)
                    {
                        AssignCommonEvents(gBox);
                        continue;
                    }

                    // A split container's own Controls hold only its two panels, so each panel is
                    // walked directly rather than the container itself.
                    var splitContainer = childCtrl as SplitContainer;
                    if (splitContainer != null)
                    {
                        AssignCommonEvents(splitContainer.Panel1);
                        AssignCommonEvents(splitContainer.Panel2);
                    }
                }
            }
            catch (Exception e)
            {
                FormattingLogger.Instance.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Deassigns common events that should be invoked after any changed done on the UI
        /// </summary>
        protected virtual void DeAssignCommonEvents(Control sender = null)
        {
            // This mirrors AssignCommonEvents step for step; a handler added there but not removed
            // here stays attached after detaching.
            try
            {
                Control c;

                // There is no need to provide the current parent if the method is called for the first time - this is only needed to ensure code reusability
                if (sender == null)
                {
                    c = this;

                    if (Controls.Count > 0)
                    {
                        // In order to ensure the highlighted text is always of the standard color, it must be done through reseting its color in various events - when user clicks the anywhere of the tab.
                        Controls[0].MouseEnter -= OnMouseEnter;
                    }
                }
                else
                {
                    c = sender;
                    if (!(c is IAxIntUpDown))
                    {
                        // In order to support custom NumericUpDown controls - OnMouseEnter event is called whenever user deselects any of these controls
                        c.MouseClick -= NumUpDownDeselect;
                    }
                }

                foreach (Control childCtrl in c.Controls)
                {

                    var checkable = childCtrl as IAxCheckable;
                    if (checkable != null)
                    {
                        checkable.CheckedChanged -= AllCheckBoxesAndRadioButtonsCheckedChanged;
                    }

                    var axComboBox = childCtrl as IAxComboBox;
                    if (axComboBox != null)
                    {
                        axComboBox.SelectedValueChanged -= AllCapitalizationComboBoxSelectedValueChanged;
                    }

                    var axEditBox = childCtrl as IAxEditBox;
                    if (axEditBox != null)
                    {
                        axEditBox.TextChanged -= AllEditBoxTextChanged;
                        axEditBox.KeyDown -= AllEditBoxKeyDown;
                    }

                    var axIntUpDown = childCtrl as IAxIntUpDown;
                    if (axIntUpDown != null)
                    {
                        axIntUpDown.Leave -= AllIntegerUpDownLeave;
                        axIntUpDown.ValueChanged -= AllNudValueChanged;
                        axIntUpDown.MouseClick -= NumUpDownSelect;
                    }

                    var tableLayoutPanel = childCtrl as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        DeAssignCommonEvents(tableLayoutPanel);
                        continue;
                    }

                    var panel = childCtrl as Panel;
                    if (panel != null)
                    {
                        DeAssignCommonEvents(panel);
                        continue;
                    }

                    var uiGroupbox = childCtrl as UIGroupBox;
                    if (uiGroupbox != null)
                    {
                        DeAssignCommonEvents(uiGroupbox);
                        continue;
                    }

                    var gBox = childCtrl as GroupBox;
                    if (gBox != null)
                    {
                        DeAssignCommonEvents(gBox);
                        continue;
                    }

                    var splitContainer = childCtrl as SplitContainer;
                    if (splitContainer != null)
                    {
                        DeAssignCommonEvents(splitContainer.Panel1);
                        DeAssignCommonEvents(splitContainer.Panel2);
                    }
                }
            }
            catch (Exception e)
            {
                FormattingLogger.Instance.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Refresh control state for enable/disable
        /// </summary>
        /// <param name="control">Control where enable/disable</param>
        public virtual void RefreshControls(Control control)
        {
            foreach (Control childCtrl in control.Controls)
            {
                var axControl = childCtrl as AxControl;
                // Only top-level checkable controls, those with no AxParent, are refreshed; their
                // dependants are assumed to be handled through them. Non-Ax children are skipped,
                // and nested containers are not searched.
                if (axControl is IAxCheckable && axControl.AxParent == null)
                    axControl.EnableDisableContorls(true);
            }
        }

        /// <summary>
        /// Restores the color of all controls that might be highlighted to blend color - the one used on the application
        /// </summary>
        /// <param name="sender">Current control</param>
        public virtual void ResetColors(Control sender = null)
        {
            try
            {
                Control c;
                // There is no need to provide the current parent if the method is called for the first time - this is only needed to ensure code reusability
                if (sender == null)
                {
                    c = this;
                }
                else
                {
                    c = sender;
                }

                // This walks the same container types as AssignCommonEvents, so any control that
                // can be highlighted there can also have its colour reset here.
                foreach (Control childCtrl in c.Controls)
                {
                    var axCheckBox = childCtrl as IAxCheckBox;
                    if (axCheckBox != null)
                    {
                        axCheckBox.CheckBox.ResetForeColor();
                    }

                    var radioBtn = childCtrl as IAxRadioButton;
                    if (radioBtn != null)
                    {
                        radioBtn.RadioButton.ResetForeColor();
                    }

                    var axComboBox = childCtrl as IAxComboBox;
                    if (axComboBox != null)
                    {
                        axComboBox.ComboBox.ResetForeColor();
                    }

                    var axEditBox = childCtrl as IAxEditBox;
                    if (axEditBox != null)
                    {
                        axEditBox.EditBox.ResetForeColor();
                    }

                    var axIntUpDown = childCtrl as IAxIntUpDown;
                    if (axIntUpDown != null)
                    {
                        axIntUpDown.IntUpDown.ResetForeColor();
                    }

                    var tableLayoutPanel = childCtrl as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        ResetColors(tableLayoutPanel);
                        continue;
                    }

                    var panel = childCtrl as Panel;
                    if (panel != null)
                    {
                        ResetColors(panel);
                        continue;
                    }

                    var uiGroupbox = childCtrl as UIGroupBox;
                    if (uiGroupbox != null)
                    {
                        ResetColors(uiGroupbox);
                        continue;
                    }

                    var gBox = childCtrl as GroupBox;
                    if (gBox != null)
                    {
                        ResetColors(gBox);
                        continue;
                    }

                    var splitContainer = childCtrl as SplitContainer;
                    if (splitContainer != null)
                    {
                        ResetColors(splitContainer.Panel1);
                        ResetColors(splitContainer.Panel2);
                    }
                }
            }
            catch (Exception e)
            {
                FormattingLogger.Instance.Exception(e);
                throw;
            }
        }

        #region All controls events

        /// <summary>
        /// Event triggered when option button is checked changed
        /// </summary>
        /// <param name="sender">Radio button control</param>
        /// <param name="e">EventArgs</param>
        protected void AllCheckBoxesAndRadioButtonsCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IAxRadioButton axRadioButton = sender as IAxRadioButton;
                // Radio buttons raise CheckedChanged both when checked and when unchecked;
                // counting only the checked one reports a group switch once.
                if (sender is IAxCheckBox || ((axRadioButton != null) && axRadioButton.Checked))
                {
                    OnSettingsChanged(new EventArgs());
                }
            }
            catch (Exception ex)
            {
                FormattingLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Event triggered when Integer NumericUpDown loses focus
        /// </summary>
        /// <param name="sender">Parent</param>
        /// <param name="e">EventArgs</param>
        protected void AllIntegerUpDownLeave(object sender, EventArgs e)
        {
            // Leaving a numeric box clears the flag, so OnMouseEnter may move focus again.
            m_numUpDownSelected = false;
        }

        /// <summary>
        /// Event triggered when capitalization combobox selected value changed
        /// </summary>
        /// <param name="sender">Combobox control</param>
        /// <param name="e">EventArgs</param>
        protected void AllCapitalizationComboBoxSelectedValueChanged(object sender, EventArgs e)
        {
            // Only a Janus UIComboBox sender counts, even though the handler is attached through
            // IAxComboBox.
            if (!(sender is UIComboBox)) return;
            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Event triggered when Text changed on some of the EditBoxes
        /// </summary>
        /// <param name="sender">EdiTextBox control</param>
        /// <param name="e">EventArgs</param>
        protected void AllEditBoxTextChanged(object sender, EventArgs e)
        {
            var editBox = sender as Janus.Windows.GridEX.EditControls.EditBox;
            // A blank or whitespace-only text raises no change, so clearing a box before typing a
            // new value does not mark the page dirty. A sender of any other type is ignored.
            if (editBox == null || string.IsNullOrEmpty(editBox.Text.Trim())) return;
            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Event triggered when space key is hit down
        /// </summary>
        /// <param name="sender">sender control</param>
        /// <param name="e">KeyEventArgs</param>
        protected void AllEditBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Space is swallowed so edit boxes never receive a space character.
            if (e.KeyCode == Keys.Space)
                e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Event triggered when Integer NumericUpDown value is changed
        /// </summary>
        /// <param name="sender">Parent</param>
        /// <param name="e">EventArgs</param>
        protected void AllNudValueChanged(object sender, EventArgs e)
        {
            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Event triggered when Numeric Updown loses focus
        /// Note: This is done only when custom NumericUpDown is clicked - because of the missing inner border on some of the elements - because OnMouseEnter event is not always triggered
        /// </summary>
        /// <param name="sender">Parent</param>
        /// <param name="e">MouseEventArgs</param>
        protected void NumUpDownDeselect(object sender, MouseEventArgs e)
        {
            // Runs the focus reset only on the transition out of the selected state, so repeated
            // clicks elsewhere do nothing.
            if (m_numUpDownSelected)
            {
                m_numUpDownSelected = false;
                OnMouseEnter(sender, e);
            }
        }

        /// <summary>
        /// Event triggered when Integer Updown is clicked and mouse key is pressed down for the first time
        /// </summary>
        /// <param name="sender">Parent</param>
        /// <param name="e">MouseEventArgs</param>
        protected void NumUpDownSelect(object sender, MouseEventArgs e)
        {
            // The flag is set on a click, not on focus, so tabbing into a numeric box does not
            // block OnMouseEnter.
            m_numUpDownSelected = true;
        }

        /// <summary>
        /// Validate Value for Each NumericUpDown control
        /// </summary>
        /// <param name="sender">Current Control</param>
        protected virtual void ValidateNumUpDownValues(Control sender = null)
        {
            try
            {
                Control c;
                // There is no need to provide the current parent if the method is called for the first time - this is only needed to ensure code reusability
                if (sender == null)
                {
                    c = this;
                }
                else
                {
                    c = sender;
                }

                foreach (Control childCtrl in c.Controls)
                {
                    var axIntUpDown = childCtrl as IAxIntUpDown;
                    if (axIntUpDown != null)
                    {
                        // Values below Minimum become Minimum and values above Maximum become
                        // Maximum; with Minimum 1 and Maximum 10, a 0 becomes 1 and 15 becomes 10.
                        if (axIntUpDown.Value < axIntUpDown.Minimum)
                        {
                            axIntUpDown.Value = axIntUpDown.Minimum;
                        }
                        if (axIntUpDown.Value > axIntUpDown.Maximum)
                        {
                            axIntUpDown.Value = axIntUpDown.Maximum;
                        }
                    }

                    var tableLayoutPanel = childCtrl as TableLayoutPanel;
                    if (tableLayoutPanel != null)
                    {
                        ValidateNumUpDownValues(tableLayoutPanel);
                        continue;
                    }

                    var panel = childCtrl as Panel;
                    if (panel != null)
                    {
                        ValidateNumUpDownValues(panel);
                        continue;
                    }

                    var uiGroupbox = childCtrl as UIGroupBox;
                    if (uiGroupbox != null)
                    {
                        ValidateNumUpDownValues(uiGroupbox);
                        continue;
                    }

                    var gBox = childCtrl as GroupBox;
                    if (gBox != null)
                    {
                        ValidateNumUpDownValues(gBox);
                        continue;
                    }

                    var splitContainer = childCtrl as SplitContainer;
                    if (splitContainer != null)
                    {
                        ValidateNumUpDownValues(splitContainer.Panel1);
                        ValidateNumUpDownValues(splitContainer.Panel2);
                    }
                }
            }
            catch (Exception e)
            {
                FormattingLogger.Instance.Exception(e);
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Loads minimal and maximal acceptable values for numeric values - to be initialised on derived classes
        /// </summary>
        protected virtual void LoadMinMaxForNums()
        { }
    }
}
