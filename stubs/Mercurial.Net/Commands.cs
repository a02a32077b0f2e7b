// Stand-in for Mercurial.Net (not served): the command objects, each one hg command line.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Mercurial
{
	public interface IMercurialCommand
	{
		string Command { get; }
		IEnumerable<string> Arguments { get; }
		Collection<string> AdditionalArguments { get; }
		int Timeout { get; }
		void Before();
		void After(int exitCode, string standardOutput, string standardError);
	}

	public interface IMercurialCommand<TResult> : IMercurialCommand
	{
		TResult Result { get; }
	}

	public abstract class MercurialCommandBase<T> : IMercurialCommand where T : MercurialCommandBase<T>
	{
		private readonly Collection<string> m_additionalArguments = new Collection<string>();
		private readonly List<string> m_configuration = new List<string>();

		protected MercurialCommandBase(string command)
		{
			Command = command;
			Timeout = 60;
		}

		public string Command { get; private set; }
		public Collection<string> AdditionalArguments => m_additionalArguments;
		public int Timeout { get; set; }
		public string RawStandardOutput { get; private set; }
		public string RawStandardError { get; private set; }
		public int RawExitCode { get; private set; }

		public IEnumerable<string> Arguments => m_configuration.Concat(GetArguments());

		protected virtual IEnumerable<string> GetArguments()
		{
			yield break;
		}

		public T WithAdditionalArgument(string argument)
		{
			m_additionalArguments.Add(argument);
			return (T)this;
		}

		public T WithTimeout(int seconds)
		{
			Timeout = seconds;
			return (T)this;
		}

		public T WithConfigurationOverride(string sectionName, string name, string value)
		{
			m_configuration.Add("--config");
			m_configuration.Add(Client.Quote(sectionName + "." + name + "=" + value));
			return (T)this;
		}

		public virtual void Before()
		{
		}

		public void After(int exitCode, string standardOutput, string standardError)
		{
			RawExitCode = exitCode;
			RawStandardOutput = standardOutput;
			RawStandardError = standardError;
			if (!IsSuccess(exitCode))
			{
				string message = string.IsNullOrWhiteSpace(standardError) ? standardOutput : standardError;
				throw new MercurialExecutionException(exitCode, message.Trim());
			}
			ParseStandardOutput(standardOutput);
		}

		/// <summary>hg exits with 1 where some commands found nothing to do.</summary>
		protected virtual bool IsSuccess(int exitCode)
		{
			return exitCode == 0;
		}

		protected virtual void ParseStandardOutput(string standardOutput)
		{
		}
	}

	public abstract class MercurialCommandBase<T, TResult> : MercurialCommandBase<T>, IMercurialCommand<TResult> where T : MercurialCommandBase<T, TResult>
	{
		protected MercurialCommandBase(string command) : base(command)
		{
		}

		public TResult Result { get; protected set; }
	}

	public abstract class IncludeExcludeCommandBase<T> : MercurialCommandBase<T> where T : IncludeExcludeCommandBase<T>
	{
		private readonly List<string> m_patterns = new List<string>();

		protected IncludeExcludeCommandBase(string command) : base(command)
		{
		}

		public T WithIncludePattern(string pattern)
		{
			m_patterns.Add("-I");
			m_patterns.Add(Client.Quote(pattern));
			return (T)this;
		}

		public T WithExcludePattern(string pattern)
		{
			m_patterns.Add("-X");
			m_patterns.Add(Client.Quote(pattern));
			return (T)this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			return m_patterns;
		}
	}

	public class CustomCommand : MercurialCommandBase<CustomCommand>
	{
		public CustomCommand(string command) : base(command)
		{
		}
	}

	public class RevSpec
	{
		private readonly string m_value;

		public RevSpec(string value)
		{
			m_value = value;
		}

		public RevSpec Children => new RevSpec("children(" + m_value + ")");

		public override string ToString()
		{
			return m_value;
		}
	}

	internal static class Templates
	{
		// fields end with \x1f, changesets with \x1e; path lists are split by \x1d
		internal const string Changeset = "\"{rev}\\x1f{node}\\x1f{author|person}\\x1f{author|email}\\x1f{date|hgdate}\\x1f{branch}\\x1f{join(tags,'\\x1d')}\\x1f{p1rev}\\x1f{p2rev}\\x1f{file_adds % '{file}\\x1d'}\\x1f{file_dels % '{file}\\x1d'}\\x1f{file_mods % '{file}\\x1d'}\\x1f{desc}\\x1e\"";

		internal static List<Changeset> ParseChangesets(string output)
		{
			var changesets = new List<Changeset>();
			foreach (string record in output.Split('\x1e'))
			{
				string[] f = record.Split('\x1f');
				if (f.Length < 13)
					continue;
				var changeset = new Changeset
				{
					RevisionNumber = int.Parse(f[0].Trim(), CultureInfo.InvariantCulture),
					Hash = f[1],
					AuthorName = f[2],
					AuthorEmailAddress = f[3],
					Timestamp = DateTimeOffset.FromUnixTimeSeconds(long.Parse(f[4].Split(' ')[0], CultureInfo.InvariantCulture)).LocalDateTime,
					Branch = f[5],
					Tags = f[6].Split(new[] { '\x1d' }, StringSplitOptions.RemoveEmptyEntries),
					LeftParentRevision = int.Parse(f[7], CultureInfo.InvariantCulture),
					RightParentRevision = int.Parse(f[8], CultureInfo.InvariantCulture),
					CommitMessage = f[12],
				};
				var actions = new List<ChangesetPathAction>();
				actions.AddRange(Paths(f[9], ChangesetPathActionType.Added));
				actions.AddRange(Paths(f[10], ChangesetPathActionType.Deleted));
				actions.AddRange(Paths(f[11], ChangesetPathActionType.Modified));
				changeset.PathActions = actions;
				changesets.Add(changeset);
			}
			return changesets;
		}

		private static IEnumerable<ChangesetPathAction> Paths(string list, ChangesetPathActionType action)
		{
			return list.Split(new[] { '\x1d' }, StringSplitOptions.RemoveEmptyEntries).Select(p => new ChangesetPathAction { Path = p, Action = action });
		}
	}

	public abstract class ChangesetsCommandBase<T> : MercurialCommandBase<T, IEnumerable<Changeset>> where T : ChangesetsCommandBase<T>
	{
		protected ChangesetsCommandBase(string command) : base(command)
		{
		}

		protected override IEnumerable<string> GetArguments()
		{
			return base.GetArguments().Concat(new[] { "--template", Templates.Changeset });
		}

		protected override void ParseStandardOutput(string standardOutput)
		{
			Result = Templates.ParseChangesets(standardOutput);
		}
	}

	public class LogCommand : ChangesetsCommandBase<LogCommand>
	{
		private readonly List<RevSpec> m_revisions = new List<RevSpec>();

		public LogCommand() : base("log")
		{
		}

		public string Path { get; set; }
		public bool FollowRenamesAndMoves { get; set; }

		public LogCommand WithPath(string path)
		{
			Path = path;
			return this;
		}

		public LogCommand WithRevision(RevSpec revision)
		{
			m_revisions.Add(revision);
			return this;
		}

		public LogCommand WithFollowRenamesAndMoves(bool value)
		{
			FollowRenamesAndMoves = value;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			foreach (string argument in base.GetArguments())
				yield return argument;
			foreach (RevSpec revision in m_revisions)
			{
				yield return "-r";
				yield return Client.Quote(revision.ToString());
			}
			if (FollowRenamesAndMoves)
				yield return "--follow";
			if (!string.IsNullOrEmpty(Path))
				yield return Client.Quote(Path);
		}
	}

	public class HeadsCommand : ChangesetsCommandBase<HeadsCommand>
	{
		public HeadsCommand() : base("heads")
		{
		}
	}

	public abstract class RemoteChangesetsCommandBase<T> : ChangesetsCommandBase<T> where T : RemoteChangesetsCommandBase<T>
	{
		protected RemoteChangesetsCommandBase(string command) : base(command)
		{
		}

		public string Remote { get; set; }

		protected override IEnumerable<string> GetArguments()
		{
			var arguments = new List<string>(base.GetArguments()) { "--quiet" };
			if (!string.IsNullOrEmpty(Remote))
				arguments.Add(Client.Quote(Remote));
			return arguments;
		}

		// 1: no changes to send or receive
		protected override bool IsSuccess(int exitCode) => exitCode <= 1;
	}

	public class IncomingCommand : RemoteChangesetsCommandBase<IncomingCommand>
	{
		public IncomingCommand() : base("incoming")
		{
		}

		public IncomingCommand WithSource(string source)
		{
			Remote = source;
			return this;
		}
	}

	public class OutgoingCommand : RemoteChangesetsCommandBase<OutgoingCommand>
	{
		public OutgoingCommand() : base("outgoing")
		{
		}

		public OutgoingCommand WithDestination(string destination)
		{
			Remote = destination;
			return this;
		}
	}

	public class CloneCommand : MercurialCommandBase<CloneCommand>
	{
		public CloneCommand() : base("clone")
		{
		}

		public string Source { get; set; }

		public CloneCommand WithSource(string source)
		{
			Source = source;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			yield return Client.Quote(Source);
			yield return ".";
		}
	}

	public class IdentifyCommand : MercurialCommandBase<IdentifyCommand>
	{
		public IdentifyCommand() : base("identify")
		{
		}
	}

	public class PullCommand : MercurialCommandBase<PullCommand>
	{
		public PullCommand() : base("pull")
		{
		}

		public string Source { get; set; }
		public bool Update { get; set; }

		public PullCommand WithSource(string source)
		{
			Source = source;
			return this;
		}

		public PullCommand WithUpdate(bool value)
		{
			Update = value;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			if (Update)
				yield return "--update";
			if (!string.IsNullOrEmpty(Source))
				yield return Client.Quote(Source);
		}
	}

	public class PushCommand : MercurialCommandBase<PushCommand>
	{
		public PushCommand() : base("push")
		{
		}

		public string Destination { get; set; }
		public bool AllowCreatingNewBranch { get; set; }

		public PushCommand WithDestination(string destination)
		{
			Destination = destination;
			return this;
		}

		public PushCommand WithAllowCreatingNewBranch(bool value)
		{
			AllowCreatingNewBranch = value;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			if (AllowCreatingNewBranch)
				yield return "--new-branch";
			if (!string.IsNullOrEmpty(Destination))
				yield return Client.Quote(Destination);
		}

		// 1: nothing to push
		protected override bool IsSuccess(int exitCode) => exitCode <= 1;
	}

	public abstract class PathsCommandBase<T> : IncludeExcludeCommandBase<T> where T : PathsCommandBase<T>
	{
		private readonly List<string> m_paths = new List<string>();

		protected PathsCommandBase(string command) : base(command)
		{
		}

		public List<string> Paths => m_paths;

		public T WithPath(string path)
		{
			m_paths.Add(path);
			return (T)this;
		}

		public T WithPaths(params string[] paths)
		{
			m_paths.AddRange(paths);
			return (T)this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			return base.GetArguments().Concat(ExtraArguments()).Concat(m_paths.Select(Client.Quote));
		}

		protected virtual IEnumerable<string> ExtraArguments()
		{
			yield break;
		}
	}

	public class AddCommand : PathsCommandBase<AddCommand>
	{
		public AddCommand() : base("add")
		{
		}
	}

	public class RemoveCommand : PathsCommandBase<RemoveCommand>
	{
		public RemoveCommand() : base("remove")
		{
		}
	}

	public class ForgetCommand : PathsCommandBase<ForgetCommand>
	{
		public ForgetCommand() : base("forget")
		{
		}
	}

	public class CommitCommand : PathsCommandBase<CommitCommand>
	{
		private string m_messageFile;

		public CommitCommand() : base("commit")
		{
		}

		public string Message { get; set; }
		public string OverrideAuthor { get; set; }
		public bool AddRemove { get; set; }

		public CommitCommand WithMessage(string message)
		{
			Message = message;
			return this;
		}

		public CommitCommand WithOverrideAuthor(string author)
		{
			OverrideAuthor = author;
			return this;
		}

		public CommitCommand WithAddRemove(bool value)
		{
			AddRemove = value;
			return this;
		}

		public override void Before()
		{
			m_messageFile = System.IO.Path.GetTempFileName();
			File.WriteAllText(m_messageFile, Message ?? string.Empty);
		}

		protected override IEnumerable<string> ExtraArguments()
		{
			yield return "--logfile";
			yield return Client.Quote(m_messageFile);
			if (!string.IsNullOrEmpty(OverrideAuthor))
			{
				yield return "--user";
				yield return Client.Quote(OverrideAuthor);
			}
			if (AddRemove)
				yield return "--addremove";
		}

		protected override void ParseStandardOutput(string standardOutput)
		{
			File.Delete(m_messageFile);
		}
	}

	public class UpdateCommand : MercurialCommandBase<UpdateCommand>
	{
		public UpdateCommand() : base("update")
		{
		}

		public RevSpec Revision { get; set; }
		public bool Clean { get; set; }

		public UpdateCommand WithRevision(RevSpec revision)
		{
			Revision = revision;
			return this;
		}

		public UpdateCommand WithClean(bool value)
		{
			Clean = value;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			if (Clean)
				yield return "--clean";
			if (Revision != null)
			{
				yield return "--rev";
				yield return Client.Quote(Revision.ToString());
			}
		}
	}

	public class RevertCommand : PathsCommandBase<RevertCommand>
	{
		public RevertCommand() : base("revert")
		{
		}

		public bool SaveBackup { get; set; } = true;

		public RevertCommand WithName(string name)
		{
			return WithPath(name);
		}

		public RevertCommand WithSaveBackup(bool value)
		{
			SaveBackup = value;
			return this;
		}

		protected override IEnumerable<string> ExtraArguments()
		{
			if (!SaveBackup)
				yield return "--no-backup";
		}
	}

	public class RenameCommand : MercurialCommandBase<RenameCommand>
	{
		public RenameCommand() : base("rename")
		{
		}

		public string Source { get; set; }
		public string Destination { get; set; }

		public RenameCommand WithSource(string source)
		{
			Source = source;
			return this;
		}

		public RenameCommand WithDestination(string destination)
		{
			Destination = destination;
			return this;
		}

		// the driver hands both paths in quotes already
		protected override IEnumerable<string> GetArguments()
		{
			yield return Client.Native(Source);
			yield return Client.Native(Destination);
		}
	}

	public class ArchiveCommand : IncludeExcludeCommandBase<ArchiveCommand>
	{
		public ArchiveCommand() : base("archive")
		{
		}

		public string Destination { get; set; }

		public ArchiveCommand WithDestination(string destination)
		{
			Destination = destination;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			return base.GetArguments().Concat(new[] { Client.Quote(Destination) });
		}
	}

	public class BranchCommand : MercurialCommandBase<BranchCommand, string>
	{
		public BranchCommand() : base("branch")
		{
		}

		public string Name { get; set; }

		protected override IEnumerable<string> GetArguments()
		{
			if (!string.IsNullOrEmpty(Name))
				yield return Client.Quote(Name);
		}

		protected override void ParseStandardOutput(string standardOutput)
		{
			Result = standardOutput.Trim();
		}
	}

	public class TagCommand : MercurialCommandBase<TagCommand>
	{
		public TagCommand() : base("tag")
		{
		}

		public string Name { get; set; }
		public RevSpec Revision { get; set; }
		public string OverrideAuthor { get; set; }
		public string Message { get; set; }
		public bool ReplaceExisting { get; set; }
		public bool IsLocal { get; set; }

		public TagCommand WithName(string name)
		{
			Name = name;
			return this;
		}

		public TagCommand WithRevision(RevSpec revision)
		{
			Revision = revision;
			return this;
		}

		public TagCommand WithOverrideAuthor(string author)
		{
			OverrideAuthor = author;
			return this;
		}

		public TagCommand WithMessage(string message)
		{
			Message = message;
			return this;
		}

		public TagCommand WithReplaceExisting(bool value)
		{
			ReplaceExisting = value;
			return this;
		}

		public TagCommand WithIsLocal(bool value)
		{
			IsLocal = value;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			if (Revision != null)
			{
				yield return "--rev";
				yield return Client.Quote(Revision.ToString());
			}
			if (!string.IsNullOrEmpty(OverrideAuthor))
			{
				yield return "--user";
				yield return Client.Quote(OverrideAuthor);
			}
			if (!string.IsNullOrEmpty(Message))
			{
				yield return "--message";
				yield return Client.Quote(Message);
			}
			if (ReplaceExisting)
				yield return "--force";
			if (IsLocal)
				yield return "--local";
			yield return Client.Quote(Name);
		}
	}

	public class TagsCommand : MercurialCommandBase<TagsCommand, IEnumerable<Tag>>
	{
		public TagsCommand() : base("tags")
		{
		}

		protected override IEnumerable<string> GetArguments()
		{
			yield return "--template";
			yield return "\"{tag}\\x1f{rev}\\x1f{node}\\n\"";
		}

		protected override void ParseStandardOutput(string standardOutput)
		{
			Result = standardOutput.Split('\n').Select(l => l.Split('\x1f')).Where(f => f.Length == 3)
				.Select(f => new Tag { Name = f[0], RevisionNumber = int.Parse(f[1], CultureInfo.InvariantCulture), Hash = f[2].Trim() }).ToList();
		}
	}

	public class BranchesCommand : MercurialCommandBase<BranchesCommand, IEnumerable<BranchHead>>
	{
		public BranchesCommand() : base("branches")
		{
		}

		protected override IEnumerable<string> GetArguments()
		{
			yield return "--template";
			yield return "\"{branch}\\x1f{rev}\\n\"";
		}

		protected override void ParseStandardOutput(string standardOutput)
		{
			Result = standardOutput.Split('\n').Select(l => l.Split('\x1f')).Where(f => f.Length == 2)
				.Select(f => new BranchHead { Name = f[0], RevisionNumber = int.Parse(f[1].Trim(), CultureInfo.InvariantCulture) }).ToList();
		}
	}

	public class PathsCommand : MercurialCommandBase<PathsCommand, IEnumerable<RemoteRepositoryPath>>
	{
		public PathsCommand() : base("paths")
		{
		}

		protected override void ParseStandardOutput(string standardOutput)
		{
			Result = standardOutput.Split('\n').Select(l => l.Trim()).Where(l => l.Contains(" = "))
				.Select(l => new RemoteRepositoryPath { Name = l.Substring(0, l.IndexOf(" = ")), Path = l.Substring(l.IndexOf(" = ") + 3) }).ToList();
		}
	}

	public class StatusCommand : IncludeExcludeCommandBase<StatusCommand>, IMercurialCommand<IEnumerable<FileStatus>>
	{
		public StatusCommand() : base("status")
		{
		}

		public IEnumerable<FileStatus> Result { get; private set; }

		protected override void ParseStandardOutput(string standardOutput)
		{
			var result = new List<FileStatus>();
			foreach (string line in standardOutput.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 2))
			{
				FileState state;
				switch (line[0])
				{
					case 'M': state = FileState.Modified; break;
					case 'A': state = FileState.Added; break;
					case 'R': state = FileState.Removed; break;
					case 'C': state = FileState.Clean; break;
					case '!': state = FileState.Missing; break;
					case '?': state = FileState.Untracked; break;
					case 'I': state = FileState.Ignored; break;
					default: continue;
				}
				result.Add(new FileStatus { State = state, Path = line.Substring(2) });
			}
			Result = result;
		}
	}

	public class DiffCommand : IncludeExcludeCommandBase<DiffCommand>, IMercurialCommand<string>
	{
		public DiffCommand() : base("diff")
		{
		}

		public bool UseGitDiffFormat { get; set; }
		public string Result { get; private set; }

		public DiffCommand WithUseGitDiffFormat(bool value)
		{
			UseGitDiffFormat = value;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			var arguments = base.GetArguments();
			return UseGitDiffFormat ? arguments.Concat(new[] { "--git" }) : arguments;
		}

		protected override void ParseStandardOutput(string standardOutput)
		{
			Result = standardOutput;
		}
	}

	public class MergeCommand : MercurialCommandBase<MergeCommand, MergeResult>
	{
		public MergeCommand() : base("merge")
		{
		}

		public RevSpec Revision { get; set; }
		public string MergeTool { get; set; }

		public MergeCommand WithRevision(RevSpec revision)
		{
			Revision = revision;
			return this;
		}

		public MergeCommand WithMergeTool(string tool)
		{
			MergeTool = tool;
			return this;
		}

		protected override IEnumerable<string> GetArguments()
		{
			if (!string.IsNullOrEmpty(MergeTool))
			{
				yield return "--tool";
				yield return Client.Quote(MergeTool);
			}
			if (Revision != null)
			{
				yield return "--rev";
				yield return Client.Quote(Revision.ToString());
			}
		}

		// 1: the merge left unresolved files
		protected override bool IsSuccess(int exitCode) => exitCode <= 1;

		protected override void ParseStandardOutput(string standardOutput)
		{
			Result = RawExitCode == 0 ? MergeResult.Success : MergeResult.UnresolvedFiles;
		}
	}

	public class ResolveCommand : MercurialCommandBase<ResolveCommand, IEnumerable<MergeConflict>>
	{
		private readonly List<string> m_files = new List<string>();

		public ResolveCommand() : base("resolve")
		{
		}

		public ResolveAction Action { get; set; } = ResolveAction.List;
		public bool SelectAll { get; set; }

		public ResolveCommand WithAction(ResolveAction action)
		{
			Action = action;
			return this;
		}

		public ResolveCommand WithSelectAll(bool value)
		{
			SelectAll = value;
			return this;
		}

		public ResolveCommand WithFile(string file)
		{
			m_files.Add(file);
			return this;
		}

		internal bool IsListing => Action == ResolveAction.List || Action == ResolveAction.ListResolved || Action == ResolveAction.ShowUnresolved;

		protected override IEnumerable<string> GetArguments()
		{
			if (IsListing)
				yield return "--list";
			else if (Action == ResolveAction.MarkResolved)
				yield return "--mark";
			else if (Action == ResolveAction.MarkUnresolved)
				yield return "--unmark";
			if (SelectAll || (Action == ResolveAction.RepeatMerge && m_files.Count == 0))
				yield return "--all";
			foreach (string file in m_files)
				yield return Client.Quote(file);
		}

		// 1: files stay unresolved after a re-merge
		protected override bool IsSuccess(int exitCode) => exitCode <= 1;

		protected override void ParseStandardOutput(string standardOutput)
		{
			var conflicts = standardOutput.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 2 && (l[0] == 'U' || l[0] == 'R') && l[1] == ' ')
				.Select(l => new MergeConflict { State = l[0] == 'U' ? MergeConflictState.Unresolved : MergeConflictState.Resolved, Path = l.Substring(2) });
			if (Action == ResolveAction.ShowUnresolved)
				conflicts = conflicts.Where(c => c.State == MergeConflictState.Unresolved);
			Result = conflicts.ToList();
		}
	}
}
