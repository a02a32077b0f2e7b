// Stand-in for p4api.net (Perforce client library, not served): the flag sets the driver names.
using System;

namespace Perforce.P4
{
	[Flags]
	public enum AddFilesCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum ChangeCmdFlags
	{
		None = 0,
		Check = 1,
		Delete = 2,
		Force = 4,
		Unknown = 8
	}

	public enum ChangeListStatus
	{
		None = 0,
		Pending = 1,
		Submitted = 2
	}

	[Flags]
	public enum ChangesCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum ClientCmdFlags
	{
		None = 0,
		DeleteEvenWhenOpened = 1,
		Force = 2
	}

	[Flags]
	public enum ClientsCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum DeleteFilesCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum DepotCmdFlags
	{
		None = 0,
		Input = 1
	}

	public enum DepotType
	{
		Local = 0,
		Remote = 1,
		Stream = 2
	}

	public enum FileAction
	{
		None = 0,
		Add = 1,
		Edit = 2,
		Delete = 3,
		Branch = 4,
		Integrate = 5,
		MoveAdd = 6,
		MoveDelete = 7
	}

	[Flags]
	public enum EditFilesCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum GetDepotDirsCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum GetDepotFilesCmdFlags
	{
		None = 0,
		Uptodate = 1
	}

	[Flags]
	public enum GetFileContentsCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum GetFileHistoryCmdFlags
	{
		None = 0,
		LongOutput = 1
	}

	[Flags]
	public enum GetOpenedFilesCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum IntegrateFilesCmdFlags
	{
		None = 0
	}

	public enum MapType
	{
		Include = 0,
		Exclude = 1,
		Overlay = 2
	}

	[Flags]
	public enum MoveFileCmdFlags
	{
		None = 0,
		KeepWorkspaceFiles = 1,
		UseWorkspaceView = 2
	}

	[Flags]
	public enum ResolveFilesCmdFlags
	{
		None = 0,
		AcceptTheirs = 1,
		AcceptYours = 2,
		ContentOnly = 4,
		MarkResolvedOnly = 8,
		NoMerge = 16,
		PreviewOnly = 32
	}

	[Flags]
	public enum RevertFilesCmdFlags
	{
		None = 0
	}

	[Flags]
	public enum SubmitFilesCmdFlags
	{
		None = 0
	}

	public enum SubmitType
	{
		SubmitUnchanged = 0,
		UnchangedOnly = 1,
		RevertUnchanged = 2,
		LeaveUnchanged = 3
	}

	[Flags]
	public enum SyncFilesCmdFlags
	{
		None = 0,
		Force = 1,
		ServerOnly = 2
	}

	[Flags]
	public enum TagFilesCmdFlags
	{
		None = 0
	}
}
