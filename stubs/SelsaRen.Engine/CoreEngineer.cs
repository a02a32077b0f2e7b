// Stand-in for the entry class of the native backup engine (part 082, decompiled C++/CLI that cannot build): it refuses every backup.
using System.Collections.Generic;

namespace SelsaRen.Engine
{
	public static class CoreEngineer
	{
		public static IBackupSource CreateBackupSource(IEnumerable<string> backupFiles)
		{
			throw new NativeEngineUnavailableException();
		}
	}

	public class NativeEngineUnavailableException : EngineException
	{
		public NativeEngineUnavailableException()
			: base("Backups are read by the native engine, which is not part of this build.")
		{
		}
	}
}
