// Gen B's view of a linked repository (what SourceControlDriver.Driver gives its callers).
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;

namespace SelsaRen.Common.ISourceControl
{
    public interface ISourceControlCore : ISourceControlImplementor
    {
        bool IsOfflineModeSupported { get; }

        bool AdditionalSCCommandsSupported { get; }

        bool SupportsProjectType { get; }

        void Login();

        bool GetLatest(bool overwrite = false);

        void CleanLocalRootDirectory();

        bool MapRepository();

        bool RemoveMapping();

        bool UnmapRepository();

        bool SupportRemoveMapping();

        bool CleanupOldWorkspaces();

        bool AreCredentialsValid();

        bool SupportCommentTextBox();

        bool SupportWorkItemAssociation();

        string GetChangesetById(string version);

        string GetObjectScript(string version, string relativePath);

        bool SupportsMergeBranches();

        bool CreateBranch(string target);

        List<string> GetAllBranches(bool refresh = true);

        MergeBranchResult MergeBranch(string sourceBranch, string version, bool commitRemotely);

        bool PushChanges();

        bool CommitAfterMerge(List<CommitObject> changes, string comment);

        bool Commit(List<CommitObject> changes, string comment);

        bool CommitChanges(List<CommitObject> changes, string comment);

        List<Changeset> GetChangesets(int maxCount);

        List<Changeset> GetObjectChangesets(string relativePath, int maxCount);

        List<ChangesetDetails> GetChangesetDetails(string version);

        List<LabelDetails> GetLabels(int maxCount);
    }
}
