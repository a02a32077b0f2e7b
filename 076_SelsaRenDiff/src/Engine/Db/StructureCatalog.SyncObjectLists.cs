/*
 * Adds to the catalog three public arrays of catalog objects that only code inside the class can
 * replace.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using CatalogObject = SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject;
using Exception = System.Exception;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Contains collections of database objects that describe database.
    /// </summary>
    public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
    {
        #region Constructor
        #endregion
        #region Public methods

        #endregion
        #region Properties IStructureCatalog
        #endregion
        #region Properties

        /// <summary>
        /// It starts as an empty array rather than null, so callers can read Length or loop over it
        /// before anything is assigned.
        /// </summary>
        public CatalogObject[] AllObjectsForSync { get; private set; } = new CatalogObject[0];

        /// <summary>
        /// Outside code cannot swap the array itself, but it can still write to its elements.
        /// </summary>
        public CatalogObject[] DependentObjects { get; private set; } = new CatalogObject[0];
       
        /// <summary>
        /// It has the same empty default as the two arrays above, so an unset list reads as zero
        /// objects.
        /// </summary>
        public CatalogObject[] ObjectsCheckedForSync { get; private set; } = new CatalogObject[0];
        #endregion
        #region Private declarations
        #endregion
    }
}
