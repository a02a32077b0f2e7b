using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

namespace SelsaRen.Refactor.Controls
{
  /// <summary>
  /// Options user control
  /// </summary>
  public class OptionsTab : DevExpress.XtraEditors.XtraUserControl
  {
    /// <summary>
    /// Delegate event for setting changed
    /// </summary>
    public EventHandler SettingsChanged;

    /// <summary>
    /// Delegate event for setting changed
    /// </summary>
    /// <param name="e">Event args</param>
    public void OnSettingsChanged(EventArgs e)
    {
      // Raising is skipped when nobody has subscribed.
      if (this.SettingsChanged != null)
      {
        this.SettingsChanged(this, e);
      }
    }

    /// <summary>
    /// Assigns common events for all custom controls
    /// </summary>
    protected virtual void AssignCommonEvents(object sender = null)
    {     
      try
      {
        foreach (object c in (sender == null ? (Control)this : sender as LayoutControl).Controls)
        {
          CheckEdit checkEdit = c as CheckEdit;
          if (checkEdit != null)
          {
            // Removing before adding keeps one subscription per handler, so calling this again
            // never raises SettingsChanged twice.
            checkEdit.CheckedChanged -= AllCheckBoxesAndRadioButtonsCheckedChanged;
            checkEdit.CheckedChanged += AllCheckBoxesAndRadioButtonsCheckedChanged;
          }
        
          ComboBoxEdit cb = c as ComboBoxEdit;
          if (cb != null)
          {
            cb.SelectedValueChanged -= AllCapitalizationComboBoxSelectedValueChanged;
            cb.SelectedValueChanged += AllCapitalizationComboBoxSelectedValueChanged;
          }

          TextEdit textEdit = c as TextEdit;
          // SpinEdit derives from TextEdit, so it is excluded here and wired by value below; its
          // text changes would otherwise raise a second notice.
          if (textEdit != null && (textEdit as TextEdit).EditorTypeName != "SpinEdit")
          {
            textEdit.TextChanged -= AllEditBoxTextChanged;
            textEdit.TextChanged += AllEditBoxTextChanged;

            textEdit.KeyDown -= AllEditBoxKeyDown;
            textEdit.KeyDown += AllEditBoxKeyDown;
          }

          SpinEdit spinEdit = c as SpinEdit;
          if (spinEdit != null)
          {
            spinEdit.ValueChanged -= AllNudValueChanged;
            spinEdit.ValueChanged += AllNudValueChanged;
          }

          LayoutControl layoutControl = c as LayoutControl;

          //subscribe all nested controls
          if (layoutControl != null)
            AssignCommonEvents(layoutControl);
        }       
      }
      catch (Exception ex)
      {
        RefactorLogger.Instance.Exception(ex);
        throw;
      }
    }
    /// <summary>
    /// Deassigns common controls event
    /// </summary>
    protected virtual void DeAssignCommonEvents(object sender = null)
    {
      if (sender != null)
      {
        try
        {
          foreach (object c in (sender as LayoutControl).Controls)
          {
            CheckEdit checkEdit = c as CheckEdit;
            if (checkEdit != null)
              checkEdit.CheckedChanged -= AllCheckBoxesAndRadioButtonsCheckedChanged;

            ComboBoxEdit cb = c as ComboBoxEdit;
            if (cb != null)
              cb.SelectedValueChanged -= AllCapitalizationComboBoxSelectedValueChanged;

            TextEdit textEdit = c as TextEdit;
            if(textEdit != null)
            {
              // No SpinEdit check is needed: removing a handler that was never added has no
              // effect.
              textEdit.TextChanged -= AllEditBoxTextChanged;
              textEdit.KeyDown -= AllEditBoxKeyDown;
            }

            SpinEdit spinEdit = c as SpinEdit;
            if (spinEdit != null)
              spinEdit.ValueChanged -= AllNudValueChanged;
            //unsubscribe all nested controls
            LayoutControl layoutControl = c as LayoutControl;
            if (layoutControl != null)
              DeAssignCommonEvents(layoutControl);
          }
        }
        catch (Exception ex)
        {
          RefactorLogger.Instance.Exception(ex);
          throw;
        }
      }
    }

    /// <summary>
    /// Overridden in derived classes to reset controls with default settings
    /// </summary>
    /// <param name="control">Control to clear</param>
    public virtual void RefreshControls(Control control) { }

    /// <summary>
    /// Event raise if check box setting changes
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event args</param>
    protected void AllCheckBoxesAndRadioButtonsCheckedChanged(object sender, EventArgs e)
    {
      try
      {
        CheckEdit checkBox = sender as CheckEdit;
        if (checkBox != null)
        {
          // A radio button raises only when it becomes checked, so switching a group gives one
          // notice instead of two; a plain checkbox raises on both states.
          if (!((checkBox as CheckEdit).Properties as RepositoryItemCheckEdit).IsRadioButton || (((checkBox as CheckEdit).Properties as RepositoryItemCheckEdit).IsRadioButton && checkBox.Checked))
          {
            this.OnSettingsChanged(new EventArgs());
          }
        }
      }
      catch (Exception ex)
      {
        RefactorLogger.Instance.Exception(ex);
      }
    }
    /// <summary>
    /// Event raise if capitalization combo box setting changes
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event args</param>
    protected void AllCapitalizationComboBoxSelectedValueChanged(object sender, EventArgs e)
    {
      if (sender is ComboBoxEdit)
      {
        this.OnSettingsChanged(new EventArgs());
      }
    }
    /// <summary>
    /// Event raise if edit box setting changes
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event args</param>
    protected void AllEditBoxTextChanged(object sender, EventArgs e)
    {
      TextEdit tes = sender as TextEdit;
      // Whitespace-only or empty text does not count as a change, so clearing a box raises
      // nothing.
      if (tes != null && !string.IsNullOrEmpty((tes as TextEdit).Text.Trim()))
      {
        this.OnSettingsChanged(new EventArgs());
      }
    }
    /// <summary>
    /// Event raise if edit box key down event triggering
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event args</param>
    protected void AllEditBoxKeyDown(object sender, KeyEventArgs e)
    {
      // The space key is swallowed, so these boxes never receive typed spaces.
      if (e.KeyCode == Keys.Space)
        e.SuppressKeyPress = true;
    }
    /// <summary>
    /// Event raise if nud box setting changes
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event args</param>
    protected void AllNudValueChanged(object sender, EventArgs e)
    {
      this.OnSettingsChanged(new EventArgs());
    }
  }
}
