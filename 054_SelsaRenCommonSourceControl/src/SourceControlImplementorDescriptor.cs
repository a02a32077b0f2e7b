using System;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// This class must be derived by all classes that implement ISourceControlImplementor. Instances
    /// of these classes should be registered using the <see cref="Register"/> method of 
    /// <see cref="SourceControlImplementorDescriptorsCollection"/> class.
    /// </summary>
    public abstract class SourceControlImplementorDescriptor : ISourceControlImplementorDescriptor
    {
        /// <summary>
        /// This method is implemented to create an instant of the source control layer.
        /// It must be overridden so that we know the details about what type of source control is being used.
        /// </summary>
        /// <returns>Specific source control instance that is used</returns>
        public abstract ISourceControlImplementor ImplementorInstance();

        /// <summary>
        /// Gets the single use unique name for the implementor - this name can be used to track a specific 
        /// implementor. It should be constant across installations.
        /// </summary>
        public abstract string UniqueName { get; }

        /// <summary>
        /// Gets the source control type of the implementor.
        /// </summary>
        public abstract SCNativeType SourceControlType { get;}

        /// <summary>
        /// Registers this descriptor in the global collection of registered descriptors.
        /// </summary>
        public void Register()
        {
            // Registration is keyed by UniqueName, so that name must not be null and must stay the
            // same for the descriptor's lifetime.
            var implementors = SourceControlImplementorDescriptorsCollection.Instance();
            // A second registration with the same name is ignored with a trace entry, so the first
            // descriptor registered under a name wins.
            if (implementors.Contains(UniqueName))
            {
                Logger.Trace(String.Format(Resources.LOGGERIMPLEMENTORREGISTERED, UniqueName));
                return;
            }

            Logger.Trace(String.Format(Resources.LOGGERREGIMPLEMENTOR, UniqueName));
            // Add stores the descriptor under GetKeyForItem, which reads UniqueName again.
            implementors.Add(this);
        }
    }
}
