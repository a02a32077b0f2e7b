/*
 * Base control for diff UI panels: it gives subclasses static shortcuts to the core and temporary
 * project options, a callback that subclasses fire when options change and can mute, and disposal
 * of its component container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Options;

namespace SelsaRen.DiffEngine.UI.Controls
{
    public class DiffUserControl : XtraUserControl
    {
        public delegate void OptionsChangedEvent();

        public delegate void SimpleEvent();

        public IContainer components;

        /// <summary>
        /// While false, RaiseOptionsChanged skips the OptionsChanged callback.
        /// </summary>
        protected bool m_allowRaiseOptionsChanged = true;

        public DiffUserControl()
        {
            InitializeComponent();
        }

        protected static Options CO => Core.StructureProject.Options;

        /// <summary>
        /// This is a property, not an event, so assigning it replaces any earlier handler.
        /// </summary>
        public OptionsChangedEvent OptionsChanged { get; set; }

        protected static CoreProject TempProject => Core.TempProject;
        protected static Options TempProjectOptions => Core.TempProject.Options;

        protected virtual void ApplyUILanguage()
        {
        }

        protected virtual void RaiseOptionsChanged()
        {
            if (m_allowRaiseOptionsChanged)
                OptionsChanged?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
