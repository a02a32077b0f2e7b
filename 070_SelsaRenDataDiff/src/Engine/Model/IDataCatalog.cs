namespace SelsaRen.DataDiff.Engine.Model
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using SelsaRen.Common.MsSQL;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.UI;

    /// <summary>
    /// Returns whether the given matched object can be compared.
    /// </summary>
    internal delegate bool DelegateCanCompareObject(IMatchedObject objectToBeCompared);

    /// <summary>
    /// Catalog of tables and views. Each object falls either in the Comparable collection or in the
    /// Uncomparable one.
    /// </summary>
    public interface IDataCatalog : ICatalog, ICollection, IMatchedObjectsCollection
    {
        /// <summary>
        /// Gets the comparable objects.
        /// </summary>
        /// <value>The comparable objects.</value>
        IMatchedObjectsCollection Comparable { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is catalog compared.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is catalog compared; otherwise, <c>false</c>.
        /// </value>
        bool IsCompared { get; }

        /// <summary>
        /// Gets the tables.
        /// </summary>
        /// <value>The tables.</value>
        IMatchedObjectsCollection Tables { get; }

        /// <summary>
        /// Gets the uncomparable objects.
        /// </summary>
        /// <value>The uncomparable objects.</value>
        IMatchedObjectsCollection Uncomparable { get; }

        /// <summary>
        /// Gets the uncomparable tables.
        /// </summary>
        /// <value>The uncomparable tables.</value>
        IMatchedObjectsCollection UncomparableTables { get; }

        /// <summary>
        /// Gets the uncomparable views.
        /// </summary>
        /// <value>The uncomparable views.</value>
        IMatchedObjectsCollection UncomparableViews { get; }

        /// <summary>
        /// Gets the views.
        /// </summary>
        /// <value>The views.</value>
        IMatchedObjectsCollection Views { get; }

        /// <summary>
        /// Applies the checks.
        /// </summary>
        /// <param name="xml">The XML.</param>
        void ApplyChecks(string xml);

        /// <summary>
        /// Applies the mappings.
        /// </summary>
        /// <param name="xml">The XML.</param>
        void ApplyMappings(string xml);

        /// <summary>
        /// Clear Master and Target catalog
        /// </summary>
        /// <param name="clearMapping"> clear also mappings</param>
        void Clear(bool clearMapping);

        /// <summary>
        /// Fills the catalog.
        /// </summary>
        bool FillCatalog();

        /// <summary>
        /// Pairs the master object with the target object of the given class. Returns false with
        /// errorMessage set when the pairing is rejected.
        /// </summary>
        bool MapObjects(SqlObjClass objectClass, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget, out string errorMessage);

        /// <summary>
        /// Matches the data objects.
        /// </summary>
        bool MatchDataObjects();

        /// <summary>
        /// Matches the unmatched data objects.
        /// </summary>
        bool MatchUnmatchedDataObjectsWithIgnoreCaseInDataNames();

        /// <summary>
        /// Drops custom mappings and goes back to matching objects by name.
        /// </summary>
        void RestoreDefaultMap();

        /// <summary>
        /// Removes a mapping that was set with MapObjects, using the same owner and name arguments.
        /// </summary>
        bool UnmapObjects(SqlObjClass objectClass, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget);
    }
}
