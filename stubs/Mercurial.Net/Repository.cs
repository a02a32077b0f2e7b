// Stand-in for Mercurial.Net (not served): a repository folder and the results hg reports about it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mercurial
{
	public class Repository
	{
		public Repository(string path)
		{
			if (string.IsNullOrEmpty(path))
				throw new ArgumentNullException(nameof(path));
			Path = path;
		}

		public string Path { get; private set; }

		public void Execute(IMercurialCommand command)
		{
			Client.Execute(Path, command);
		}

		public TResult Execute<TResult>(IMercurialCommand<TResult> command)
		{
			Client.Execute(Path, command);
			return command.Result;
		}

		public void Verify()
		{
			Execute(new CustomCommand("verify"));
		}

		public IEnumerable<Changeset> Log(LogCommand command = null) => Execute(command ?? new LogCommand());

		public IEnumerable<Changeset> Log(RevSpec revision) => Execute(new LogCommand().WithRevision(revision));

		public IEnumerable<Changeset> Heads() => Execute(new HeadsCommand());

		public IEnumerable<Changeset> Incoming(IMercurialCommand command) => Execute((IncomingCommand)command ?? new IncomingCommand());

		public IEnumerable<Changeset> Outgoing(IMercurialCommand command) => Execute((OutgoingCommand)command ?? new OutgoingCommand());

		public IEnumerable<FileStatus> Status(StatusCommand command = null) => Execute(command ?? new StatusCommand());

		public string Diff(DiffCommand command) => Execute(command);

		public IEnumerable<Tag> Tags() => Execute(new TagsCommand());

		public void Tag(TagCommand command) => Execute(command);

		public IEnumerable<BranchHead> Branches() => Execute(new BranchesCommand());

		public IEnumerable<RemoteRepositoryPath> Paths() => Execute(new PathsCommand());

		public void Commit(CommitCommand command) => Execute(command);

		public void Add(AddCommand command) => Execute(command);

		public void Remove(RemoveCommand command) => Execute(command);

		public void Forget(ForgetCommand command) => Execute(command);

		public void Rename(RenameCommand command) => Execute(command);

		public void Archive(ArchiveCommand command) => Execute(command);

		public void Pull(IMercurialCommand command) => Execute(command ?? new PullCommand());

		public void Update(UpdateCommand command) => Execute(command);

		public void Update(RevSpec revision) => Execute(new UpdateCommand().WithRevision(revision));

		public void Revert(RevertCommand command) => Execute(command);

		public void Revert(string name, RevertCommand command) => Execute((command ?? new RevertCommand()).WithName(name));

		public MergeResult Merge(MergeCommand command) => Execute(command ?? new MergeCommand());

		public IEnumerable<MergeConflict> Resolve(ResolveCommand command)
		{
			var conflicts = Execute(command);
			if (command.Action != ResolveAction.RepeatMerge)
				return conflicts;
			return Execute(new ResolveCommand().WithAction(ResolveAction.ShowUnresolved));
		}

		/// <summary>The working folder's parent revision.</summary>
		public RevSpec Identify(IdentifyCommand command = null)
		{
			var log = new LogCommand().WithRevision(new RevSpec("."));
			return new RevSpec(Execute(log).First().Hash);
		}
	}

	public class Changeset
	{
		public int RevisionNumber { get; set; }
		public string Hash { get; set; }
		public string AuthorName { get; set; }
		public string AuthorEmailAddress { get; set; }
		public DateTime Timestamp { get; set; }
		public string Branch { get; set; }
		public IEnumerable<string> Tags { get; set; }
		public int LeftParentRevision { get; set; }
		public int RightParentRevision { get; set; }
		public string CommitMessage { get; set; }
		public IEnumerable<ChangesetPathAction> PathActions { get; set; }

		/// <summary>A changeset is the one its hash names, whichever log it was read from.</summary>
		public override bool Equals(object obj) => obj is Changeset other && string.Equals(Hash, other.Hash, StringComparison.OrdinalIgnoreCase);

		public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Hash ?? string.Empty);
	}

	public enum ChangesetPathActionType
	{
		Added,
		Deleted,
		Modified
	}

	public class ChangesetPathAction
	{
		public string Path { get; set; }
		public ChangesetPathActionType Action { get; set; }
	}

	public class Tag
	{
		public string Name { get; set; }
		public int RevisionNumber { get; set; }
		public string Hash { get; set; }
	}

	public class BranchHead
	{
		public string Name { get; set; }
		public int RevisionNumber { get; set; }
	}

	public class RemoteRepositoryPath
	{
		public string Name { get; set; }
		public string Path { get; set; }
	}

	// the driver matches these numbers against its own ActionType
	public enum FileState
	{
		Unknown,
		Modified,
		Added,
		Removed,
		Clean,
		Missing,
		Ignored,
		Untracked,
		Normal = Clean
	}

	public class FileStatus
	{
		public FileState State { get; set; }
		public string Path { get; set; }
	}

	public enum MergeResult
	{
		Success,
		UnresolvedFiles,
		Unresolved = UnresolvedFiles
	}

	public enum ResolveAction
	{
		List,
		ListResolved,
		ShowUnresolved,
		MarkResolved,
		MarkUnresolved,
		RepeatMerge
	}

	public enum MergeConflictState
	{
		Unresolved,
		Resolved
	}

	public class MergeConflict
	{
		public string Path { get; set; }
		public MergeConflictState State { get; set; }
	}
}
