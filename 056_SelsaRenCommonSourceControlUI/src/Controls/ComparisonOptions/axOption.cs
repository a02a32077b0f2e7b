/*
 * Base panel for comparison options: subclasses override SaveOptions, LoadOptions, SetDefault and
 * ApplyUILanguage, and call SetDirty to raise OptionsChanged while doNotify is true. Wheel input
 * is passed to ScrollMouse.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    public partial class axOption : XtraUserControl
    {
        public IMouseScroll ScrollMouse { get; set; }
        public axOption()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Setting this false lets a subclass change values without raising OptionsChanged.
        /// </summary>
        protected bool doNotify = true;

        public delegate void OptionsChangedEvent();
        [System.ComponentModel.Category("SelsaRen")]
        public event OptionsChangedEvent OptionsChanged;

        protected virtual void SetDirty()
        {
            if (doNotify)
            {
                OptionsChanged?.Invoke();
            }
        }


        public virtual void SaveOptions()
        {

        }
        public virtual void LoadOptions(bool dontChangeDirty)
        {

        }
        public virtual void SetDefault()
        {

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Language text is applied on load, after base.OnLoad has raised the Load event.
            ApplyUILanguage();
        }

        protected virtual void ApplyUILanguage()
        {

        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Without a ScrollMouse the wheel event stops here, so base.OnMouseWheel and
            // MouseWheel handlers do not run.
            if (ScrollMouse == null)
            {
                return;
            }
            ScrollMouse.DoMouseWheel(e);
            base.OnMouseWheel(e);

        }
    }
}
