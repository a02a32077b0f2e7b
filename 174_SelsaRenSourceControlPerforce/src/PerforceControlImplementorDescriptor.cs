/*
 * Registers the Perforce implementation with the library's descriptor infrastructure. It reports
 * the name "Perforce" and the Perforce native type, and it creates implementors that are not yet
 * logged in and use a default temp storage manager.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Perforce.Utils;

namespace SelsaRen.SourceControl.Perforce
{
#pragma warning disable CS1591, CS1572, CS1573

    /// <summary>
    /// This class provides SelsaRen non-generic SourceControl library infrastructure for managing PerforceControl
    /// </summary>
    public class PerforceControlImplementorDescriptor : SourceControlImplementorDescriptor
    {
        private const string UNIQUE_NAME = "Perforce";

        /// <summary>
        /// Each call returns a new instance, so implementors never share connection state or cached
        /// file lists.
        /// </summary>
        public override ISourceControlImplementor ImplementorInstance()
        {
            return new PerforceControlImplementor(new TempStorageManager());
        }

        public override SCNativeType SourceControlType
        {
            get { return SCNativeType.Perforce; }
        }

        public override string UniqueName
        {
            get { return UNIQUE_NAME; }
        }
    }
#pragma warning restore CS1591, CS1572, CS1573
}
