/*
 * Presents a schema (Sql2005Schema) as a hint whose children are the scripting objects belonging
 * to it.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class SchemaHint : ObjectHint
    {
        public SchemaHint(IScripting scripting, Sql2005Schema obj, HintDataSource hintDataSource, IHint parent)
            : base(obj, scripting.Description, hintDataSource, parent)
        {
            this.scripting = scripting;
        }

        public override string Description => string.Empty;

        public override bool HasChilds => true;

        internal override void LoadSubItems()
        {
            if (scripting != null)
            {
                foreach (SqlObject item in scripting.Objects)
                {
                    ISql2005SchemaScopedObject schemaScopedObject = item as ISql2005SchemaScopedObject;
                    // Objects are matched by SchemaId against the schema's Id. Objects that are
                    // not schema-scoped are skipped, and each match becomes a plain ObjectHint.
                    if (schemaScopedObject != null && schemaScopedObject.SchemaId == Object.Id)
                        Childs.Add(new ObjectHint(item, scripting.Description, DataSource, this));
                }
            }
        }

        readonly IScripting scripting;
    }
}
