// Stand-in for p4api.net (Perforce client library, not served): paths, versions and the records the server would send.
using System;
using System.Collections.Generic;

namespace Perforce.P4
{
	public abstract class PathSpec
	{
		protected PathSpec(string path)
		{
			Path = path;
		}

		public string Path { get; private set; }

		public override string ToString()
		{
			return Path;
		}
	}

	public class LocalPath : PathSpec
	{
		public LocalPath(string path) : base(path)
		{
		}
	}

	public class DepotPath : PathSpec
	{
		public DepotPath(string path) : base(path)
		{
		}

		public string GetFileName()
		{
			int slash = Path.LastIndexOf('/');
			return slash < 0 ? Path : Path.Substring(slash + 1);
		}
	}

	public class ClientPath : PathSpec
	{
		public ClientPath(string path) : base(path)
		{
		}
	}

	public abstract class VersionSpec
	{
	}

	public class ChangelistIdVersion : VersionSpec
	{
		public ChangelistIdVersion(int changelistId)
		{
			ChangelistId = changelistId;
		}

		public int ChangelistId { get; private set; }

		public override string ToString()
		{
			return "@" + ChangelistId;
		}
	}

	public class LabelNameVersion : VersionSpec
	{
		public LabelNameVersion(string labelName)
		{
			LabelName = labelName;
		}

		public string LabelName { get; private set; }

		public override string ToString()
		{
			return "@" + LabelName;
		}
	}

	public class HeadRevision : VersionSpec
	{
		public override string ToString()
		{
			return "#head";
		}
	}

	public class FileSpec
	{
		public FileSpec()
		{
		}

		public FileSpec(PathSpec path)
		{
			SetPath(path);
		}

		public FileSpec(PathSpec path, VersionSpec version)
		{
			SetPath(path);
			Version = version;
		}

		public FileSpec(DepotPath depotPath, ClientPath clientPath, LocalPath localPath, VersionSpec version)
		{
			DepotPath = depotPath;
			ClientPath = clientPath;
			LocalPath = localPath;
			Version = version;
		}

		private void SetPath(PathSpec path)
		{
			DepotPath = path as DepotPath;
			ClientPath = path as ClientPath;
			LocalPath = path as LocalPath;
		}

		public DepotPath DepotPath { get; set; }
		public ClientPath ClientPath { get; set; }
		public LocalPath LocalPath { get; set; }
		public VersionSpec Version { get; set; }

		public static implicit operator FileSpec(PathSpec path)
		{
			return new FileSpec(path);
		}
	}

	public class ViewMap : List<MapEntry>
	{
		public ViewMap()
		{
		}

		public ViewMap(string[] entries)
		{
			foreach (string entry in entries)
			{
				string[] sides = entry.Split(' ');
				Add(new MapEntry(MapType.Include, new DepotPath(sides[0]), new ClientPath(sides.Length > 1 ? sides[1] : string.Empty)));
			}
		}

		public void Add(string left, string right, MapType type)
		{
			Add(new MapEntry(type, new DepotPath(left), new ClientPath(right)));
		}
	}

	public class MapEntry
	{
		public MapEntry(MapType type, PathSpec left, PathSpec right)
		{
			Type = type;
			Left = left;
			Right = right;
		}

		public MapType Type { get; set; }
		public PathSpec Left { get; set; }
		public PathSpec Right { get; set; }
	}

	public class Client
	{
		public string Name { get; set; }
		public string OwnerName { get; set; }
		public DateTime Accessed { get; set; }
		public DateTime Updated { get; set; }
		public string Host { get; set; } = Environment.MachineName;
		public string Root { get; set; }
		public string Stream { get; set; }
		public ViewMap ViewMap { get; set; }
		public ClientSubmitOptions SubmitOptions { get; set; }

		private static P4Exception Refuse()
		{
			return new P4Exception("Connect to server failed; check $P4PORT. No Perforce server can be reached from this stand-in.");
		}

		public IList<FileSpec> AddFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileSpec> EditFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<FileSpec> EditFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileSpec> DeleteFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileSpec> MoveFiles(FileSpec fromFile, FileSpec toFile, Options options) { throw Refuse(); }
		public IList<FileSpec> ReopenFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<FileSpec> ReopenFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileSpec> RevertFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<FileSpec> RevertFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileResolveRecord> ResolveFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<FileResolveRecord> ResolveFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileSpec> IntegrateFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileSpec> GetSyncedFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<FileSpec> GetSyncedFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public IList<FileSpec> LockFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<FileSpec> UnlockFiles(IList<FileSpec> files, Options options) { throw Refuse(); }
		public IList<FileSpec> SyncFiles(Options options, params FileSpec[] files) { throw Refuse(); }
		public SubmitResults SubmitFiles(Options options, FileSpec file) { throw Refuse(); }
	}

	public class SubmitResults
	{
		public int ChangeIdAfterSubmit { get; set; }
	}

	public class ClientSubmitOptions
	{
		public ClientSubmitOptions()
		{
		}

		public ClientSubmitOptions(bool reopen, SubmitType submitType)
		{
			Reopen = reopen;
			SubmitType = submitType;
		}

		public bool Reopen { get; set; }
		public SubmitType SubmitType { get; set; }
	}

	public class Changelist
	{
		public int Id { get; set; }
		public string Description { get; set; }
		public string OwnerName { get; set; }
		public DateTime ModifiedDate { get; set; }
		public ChangeListStatus Status { get; set; }
		public IList<FileMetaData> Files { get; set; } = new List<FileMetaData>();

		public SubmitResults Submit(Options options)
		{
			throw new P4Exception("Connect to server failed; check $P4PORT. No Perforce server can be reached from this stand-in.");
		}
	}

	public class Label
	{
		public Label()
		{
		}

		public Label(string id, string owner, DateTime update, DateTime access, string description, bool locked, string revision, string serverId, ViewMap viewMap, FormSpec spec, string options)
		{
			Id = id;
			Owner = owner;
			Update = update;
			Access = access;
			Description = description;
			Locked = locked;
			Revision = revision;
			ServerId = serverId;
			ViewMap = viewMap;
			Options = options;
		}

		public string Id { get; set; }
		public string Owner { get; set; }
		public DateTime Update { get; set; }
		public DateTime Access { get; set; }
		public string Description { get; set; }
		public bool Locked { get; set; }
		public string Revision { get; set; }
		public string ServerId { get; set; }
		public ViewMap ViewMap { get; set; }
		public string Options { get; set; }
	}

	public class FormSpec
	{
	}

	public class Depot
	{
		public string Id { get; set; }
		public DepotType Type { get; set; }
		public string Owner { get; set; }
		public string Description { get; set; }
		public string Map { get; set; }
	}

	public class FileMetaData
	{
		public DepotPath DepotPath { get; set; }
		public ClientPath ClientPath { get; set; }
		public LocalPath LocalPath { get; set; }
		public FileAction Action { get; set; }
		public FileAction HeadAction { get; set; }
		public int HeadRev { get; set; }
		public int HeadChange { get; set; }
		public bool OurLock { get; set; }
		public bool OtherLock { get; set; }
		public IList<string> OtherLockUserClients { get; set; }
		public IList<string> OtherOpenUserClients { get; set; }
	}

	public class File : FileSpec
	{
		public int ChangeId { get; set; }
		public FileAction Action { get; set; }
		public DateTime SubmitTime { get; set; }
	}

	public class FileHistory
	{
		public int ChangelistId { get; set; }
		public int Revision { get; set; }
		public FileAction Action { get; set; }
		public DateTime Date { get; set; }
		public string UserName { get; set; }
		public string Description { get; set; }
		public DepotPath DepotPath { get; set; }
	}

	public class FileResolveRecord
	{
		public FileSpec BaseFileSpec { get; set; }
		public FileSpec FromFileSpec { get; set; }
		public LocalPath LocalFilePath { get; set; }
		public FileAction Action { get; set; }
	}
}
