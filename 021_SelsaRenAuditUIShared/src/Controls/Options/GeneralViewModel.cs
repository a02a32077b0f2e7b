/*
 * Edits a separate ApplicationOptions filled from the constructor argument; Save copies it into
 * the shared ApplicationOptions.Instance before persisting, so the saved values are the edited
 * ones.
 */
using SelsaRen.Audit.UI.Shared.Classes;
using System.Collections.Generic;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    public class GeneralViewModel
    {
        private HashSet<string> m_instancesPath = new HashSet<string>();

        public ApplicationOptions Options { get; private set; } = new ApplicationOptions();

        public GeneralViewModel(ApplicationOptions options)
        {
            options.CopyTo(Options);
        }

        public void Save()
        {
            Options.CopyTo(ApplicationOptions.Instance);
            ApplicationOptions.Instance.Save();
        }
    }
}
