/*
 * An Entity Framework ObjectContext for the SelsaRenCrdEntities container. It can be built from
 * the named configuration entry, a connection string or an existing EntityConnection. It exposes
 * the proxy view entities as one lazily created ObjectSet. It also runs two function imports,
 * BeforeAfterChangeMatrixSelect and BeforeAfterChangeMatrixSelectById, each with an overload that
 * takes a MergeOption. Both imports materialize BeforeAfterChangeMatrixProxyView entities rather
 * than the _Result complex types, so callers get the entity's key and its ValueText accessor.
 */
using System;
using System.Data.Objects;
using System.Data.EntityClient;

namespace SelsaRen.Audit.Reports.Shared
{
    public class SelsaRenCrdEntities : ObjectContext
    {
        /// <summary>
        /// Initializes a new SelsaRenCrdEntities object using the connection string found in the 'SelsaRenCrdEntities' section of the application configuration file.
        /// </summary>
        public SelsaRenCrdEntities()
            : base("name=SelsaRenCrdEntities", "SelsaRenCrdEntities")
        {
        }
    
        /// <summary>
        /// Initialize a new SelsaRenCrdEntities object.
        /// </summary>
        public SelsaRenCrdEntities(string connectionString)
            : base(connectionString, "SelsaRenCrdEntities")
        {
        }
    
        /// <summary>
        /// Initialize a new SelsaRenCrdEntities object.
        /// </summary>
        public SelsaRenCrdEntities(EntityConnection connection)
            : base(connection, "SelsaRenCrdEntities")
        {
        }
    
        #region ObjectSet Properties
    
        public ObjectSet<BeforeAfterChangeMatrixProxyView> BeforeAfterChangeMatrixProxyViews
        {
            get
            {
                // Created on first access and reused, so later reads on this context return the
                // same ObjectSet.
                if ((_BeforeAfterChangeMatrixProxyViews == null))
                {
                    _BeforeAfterChangeMatrixProxyViews = base.CreateObjectSet<BeforeAfterChangeMatrixProxyView>("BeforeAfterChangeMatrixProxyViews");
                }
                return _BeforeAfterChangeMatrixProxyViews;
            }
        }
        private ObjectSet<BeforeAfterChangeMatrixProxyView> _BeforeAfterChangeMatrixProxyViews;

        #endregion

        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the BeforeAfterChangeMatrixProxyViews EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToBeforeAfterChangeMatrixProxyViews(BeforeAfterChangeMatrixProxyView beforeAfterChangeMatrixProxyView)
        {
            // Adds the object to the named entity set in the Added state; nothing reaches the
            // database until SaveChanges.
            base.AddObject("BeforeAfterChangeMatrixProxyViews", beforeAfterChangeMatrixProxyView);
        }

        #endregion

        #region Function Imports
        /// <summary>
        /// Uses the default AppendOnly merge option, so rows whose key is already tracked keep
        /// their in-memory values. The returned ObjectResult can be enumerated only once.
        /// </summary>
        public ObjectResult<BeforeAfterChangeMatrixProxyView> BeforeAfterChangeMatrixSelect()
        {
            return base.ExecuteFunction<BeforeAfterChangeMatrixProxyView>("BeforeAfterChangeMatrixSelect");
        }

        /// <summary>
        /// For example, NoTracking returns detached entities and OverwriteChanges replaces tracked
        /// values with database values.
        /// </summary>
        public ObjectResult<BeforeAfterChangeMatrixProxyView> BeforeAfterChangeMatrixSelect(MergeOption mergeOption)
        {
            return base.ExecuteFunction<BeforeAfterChangeMatrixProxyView>("BeforeAfterChangeMatrixSelect", mergeOption);
        }

        public ObjectResult<BeforeAfterChangeMatrixProxyView> BeforeAfterChangeMatrixSelectById(Nullable<global::System.Guid> beforeAfterEventId)
        {
            ObjectParameter beforeAfterEventIdParameter;
            // A null id is still sent, as a Guid-typed parameter with no value, so the function
            // gets a database null rather than a missing argument. The name must match the
            // function import's parameter.
            if (beforeAfterEventId.HasValue)
            {
                beforeAfterEventIdParameter = new ObjectParameter("BeforeAfterEventId", beforeAfterEventId);
            }
            else
            {
                beforeAfterEventIdParameter = new ObjectParameter("BeforeAfterEventId", typeof(global::System.Guid));
            }
            return base.ExecuteFunction<BeforeAfterChangeMatrixProxyView>("BeforeAfterChangeMatrixSelectById", beforeAfterEventIdParameter);
        }

        /// <summary>
        /// Same parameter handling as the overload above, with the caller's merge option.
        /// </summary>
        public ObjectResult<BeforeAfterChangeMatrixProxyView> BeforeAfterChangeMatrixSelectById(Nullable<global::System.Guid> beforeAfterEventId, MergeOption mergeOption)
        {
            ObjectParameter beforeAfterEventIdParameter;
            if (beforeAfterEventId.HasValue)
            {
                beforeAfterEventIdParameter = new ObjectParameter("BeforeAfterEventId", beforeAfterEventId);
            }
            else
            {
                beforeAfterEventIdParameter = new ObjectParameter("BeforeAfterEventId", typeof(global::System.Guid));
            }
            return base.ExecuteFunction<BeforeAfterChangeMatrixProxyView>("BeforeAfterChangeMatrixSelectById", mergeOption, beforeAfterEventIdParameter);
        }

        #endregion
    }
}
