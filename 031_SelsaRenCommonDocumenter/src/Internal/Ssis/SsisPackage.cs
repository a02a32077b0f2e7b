/*
 * Represents one SSIS package file as the root element of its hierarchy. The package name is the
 * file name without its extension, and each collection property lists the children of one named
 * collection of the loaded element. The wrapped element starts out null, so SetElement must be
 * called before any collection property is read.
 */
using System.IO;
using SelsaRen.Common.SsisLoader;
namespace SelsaRen.Common.Documenter.Internal.Ssis
{
    internal class SsisPackage : SsisElement
    {
        /// <summary>
        /// The base class gets a null element and an empty collection name. The real element
        /// arrives later through SetElement.
        /// </summary>
        internal SsisPackage(string path, string key) : base(null, key, string.Empty)
        {
            PackagePath = path;
            // For example, a path ending in "Load.dtsx" gives the name "Load".
            Name = System.IO.Path.ChangeExtension(Path.GetFileName(path), null);
        }

        internal System.Collections.Generic.List<SsisElement> ConfigurationSettings
        {
            get { return this.GetElementCollection("Configurations"); }
        }

        internal System.Collections.Generic.List<SsisElement> ConnectionManagers
        {
            get { return this.GetElementCollection("Connections"); }
        }

        internal System.Collections.Generic.List<SsisElement> EventHandlers
        {
            get { return this.GetElementCollection("EventHandlers"); }
        }

        internal System.Collections.Generic.List<SsisElement> Executables
        {
            get { return this.GetElementCollection("Executables"); }
        }

        internal System.Collections.Generic.List<SsisElement> ExtendedProperties
        {
            get { return this.GetElementCollection("ExtendedProperties"); }
        }

        internal System.Collections.Generic.List<SsisElement> LogEntryInformation
        {
            get { return this.GetElementCollection("LogEntryInfos"); }
        }

        internal System.Collections.Generic.List<SsisElement> LogProviders
        {
            get { return this.GetElementCollection("LogProviders"); }
        }

        /// <summary>
        /// Overrides the base name with the value derived from the file path, which is fixed at
        /// construction.
        /// </summary>
        internal override string Name { get; }

        internal string PackagePath { get; }

        internal System.Collections.Generic.List<SsisElement> PrecedenceConstraints
        {
            get { return this.GetElementCollection("PrecedenceConstraints"); }
        }

        internal System.Collections.Generic.List<SsisElement> ProjectParameters
        {
            get { return this.GetElementCollection("Parameters"); }
        }

        internal string Source { get; set; }

        internal System.Collections.Generic.List<SsisElement> Variables
        {
            get { return this.GetElementCollection("Variables"); }
        }

        /// <summary>
        /// Builds a new list on every call without caching it. A missing collection gives an empty
        /// list, and child keys use the same parent.collection.index form as the base Elements
        /// property.
        /// </summary>
        private System.Collections.Generic.List<SsisElement> GetElementCollection(string collectionName)
        {
            var list = new System.Collections.Generic.List<SsisElement>();
            if (Element.Elements.TryGetValue(collectionName, out var collection))
            {
                AddElementCollection(list, collection, collectionName);
            }
            return list;
        }
    }
}
