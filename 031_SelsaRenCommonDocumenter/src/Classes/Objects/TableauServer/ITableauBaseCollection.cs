namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    using SelsaRen.Common.Documenter.Classes.Options;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Same contract as the analysis collection, but tied to a Tableau site instead of a database.
    /// </summary>
    public interface ITableauBaseCollection : IEnumerable
    {
        /// <summary>
        /// Documents Tableau Site object
        /// </summary>
        void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode,
            ChmIndex index);

        /// <summary>
        /// Re-loads metadata for the Tableau object
        /// </summary>
        void ReloadMetadata();

        /// <summary>
        /// Returns total count of documentable collection items
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Key that identifies the collection.
        /// </summary>
        string DictKey { get; }

        /// <summary>
        /// String that represents the current collection documenting stage start
        /// </summary>
        string DocumentingString { get; }

        /// <summary>
        /// PageName, Path and Url give where the collection page sits in the help file and in web
        /// output.
        /// </summary>
        string PageName { get; }

        string Path { get; }

        TableauObjectType Type { get; }

        string Url { get; }

        /// <summary>
        /// Site that owns this collection.
        /// </summary>
        TableauSites Site { get; }
    }
}
