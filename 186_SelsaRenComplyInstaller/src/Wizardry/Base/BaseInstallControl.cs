/*
 * Base for installer wizard screens that share a BaseViewModel. ControlInitialize(model) must run
 * before a screen uses Model, because it stores the model and only then calls the parameterless
 * hook that subclasses override. ApplyUILanguage runs when the control loads, after the base load
 * handling, so subclasses can set their localized captions there.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Resources;

namespace SelsaRen.Comply.Installer.Wizardry.Base
{
    public class BaseInstallControl : BaseWizardControl<InstallStep>
    {
        public BaseViewModel Model { get; private set; }

        public void ControlInitialize(BaseViewModel model)
        {
            Model = model;
            ControlInitialize();
        }

        protected virtual void ApplyUILanguage()
        {
        }

        protected virtual void ControlInitialize()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ApplyUILanguage();
        }
    }
}
