namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    using SelsaRen.Common.Documenter.Classes.Options;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ISsasBaseCollection : IEnumerable
    {
        /// <summary>
        /// Documents SSAS object
        /// </summary>
        void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode,
            ChmIndex index);

        /// <summary>
        /// Re-loads metadata for the SSAS object
        /// </summary>
        void ReloadMetadata();

        /// <summary>
        /// Analysis database that owns this collection.
        /// </summary>
        SsasDatabase Database { get; }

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

        /// <summary>
        /// Kind of analysis object held by the collection.
        /// </summary>
        SsasObjectType Type { get; }

        string Url { get; }
    }
}
