/*
 * Presents a database user (SqlUser) as a hint of type Schema whose children are the scripting
 * objects owned by that user.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class OwnerHint : ObjectHint
    {
        public OwnerHint(IScripting scripting, SqlUser obj, HintDataSource hintDataSource, IHint parent)
            : base(obj, scripting.Description, hintDataSource, parent)
        {
            this.scripting = scripting;

            // This replaces the type that the base constructor derived from the object.
            HintType = HintType.Schema;
        }

        public override DbDescription DbDescription => scripting.Description;

        public override string Description => string.Empty;

        public override bool HasChilds => true;

        internal override void LoadSubItems()
        {
            if (scripting != null)
            {
                // Ownership is tested with == on Owner and the user name, which is ordinal and
                // case-sensitive. Database-class objects are skipped, and each match becomes a
                // plain ObjectHint.
                foreach (SqlObject item in scripting.Objects)
                {
                    if (item.ObjectClass != SysClasses.Database && item.Owner == Object.Name)
                        Childs.Add(new ObjectHint(item, scripting.Description, DataSource, this));
                }
            }
        }

        readonly IScripting scripting;
    }
}
