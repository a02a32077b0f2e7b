// Stand-in for NGit (the Git library the Git driver was written against): the repository, refs, ids and config, handing the work on to LibGit2Sharp.
using System;
using System.Collections.Generic;
using System.Linq;
using Sharpen;
using Lg = LibGit2Sharp;

namespace NGit
{
	public static class Constants
	{
		public const string HEAD = "HEAD";
		public const string MASTER = "master";
		public const string R_HEADS = "refs/heads/";
		public const string R_REMOTES = "refs/remotes/";
		public const string R_TAGS = "refs/tags/";
	}

	public enum RepositoryState
	{
		BARE,
		SAFE,
		MERGING,
		MERGING_RESOLVED,
		CHERRY_PICKING,
		REVERTING,
		REBASING,
		REBASING_REBASING,
		REBASING_MERGE,
		REBASING_INTERACTIVE,
		APPLY,
		BISECTING
	}

	public class AnyObjectId
	{
		internal AnyObjectId(Lg.ObjectId id)
		{
			Oid = id;
		}

		internal Lg.ObjectId Oid { get; private set; }

		public string Name
		{
			get { return Oid.Sha; }
		}

		public string GetName()
		{
			return Name;
		}

		public override bool Equals(object obj)
		{
			var other = obj as AnyObjectId;
			return other != null && other.Oid.Equals(Oid);
		}

		public override int GetHashCode()
		{
			return Oid.GetHashCode();
		}

		public override string ToString()
		{
			return "AnyObjectId[" + Name + "]";
		}
	}

	public class ObjectId : AnyObjectId
	{
		internal ObjectId(Lg.ObjectId id) : base(id)
		{
		}

		internal static ObjectId From(Lg.ObjectId id)
		{
			return id == null ? null : new ObjectId(id);
		}
	}

	public class Ref
	{
		private readonly string m_name;
		private readonly ObjectId m_objectId;

		internal Ref(string name, Lg.ObjectId target)
		{
			m_name = name;
			m_objectId = ObjectId.From(target);
		}

		internal static Ref From(Lg.Reference reference)
		{
			if (reference == null)
			{
				return null;
			}
			var direct = reference.ResolveToDirectReference();
			return new Ref(reference.CanonicalName, direct == null ? null : direct.Target.Id);
		}

		public string GetName()
		{
			return m_name;
		}

		public ObjectId GetObjectId()
		{
			return m_objectId;
		}

		public override string ToString()
		{
			return "Ref[" + m_name + "=" + (m_objectId == null ? "null" : m_objectId.Name) + "]";
		}
	}

	public class PersonIdent
	{
		public PersonIdent(string name, string emailAddress)
			: this(name, emailAddress, DateTimeOffset.Now)
		{
		}

		internal PersonIdent(string name, string emailAddress, DateTimeOffset when)
		{
			Name = name;
			EmailAddress = emailAddress;
			When = when;
		}

		internal string Name { get; private set; }
		internal string EmailAddress { get; private set; }
		internal DateTimeOffset When { get; private set; }

		public string GetName()
		{
			return Name;
		}

		public string GetEmailAddress()
		{
			return EmailAddress;
		}

		public DateTime GetWhen()
		{
			return When.LocalDateTime;
		}

		/// <summary>
		/// LibGit2Sharp refuses an empty name or e-mail address: the login name stands in for both.
		/// </summary>
		internal Lg.Signature ToSignature()
		{
			var name = string.IsNullOrEmpty(Name) ? Environment.UserName : Name;
			return new Lg.Signature(name, string.IsNullOrEmpty(EmailAddress) ? name : EmailAddress, When);
		}

		internal static PersonIdent From(Lg.Signature signature)
		{
			return new PersonIdent(signature.Name, signature.Email, signature.When);
		}
	}

	public class StoredConfig
	{
		private readonly Lg.Repository m_repository;

		internal StoredConfig(Lg.Repository repository)
		{
			m_repository = repository;
		}

		private static string Key(string section, string subsection, string name)
		{
			return string.IsNullOrEmpty(subsection) ? section + "." + name : section + "." + subsection + "." + name;
		}

		public string GetString(string section, string subsection, string name)
		{
			var entry = m_repository.Config.Get<string>(Key(section, subsection, name));
			return entry == null ? null : entry.Value;
		}

		public bool GetBoolean(string section, string subsection, string name, bool defaultValue)
		{
			var entry = m_repository.Config.Get<bool>(Key(section, subsection, name));
			return entry == null ? defaultValue : entry.Value;
		}

		public void SetString(string section, string subsection, string name, string value)
		{
			m_repository.Config.Set(Key(section, subsection, name), value, Lg.ConfigurationLevel.Local);
		}

		public void SetBoolean(string section, string subsection, string name, bool value)
		{
			m_repository.Config.Set(Key(section, subsection, name), value, Lg.ConfigurationLevel.Local);
		}

		/// <summary>
		/// Values are written when they are set.
		/// </summary>
		public void Save()
		{
		}
	}

	public class ObjectDatabase
	{
		public void Close()
		{
		}
	}

	public class Repository
	{
		private readonly ObjectDatabase m_objectDatabase = new ObjectDatabase();

		internal Repository(Lg.Repository repository)
		{
			Native = repository;
		}

		internal Lg.Repository Native { get; private set; }

		public FilePath Directory
		{
			get { return new FilePath(Native.Info.Path); }
		}

		public FilePath WorkTree
		{
			get { return new FilePath(Native.Info.WorkingDirectory); }
		}

		public ObjectDatabase ObjectDatabase
		{
			get { return m_objectDatabase; }
		}

		public StoredConfig GetConfig()
		{
			return new StoredConfig(Native);
		}

		/// <summary>
		/// Short name of the branch HEAD points to.
		/// </summary>
		public string GetBranch()
		{
			return Native.Head.FriendlyName;
		}

		/// <summary>
		/// Looks a ref up by its full name or by the short forms a user types (branch, remote branch, tag).
		/// </summary>
		public Ref GetRef(string name)
		{
			var candidates = name == Constants.HEAD || name.StartsWith("refs/", StringComparison.Ordinal)
				? new[] { name }
				: new[] { Constants.R_HEADS + name, Constants.R_REMOTES + name, Constants.R_TAGS + name };
			foreach (var candidate in candidates)
			{
				var reference = Native.Refs[candidate];
				if (reference != null)
				{
					return Ref.From(reference);
				}
			}
			return null;
		}

		public ObjectId Resolve(string revision)
		{
			var target = Native.Lookup(revision);
			return target == null ? null : ObjectId.From(target.Id);
		}

		public IDictionary<string, Ref> GetTags()
		{
			return Native.Tags.ToDictionary(tag => tag.FriendlyName, tag => new Ref(tag.CanonicalName, tag.PeeledTarget.Id));
		}

		public IDictionary<string, Ref> GetAllRefs()
		{
			var refs = new Dictionary<string, Ref>();
			foreach (var reference in Native.Refs)
			{
				refs[reference.CanonicalName] = Ref.From(reference);
			}
			var head = Native.Refs.Head;
			if (head != null && head.ResolveToDirectReference() != null)
			{
				refs[Constants.HEAD] = Ref.From(head);
			}
			return refs;
		}

		public RepositoryState GetRepositoryState()
		{
			if (Native.Info.IsBare)
			{
				return RepositoryState.BARE;
			}
			switch (Native.Info.CurrentOperation)
			{
				case Lg.CurrentOperation.Merge:
					return Native.Index.Conflicts.Any() ? RepositoryState.MERGING : RepositoryState.MERGING_RESOLVED;
				case Lg.CurrentOperation.CherryPick:
				case Lg.CurrentOperation.CherryPickSequence:
					return RepositoryState.CHERRY_PICKING;
				case Lg.CurrentOperation.Revert:
				case Lg.CurrentOperation.RevertSequence:
					return RepositoryState.REVERTING;
				case Lg.CurrentOperation.Rebase:
					return RepositoryState.REBASING;
				case Lg.CurrentOperation.RebaseMerge:
					return RepositoryState.REBASING_MERGE;
				case Lg.CurrentOperation.RebaseInteractive:
					return RepositoryState.REBASING_INTERACTIVE;
				case Lg.CurrentOperation.ApplyMailbox:
				case Lg.CurrentOperation.ApplyMailboxOrRebase:
					return RepositoryState.APPLY;
				case Lg.CurrentOperation.Bisect:
					return RepositoryState.BISECTING;
				default:
					return RepositoryState.SAFE;
			}
		}

		public void Close()
		{
			Native.Dispose();
		}
	}
}
