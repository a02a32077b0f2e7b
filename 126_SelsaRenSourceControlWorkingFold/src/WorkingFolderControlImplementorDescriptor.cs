/*
 * Registers the working-folder implementor under the unique name "Working folder" and native type
 * WorkingFolder, and creates a new WorkingFolderControlImplementor on each ImplementorInstance
 * call.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.WorkingFolder
{
	public class WorkingFolderControlImplementorDescriptor : SourceControlImplementorDescriptor
	{
		private const string UNIQUE_NAME = "Working folder";

		public override ISourceControlImplementor ImplementorInstance()
		{
			return new WorkingFolderControlImplementor();
		}

		public override string UniqueName
		{
			get { return UNIQUE_NAME; }
		}

		public override SCNativeType SourceControlType
		{
			get { return SCNativeType.WorkingFolder; }
		}

    }
}
