using SelsaRen.Common.Db;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// The wizard's model: the members that name the wizard form.
    /// </summary>
    internal partial class Model
    {
        public Model(SourceControlWizard wizard, IDatabaseInfo databaseInfo)
        {
            Wizard = wizard;
            DatabaseInfo = databaseInfo;
        }

        /// <summary>
        /// The wizard the model serves (its timeout is the login's).
        /// </summary>
        public SourceControlWizard Wizard { get; }

        public SourceControlWizard.ScriptFileDelegate ScriptFileFunction { get; set; }
    }
}
