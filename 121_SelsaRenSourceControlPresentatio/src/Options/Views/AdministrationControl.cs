// The administration page of one linked database (the edit policy, one of optional, permissive and restrictive,
// and whether changes are logged and others' changes may be committed), over AdministrationViewModel.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
    internal class AdministrationControl : XtraUserControl
    {
        private readonly AdministrationViewModel m_viewModel;

        public CheckEdit ceOptional = new CheckEdit { Name = "ceOptional", Text = "Optional" };
        public CheckEdit cePermissive = new CheckEdit { Name = "cePermissive", Text = "Permissive: check out before editing" };
        public CheckEdit ceRestrictive = new CheckEdit { Name = "ceRestrictive", Text = "Restrictive: lock before editing" };
        public CheckEdit ceLogChanges = new CheckEdit { Name = "ceLogChanges", Text = "Log changes" };
        public CheckEdit ceCommitOtherChanges = new CheckEdit { Name = "ceCommitOtherChanges", Text = "Allow committing other users' changes" };

        public AdministrationControl(SelsaRen.SourceControl.Domain.DatabaseLayer.DatabaseInfo databaseInfo)
        {
            m_viewModel = new AdministrationViewModel(databaseInfo);
            ceOptional.Checked = m_viewModel.Model.Optional;
            cePermissive.Checked = m_viewModel.Model.Permissive;
            ceRestrictive.Checked = m_viewModel.Model.Restrictive;
            ceLogChanges.Checked = m_viewModel.Model.LogChanges;
            ceCommitOtherChanges.Checked = m_viewModel.Model.CommitingOtherUsersChanged;

            foreach (var policy in new[] { ceOptional, cePermissive, ceRestrictive })
                policy.CheckedChanged += OnPolicyChecked;

            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            foreach (var edit in new[] { ceOptional, cePermissive, ceRestrictive, ceLogChanges, ceCommitOtherChanges })
            {
                edit.AutoSize = true;
                layout.Controls.Add(edit);
            }
            Controls.Add(layout);
        }

        public void Save()
        {
            m_viewModel.Model.Optional = ceOptional.Checked;
            m_viewModel.Model.Permissive = cePermissive.Checked;
            m_viewModel.Model.Restrictive = ceRestrictive.Checked;
            m_viewModel.Model.LogChanges = ceLogChanges.Checked;
            m_viewModel.Model.CommitingOtherUsersChanged = ceCommitOtherChanges.Checked;
            m_viewModel.Save();
        }

        /// <summary>
        /// The three policies exclude each other: checking one clears the others.
        /// </summary>
        private void OnPolicyChecked(object sender, EventArgs e)
        {
            if (!(sender is CheckEdit checkedPolicy) || !checkedPolicy.Checked)
                return;

            foreach (var policy in new[] { ceOptional, cePermissive, ceRestrictive })
            {
                if (policy != checkedPolicy)
                    policy.Checked = false;
            }
        }
    }
}
