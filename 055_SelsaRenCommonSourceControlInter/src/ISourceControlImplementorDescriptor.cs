using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Provides an abstract interface to query information about a source control type.
    /// Repository for source control providers should be build of implementors of this interface.
    /// </summary>
    public interface ISourceControlImplementorDescriptor
    {
        /// <summary>
        /// Registers a new source control implementor in the factory
        /// </summary>
        void Register();

        /// <summary>
        /// Creates new instance of the ISourceControlImplementor
        /// </summary>
        ISourceControlImplementor ImplementorInstance();
        
        /// <summary>
        /// Gets information about the source control system that this 
        /// object describes
        /// </summary>
        SCNativeType SourceControlType { get; }

        /// <summary>
        /// Unique name of the source control system implementor
        /// </summary>
        string UniqueName { get; }
    }
}
