// Stand-in for the TFS version control client (Microsoft.TeamFoundation.VersionControl.Client, not served).
// No Team Foundation server can be had here: the server and workspace calls refuse; the records stay plain.
using System;
using System.Collections.Generic;
using System.Net;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
	internal static class Server
	{
		internal static Exception Refuse()
		{
			return new Microsoft.TeamFoundation.TeamFoundationServiceUnavailableException("TF31002: No Team Foundation Server can be reached from this stand-in.");
		}
	}

	public enum RecursionType { None, OneLevel, Full }

	public enum ItemType { Any, Folder, File }

	public enum LockLevel { None, CheckIn, CheckOut, Unchanged }

	public enum WorkItemCheckinAction { None, Resolve, Associate }

	public enum WorkingFolderType { Map, Cloak }

	public enum WorkspaceLocation { Server, Local }

	public enum LabelResultStatus { Created, Updated, Deleted }

	public enum LabelChildOption { Fail, Replace, Merge }

	public enum Resolution { None, AcceptMerge, AcceptYours, AcceptTheirs, DeleteConflict, AcceptYoursRenameTheirs, OverwriteLocal }

	[Flags]
	public enum ChangeType { None = 1, Add = 2, Edit = 4, Encoding = 8, Rename = 16, Delete = 32, Undelete = 64, Branch = 128, Merge = 256, Lock = 512 }

	[Flags]
	public enum GetOptions { None = 0, Overwrite = 1, GetAll = 2, Preview = 4, Remap = 8, NoAutoResolve = 16 }

	[Flags]
	public enum MergeOptions { None = 0, ForceMerge = 1, Baseless = 2, NoMerge = 4, AlwaysAcceptMine = 8 }

	[Flags]
	public enum DestroyFlags { None = 0, Preview = 1, StartCleanup = 2, KeepHistory = 4, Silent = 8 }

	[Flags]
	public enum CheckinEvaluationOptions { Notes = 1, Policies = 2, Conflicts = 4, AllButConflicts = 3, All = 7 }

	public class VersionControlException : Exception
	{
		public VersionControlException()
		{
		}

		public VersionControlException(string message) : base(message)
		{
		}
	}

	public class TeamProjectNotFoundException : VersionControlException
	{
		public TeamProjectNotFoundException(string message) : base(message)
		{
		}
	}

	public class WorkspaceExistsException : VersionControlException
	{
		public WorkspaceExistsException(string message) : base(message)
		{
		}
	}

	public abstract class VersionSpec
	{
		public static VersionSpec Latest { get; } = new LatestVersionSpec();
	}

	public class LatestVersionSpec : VersionSpec
	{
	}

	public class ChangesetVersionSpec : VersionSpec
	{
		public ChangesetVersionSpec(int changesetId)
		{
			ChangesetId = changesetId;
		}

		public int ChangesetId { get; private set; }
	}

	public class ItemSpec
	{
		public ItemSpec(string item, RecursionType recursionType)
		{
			Item = item;
			RecursionType = recursionType;
		}

		public string Item { get; private set; }
		public RecursionType RecursionType { get; private set; }
	}

	public class LabelItemSpec
	{
		public LabelItemSpec(ItemSpec itemSpec, VersionSpec version, bool exclude)
		{
			ItemSpec = itemSpec;
			Version = version;
			Exclude = exclude;
		}

		public ItemSpec ItemSpec { get; private set; }
		public VersionSpec Version { get; private set; }
		public bool Exclude { get; private set; }
	}

	public class ItemIdentifier
	{
		public ItemIdentifier(string item)
		{
			Item = item;
		}

		public string Item { get; private set; }
		public bool IsDeleted { get; set; }
	}

	public class BranchProperties
	{
		public BranchProperties(ItemIdentifier rootItem)
		{
			RootItem = rootItem;
		}

		public ItemIdentifier RootItem { get; private set; }
	}

	public class BranchObject
	{
		public BranchProperties Properties { get; set; }
	}

	public class Item
	{
		public int ItemId { get; set; }
		public int ChangesetId { get; set; }
		public string ServerItem { get; set; }
		public ItemType ItemType { get; set; }
		public DateTime CheckinDate { get; set; }

		public void DownloadFile(string localFileName)
		{
			throw Server.Refuse();
		}
	}

	public class ItemSet
	{
		public Item[] Items { get; set; } = new Item[0];
	}

	public class Change
	{
		public Item Item { get; set; }
		public ChangeType ChangeType { get; set; }
	}

	public class Changeset
	{
		public int ChangesetId { get; set; }
		public string Comment { get; set; }
		public string Committer { get; set; }
		public string Owner { get; set; }
		public DateTime CreationDate { get; set; }
		public Change[] Changes { get; set; } = new Change[0];
		public Uri ArtifactUri { get; set; }
		public VersionControlServer VersionControlServer { get; set; }
	}

	public class PendingChange
	{
		public string ServerItem { get; set; }
		public string LocalItem { get; set; }
		public ChangeType ChangeType { get; set; }
		public string ChangeTypeName => ChangeType.ToString();
		public ItemType ItemType { get; set; }
		public bool IsAdd => (ChangeType & ChangeType.Add) == ChangeType.Add;
	}

	public class PendingSet
	{
		public string OwnerName { get; set; }
		public PendingChange[] PendingChanges { get; set; } = new PendingChange[0];
	}

	public class Failure
	{
		public string Message { get; set; }
		public string ServerItem { get; set; }
	}

	public class GetStatus
	{
		public int NumConflicts { get; set; }
		public int NumFailures { get; set; }
		public int NumOperations { get; set; }
		public bool NoActionNeeded { get; set; }

		public Failure[] GetFailures()
		{
			return new Failure[0];
		}
	}

	public class GetRequest
	{
		public GetRequest(string item, RecursionType recursionType, VersionSpec versionSpec)
		{
			ItemSpec = new ItemSpec(item, recursionType);
			VersionSpec = versionSpec;
		}

		public GetRequest(ItemSpec itemSpec, VersionSpec versionSpec)
		{
			ItemSpec = itemSpec;
			VersionSpec = versionSpec;
		}

		public ItemSpec ItemSpec { get; private set; }
		public VersionSpec VersionSpec { get; private set; }
	}

	public class Conflict
	{
		public Resolution Resolution { get; set; }
		public string ServerPath { get; set; }
		public string YourServerItem { get; set; }
		public string TargetLocalItem { get; set; }
	}

	public class LabelResult
	{
		public string Label { get; set; }
		public string Scope { get; set; }
		public LabelResultStatus Status { get; set; }
	}

	public class VersionControlLabel
	{
		public VersionControlLabel(VersionControlServer server, string name, string owner, string scope, string comment)
		{
			VersionControlServer = server;
			Name = name;
			OwnerName = owner;
			Scope = scope;
			Comment = comment;
		}

		public VersionControlServer VersionControlServer { get; private set; }
		public string Name { get; set; }
		public string OwnerName { get; set; }
		public string Scope { get; set; }
		public string Comment { get; set; }
		public DateTime LastModifiedDate { get; set; }
		public Item[] Items { get; set; } = new Item[0];
	}

	public class WorkingFolder
	{
		public WorkingFolder(string serverItem, string localItem) : this(serverItem, localItem, WorkingFolderType.Map)
		{
		}

		public WorkingFolder(string serverItem, string localItem, WorkingFolderType type)
		{
			ServerItem = serverItem;
			LocalItem = localItem;
			Type = type;
		}

		public string ServerItem { get; private set; }
		public string LocalItem { get; private set; }
		public WorkingFolderType Type { get; private set; }
	}

	public class PolicyFailure
	{
		public string Message { get; set; }
	}

	public class CheckinEvaluationResult
	{
		public Exception PolicyEvaluationException { get; set; }
		public PolicyFailure[] PolicyFailures { get; set; }
	}

	public class PolicyOverrideInfo
	{
		public PolicyOverrideInfo(string comment, PolicyFailure[] policyFailures)
		{
			Comment = comment;
			PolicyFailures = policyFailures;
		}

		public string Comment { get; private set; }
		public PolicyFailure[] PolicyFailures { get; private set; }
	}

	public class WorkItemCheckinInfo
	{
		public WorkItemCheckinInfo(WorkItem workItem, WorkItemCheckinAction checkinAction)
		{
			WorkItem = workItem;
			CheckinAction = checkinAction;
		}

		public WorkItem WorkItem { get; private set; }
		public WorkItemCheckinAction CheckinAction { get; private set; }
	}

	public class WorkspaceCheckInParameters
	{
		public WorkspaceCheckInParameters(PendingChange[] pendingChanges, string comment)
		{
			PendingChanges = pendingChanges;
			Comment = comment;
		}

		public PendingChange[] PendingChanges { get; private set; }
		public string Comment { get; private set; }
		public bool OverrideGatedCheckIn { get; set; }
		public bool AllowUnchangedContent { get; set; }
	}

	public class CreateWorkspaceParameters
	{
		public CreateWorkspaceParameters(string workspaceName)
		{
			WorkspaceName = workspaceName;
		}

		public string WorkspaceName { get; private set; }
		public WorkspaceLocation Location { get; set; }
		public string OwnerName { get; set; }
		public string Computer { get; set; }
		public WorkingFolder[] Folders { get; set; }
	}

	public class TeamProjectFolderOptions
	{
		public TeamProjectFolderOptions(string teamProjectName)
		{
			TeamProjectName = teamProjectName;
		}

		public string TeamProjectName { get; private set; }
	}

	public class ExceptionEventArgs : EventArgs
	{
		public Exception Exception { get; set; }
		public Failure Failure { get; set; }
	}

	public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);

	public class Workspace
	{
		public string Name { get; set; }
		public WorkingFolder[] Folders { get; set; } = new WorkingFolder[0];

		public int PendAdd(string path) { throw Server.Refuse(); }
		public int PendAdd(string[] paths, bool recursive) { throw Server.Refuse(); }
		public int PendEdit(string path) { throw Server.Refuse(); }
		public int PendEdit(string[] paths) { throw Server.Refuse(); }
		public int PendEdit(string[] paths, RecursionType recursion) { throw Server.Refuse(); }
		public int PendDelete(string path) { throw Server.Refuse(); }
		public int PendDelete(string path, RecursionType recursion) { throw Server.Refuse(); }
		public int PendRename(string oldPath, string newPath, LockLevel lockLevel, bool updateDisk, bool detectPendingChanges) { throw Server.Refuse(); }
		public int SetLock(string path, LockLevel lockLevel) { throw Server.Refuse(); }
		public int SetLock(string[] paths, LockLevel lockLevel) { throw Server.Refuse(); }
		public int Undo(string path) { throw Server.Refuse(); }
		public int Undo(string[] paths) { throw Server.Refuse(); }
		public int Undo(string[] paths, bool updateDisk) { throw Server.Refuse(); }
		public int Undo(string[] paths, RecursionType recursion) { throw Server.Refuse(); }
		public int Undo(string[] paths, RecursionType recursion, bool updateDisk) { throw Server.Refuse(); }
		public int Undo(PendingChange[] changes) { throw Server.Refuse(); }
		public PendingChange[] GetPendingChanges() { throw Server.Refuse(); }
		public PendingChange[] GetPendingChanges(string path) { throw Server.Refuse(); }
		public PendingChange[] GetPendingChanges(string[] paths, RecursionType recursion) { throw Server.Refuse(); }
		public int CheckIn(PendingChange[] changes, string comment) { throw Server.Refuse(); }
		public int CheckIn(PendingChange[] changes, string comment, object checkinNote, WorkItemCheckinInfo[] workItems, PolicyOverrideInfo policyOverride) { throw Server.Refuse(); }
		public int CheckIn(WorkspaceCheckInParameters parameters) { throw Server.Refuse(); }
		public CheckinEvaluationResult EvaluateCheckin2(CheckinEvaluationOptions options, PendingChange[] changes, string comment, object checkinNote, WorkItemCheckinInfo[] workItems) { throw Server.Refuse(); }
		public GetStatus Get(string[] items, VersionSpec version, RecursionType recursion, GetOptions options) { throw Server.Refuse(); }
		public GetStatus Get(GetRequest request, GetOptions options) { throw Server.Refuse(); }
		public GetStatus Get(GetRequest[] requests, GetOptions options) { throw Server.Refuse(); }
		public GetStatus Merge(string source, string target, VersionSpec versionFrom, VersionSpec versionTo, LockLevel lockLevel, RecursionType recursion, MergeOptions options) { throw Server.Refuse(); }
		public Conflict[] QueryConflicts(string[] paths, bool recursive) { throw Server.Refuse(); }
		public void ResolveConflict(Conflict conflict) { throw Server.Refuse(); }
		public WorkingFolder GetWorkingFolderForLocalItem(string localItem) { throw Server.Refuse(); }
		public WorkingFolder GetWorkingFolderForServerItem(string serverItem) { throw Server.Refuse(); }
		public void CreateMapping(WorkingFolder folder) { throw Server.Refuse(); }
		public void DeleteMapping(WorkingFolder folder) { throw Server.Refuse(); }
		public void Refresh() { throw Server.Refuse(); }
		public bool Delete() { throw Server.Refuse(); }
	}

	public class VersionControlServer
	{
		private VersionControlServer()
		{
		}

		public event ExceptionEventHandler NonFatalError;

		public string AuthorizedUser { get { throw Server.Refuse(); } }
		public TfsTeamProjectCollection TeamProjectCollection { get { throw Server.Refuse(); } }

		public Item GetItem(string path) { throw Server.Refuse(); }
		public Item GetItem(string path, VersionSpec version) { throw Server.Refuse(); }
		public Item GetItem(int id, int changesetId) { throw Server.Refuse(); }
		public ItemSet GetItems(string path, RecursionType recursion) { throw Server.Refuse(); }
		public ItemSet GetItems(string path, VersionSpec version, RecursionType recursion) { throw Server.Refuse(); }
		public bool ServerItemExists(string path, ItemType itemType) { throw Server.Refuse(); }
		public Changeset GetChangeset(int changesetId) { throw Server.Refuse(); }
		public Changeset GetChangeset(int changesetId, bool includeChanges, bool includeDownloadInfo) { throw Server.Refuse(); }
		public Change[] GetChangesForChangeset(int changesetId, bool includeDownloadInfo, int pageSize, ItemSpec lastItem) { throw Server.Refuse(); }
		public System.Collections.IEnumerable QueryHistory(string path, VersionSpec version, int deletionId, RecursionType recursion, string user, VersionSpec versionFrom, VersionSpec versionTo, int maxCount, bool includeChanges, bool slotMode) { throw Server.Refuse(); }
		public System.Collections.IEnumerable QueryHistory(string path, VersionSpec version, int deletionId, RecursionType recursion, string user, VersionSpec versionFrom, VersionSpec versionTo, int maxCount, bool includeChanges, bool slotMode, bool includeDownloadInfo) { throw Server.Refuse(); }
		public PendingSet[] GetPendingSets(string[] items, RecursionType recursion) { throw Server.Refuse(); }
		public VersionControlLabel[] QueryLabels(string labelName, string labelScope, string owner, bool includeItems) { throw Server.Refuse(); }
		public LabelResult[] CreateLabel(VersionControlLabel label, LabelItemSpec[] items, LabelChildOption options) { throw Server.Refuse(); }
		public LabelResult[] DeleteLabel(string labelName, string labelScope) { throw Server.Refuse(); }
		public int CreateBranch(string sourcePath, string targetPath, VersionSpec version, object owner, string comment, object checkinNote, object policyOverride, object mappings) { throw Server.Refuse(); }
		public void CreateBranchObject(BranchProperties properties) { throw Server.Refuse(); }
		public BranchObject[] QueryRootBranchObjects(RecursionType recursion) { throw Server.Refuse(); }
		public void CreateTeamProjectFolder(TeamProjectFolderOptions options) { throw Server.Refuse(); }
		public Item[] Destroy(ItemSpec itemSpec, VersionSpec versionSpec, VersionSpec stopAt, DestroyFlags flags) { throw Server.Refuse(); }
		public Workspace[] QueryWorkspaces(string workspaceName, string owner, string computer) { throw Server.Refuse(); }
		public Workspace GetWorkspace(string workspaceName, string owner) { throw Server.Refuse(); }
		public Workspace CreateWorkspace(CreateWorkspaceParameters parameters) { throw Server.Refuse(); }
	}
}

namespace Microsoft.TeamFoundation.VersionControl.Common
{
	public static class NamespacePlaceholder
	{
	}
}
