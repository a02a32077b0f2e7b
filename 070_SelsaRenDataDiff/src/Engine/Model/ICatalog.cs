namespace SelsaRen.DataDiff.Engine.Model
{
    using System;
    using System.IO;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using SelsaRen.Common.MsSQL;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.UI;
    using System.Windows.Forms;
    using SelsaRen.Common.Dependency;
    using IProgressInfo = SelsaRen.Common.UI.IProgressInfo;
    using OwnerMapping = SelsaRen.Diff.Engine.OwnerMapping;

    /// <summary>
    /// Catalog of matched objects. The indexer and CollectionByType both return the collection for
    /// an object class.
    /// </summary>
    public interface ICatalog : ICollection, IMatchedObjectsCollection
    {
        /// <summary>
        /// Gets the collections by object class.
        /// </summary>
        /// <value>The collections by object class.</value>
        Hashtable CollectionsByObjectClass { get; }

        /// <summary>
        /// Gets the compared.
        /// </summary>
        /// <value>The compared.</value>
        IMatchedObjectsCollection Compared { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is recomparing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is recomparing; otherwise, <c>false</c>.
        /// </value>
        bool IsRecomparing { get; set; }

        /// <summary>
        /// Gets the <see cref="IMatchedObjectsCollection"/> with the specified object class.
        /// </summary>
        IMatchedObjectsCollection this[SelsaRen.Common.Scripting.SqlObjClass objectClass] { get; }

        /// <summary>
        /// Gets the objects.
        /// </summary>
        /// <value>The objects.</value>
        IMatchedObjectsCollection Objects { get; }

        /// <summary>
        /// Gets the schema mapping.
        /// </summary>
        /// <value>The schema mapping.</value>
        OwnerMapping SchemaMapping { get; }

        /// <summary>
        /// Collections the by type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        IMatchedObjectsCollection CollectionByType(SelsaRen.Common.Scripting.SqlObjClass objectType);

        /// <summary>
        /// Reloads the specified objects.
        /// </summary>
        /// <param name="objects">The objects.</param>
        bool Reload(ArrayList objects);

        /// <summary>
        /// Wires a main progress reporter and a sub-step progress reporter to the catalog;
        /// maxStepCount sets the number of steps.
        /// </summary>
        void SetProgress(IProgressInfo pi, IProgressInfo piSub, int maxStepCount);

        /// <summary>
        /// Each Synchronize overload writes the synchronization script to the given target: a
        /// stream, a file or a string.
        /// </summary>
        bool Synchronize(Stream stream);

        bool Synchronize(string fileName);

        /// <summary>
        /// When isRollback is true, the generated script undoes the synchronization.
        /// </summary>
        bool Synchronize(out string script, bool isRollback = false);

        /// <summary>
        /// Writes the script to a file in the given encoding; isRollback works as in the overload
        /// that returns a string.
        /// </summary>
        bool Synchronize(string fileName, Encoding encoding, bool isRollback = false);

        bool Synchronize(Stream stream, Encoding encoding);
    }
}
