/*
 * Builds a report of the ten most fragmented clustered and ten most fragmented non-clustered
 * indexes within the selected scope. CreateList loads every index under the object given by
 * ObjectInfo, with its server, database and table names, and keeps the result in the indices
 * field. CreateModelAsync splits that list by index type, sorts each part by fragmentation, and
 * suffixes duplicate names through ChangeIndexName. It then picks header names from the first
 * entry or from the scope and projects both lists into the model's arrays.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Reports.Controls;
using SelsaRen.Defrag.UI.Reports.Models;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    internal class TopN_ReportController : StatisticsControllerBase<TopN_ReportModel, TopN_Control, Top_NExport>
    {
        /// <summary>
        /// Last list loaded by CreateList; it is also what CreateList returns when the scope type
        /// matches no case, and it is null until a load has run.
        /// </summary>
        private IndexViewModel[] indices;

        public TopN_ReportController(SqlObjectInfo objectInfo) : base(objectInfo)
        {
        }

        /// <summary>
        /// Makes names unique within one array by appending "_1" to each later element whose name
        /// equals an earlier one. It edits the elements in place and returns the same array.
        /// Because later passes compare names already changed, three entries named IX become IX,
        /// IX_1 and IX_1_1. Arrays of zero or one element come back unchanged.
        /// </summary>
        protected IndexViewModel[] ChangeIndexName(IndexViewModel[] indA)
        {
            for (int i = 0; i < indA.Count() - 1; i++)
            {
                for (int d = i + 1; d < indA.Count(); d++)
                {
                    if (indA[d].Name == indA[i].Name)
                        indA[d].Name = indA[d].Name + "_1";
                }
            }
            return indA;
        }

        protected override async Task<TopN_ReportModel> CreateModelAsync(DateTimeOffsetRange userRange, CancellationToken cancellationToken)
        {
            var indicesA = await CreateList();

            // The enum's name is compared as text, so only values named Clustered land here and
            // every other type goes to the non-clustered list. Each list keeps at most the ten
            // highest fragmentations; fewer indexes give a shorter list.
            var listClust = indicesA.Where(p => p.IndexType.ToString() == "Clustered").
                OrderByDescending(x => x.Fragmentation).
                ToList().
                Take(10);

            var listNonClust = indicesA.Where(p => p.IndexType.ToString() != "Clustered").
                OrderByDescending(x => x.Fragmentation).
                ToList().
                Take(10);

            var indA = listClust.ToArray();
            // Renaming works per list, so one name can still appear in both lists. It also changes
            // the view model objects held in the indices field.
            listClust = ChangeIndexName(indA).ToList();

            indA = listNonClust.ToArray();
            listNonClust = ChangeIndexName(indA).ToList();

            TopN_ReportModel model = new TopN_ReportModel(listClust);

            // Header names come from the first clustered entry, or from the first non-clustered
            // one when there are none. With no indexes at all they are null before the scope
            // override.
            var first = listClust.FirstOrDefault() ?? listNonClust.FirstOrDefault();
            model.ServerName = first?.Server;
            model.DatabaseName = first?.Database;
            model.TableName = first?.Table;

            // Wider scopes replace header names that one entry can't stand for: root replaces all
            // three, server the database and table, and database only the table. Table and index
            // scope keep the first entry's names.
            switch (ObjectInfo.Type)
            {
                case SqlObjectType.Root:
                    model.ServerName = "All_servers";
                    model.DatabaseName = "All_databases";
                    model.TableName = "All_tables";
                    break;
                case SqlObjectType.Server:
                    model.DatabaseName = "All_databases";
                    model.TableName = "All_tables";
                    break;
                case SqlObjectType.Database:
                    model.TableName = "All_tables";
                    break;
            }

            // Fragmentation is rounded to two decimals, e.g. 37.4567 becomes 37.46. These two
            // arrays carry location columns; the two below carry fill factor, pages and size, with
            // the type as its integer value.
            model.FragmentStatClust = listClust.Select(x => new TopN_StatisticsEntryModel()
            {
                IndexName = x.Name,
                IndexFragmentation = Math.Round(x.Fragmentation, 2),
                ServerName = x.Server,
                DBName = x.Database,
                TableName = x.Table
            }
            ).ToArray();
            model.FragmentStatNonClust = listNonClust.Select(x => new TopN_StatisticsEntryModel()
            {
                IndexName = x.Name,
                IndexFragmentation = Math.Round(x.Fragmentation, 2),
                ServerName = x.Server,
                DBName = x.Database,
                TableName = x.Table
            }
            ).ToArray();

            model.TopNIndexesC = listClust.Select(x => new TopN_Report_Model()
            {
                IndexName = x.Name,
                IndexType = (int)x.IndexType,
                IndexFillFactor = x.FillFactor,
                IndexPages = x.Pages,
                IndexFragmentation = Math.Round(x.Fragmentation, 2),
                IndexSize = x.IndexSize
            }
            ).ToArray();
            model.TopNIndexesN = listNonClust.Select(x => new TopN_Report_Model()
            {
                IndexName = x.Name,
                IndexType = (int)x.IndexType,
                IndexFillFactor = x.FillFactor,
                IndexPages = x.Pages,
                IndexFragmentation = Math.Round(x.Fragmentation, 2),
                IndexSize = x.IndexSize
            }
            ).ToArray();

            return model;
        }

        /// <summary>
        /// Loads indexes under the current object with one query per scope type, each in its own
        /// data context. The filters go down the hierarchy: none for root, the database's ServerId
        /// for a server, the table's DatabaseId for a database, TableId for a table, and the index
        /// Id for a single index. The projection follows navigation properties, so server, database
        /// and table names come back in the same query.
        /// </summary>
        private async Task<IndexViewModel[]> CreateList()
        {
            switch (ObjectInfo.Type)
            {
                case SqlObjectType.Root:
                    using (var db = DataContextFactory.Create())
                    {
                        indices = await db.Indices.Select(index => new IndexViewModel()
                        {
                            FillFactor = index.FillFactor,
                            Fragmentation = index.Fragmentation,
                            IndexSize = index.IndexSize,
                            IndexType = index.IndexType,
                            Name = index.Name,
                            Pages = index.Pages,
                            Server = index.Table.Database.Server.Name,
                            Database = index.Table.Database.Name,
                            Table = index.Table.Name,
                        }).ToArrayAsync();
                    }
                    return indices;
                case SqlObjectType.Server:
                    using (var db = DataContextFactory.Create())
                    {
                        indices = await db.Indices.Where(i => i.Table.Database.ServerId == ObjectInfo.Id).
                        Select(index => new IndexViewModel()
                        {
                            FillFactor = index.FillFactor,
                            Fragmentation = index.Fragmentation,
                            IndexSize = index.IndexSize,
                            IndexType = index.IndexType,
                            Name = index.Name,
                            Pages = index.Pages,
                            Server = index.Table.Database.Server.Name,
                            Database = index.Table.Database.Name,
                            Table = index.Table.Name,
                        }).ToArrayAsync();
                    }
                    return indices;
                case SqlObjectType.Database:
                    using (var db = DataContextFactory.Create())
                    {
                        indices = await db.Indices.Where(i => i.Table.DatabaseId == ObjectInfo.Id).
                        Select(index => new IndexViewModel()
                        {
                            FillFactor = index.FillFactor,
                            Fragmentation = index.Fragmentation,
                            IndexSize = index.IndexSize,
                            IndexType = index.IndexType,
                            Name = index.Name,
                            Pages = index.Pages,
                            Server = index.Table.Database.Server.Name,
                            Database = index.Table.Database.Name,
                            Table = index.Table.Name,
                        }).ToArrayAsync();
                    }
                    return indices;
                case SqlObjectType.Table:
                    using (var db = DataContextFactory.Create())
                    {
                        indices = await db.Indices.Where(i => i.TableId == ObjectInfo.Id).
                        Select(index => new IndexViewModel()
                        {
                            FillFactor = index.FillFactor,
                            Fragmentation = index.Fragmentation,
                            IndexSize = index.IndexSize,
                            IndexType = index.IndexType,
                            Name = index.Name,
                            Pages = index.Pages,
                            Server = index.Table.Database.Server.Name,
                            Database = index.Table.Database.Name,
                            Table = index.Table.Name,
                        }).ToArrayAsync();

                    }
                    return indices;
                case SqlObjectType.Index:
                    using (var db = DataContextFactory.Create())
                    {
                        indices = await db.Indices.Where(i => i.Id == ObjectInfo.Id).
                        Select(index => new IndexViewModel()
                        {
                            FillFactor = index.FillFactor,
                            Fragmentation = index.Fragmentation,
                            IndexSize = index.IndexSize,
                            IndexType = index.IndexType,
                            Name = index.Name,
                            Pages = index.Pages,
                            Server = index.Table.Database.Server.Name,
                            Database = index.Table.Database.Name,
                            Table = index.Table.Name,
                        }).ToArrayAsync();
                    }
                    return indices;
            }
            // Reached only for a type that no case handles; it returns whatever the field already
            // held.
            return indices;
        }
    }
}
