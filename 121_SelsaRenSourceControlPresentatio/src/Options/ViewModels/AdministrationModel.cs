// The shared model's edit policies of one linked database as the administration page edits them.
namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    internal class AdministrationModel
    {
        public bool Optional { get; set; }

        public bool Permissive { get; set; }

        public bool Restrictive { get; set; }

        public bool LogChanges { get; set; }

        public bool CommitingOtherUsersChanged { get; set; }
    }
}
