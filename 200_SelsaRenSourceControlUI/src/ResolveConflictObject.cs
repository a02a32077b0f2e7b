using SelsaRen.Common.Scripting;
 
namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// One conflicting object to resolve, identified by entity, schema, name and type, with its
    /// chosen action.
    /// </summary>
    public class ResolveConflictObject
    {
        /// <summary>
        /// Resolve conflict object constructor
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="name">Name of object</param>
        /// <param name="schema">Schema name</param>
        /// <param name="objectType">Object type</param>
        /// <param name="status">Status of object</param>
        public ResolveConflictObject(string entity, string name, string schema, SqlObjClass objectType, DedicatedModelConflictActionType status)
        {
            // ResolveScript is not set here and stays null until assigned later.
            this.Entity = entity;
            this.Name = name;
            this.Schema = schema;
            this.ObjectType = objectType;
            this.Status = status;
        }

        /// <summary>
        /// Schema name property
        /// </summary>
        public string Schema { get; set; }

        /// <summary>
        /// Name of object property
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Object type property
        /// </summary>
        public SqlObjClass ObjectType { get; set; }

        /// <summary>
        /// Object status property
        /// </summary>
        public DedicatedModelConflictActionType Status { get; set; }

        /// <summary>
        /// Entity property
        /// </summary>
        public string Entity { get; set; }

        /// <summary>
        /// Resolve script property
        /// </summary>
        public string ResolveScript { get; set; }
    }
}
