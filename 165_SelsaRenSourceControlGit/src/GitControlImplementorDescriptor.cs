/*
 * Describes the Git source control implementation, reporting the fixed name "Git" and the GIT
 * native type, and building a new implementor on request.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Git.Utils;

namespace SelsaRen.SourceControl.Git
{
	public class GitControlImplementorDescriptor : SourceControlImplementorDescriptor
	{
		public override ISourceControlImplementor ImplementorInstance()
		{
			// Each call constructs a separate implementor with its own newly created
			// TempStorageManager.
			return new GitControlImplementor(new TempStorageManager());
		}


		private const string UNIQUE_NAME = "Git";

		public override string UniqueName
		{
			get { return UNIQUE_NAME; }
		}

		public override SCNativeType SourceControlType
		{
			get { return SCNativeType.GIT; }
		}
	}
}
