/*
 * Entity Framework object context exposing one lazily created entity set for the change-matrix
 * proxy view, plus a helper that queues new rows for insertion.
 */
using System.Data.EntityClient;
using System.Data.Objects;

namespace SelsaRen.Comply.Reports.Shared
{
    /// <summary>
    /// Object context over the change-history proxy view; every constructor uses
    /// "SelsaRenCrdEntities" as the default container name.
    /// </summary>
    public class SelsaRenCrdEntities : ObjectContext
    {
        private ObjectSet<BeforeAfterChangeMatrixProxyView> _BeforeAfterChangeMatrixProxyViews;

        /// <summary>
        /// The "name=" form reads the connection string with that name from the application
        /// configuration.
        /// </summary>
        public SelsaRenCrdEntities()
            : base("name=SelsaRenCrdEntities", "SelsaRenCrdEntities")
        {
        }

        public SelsaRenCrdEntities(string connectionString)
            : base(connectionString, "SelsaRenCrdEntities")
        {
        }

        public SelsaRenCrdEntities(EntityConnection connection)
            : base(connection, "SelsaRenCrdEntities")
        {
        }

        public ObjectSet<BeforeAfterChangeMatrixProxyView> BeforeAfterChangeMatrixProxyViews
        {
            get
            {
                // Created on first access and cached, so later reads return the same ObjectSet
                // instance.
                if (_BeforeAfterChangeMatrixProxyViews == null)
                {
                    _BeforeAfterChangeMatrixProxyViews = CreateObjectSet<BeforeAfterChangeMatrixProxyView>("BeforeAfterChangeMatrixProxyViews");
                }
                return _BeforeAfterChangeMatrixProxyViews;
            }
        }

        public void AddToBeforeAfterChangeMatrixProxyViews(BeforeAfterChangeMatrixProxyView beforeAfterChangeMatrixProxyView)
        {
            // AddObject marks the entity as added; it is inserted only when the context saves
            // changes.
            AddObject("BeforeAfterChangeMatrixProxyViews", beforeAfterChangeMatrixProxyView);
        }
    }
}
