// Stand-in for NGit (the Git library the Git driver was written against): commits, trees, tree walks and diffs over LibGit2Sharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NGit.Treewalk;
using LibGit2Sharp;
using Lg = LibGit2Sharp;

namespace NGit.Revwalk
{
	public class RevTree
	{
		internal RevTree(Lg.Tree tree)
		{
			Native = tree;
		}

		internal Lg.Tree Native { get; private set; }
	}

	public class RevCommit : ObjectId
	{
		private readonly Lg.Commit m_commit;

		internal RevCommit(Lg.Commit commit) : base(commit.Id)
		{
			m_commit = commit;
		}

		internal Lg.Commit Native
		{
			get { return m_commit; }
		}

		public ObjectId Id
		{
			get { return this; }
		}

		/// <summary>
		/// Committer time in seconds since 1970.
		/// </summary>
		public int CommitTime
		{
			get { return (int)m_commit.Committer.When.ToUnixTimeSeconds(); }
		}

		public RevTree Tree
		{
			get { return new RevTree(m_commit.Tree); }
		}

		public RevCommit[] Parents
		{
			get { return m_commit.Parents.Select(parent => new RevCommit(parent)).ToArray(); }
		}

		public int ParentCount
		{
			get { return m_commit.Parents.Count(); }
		}

		public RevCommit GetParent(int index)
		{
			return Parents[index];
		}

		public PersonIdent GetCommitterIdent()
		{
			return PersonIdent.From(m_commit.Committer);
		}

		public PersonIdent GetAuthorIdent()
		{
			return PersonIdent.From(m_commit.Author);
		}

		public string GetFullMessage()
		{
			return m_commit.Message;
		}

		public string GetShortMessage()
		{
			return m_commit.MessageShort;
		}

		public override string ToString()
		{
			return "commit " + Name;
		}
	}

	public class RevWalk : IDisposable
	{
		private readonly Repository m_repository;

		public RevWalk(Repository repository)
		{
			m_repository = repository;
		}

		public RevCommit ParseCommit(AnyObjectId id)
		{
			return new RevCommit(m_repository.Native.Lookup<Lg.Commit>(id.Oid));
		}

		public void Dispose()
		{
		}

		public void Release()
		{
		}
	}
}

namespace NGit.Treewalk
{
	public abstract class AbstractTreeIterator
	{
	}

	/// <summary>
	/// The tree of no files, the other side of a first commit.
	/// </summary>
	public class EmptyTreeIterator : AbstractTreeIterator
	{
	}

	public class TreeWalk
	{
		private readonly List<Lg.Tree> m_trees = new List<Lg.Tree>();

		public TreeWalk(Repository repository)
		{
			Repository = repository;
		}

		internal Repository Repository { get; private set; }

		internal IList<Lg.Tree> Trees
		{
			get { return m_trees; }
		}

		public bool Recursive { get; set; }

		public int AddTree(Revwalk.RevTree tree)
		{
			m_trees.Add(tree.Native);
			return m_trees.Count - 1;
		}

		public int AddTree(AbstractTreeIterator iterator)
		{
			m_trees.Add(null);
			return m_trees.Count - 1;
		}

		public void Reset()
		{
			m_trees.Clear();
		}

		public void Release()
		{
		}
	}
}

namespace NGit.Diff
{
	public class RawTextComparator
	{
		public static readonly RawTextComparator DEFAULT = new RawTextComparator();
	}

	public class DiffEntry
	{
		public const string DEV_NULL = "/dev/null";

		public enum ChangeType
		{
			ADD,
			MODIFY,
			DELETE,
			RENAME,
			COPY
		}

		private readonly ChangeType m_changeType;
		private readonly string m_oldPath;
		private readonly string m_newPath;
		private readonly ObjectId m_oldId;
		private readonly ObjectId m_newId;

		internal DiffEntry(Lg.TreeEntryChanges change)
		{
			switch (change.Status)
			{
				case Lg.ChangeKind.Added:
					m_changeType = ChangeType.ADD;
					break;
				case Lg.ChangeKind.Deleted:
					m_changeType = ChangeType.DELETE;
					break;
				case Lg.ChangeKind.Renamed:
					m_changeType = ChangeType.RENAME;
					break;
				case Lg.ChangeKind.Copied:
					m_changeType = ChangeType.COPY;
					break;
				default:
					m_changeType = ChangeType.MODIFY;
					break;
			}
			m_oldPath = m_changeType == ChangeType.ADD ? DEV_NULL : change.OldPath;
			m_newPath = m_changeType == ChangeType.DELETE ? DEV_NULL : change.Path;
			m_oldId = ObjectId.From(change.OldOid);
			m_newId = ObjectId.From(change.Oid);
		}

		public ChangeType GetChangeType()
		{
			return m_changeType;
		}

		public string GetOldPath()
		{
			return m_oldPath;
		}

		public string GetNewPath()
		{
			return m_newPath;
		}

		public ObjectId GetOldId()
		{
			return m_oldId;
		}

		public ObjectId GetNewId()
		{
			return m_newId;
		}

		/// <summary>
		/// The changes between the first two trees of the walk.
		/// </summary>
		public static IList<DiffEntry> Scan(TreeWalk walk)
		{
			return Compare(walk.Repository.Native, walk.Trees[0], walk.Trees[1], false);
		}

		internal static IList<DiffEntry> Compare(Lg.Repository repository, Lg.Tree oldTree, Lg.Tree newTree, bool detectRenames)
		{
			var options = new Lg.CompareOptions();
			if (detectRenames)
			{
				options.Similarity = Lg.SimilarityOptions.Renames;
			}
			return repository.Diff.Compare<Lg.TreeChanges>(oldTree, newTree, options)
				.Where(change => change.Status != Lg.ChangeKind.Unmodified)
				.Select(change => new DiffEntry(change)).ToList();
		}
	}

	public class DiffFormatter
	{
		private readonly Stream m_stream;
		private Lg.Repository m_repository;
		private bool m_detectRenames;
		private Lg.Tree m_oldTree;
		private Lg.Tree m_newTree;

		public DiffFormatter(Stream stream)
		{
			m_stream = stream;
		}

		public void SetRepository(Repository repository)
		{
			m_repository = repository.Native;
		}

		public void SetDiffComparator(RawTextComparator comparator)
		{
		}

		public void SetDetectRenames(bool detectRenames)
		{
			m_detectRenames = detectRenames;
		}

		public IList<DiffEntry> Scan(Revwalk.RevTree oldTree, Revwalk.RevTree newTree)
		{
			m_oldTree = oldTree.Native;
			m_newTree = newTree.Native;
			return DiffEntry.Compare(m_repository, m_oldTree, m_newTree, m_detectRenames);
		}

		/// <summary>
		/// Writes the patch text of one entry of the last scan to the stream.
		/// </summary>
		public void Format(DiffEntry entry)
		{
			var paths = new List<string>();
			if (entry.GetOldPath() != DiffEntry.DEV_NULL)
			{
				paths.Add(entry.GetOldPath());
			}
			if (entry.GetNewPath() != DiffEntry.DEV_NULL && !paths.Contains(entry.GetNewPath()))
			{
				paths.Add(entry.GetNewPath());
			}
			var patch = m_repository.Diff.Compare<Lg.Patch>(m_oldTree, m_newTree, paths);
			var bytes = Encoding.UTF8.GetBytes(patch.Content);
			m_stream.Write(bytes, 0, bytes.Length);
		}

		public void Flush()
		{
			m_stream.Flush();
		}

		public void Release()
		{
		}
	}
}

namespace NGit.Dircache
{
	public class DirCache
	{
	}
}

namespace NGit.Util
{
	public class FS
	{
		public static readonly FS DETECTED = new FS();
	}
}

namespace NGit.Errors
{
	public class RepositoryNotFoundException : IOException
	{
		public RepositoryNotFoundException(string location, Exception inner = null)
			: base("repository not found: " + location, inner)
		{
		}
	}

	public class UnsupportedCredentialItem : Exception
	{
		public UnsupportedCredentialItem(string message) : base(message)
		{
		}
	}

	public class TransportException : IOException
	{
		public TransportException(string message, Exception inner = null) : base(message, inner)
		{
		}
	}
}
