// Stand-in for NGit (the Git library the Git driver was written against): the porcelain commands, each handing its work on to LibGit2Sharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NGit.Api.Errors;
using NGit.Errors;
using NGit.Revwalk;
using NGit.Transport;
using Sharpen;
using LibGit2Sharp;
using Lg = LibGit2Sharp;

namespace NGit.Api.Errors
{
	public class GitAPIException : Exception
	{
		public GitAPIException(string message, Exception inner = null) : base(message, inner)
		{
		}
	}

	public class JGitInternalException : Exception
	{
		public JGitInternalException(string message, Exception inner = null) : base(message, inner)
		{
		}
	}

	public class NoHeadException : GitAPIException
	{
		public NoHeadException(string message) : base(message)
		{
		}
	}

	public class RefAlreadyExistsException : GitAPIException
	{
		public RefAlreadyExistsException(string message) : base(message)
		{
		}
	}

	public class RefNotFoundException : GitAPIException
	{
		public RefNotFoundException(string message) : base(message)
		{
		}
	}

	public class InvalidConfigurationException : GitAPIException
	{
		public InvalidConfigurationException(string message) : base(message)
		{
		}
	}

	public class InvalidTagNameException : GitAPIException
	{
		public InvalidTagNameException(string message) : base(message)
		{
		}
	}

	public class CannotDeleteCurrentBranchException : GitAPIException
	{
		public CannotDeleteCurrentBranchException(string message) : base(message)
		{
		}
	}
}

namespace NGit.Api
{
	public enum MergeStatus
	{
		FAST_FORWARD,
		FAST_FORWARD_SQUASHED,
		ALREADY_UP_TO_DATE,
		FAILED,
		MERGED,
		MERGED_SQUASHED,
		MERGED_SQUASHED_NOT_COMMITTED,
		CONFLICTING,
		ABORTED,
		MERGED_NOT_COMMITTED,
		NOT_SUPPORTED,
		CHECKOUT_CONFLICT
	}

	public class MergeResult
	{
		private readonly MergeStatus m_status;
		private readonly IDictionary<string, int[][]> m_conflicts;

		internal MergeResult(MergeStatus status, IDictionary<string, int[][]> conflicts = null)
		{
			m_status = status;
			m_conflicts = conflicts;
		}

		internal static MergeResult From(Lg.MergeResult result, Lg.Repository repository)
		{
			switch (result.Status)
			{
				case Lg.MergeStatus.UpToDate:
					return new MergeResult(MergeStatus.ALREADY_UP_TO_DATE);
				case Lg.MergeStatus.FastForward:
					return new MergeResult(MergeStatus.FAST_FORWARD);
				case Lg.MergeStatus.NonFastForward:
					return new MergeResult(MergeStatus.MERGED);
				default:
					return new MergeResult(MergeStatus.CONFLICTING,
						repository.Index.Conflicts.ToDictionary(conflict => (conflict.Ours ?? conflict.Theirs ?? conflict.Ancestor).Path, conflict => new int[0][]));
			}
		}

		/// <summary>
		/// Conflicting paths (the line ranges are not given).
		/// </summary>
		public IDictionary<string, int[][]> GetConflicts()
		{
			return m_conflicts;
		}

		public MergeStatus GetMergeStatus()
		{
			return m_status;
		}
	}

	public class PullResult
	{
		private readonly MergeResult m_mergeResult;

		internal PullResult(MergeResult mergeResult)
		{
			m_mergeResult = mergeResult;
		}

		public MergeResult GetMergeResult()
		{
			return m_mergeResult;
		}

		public bool IsSuccessful()
		{
			var status = m_mergeResult.GetMergeStatus();
			return status != MergeStatus.CONFLICTING && status != MergeStatus.FAILED && status != MergeStatus.NOT_SUPPORTED
				&& status != MergeStatus.CHECKOUT_CONFLICT;
		}
	}

	public class RebaseResult
	{
		public enum Status
		{
			OK,
			ABORTED,
			STOPPED,
			FAILED,
			UP_TO_DATE,
			FAST_FORWARD,
			NOTHING_TO_COMMIT,
			CONFLICTS
		}

		private readonly Status m_status;

		internal RebaseResult(Status status)
		{
			m_status = status;
		}

		public Status GetStatus()
		{
			return m_status;
		}
	}

	/// <summary>
	/// Paths (relative to the work tree, with '/') by state.
	/// </summary>
	public class Status
	{
		private readonly Lg.RepositoryStatus m_status;

		internal Status(Lg.RepositoryStatus status)
		{
			m_status = status;
		}

		private ICollection<string> Paths(Lg.FileStatus state)
		{
			return new HashSet<string>(m_status.Where(entry => (entry.State & state) == state).Select(entry => entry.FilePath));
		}

		public ICollection<string> GetAdded()
		{
			return Paths(Lg.FileStatus.NewInIndex);
		}

		public ICollection<string> GetChanged()
		{
			return Paths(Lg.FileStatus.ModifiedInIndex);
		}

		public ICollection<string> GetRemoved()
		{
			return Paths(Lg.FileStatus.DeletedFromIndex);
		}

		public ICollection<string> GetMissing()
		{
			return Paths(Lg.FileStatus.DeletedFromWorkdir);
		}

		public ICollection<string> GetModified()
		{
			return Paths(Lg.FileStatus.ModifiedInWorkdir);
		}

		public ICollection<string> GetUntracked()
		{
			return Paths(Lg.FileStatus.NewInWorkdir);
		}

		public ICollection<string> GetConflicting()
		{
			return Paths(Lg.FileStatus.Conflicted);
		}

		public bool IsClean()
		{
			return !m_status.IsDirty;
		}
	}

	public abstract class GitCommand<T>
	{
		protected GitCommand(Git git)
		{
			Git = git;
		}

		protected Git Git { get; private set; }

		protected Lg.Repository Repo
		{
			get { return Git.GetRepository().Native; }
		}

		public T Call()
		{
			try
			{
				return Run();
			}
			catch (Lg.LibGit2SharpException ex)
			{
				throw new JGitInternalException(ex.Message, ex);
			}
		}

		protected abstract T Run();

		internal Lg.Signature DefaultSignature()
		{
			return Repo.Config.BuildSignature(DateTimeOffset.Now) ?? new PersonIdent(Environment.UserName, string.Empty).ToSignature();
		}

		internal Lg.FetchOptions FetchOptions(CredentialsProvider provider)
		{
			return new Lg.FetchOptions { CredentialsProvider = CredentialsProvider.Handler(provider) };
		}

		internal Lg.Commit ResolveCommit(string revision)
		{
			var commit = Repo.Lookup<Lg.Commit>(revision);
			if (commit == null)
			{
				throw new RefNotFoundException("Ref " + revision + " can not be resolved");
			}
			return commit;
		}

		/// <summary>
		/// Paths are relative to the work tree with '/'; a leading separator (from paths joined
		/// with the local delimiter) is dropped.
		/// </summary>
		internal static string RelativePath(string path)
		{
			return path.Replace('\\', '/').TrimStart('/');
		}

		internal static string FullBranchName(string name)
		{
			return name.StartsWith("refs/", StringComparison.Ordinal) ? name : Constants.R_HEADS + name;
		}
	}

	public abstract class TransportCommand<T> : GitCommand<T>
	{
		protected TransportCommand(Git git) : base(git)
		{
		}

		protected CredentialsProvider Credentials { get; private set; }

		protected int Timeout { get; private set; }

		public TransportCommand<T> SetCredentialsProvider(CredentialsProvider provider)
		{
			Credentials = provider;
			return this;
		}

		internal void SetTimeoutValue(int timeout)
		{
			Timeout = timeout;
		}
	}

	public class AddCommand : GitCommand<object>
	{
		private readonly List<string> m_patterns = new List<string>();

		internal AddCommand(Git git) : base(git)
		{
		}

		public AddCommand AddFilepattern(string pattern)
		{
			m_patterns.Add(RelativePath(pattern));
			return this;
		}

		protected override object Run()
		{
			foreach (var pattern in m_patterns)
			{
				Lg.Commands.Stage(Repo, pattern == "." ? "*" : pattern);
			}
			return null;
		}
	}

	public class RmCommand : GitCommand<object>
	{
		private readonly List<string> m_patterns = new List<string>();

		internal RmCommand(Git git) : base(git)
		{
		}

		public RmCommand AddFilepattern(string pattern)
		{
			m_patterns.Add(RelativePath(pattern));
			return this;
		}

		/// <summary>
		/// Removes the tracked files under each pattern from the index and the work tree.
		/// </summary>
		protected override object Run()
		{
			foreach (var pattern in m_patterns)
			{
				var tracked = Repo.Index.Select(entry => entry.Path)
					.Where(path => path == pattern || path.StartsWith(pattern.TrimEnd('/') + "/", StringComparison.Ordinal)).ToList();
				if (tracked.Count > 0)
				{
					Lg.Commands.Remove(Repo, tracked, true, null);
				}
			}
			return null;
		}
	}

	public class StatusCommand : GitCommand<Status>
	{
		internal StatusCommand(Git git) : base(git)
		{
		}

		protected override Status Run()
		{
			return new Status(Repo.RetrieveStatus(new Lg.StatusOptions { IncludeUntracked = true, RecurseUntrackedDirs = true }));
		}
	}

	public class CommitCommand : GitCommand<RevCommit>
	{
		private string m_message;
		private PersonIdent m_author;
		private PersonIdent m_committer;
		private bool m_amend;
		private bool m_all;

		internal CommitCommand(Git git) : base(git)
		{
		}

		public CommitCommand SetMessage(string message)
		{
			m_message = message;
			return this;
		}

		public CommitCommand SetAuthor(string name, string email)
		{
			m_author = new PersonIdent(name, email);
			return this;
		}

		public CommitCommand SetAuthor(PersonIdent author)
		{
			m_author = author;
			return this;
		}

		public CommitCommand SetCommitter(string name, string email)
		{
			m_committer = new PersonIdent(name, email);
			return this;
		}

		public CommitCommand SetCommitter(PersonIdent committer)
		{
			m_committer = committer;
			return this;
		}

		public CommitCommand SetAmend(bool amend)
		{
			m_amend = amend;
			return this;
		}

		public CommitCommand SetAll(bool all)
		{
			m_all = all;
			return this;
		}

		protected override RevCommit Run()
		{
			if (m_all)
			{
				Lg.Commands.Stage(Repo, "*", new Lg.StageOptions());
			}
			var author = m_author == null ? DefaultSignature() : m_author.ToSignature();
			var committer = m_committer == null ? author : m_committer.ToSignature();
			var commit = Repo.Commit(m_message ?? string.Empty, author, committer,
				new Lg.CommitOptions { AmendPreviousCommit = m_amend, AllowEmptyCommit = true });
			return new RevCommit(commit);
		}
	}

	public class LogCommand : GitCommand<IEnumerable<RevCommit>>
	{
		private readonly List<string> m_paths = new List<string>();
		private AnyObjectId m_since;
		private AnyObjectId m_until;
		private int m_maxCount = -1;

		internal LogCommand(Git git) : base(git)
		{
		}

		public LogCommand AddPath(string path)
		{
			m_paths.Add(RelativePath(path));
			return this;
		}

		public LogCommand AddRange(AnyObjectId since, AnyObjectId until)
		{
			m_since = since;
			m_until = until;
			return this;
		}

		public LogCommand SetMaxCount(int maxCount)
		{
			m_maxCount = maxCount;
			return this;
		}

		protected override IEnumerable<RevCommit> Run()
		{
			if (m_until == null && Repo.Head.Tip == null)
			{
				throw new NoHeadException("No HEAD exists and no explicit starting revision was specified");
			}
			var filter = new Lg.CommitFilter
			{
				IncludeReachableFrom = m_until == null ? (object)Repo.Head : m_until.Oid,
				SortBy = Lg.CommitSortStrategies.Topological | Lg.CommitSortStrategies.Time
			};
			if (m_since != null)
			{
				filter.ExcludeReachableFrom = m_since.Oid;
			}
			IEnumerable<Lg.Commit> commits = Repo.Commits.QueryBy(filter);
			if (m_paths.Count > 0)
			{
				commits = commits.Where(commit => m_paths.Any(path => Touches(commit, path)));
			}
			if (m_maxCount >= 0)
			{
				commits = commits.Take(m_maxCount);
			}
			return commits.Select(commit => new RevCommit(commit)).ToList();
		}

		/// <summary>
		/// True when the file or folder at path differs from each parent (or is there in a first commit).
		/// </summary>
		private static bool Touches(Lg.Commit commit, string path)
		{
			if (string.IsNullOrEmpty(path) || path == ".")
			{
				return true;
			}
			var entry = commit[path];
			var parents = commit.Parents.ToList();
			if (parents.Count == 0)
			{
				return entry != null;
			}
			return parents.All(parent =>
			{
				var parentEntry = parent[path];
				return parentEntry == null ? entry != null : entry == null || !parentEntry.Target.Id.Equals(entry.Target.Id);
			});
		}
	}

	public class ResetCommand : GitCommand<Ref>
	{
		public enum ResetType
		{
			SOFT,
			MIXED,
			HARD,
			MERGE,
			KEEP
		}

		private string m_ref = Constants.HEAD;
		private ResetType m_mode = ResetType.MIXED;

		internal ResetCommand(Git git) : base(git)
		{
		}

		public ResetCommand SetRef(string reference)
		{
			m_ref = reference;
			return this;
		}

		public ResetCommand SetMode(ResetType mode)
		{
			m_mode = mode;
			return this;
		}

		protected override Ref Run()
		{
			var commit = ResolveCommit(m_ref);
			var mode = m_mode == ResetType.HARD ? Lg.ResetMode.Hard : m_mode == ResetType.SOFT ? Lg.ResetMode.Soft : Lg.ResetMode.Mixed;
			Repo.Reset(mode, commit);
			return Ref.From(Repo.Head.Reference);
		}
	}

	public class CleanCommand : GitCommand<ICollection<string>>
	{
		internal CleanCommand(Git git) : base(git)
		{
		}

		/// <summary>
		/// Deletes the untracked files of the work tree.
		/// </summary>
		protected override ICollection<string> Run()
		{
			var root = Repo.Info.WorkingDirectory;
			var untracked = Repo.RetrieveStatus(new Lg.StatusOptions { IncludeUntracked = true, RecurseUntrackedDirs = true })
				.Untracked.Select(entry => entry.FilePath).ToList();
			foreach (var path in untracked)
			{
				var fullPath = Path.Combine(root, path);
				if (File.Exists(fullPath))
				{
					File.SetAttributes(fullPath, FileAttributes.Normal);
					File.Delete(fullPath);
				}
			}
			return untracked;
		}
	}

	public class CheckoutCommand : GitCommand<Ref>
	{
		private readonly List<string> m_paths = new List<string>();
		private string m_name;
		private string m_startPoint;
		private bool m_createBranch;

		internal CheckoutCommand(Git git) : base(git)
		{
		}

		public CheckoutCommand SetName(string name)
		{
			m_name = name;
			return this;
		}

		public CheckoutCommand SetStartPoint(string startPoint)
		{
			m_startPoint = startPoint;
			return this;
		}

		public CheckoutCommand SetCreateBranch(bool createBranch)
		{
			m_createBranch = createBranch;
			return this;
		}

		public CheckoutCommand AddPath(string path)
		{
			m_paths.Add(RelativePath(path));
			return this;
		}

		protected override Ref Run()
		{
			if (m_paths.Count > 0)
			{
				Repo.CheckoutPaths(m_startPoint ?? Constants.HEAD, m_paths, new Lg.CheckoutOptions { CheckoutModifiers = Lg.CheckoutModifiers.Force });
				return null;
			}
			if (m_createBranch)
			{
				new CreateBranchCommand(Git).SetName(m_name).SetStartPoint(m_startPoint).Call();
			}
			var branch = Repo.Branches[m_name];
			if (branch == null)
			{
				throw new RefNotFoundException("Ref " + m_name + " can not be resolved");
			}
			Lg.Commands.Checkout(Repo, branch);
			return Ref.From(Repo.Head.Reference);
		}
	}

	public class CreateBranchCommand : GitCommand<Ref>
	{
		public enum SetupUpstreamMode
		{
			TRACK,
			NOTRACK,
			SET_UPSTREAM
		}

		private string m_name;
		private string m_startPoint;
		private SetupUpstreamMode? m_upstreamMode;

		internal CreateBranchCommand(Git git) : base(git)
		{
		}

		public CreateBranchCommand SetName(string name)
		{
			m_name = name;
			return this;
		}

		public CreateBranchCommand SetStartPoint(string startPoint)
		{
			m_startPoint = startPoint;
			return this;
		}

		public CreateBranchCommand SetStartPoint(RevCommit startPoint)
		{
			m_startPoint = startPoint.Name;
			return this;
		}

		public CreateBranchCommand SetUpstreamMode(SetupUpstreamMode mode)
		{
			m_upstreamMode = mode;
			return this;
		}

		protected override Ref Run()
		{
			if (Repo.Branches[m_name] != null)
			{
				throw new RefAlreadyExistsException("Ref " + m_name + " already exists");
			}
			var start = ResolveCommit(m_startPoint ?? Constants.HEAD);
			var branch = Repo.CreateBranch(m_name, start);
			var remoteBranch = m_startPoint == null ? null : Repo.Branches[m_startPoint];
			if (m_upstreamMode != SetupUpstreamMode.NOTRACK && remoteBranch != null && remoteBranch.IsRemote)
			{
				Repo.Branches.Update(branch, update => update.TrackedBranch = remoteBranch.CanonicalName);
			}
			return Ref.From(branch.Reference);
		}
	}

	public class DeleteBranchCommand : GitCommand<IList<string>>
	{
		private readonly List<string> m_names = new List<string>();
		private bool m_force;

		internal DeleteBranchCommand(Git git) : base(git)
		{
		}

		public DeleteBranchCommand SetBranchNames(params string[] names)
		{
			m_names.Clear();
			m_names.AddRange(names);
			return this;
		}

		public DeleteBranchCommand SetForce(bool force)
		{
			m_force = force;
			return this;
		}

		protected override IList<string> Run()
		{
			var deleted = new List<string>();
			foreach (var name in m_names)
			{
				var branch = Repo.Branches[name];
				if (branch == null)
				{
					continue;
				}
				if (branch.IsCurrentRepositoryHead)
				{
					throw new CannotDeleteCurrentBranchException("Branch " + name + " is checked out and can not be deleted");
				}
				Repo.Branches.Remove(branch);
				deleted.Add(branch.CanonicalName);
			}
			return deleted;
		}
	}

	public class ListBranchCommand : GitCommand<IList<Ref>>
	{
		public enum ListMode
		{
			ALL,
			REMOTE
		}

		private ListMode? m_mode;

		internal ListBranchCommand(Git git) : base(git)
		{
		}

		public ListBranchCommand SetListMode(ListMode mode)
		{
			m_mode = mode;
			return this;
		}

		protected override IList<Ref> Run()
		{
			return Repo.Branches
				.Where(branch => m_mode == ListMode.ALL || (m_mode == ListMode.REMOTE) == branch.IsRemote)
				.Where(branch => branch.Tip != null)
				.Select(branch => new Ref(branch.CanonicalName, branch.Tip.Id)).ToList();
		}
	}

	public class ListTagCommand : GitCommand<IList<Ref>>
	{
		internal ListTagCommand(Git git) : base(git)
		{
		}

		protected override IList<Ref> Run()
		{
			return Repo.Tags.Select(tag => new Ref(tag.CanonicalName, tag.PeeledTarget.Id)).ToList();
		}
	}

	public class TagCommand : GitCommand<Ref>
	{
		private AnyObjectId m_objectId;
		private PersonIdent m_tagger;
		private string m_message;
		private string m_name;

		internal TagCommand(Git git) : base(git)
		{
		}

		public TagCommand SetObjectId(AnyObjectId objectId)
		{
			m_objectId = objectId;
			return this;
		}

		public TagCommand SetTagger(PersonIdent tagger)
		{
			m_tagger = tagger;
			return this;
		}

		public TagCommand SetMessage(string message)
		{
			m_message = message;
			return this;
		}

		public TagCommand SetName(string name)
		{
			m_name = name;
			return this;
		}

		protected override Ref Run()
		{
			var target = m_objectId == null ? Repo.Head.Tip.Sha : m_objectId.Name;
			var tagger = m_tagger == null ? DefaultSignature() : m_tagger.ToSignature();
			var tag = Repo.ApplyTag(m_name, target, tagger, m_message ?? string.Empty);
			return new Ref(tag.CanonicalName, tag.PeeledTarget.Id);
		}
	}

	public class DeleteTagCommand : GitCommand<IList<string>>
	{
		private readonly List<string> m_tags = new List<string>();

		internal DeleteTagCommand(Git git) : base(git)
		{
		}

		public DeleteTagCommand SetTags(params string[] tags)
		{
			m_tags.Clear();
			m_tags.AddRange(tags);
			return this;
		}

		protected override IList<string> Run()
		{
			var deleted = new List<string>();
			foreach (var name in m_tags)
			{
				var tag = Repo.Tags[name];
				if (tag != null)
				{
					Repo.Tags.Remove(tag);
					deleted.Add(tag.CanonicalName);
				}
			}
			return deleted;
		}
	}

	public class FetchCommand : TransportCommand<object>
	{
		internal FetchCommand(Git git) : base(git)
		{
		}

		protected override object Run()
		{
			var remote = Repo.Network.Remotes["origin"];
			var refSpecs = remote.FetchRefSpecs.Select(spec => spec.Specification);
			Lg.Commands.Fetch(Repo, remote.Name, refSpecs, FetchOptions(Credentials), null);
			return null;
		}
	}

	public class PullCommand : TransportCommand<PullResult>
	{
		internal PullCommand(Git git) : base(git)
		{
		}

		/// <summary>
		/// Fetches origin and merges the remote branch of the current branch (if the remote has it).
		/// </summary>
		protected override PullResult Run()
		{
			new FetchCommand(Git).SetCredentialsProvider(Credentials).Call();
			var remoteBranch = Repo.Branches["origin/" + Repo.Head.FriendlyName];
			if (remoteBranch == null || remoteBranch.Tip == null)
			{
				return new PullResult(new MergeResult(MergeStatus.ALREADY_UP_TO_DATE));
			}
			var result = Repo.Merge(remoteBranch, DefaultSignature(), new Lg.MergeOptions());
			return new PullResult(MergeResult.From(result, Repo));
		}
	}

	public class PushCommand : TransportCommand<IEnumerable<NGit.Transport.PushResult>>
	{
		private bool m_pushTags;

		internal PushCommand(Git git) : base(git)
		{
		}

		public PushCommand SetTimeout(int timeout)
		{
			SetTimeoutValue(timeout);
			return this;
		}

		public PushCommand SetPushTags()
		{
			m_pushTags = true;
			return this;
		}

		/// <summary>
		/// Pushes the current branch (or all tags) to the branch of the same name on origin.
		/// </summary>
		protected override IEnumerable<NGit.Transport.PushResult> Run()
		{
			var remote = Repo.Network.Remotes["origin"];
			var result = new NGit.Transport.PushResult();
			var specs = new List<string>();
			if (m_pushTags)
			{
				specs.AddRange(Repo.Tags.Select(tag => tag.CanonicalName + ":" + tag.CanonicalName));
			}
			else if (Repo.Head.Tip != null)
			{
				specs.Add(Repo.Head.CanonicalName + ":" + Repo.Head.CanonicalName);
			}
			foreach (var spec in specs)
			{
				var name = spec.Substring(spec.IndexOf(':') + 1);
				var local = Repo.Refs[name];
				var tracking = Repo.Refs[name.Replace(Constants.R_HEADS, Constants.R_REMOTES + "origin/")];
				if (!m_pushTags && local != null && tracking != null && local.TargetIdentifier == tracking.TargetIdentifier)
				{
					result.Add(new RemoteRefUpdate(name, RemoteRefUpdate.Status.UP_TO_DATE, null));
					continue;
				}
				string error = null;
				var options = new Lg.PushOptions
				{
					CredentialsProvider = CredentialsProvider.Handler(Credentials),
					OnPushStatusError = failure => error = failure.Message
				};
				try
				{
					Repo.Network.Push(remote, spec, options);
				}
				catch (Lg.NonFastForwardException ex)
				{
					result.Add(new RemoteRefUpdate(name, RemoteRefUpdate.Status.REJECTED_NONFASTFORWARD, ex.Message));
					continue;
				}
				result.Add(new RemoteRefUpdate(name, error == null ? RemoteRefUpdate.Status.OK : RemoteRefUpdate.Status.REJECTED_OTHER_REASON, error));
			}
			return new[] { result };
		}
	}

	public class LsRemoteCommand : TransportCommand<ICollection<Ref>>
	{
		internal LsRemoteCommand(Git git) : base(git)
		{
		}

		protected override ICollection<Ref> Run()
		{
			var remote = Repo.Network.Remotes["origin"];
			return Repo.Network.ListReferences(remote, CredentialsProvider.Handler(Credentials))
				.Where(reference => reference is Lg.DirectReference)
				.Select(reference => new Ref(reference.CanonicalName, new Lg.ObjectId(reference.TargetIdentifier))).ToList();
		}
	}

	public class MergeCommand : GitCommand<MergeResult>
	{
		private Ref m_include;

		internal MergeCommand(Git git) : base(git)
		{
		}

		public MergeCommand Include(Ref include)
		{
			m_include = include;
			return this;
		}

		public MergeCommand Include(AnyObjectId commit)
		{
			m_include = new Ref(commit.Name, commit.Oid);
			return this;
		}

		protected override MergeResult Run()
		{
			var commit = Repo.Lookup<Lg.Commit>(m_include.GetObjectId().Oid);
			return MergeResult.From(Repo.Merge(commit, DefaultSignature(), new Lg.MergeOptions()), Repo);
		}
	}

	public class RebaseCommand : GitCommand<RebaseResult>
	{
		public enum Operation
		{
			BEGIN,
			CONTINUE,
			SKIP,
			ABORT
		}

		private string m_upstream;
		private Operation m_operation = Operation.BEGIN;

		internal RebaseCommand(Git git) : base(git)
		{
		}

		public RebaseCommand SetUpstream(string upstream)
		{
			m_upstream = upstream;
			return this;
		}

		public RebaseCommand SetOperation(Operation operation)
		{
			m_operation = operation;
			return this;
		}

		protected override RebaseResult Run()
		{
			if (m_operation == Operation.ABORT)
			{
				Repo.Rebase.Abort();
				return new RebaseResult(RebaseResult.Status.ABORTED);
			}
			var upstream = Repo.Branches[m_upstream];
			var result = Repo.Rebase.Start(Repo.Head, upstream, null, new Lg.Identity(DefaultSignature().Name, DefaultSignature().Email), new Lg.RebaseOptions());
			switch (result.Status)
			{
				case Lg.RebaseStatus.Complete:
					return new RebaseResult(result.CompletedStepCount == 0 ? RebaseResult.Status.UP_TO_DATE : RebaseResult.Status.OK);
				case Lg.RebaseStatus.Conflicts:
				case Lg.RebaseStatus.Stop:
					return new RebaseResult(RebaseResult.Status.STOPPED);
				default:
					return new RebaseResult(RebaseResult.Status.FAILED);
			}
		}
	}

	public class CloneCommand : TransportCommand<Git>
	{
		private string m_uri;
		private FilePath m_directory;

		internal CloneCommand() : base(null)
		{
		}

		public CloneCommand SetURI(string uri)
		{
			m_uri = uri;
			return this;
		}

		public CloneCommand SetDirectory(FilePath directory)
		{
			m_directory = directory;
			return this;
		}

		public CloneCommand SetTimeout(int timeout)
		{
			SetTimeoutValue(timeout);
			return this;
		}

		protected override Git Run()
		{
			var directory = m_directory.GetPath();
			if (Directory.Exists(directory) && Directory.EnumerateFileSystemEntries(directory).Any())
			{
				throw new JGitInternalException(string.Format("Destination path \"{0}\" already exists and is not an empty directory", new DirectoryInfo(directory).Name));
			}
			var options = new Lg.CloneOptions();
			options.FetchOptions.CredentialsProvider = CredentialsProvider.Handler(Credentials);
			Lg.Repository.Clone(m_uri, directory, options);
			return Git.Open(m_directory);
		}
	}

	/// <summary>
	/// Porcelain entry point: one repository, one command object per call.
	/// </summary>
	public class Git
	{
		private readonly Repository m_repository;

		public Git(Repository repository)
		{
			m_repository = repository;
		}

		public static Git Open(FilePath directory)
		{
			var path = directory.GetPath();
			if (!Directory.Exists(path) || !Lg.Repository.IsValid(path))
			{
				throw new NGit.Errors.RepositoryNotFoundException(path);
			}
			return new Git(new Repository(new Lg.Repository(path)));
		}

		public static CloneCommand CloneRepository()
		{
			return new CloneCommand();
		}

		public Repository GetRepository()
		{
			return m_repository;
		}

		public AddCommand Add() { return new AddCommand(this); }
		public RmCommand Rm() { return new RmCommand(this); }
		public StatusCommand Status() { return new StatusCommand(this); }
		public CommitCommand Commit() { return new CommitCommand(this); }
		public LogCommand Log() { return new LogCommand(this); }
		public ResetCommand Reset() { return new ResetCommand(this); }
		public CleanCommand Clean() { return new CleanCommand(this); }
		public CheckoutCommand Checkout() { return new CheckoutCommand(this); }
		public CreateBranchCommand BranchCreate() { return new CreateBranchCommand(this); }
		public DeleteBranchCommand BranchDelete() { return new DeleteBranchCommand(this); }
		public ListBranchCommand BranchList() { return new ListBranchCommand(this); }
		public ListTagCommand TagList() { return new ListTagCommand(this); }
		public TagCommand Tag() { return new TagCommand(this); }
		public DeleteTagCommand DeleteTag() { return new DeleteTagCommand(this); }
		public FetchCommand Fetch() { return new FetchCommand(this); }
		public PullCommand Pull() { return new PullCommand(this); }
		public PushCommand Push() { return new PushCommand(this); }
		public LsRemoteCommand LsRemote() { return new LsRemoteCommand(this); }
		public MergeCommand Merge() { return new MergeCommand(this); }
		public RebaseCommand Rebase() { return new RebaseCommand(this); }
	}
}
