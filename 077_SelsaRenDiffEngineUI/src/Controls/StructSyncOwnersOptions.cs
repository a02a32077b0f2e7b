/*
 * Edits an OptionsStructureSynchronizationOwners object through a Manage owners check box and two
 * levels of radio buttons: Include versus Exclude, and under Exclude a choice of Always, only if
 * different from the connected user, or only if different from the database owner. LoadOptions
 * copies the object's ManageOwners and OwnersIncludingType into the controls, and SaveOptions
 * writes them back. SetDefault resets only the controls. The object passed to the constructor is
 * kept in m_sso and is both read and written, so saving assigns its properties directly.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.DiffEngine.UI.Forms;
using SelsaRen.DiffEngine.UI.Properties;
using DevExpress.XtraEditors;

namespace SelsaRen.DiffEngine.UI.Controls
{
    internal partial class StructSyncOwnersOptions : Option
    {
        private OptionsStructureSynchronizationOwners m_sso;

        public StructSyncOwnersOptions(OptionsStructureSynchronizationOwners sso)
        {
            InitializeComponent();
            m_sso = sso;
            // Stripping the ampersand removes the access-key marker from the caption text so it
            // can serve as the tip title.
            axInfoTipManageOwners.CreateSuperTip(ControlStrings.ManageOwners.Replace("&", ""),
                                                 ControlStrings.ManageOwnersDesc);
        }

        /// <summary>
        /// Leaves m_sso unset, so LoadOptions and SaveOptions need the other constructor outside
        /// design mode.
        /// </summary>
        public StructSyncOwnersOptions()
        {
            InitializeComponent();
        }

        public void CheckInterface()
        {
            _ = chkManageOwners.Checked;
            _ = chkManageOwners.Checked;
            _ = rbtExclude.Checked;
        }

        public override void LoadOptions(bool dontChangeDirty)
        {
            // The designer can host the control without an options object, so loading is skipped
            // there.
            if (DesignMode)
                return;

            chkManageOwners.Checked = m_sso.ManageOwners;
            // IncludingOwners.Include is the stored value for "Include owners", so any other value
            // selects the Exclude radio.
            rbtExclude.Checked = m_sso.OwnersIncludingType != IncludingOwners.Include;
            rbtInclude.Checked = !rbtExclude.Checked;

            // Include and any unlisted value both fall to Always, so the Exclude group has a
            // checked choice even while Include is selected.
            switch (m_sso.OwnersIncludingType)
            {
                case IncludingOwners.ExcludeIfDifferentFromDbo:
                    rbtExcludeIfDifferentFromDbo.Checked = true;
                    break;

                case IncludingOwners.ExcludeIfDifferentFromConnected:
                    rbtExcludeIfDifferentFromConnected.Checked = true;
                    break;

                case IncludingOwners.Include:
                default:
                    rbtExcludeAlways.Checked = true;
                    break;
            }

            CheckInterface();
        }

        public override void SaveOptions()
        {
            if (DesignMode)
                return;

            m_sso.ManageOwners = chkManageOwners.Checked;
            // Starts at Include and changes only when Include is unchecked; if no sub-choice is
            // checked then, Include is saved. Example: Exclude with the connected-user choice
            // saves ExcludeIfDifferentFromConnected.
            IncludingOwners io = IncludingOwners.Include;
            if (!rbtInclude.Checked)
            {
                if (rbtExcludeAlways.Checked)
                    io = IncludingOwners.ExcludeAlways;
                else if (rbtExcludeIfDifferentFromConnected.Checked)
                    io = IncludingOwners.ExcludeIfDifferentFromConnected;
                else if (rbtExcludeIfDifferentFromDbo.Checked)
                    io = IncludingOwners.ExcludeIfDifferentFromDbo;
            }
            m_sso.OwnersIncludingType = io;
        }

        public override void SetDefault()
        {
            // A later SaveOptions would store ManageOwners false and ExcludeAlways; m_sso is not
            // changed until then.
            chkManageOwners.Checked = false;
            rbtExclude.Checked = true;
            rbtInclude.Checked = false;
            rbtExcludeAlways.Checked = true;
            CheckInterface();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplyUILanguage();
        }

        private void axInfoTip1_Click(object sender, EventArgs e)
        {
            this.Focus();
            InfoTips suptpManageOwners = new InfoTips(chkManageOwners, ControlStrings.ManageOwnersDesc,
                                                      SqlExamples.ManageOwners);
            suptpManageOwners.Show();
        }

        #region Evets

        private void chkManageOwners_CheckedChanged(object sender, EventArgs e)
        {
            CheckInterface();
        }

        private void rbtIncludeExclude_CheckedChanged(object sender, EventArgs e)
        {
            CheckInterface();
        }

        #endregion Evets

    }
}
