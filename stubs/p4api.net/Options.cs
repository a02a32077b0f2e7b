// Stand-in for p4api.net (Perforce client library, not served): command options, kept as given.
using System.Collections.Generic;

namespace Perforce.P4
{
	public class Options : Dictionary<string, string>
	{
		public Options()
		{
		}

		public Options(params object[] arguments)
		{
			Arguments = arguments;
		}

		public object[] Arguments { get; private set; }
	}

	public class AddFilesCmdOptions : Options
	{
		public AddFilesCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class ChangeCmdOptions : Options
	{
		public ChangeCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class ChangesCmdOptions : Options
	{
		public ChangesCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class ClientCmdOptions : Options
	{
		public ClientCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class ClientsCmdOptions : Options
	{
		public ClientsCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class DeleteFilesCmdOptions : Options
	{
		public DeleteFilesCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class DepotCmdOptions : Options
	{
		public DepotCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class EditCmdOptions : Options
	{
		public EditCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class GetDepotDirsCmdOptions : Options
	{
		public GetDepotDirsCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class GetDepotFilesCmdOptions : Options
	{
		public GetDepotFilesCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class GetFileContentsCmdOptions : Options
	{
		public GetFileContentsCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class GetFileHistoryCmdOptions : Options
	{
		public GetFileHistoryCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class GetOpenedFilesOptions : Options
	{
		public GetOpenedFilesOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class IntegrateFilesCmdOptions : Options
	{
		public IntegrateFilesCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class MoveCmdOptions : Options
	{
		public MoveCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class ReopenCmdOptions : Options
	{
		public ReopenCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class ResolveCmdOptions : Options
	{
		public ResolveCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class RevertCmdOptions : Options
	{
		public RevertCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class SubmitCmdOptions : Options
	{
		public SubmitCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class SyncFilesCmdOptions : Options
	{
		public SyncFilesCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

	public class TagCmdOptions : Options
	{
		public TagCmdOptions(params object[] arguments) : base(arguments)
		{
		}
	}

}
