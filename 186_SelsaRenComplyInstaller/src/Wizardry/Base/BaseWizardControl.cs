/*
 * Generic base UserControl for wizard pages keyed by a step type T. It exposes the hosting
 * WizardForm<T> and the step info. It supplies default validation, loading, saving and focus
 * behaviour that pages override, and the IBaseWizardControl<T> members forward to these internal
 * virtuals.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Comply.Gui.Wizard;

namespace SelsaRen.Comply.Installer.Wizardry.Base
{
    public class BaseWizardControl<T> : UserControl, IBaseWizardControl<T>
    {
        public BaseWizardControl()
        {
            InitializeComponent();
        }

        #region Properties

        public WizardForm<T> Form
        {
            // Casts the parent form: the result is null when the control is not on a form, and the
            // cast throws InvalidCastException when the form is not a WizardForm<T>.
            get { return (WizardForm<T>)ParentForm; }
        }

        public virtual WizardStepInfo<T> Info { get; set; }

        #endregion

        #region Methods

        public virtual bool ValidateData()
        {
            // By default every page reports its data as valid.
            return true;
        }

        internal virtual void LoadData()
        {
        }

        internal virtual void SaveData()
        {
        }

        internal virtual void CustomFocus()
        {
            WizardForm<T>.FocusFirstControl(this);
        }

        /// <summary>
        /// Explicit implementations are needed because an internal method cannot implicitly
        /// implement an interface member; each one calls the overridable internal version.
        /// </summary>
        void IBaseWizardControl<T>.LoadData() { LoadData(); }

        void IBaseWizardControl<T>.SaveData() { SaveData(); }

        void IBaseWizardControl<T>.CustomFocus() { CustomFocus(); }

        #endregion

        #region Code

        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseControl 
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseControl";
            this.Size = new System.Drawing.Size(131, 134);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
