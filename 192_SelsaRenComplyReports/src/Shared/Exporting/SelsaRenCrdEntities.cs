using System.Data.Objects;

namespace SelsaRen.Comply.Reports.Shared.Exporting {
    /// <summary>
    ///     Strongly-typed object context for the exported report data.
    /// </summary>
    public class SelsaRenCrdEntities : ObjectContext
    {
        #region Constructors
        
        /// <summary>
        /// Initializes a new SelsaRenCrdEntities object using the connection string found in the 'SelsaRenCrdEntities' section of the application configuration file.
        /// </summary>
        public SelsaRenCrdEntities() : 
                base("name=SelsaRenCrdEntities", "SelsaRenCrdEntities")
        {
        }
        
        /// <summary>
        /// Initializes a new SelsaRenCrdEntities object using the given connection string.
        /// </summary>
        public SelsaRenCrdEntities(string connectionString) : 
                base(connectionString, "SelsaRenCrdEntities")
        {
        }
        
        /// <summary>
        /// Initialize a new SelsaRenCrdEntities object.
        /// </summary>
        public SelsaRenCrdEntities(System.Data.EntityClient.EntityConnection connection) : 
                base(connection, "SelsaRenCrdEntities")
        {
        }
        
        #endregion

        #region ObjectSet Properties
        
        /// <summary>
        /// The set is created on first access and the same instance is reused after that for the
        /// life of this context.
        /// </summary>
        public ObjectSet<ExportedReport_Const> ExportedReport_Const
        {
            get
            {
                if ((_ExportedReport_Const == null))
                {
                    // The entity set name must match the one in the model, or CreateObjectSet
                    // throws.
                    _ExportedReport_Const = CreateObjectSet<ExportedReport_Const>("ExportedReport_Const");
                }
                return _ExportedReport_Const;
            }
        }
        private ObjectSet<ExportedReport_Const> _ExportedReport_Const;
        
        public ObjectSet<ExportedReport_Var> ExportedReport_Var
        {
            get
            {
                if ((_ExportedReport_Var == null))
                {
                    _ExportedReport_Var = CreateObjectSet<ExportedReport_Var>("ExportedReport_Var");
                }
                return _ExportedReport_Var;
            }
        }
        private ObjectSet<ExportedReport_Var> _ExportedReport_Var;
        #endregion


        #region AddTo Methods
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ExportedReport_Const EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExportedReport_Const(ExportedReport_Const exportedReport_Const) {
            // Only marks the entity as added; nothing is written until SaveChanges is called on
            // this context.
            base.AddObject("ExportedReport_Const", exportedReport_Const);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ExportedReport_Var EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExportedReport_Var(ExportedReport_Var exportedReport_Var) {
            // Uses the same entity set name as the ExportedReport_Var property; both must stay in
            // step with the model.
            base.AddObject("ExportedReport_Var", exportedReport_Var);
        }


        #endregion

    }
}
