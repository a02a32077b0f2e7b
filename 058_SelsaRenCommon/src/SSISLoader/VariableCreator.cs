using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class VariableCreator.
    /// Implements the <see cref="DtsElementCreator" />
    /// </summary>
    /// <seealso cref="DtsElementCreator" />
    internal class VariableCreator : DtsElementCreator
    {
        /// <summary>
        /// System variable properties - hidden
        /// </summary>
        readonly string[] hiddenSystemVariableProperties =
        {
            "ContainerStartTime",
            "ExecutionInstanceGUID",
            "StartTime",
            "ParentContainerGUID",
            "LocaleID",
            "EventHandlerStartTime",
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableCreator"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public VariableCreator(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Creates the element.
        /// </summary>
        /// <param name="ssisObject">The SSIS object.</param>
        /// <param name="type"></param>
        /// <returns>Element.</returns>
        public override Element CreateElement(object ssisObject, Type type)
        {
            // The SystemVariable flag is read through the variable type by reflection; a non-bool
            // result counts as not a system variable.
            var systemVariableObject = SsisLibraryManager.GetPropertyValue(
                SsisLibraryManager.GetInstance(Version).VariableType, ssisObject, "SystemVariable");
            if (systemVariableObject is bool && (bool)systemVariableObject)
            {
                var name =
                    SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).VariableType, ssisObject,
                        "Name");
                // System variables whose names are in the hidden list get a NamedElement with
                // false as the second argument; a null name passes true.
                return new NamedElement(Version, name == null || Array.IndexOf(hiddenSystemVariableProperties, name.ToString()) < 0);
            }

            return new NamedElement(Version);
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).VariableType;
        }
    }
}
