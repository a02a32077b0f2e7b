/*
 * Base for the two database models. GetModifiedModel returns DedicatedModify for Dedicated and
 * SharedModify for any other value. Subclasses supply the modified-object list and the commit. By
 * default the filter is the uppercase keys of the collection's excluded entries, and
 * PassModifyFilter reports the entries in which two snapshots differ.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service
{
    public abstract class Modify
    {
        public abstract List<IPocoSqlObject> GetAllModifiedObjects(MsSQLConnectionInfo activeConnectionInfo);
        public abstract void Commit(DatabaseInfo databaseInfo, SQLObject sqlObject, bool editOnly = false);

        public virtual HashSet<string> GetFilter(MsSQLConnectionInfo activeConnectionInfo, SqlObjectInfoCollection collection) =>
            new HashSet<string>(collection.Excluded.Select(c => c.Key()));

        public static Modify GetModifiedModel(DatabaseModel model)
            => model == DatabaseModel.Dedicated ? new DedicatedModify() : (Modify)new SharedModify();

        public virtual ModifiedData PassModifyFilter(MsSQLConnectionInfo activeConnectionInfo, Dictionary<string, IPocoSqlObject> prev, Dictionary<string, IPocoSqlObject> last)
        {
            // EqualsWith is passed as the equality test, and the predicate accepts every entry, so
            // no difference is filtered out before it is returned as edited.
            var modified = prev.Differences(last,
                    (x, y) => x.EqualsWith(y),
                    x => true)
                    .ToList();

            return new ModifiedData { EditedObjects = modified };
        }
    }
}
