/*
 * Turns System.Data collections into generic lists so callers can use list and LINQ operations on
 * them. Each method walks its collection by index from 0 to Count - 1, so the list keeps the
 * collection's order, and an empty collection gives an empty list. Relations are not copied as
 * DataRelation objects: each becomes a RelationModel that holds only names, namely the relation
 * name, both table names and the column names on each side.
 */
using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SSASLoader.Extensions
{
    public static class DataTableCollectionExtentions
    {
        public static List<Constraint> ToConstraintsList(this ConstraintCollection collection)
        {
            var m = new List<Constraint>();

            for (int i = 0; i < collection.Count; i++)
            {
                m.Add(collection[i]);
            }

            return m;
        }
        public static List<DataColumn> ToDataColumnList(this DataColumnCollection collection)
        {
            var m = new List<DataColumn>();

            for (int i = 0; i < collection.Count; i++)
            {
                m.Add(collection[i]);
            }

            return m;
        }
        /// <summary>
        /// The parent and child column arrays keep the order of the relation's own column arrays,
        /// so position i in ParentColumns pairs with position i in ChildColumns.
        /// </summary>
        public static List<RelationModel> ToDataRelationList(this DataRelationCollection collection)
        {
            var m = new List<RelationModel>();

            for (int i = 0; i < collection.Count; i++)
            {
                var relation = collection[i];

                m.Add(new RelationModel
                {
                    ParentTable = relation.ParentTable.TableName,
                    ChildTable = relation.ChildTable.TableName,
                    ParentColumns = relation.ParentColumns.Select(x => x.ColumnName).ToArray(),
                    ChildColumns = relation.ChildColumns.Select(x => x.ColumnName).ToArray(),
                    RelationName = relation.RelationName,
                });
            }

            return m;
        }
        public static List<DataTable> ToDataTableList(this DataTableCollection collection)
        {
            var m = new List<DataTable>();

            for (int i = 0; i < collection.Count; i++)
            {
                m.Add(collection[i]);
            }

            return m;
        }
    }
}
