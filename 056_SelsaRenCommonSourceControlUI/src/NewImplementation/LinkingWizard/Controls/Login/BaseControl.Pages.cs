using System.Collections.Generic;
using SelsaRen.Common.SC;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login
{
    /// <summary>
    /// The members gen A's login pages override: a page fills itself from the recent connections and checks its settings.
    /// </summary>
    public partial class BaseControl
    {
        /// <summary>
        /// Fills the page from the recent connections of its repository type.
        /// </summary>
        internal virtual void LoadOptions(List<ScConnectionInfo> connectionInfoList)
        {
        }

        /// <summary>
        /// Checks the page's settings for the repository path; a failing page leaves its reason in <see cref="Message"/>.
        /// </summary>
        public virtual bool ValidateSettings(ref string fullPath)
        {
            return true;
        }
    }
}
