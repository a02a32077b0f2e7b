/*
 * Creates a named element for every variable object, overriding the interface check of
 * DtsElementCreator. For system variables it passes NamedElement an extra flag that is false only
 * when the variable's name is in a fixed list.
 */
using System;
namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Variable element creator
    /// </summary>
    internal class VariableCreator : DtsElementCreator
    {
        private readonly string[] hiddenSystemVariableProperties = { "ContainerStartTime", "ExecutionInstanceGUID", "StartTime", "ParentContainerGUID", "LocaleID", "EventHandlerStartTime" };

        public VariableCreator(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets type of variable
        /// </summary>
        /// <returns></returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).VariableType;
        }

        /// <summary>
        /// Creates element
        /// </summary>
        /// <param name="ssisObject"></param>
        /// <param name="type"></param>
        /// <returns>instance of element</returns>
        public override Element CreateElement(object ssisObject, Type type)
        {
            object systemValue = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).VariableType, ssisObject, "SystemVariable");

            // A SystemVariable value that is missing or not a bool is treated as false, which
            // gives the one-argument NamedElement.
            if (systemValue is bool && (bool)systemValue)
            {
                object name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).VariableType, ssisObject, "Name");

                // Example: a system variable named StartTime gives false; one with a null name, or
                // with any name outside the six listed, gives true.
                return new NamedElement(Version, ((name == null) || (Array.IndexOf(hiddenSystemVariableProperties, name.ToString()) < 0)));
            }

            return new NamedElement(Version);
        }
    }
}
