/*
 * Generic base for all wrapped SMO collections. It links a live collection of type
 * TCollectionSource to destination wrappers of type TDesctination, each of which wraps one
 * TSource. Live elements are converted by GetDestinationObject. Subclasses fill m_snapCollection
 * when they load from a snapshot and read the live collection through the guarded GetProperty.
 * RefreshCollection re-queries the live collection and reports success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Mail;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Provides base implementation for all sql object collections
    /// </summary>
    /// <typeparam name="TCollectionSource">Collection type</typeparam>
    /// <typeparam name="TSource">Colleciton elements source type</typeparam>
    /// <typeparam name="TDesctination">Collection elements destination type</typeparam>
    public abstract class SqlObjectsCollection<TCollectionSource, TSource, TDesctination> : SqlObjectBase
        where TCollectionSource : ISmoCollection
        where TSource : SqlSmoObject 
        where TDesctination : SqlObject<TSource>, new()
    {

        /// <summary>
        /// Starts empty. Subclasses fill it during InternalLoad, so it stays empty for purely live
        /// collections.
        /// </summary>
        protected List<TDesctination> m_snapCollection = new List<TDesctination>();

        #region Constructor
        /// <summary>
        /// The collection is also handed to the base as OriginalObject, so the inherited State, Urn
        /// and UserData checks run against the collection object itself.
        /// </summary>
        protected SqlObjectsCollection(TCollectionSource OriginalCollection, SqlObjectBase Parent)
           : base(Parent, OriginalCollection)
        {
            this.OriginalCollection = OriginalCollection;
        }

        public SqlObjectsCollection() 
        {
        }
        #endregion

        #region Methods - internal
        protected int Count
        {
            get
            {
                // This protected count is always read from the live collection. Subclasses expose
                // their own public Count that prefers the snapshot.
                return GetProperty(X => X.Count);
            }
        }

        protected TCollectionSource OriginalCollection { get; set; }
        #endregion

        #region Methods - protected

        // Wraps source object in destination object
        protected TDesctination GetDestinationObject(TSource SourceObject)
        {
            // The new() constraint allows the parameterless constructor. The wrapper's Parent is
            // the collection's Parent, not the collection.
            var pvh = new TDesctination();
            pvh.Parent = Parent;
            // Assigning through the typed SqlObject<TSource> property fills both the typed and the
            // untyped original object.
            pvh.OriginalObject = SourceObject;
            return pvh;
        }

        protected bool RefreshCollection()
        {
            // Returns true only when Refresh succeeds. A null collection and a failing refresh are
            // both reported to ExceptionHandler and give false.
            if (OriginalCollection != null)
            {
                try
                {
                    OriginalCollection.Refresh();
                    return true;
                }
                catch (Exception e)
                {
                    ExceptionHandler.Handle(e, this);
                }
            }
            else
                ExceptionHandler.Handle(new InvalidOperationException("Inner Object {OriginalCollection} Cannot be null "), this);
            return false;
        }
        #endregion
        #region MethodsProperties - internal

        internal virtual PropertyType GetProperty<PropertyType>(Func<TCollectionSource, PropertyType> Func)
        {
            try
            {
                // Returns default(PropertyType) for a missing collection, and also when Func
                // throws after the exception has been handled.
                if (OriginalCollection == null)
                {
                    PropertyType pvh = default(PropertyType);
                    return pvh;
                }
                else
                {
                    PropertyType result = Func(OriginalCollection);
                    return result;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
                PropertyType pvh = default(PropertyType);
                return pvh;
            }
        }
        #endregion
    }
}
