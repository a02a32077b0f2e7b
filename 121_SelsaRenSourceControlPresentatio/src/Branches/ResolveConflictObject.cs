/*
 * Carries one conflicting database object through branch conflict resolution; identity fields and
 * the conflict action are fixed at construction, while the resolve script starts null and is
 * filled in separately.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Presentation.Branches
{
    public class ResolveConflictObject
    {
        public ResolveConflictObject(string entity, string name, string schema, SqlObjClass objectType, DedicatedModelConflictActionType status)
        {
            Entity = entity;
            Name = name;
            Schema = schema;
            ObjectType = objectType;
            Status = status;
        }

        public string Entity { get; set; }

        public string Name { get; set; }

        public SqlObjClass ObjectType { get; set; }

        public string ResolveScript { get; set; }

        public string Schema { get; set; }

        public DedicatedModelConflictActionType Status { get; set; }
    }
}
