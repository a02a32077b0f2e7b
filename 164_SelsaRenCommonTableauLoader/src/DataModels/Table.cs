using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using System.Collections.Generic;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// Database table data model
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Get or set Database table column count
        /// </summary>
        public string ColumnCount { get; set; }

        /// <summary>
        /// Get or set Database table list of columns
        /// </summary>
        public List<Column> Columns { get; set; }

        /// <summary>
        /// Get or set Database table parent's data source Id
        /// </summary>
        public string DataSourceId { get; set; }

        /// <summary>
        /// Get or set Database table parent's data source name
        /// </summary>
        public string DataSourceName { get; set; }

        /// <summary>
        /// Get or set Database table Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set Database table parent's project id
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Get or set Database table parent's project name
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Get or set Database table foreign key relations list
        /// </summary>
        public List<string> RelationsList { get; set; }

        /// <summary>
        /// Get or set Database table schema name
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Reloads all medata of database table if TableauMetadataFilters.COLUMNS is true.
        /// Otherwise, reloading is skipped.
        /// </summary>
        public void ReloadAllMetadata()
        {
            // With the columns filter off, no column data is read and ColumnCount holds a resource
            // message instead of a number.
            if (TableauLoader.AppLogic.TableauMetadataFilters.COLUMNS)
            {
                ReloadSubTree();
                return;
            }
            // Columns is still set to an empty list so callers can iterate without a null check.
            Columns = new List<Column>();
            this.ColumnCount = Properties.Resource.COLUMNSFILTERFALSE;
        }

        /// <summary>
        /// Reloads all subtree metadata (child objects of the database table).
        /// </summary>
        public void ReloadSubTree()
        {
            // Always uses the shared sign-in; the url and signIn arguments are not read inside
            // ReloadColumns.
            ReloadColumns(TableauLoader.AppLogic.TableauLoaderSignIn.URL, TableauLoader.AppLogic.TableauLoaderSignIn.SIGNIN);
            // ColumnCount is text; e.g. 12 matched columns gives "12".
            this.ColumnCount = Columns.Count.ToString();
            // An existing RelationsList is kept; only a missing one is replaced by an empty list.
            if (RelationsList == null) RelationsList = new List<string>();
        }

        private void ReloadColumns(TableauServerUrls url, TableauServerSignIn signIn)
        {
            Columns = new List<Column>();

            // A table matches only when both its name and its data source id agree; columns from
            // several matches are all appended.
            foreach (var dataSourceMetaData in Site.DataSources)
                foreach (var table in dataSourceMetaData.Tables)
                    if (table.TableName == this.Name && dataSourceMetaData.DatasourceId == this.DataSourceId)
                        foreach (var column in table.TableColumns)
                        {
                            var newColumn = new Column
                            {
                                Name = column.Name,
                                DataType = column.DataType
                            };
                            Columns.Add(newColumn);
                        }   
        }
    }
}
